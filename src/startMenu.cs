/*
 * Handles the start menu buttons. The splash logo hides itself after five seconds, Play and Back
 * swap the start and vehicle-selection panels, and small dialogs for rating, settings and exit
 * open and close. Buttons pass an int to pick an action. The settings choice is saved under
 * racingControls, which uiManager reads to show one control layout.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
public class startMenu : MonoBehaviour 
{
	public GameObject startLogo;
	public GameObject StartPanel;
	public GameObject VehicleSelectionPanel;
	public GameObject SettingsDialog;
	public GameObject ExitDialog;
	public GameObject RateUsDialog;
	// Use this for initialization
	void Start () 
	{
		StartCoroutine (EndStartLogo ());	
	}
	IEnumerator EndStartLogo()
	{
		yield return new WaitForSeconds (5f);
		startLogo.SetActive (false);
	}

	public void PlayButton()
	{
		StartPanel.SetActive (false);
		VehicleSelectionPanel.SetActive (true);
	}

	public void backButton()
	{
		VehicleSelectionPanel.SetActive (false);
		StartPanel.SetActive (true);
	}

	public void RateAndMoreApps(int x)
	{
		switch (x) {
		case 1:
			RateUsDialog.SetActive (true);
			break;
		case 2:
			Application.OpenURL ("market://search?q=pub:Sample Studio Works");	// more free apps
			break;
		}
	}


	public void Rate(int x)
	{
		switch (x) {
		case 1:
			Application.OpenURL ("market://details?id=com.pelritia.extreme.chained.car.driving");
			RateUsDialog.SetActive (false);
			break;
		case 2:
			RateUsDialog.SetActive (false);
			break;
		}
	}


	public void ShowSettingsDialog()
	{
		SettingsDialog.SetActive (true);
	}

	public void ControlsSettings(int x)
	{
		switch (x) {
		case 1:
			// Values 1 to 3 are each saved as they are; any other value saves nothing but still
			// closes the dialog.
			PlayerPrefs.SetInt ("racingControls", x);
			break;
		case 2:
			PlayerPrefs.SetInt ("racingControls", x);
			break;
		case 3:
			PlayerPrefs.SetInt ("racingControls", x);
			break;
		default:
			break;
		}
		SettingsDialog.SetActive (false);
	}

	public void ShowExitDialog()
	{
		ExitDialog.SetActive (true);
	}

	public void ExitDialogYesOrNo(int x)
	{
		switch (x) {
		case 1:
			// Application.Quit has no effect in the Editor.
			Application.Quit ();
			break;
		case 2:
			ExitDialog.SetActive (false);
			break;
		}
	}
}
