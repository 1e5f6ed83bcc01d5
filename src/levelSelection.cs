/*
 * Shows the level panel with the saved number of levels unlocked, stores the picked level in a
 * static that survives the scene load and that uiManager advances, and returns to vehicle
 * selection.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class levelSelection : MonoBehaviour 
{
	public GameObject loadingSCreen;
	public GameObject[] locks;
	public GameObject levelSelectionPanel;
	public GameObject vehicleSelectionPanel;

	int levelsUnlocked;
	public static int loadedLevelno = 1;
	// Use this for initialization
	void Start () 
	{
		levelsUnlocked = PlayerPrefs.GetInt ("levelsUnlocked", 1);
		UnlockLevels ();
	}
	
	void UnlockLevels()
	{
		for (int i = 0; i < levelsUnlocked; i++) 
		{
			// A saved count of 3 hides locks 0 to 2, so locks needs at least that many entries.
			locks [i].SetActive (false);
		}
	}

	public void LoadLevel(int x)
	{	
		loadedLevelno = x;
		loadingSCreen.SetActive (true);
		SceneManager.LoadScene ("test4");
	}

	public void BackButton()
	{
		levelSelectionPanel.SetActive (false);
		vehicleSelectionPanel.SetActive (true);
	}
}
