/*
 * Sets up a level by spawning two track segments from resources and activating the chosen vehicle
 * pair. It also wires the vehicles to the mobile controls and the chain joints, and parents the
 * camera to the right car. Callbacks from the collision script leapfrog the tracks and award
 * checkpoint coins, and a chain break shows the failure panel once. The selected vehicle is a
 * 1-based index, so every array lookup subtracts one.
 */
using System;
using UnityEngine;

public class gameManager : MonoBehaviour
{
	public uiManager ui_script;

	public GameObject carCamera;

	public GameObject[] VehiclesRight;

	public GameObject[] VehiclesLeft;

	/// <summary>
	/// Set in Awake, before any Start runs, so the timer's Start reads the current level.
	/// </summary>
	public static int selectedLevel;

	public int selectedVehicle;

	public GameObject TRACK1;

	private GameObject track1Instance;

	public GameObject TRACK2;

	private GameObject track2Instance;

	public GameObject Generator1;

	public GameObject Generator2;

	public RCC_MobileButtons RightCarButtonScript;

	public RCC_MobileButtons LeftCarButtonScript;

	public GameObject Chain;

	public CharacterJoint chainLeftJoint;

	public GameObject chainRightJointObject;

	public CharacterJoint[] chainRightJoints;

	/// <summary>
	/// Lets ChainBroken show the failure panel only on its first call.
	/// </summary>
	private bool justOnce = true;

	private int cameraView = 1;

	private void Awake()
	{
		this.track1Instance = (UnityEngine.Object.Instantiate(Resources.Load("Tracks1")) as GameObject);
		this.track2Instance = (UnityEngine.Object.Instantiate(Resources.Load("Tracks2")) as GameObject);
		// The public track fields are replaced with the spawned copies so later repositioning
		// moves the instances in the scene.
		this.TRACK1 = this.track1Instance;
		this.TRACK2 = this.track2Instance;
		gameManager.selectedLevel = levelSelection.loadedLevelno;
		// Defaults to 1, the first vehicle. A stored 0, or a value past the array length, makes
		// every lookup below throw.
		this.selectedVehicle = PlayerPrefs.GetInt("carChosed", 1);
		this.SetVehicles();
	}

	private void Start()
	{
		this.carCamera.transform.parent = this.VehiclesRight[this.selectedVehicle - 1].transform;
		this.ShowObjectives();
	}

	private void ShowObjectives()
	{
		// Raises the shared gameOver flag so the timer does not count while the objectives panel
		// is up.
		timer.gameOver = true;
		this.ui_script.ShowObjectivesPanel();
	}

	public void Track1Generator()
	{
		// Moves track 2 to 5270 units behind track 1 on X; for example, track 1 at x=0 puts track
		// 2 at x=-5270. Only the other generator is then active, so the two calls alternate.
		this.TRACK2.transform.position = new Vector3(this.TRACK1.transform.position.x - 5270f, 4f, 17f);
		this.Generator1.SetActive(false);
		this.Generator2.SetActive(true);
	}

	public void Track2Generator()
	{
		// Mirrors Track1Generator with a 5596 offset, then re-arms the first generator.
		this.TRACK1.transform.position = new Vector3(this.TRACK2.transform.position.x - 5596f, 4f, 16.87f);
		this.Generator1.SetActive(true);
		this.Generator2.SetActive(false);
	}

	public void ChainBroken()
	{
		if (this.justOnce)
		{
			this.justOnce = false;
			this.ui_script.showGameFailedPanel();
		}
	}

	private void SetVehicles()
	{
		this.VehiclesRight[this.selectedVehicle - 1].SetActive(true);
		this.VehiclesLeft[this.selectedVehicle - 1].SetActive(true);
		this.RightCarButtonScript.carControllers[0] = this.VehiclesRight[this.selectedVehicle - 1].GetComponent<RCC_CarControllerV3>();
		this.LeftCarButtonScript.carControllers[0] = this.VehiclesLeft[this.selectedVehicle - 1].GetComponent<RCC_CarControllerV3>();
		this.chainLeftJoint.connectedBody = this.VehiclesLeft[this.selectedVehicle - 1].GetComponent<Rigidbody>();
		// Only the first CharacterJoint on the right anchor object is connected to the right car.
		this.chainRightJoints = this.chainRightJointObject.GetComponents<CharacterJoint>();
		this.Chain.SetActive(true);
		this.chainRightJoints[0].connectedBody = this.VehiclesRight[this.selectedVehicle - 1].GetComponent<Rigidbody>();
	}

	public void CoinsCheckPoints()
	{
		// A missing key reads as 0, so the first checkpoint stores 100.
		int coins = PlayerPrefs.GetInt("coins");
		coins += 100;
		PlayerPrefs.SetInt("coins", coins);
		this.ui_script.UpdateCoins();
	}

	public void CameraSwitcher()
	{
		// Toggles between 1 and 2. For example, a value of 1 becomes 2, which parents the camera
		// to the left car.
		if (this.cameraView == 1)
		{
			this.cameraView = 2;
		}
		else if (this.cameraView == 2)
		{
			this.cameraView = 1;
		}
		switch (this.cameraView)
		{
		case 1:
			this.carCamera.transform.parent = this.VehiclesRight[this.selectedVehicle - 1].transform;
			break;
		case 2:
			this.carCamera.transform.parent = this.VehiclesLeft[this.selectedVehicle - 1].transform;
			break;
		}
	}

	public void StopCarsOnPause()
	{
	}
}
