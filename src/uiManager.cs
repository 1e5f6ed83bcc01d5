/*
 * Runs the in-game HUD and the end-of-level flow. Start shows the control layout saved in the menu
 * and the coin total, and pausing stops time through Time.timeScale. When a level ends,
 * showLevelCompletePanel or showGameFailedPanel sets switcher and starts a timed chain:
 * ShowGameOver, Wait_Img_Fun after 1 s, ShowAdGameOver after 2 s, GameOVER_Dialouge after 0.7 s,
 * then ShowPanel after another 0.7 s. Along that chain, switcher picks the complete or failed
 * image, sound and panel. Levels and unlocks are shared with levelSelection through its static and
 * PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class uiManager : MonoBehaviour {

	// Game Screen
	public GameObject coinsAnimated;
	public GameObject[] controlsButtons;
	public gameManager managerScript;
	public Text coins_text;
	private AudioSource adsrc;
	/// <summary>
	/// Counts calls to UpdateCoins, so the first call, from Start, shows the total without the coin
	/// animation.
	/// </summary>
	int coinsUpdates;
	public RCC_Camera rcc_camera;
//	Popup Pause
	public GameObject pausePanel;
	/// <summary>
	/// Set to 1 for level complete and 2 for failed; the default of 0 makes the end-of-level
	/// switches do nothing.
	/// </summary>
	int switcher;

	//	Popup fail
	public GameObject failedPanel;
	public Text failed_coins;

	// Popup complete
	public Image levelCompletePanel;
	public Text completed_coins;

	//	Admbo_script
	public GoogleMobileAdsDemoScript admob;

	public GameObject BGSound;
	public GameObject LevelCompleteImage;
	public GameObject LevelFailImage;
	public GameObject WaitImage;
	public AudioClip LevelCompleteSound;
	public AudioClip LevelFailedSound;

	public GameObject[] gameplay_buttons;


//	Animation Text
	public GameObject animationPanel;
	public Image animationPanelImage;


//	objectives panel
	public GameObject ObjectivesPanel;
	public GameObject screen1;
	public GameObject screen2;
	public GameObject nextButton1;
	public GameObject okButton;

	// Use this for initialization
	void Start () {
		Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");
		adsrc = GetComponent<AudioSource> ();
		UpdateCoins ();
		// The scheme chosen in the menu's settings; the first when none was saved.
		controlsButtons [PlayerPrefs.GetInt ("racingControls", 1) - 1].SetActive (true);
	}
		
	public void UpdateCoins()
	{
		coins_text.text = PlayerPrefs.GetInt ("coins").ToString ();
		if (coinsUpdates >= 1) {
			coinsAnimated.SetActive (true);
			StartCoroutine (EndCoinsAnimation ());
		}
		coinsUpdates++;
	}

	IEnumerator EndCoinsAnimation()
	{
		yield return new WaitForSeconds (1.5f);
		coinsAnimated.SetActive (false);
	}

	public void LoadScene(string s)
	{
		// timeScale is reset first because a pause leaves it at 0, and it would otherwise stay at
		// 0 in the loaded scene.
		Time.timeScale = 1;
		SceneManager.LoadScene (s);
	}

	public void PauseResumeGame(int x)
	{
		switch (x) {
		case 1:
			// Shows a Unity ad when one is ready and otherwise falls back to
			// admob.ShowInterstitial, then freezes time behind the pause panel.
			if (Advertisement.IsReady()){
				Advertisement.Show();
			}
			else{
				admob.ShowInterstitial ();
			}
			StartCoroutine (pausePanelVisible ());
			break;
		case 2:
			StartCoroutine (pausePanelInvisible ());
			break;
		}
	}

	IEnumerator pausePanelVisible()
	{
		// With timeScale at 0, physics and scaled-time updates stop while the panel is shown.
		Time.timeScale = 0;
		pausePanel.SetActive (true);
		yield return null;
	}

	IEnumerator pausePanelInvisible()
	{
		Time.timeScale = 1;
		pausePanel.gameObject.SetActive (false);
		yield return null;
	}

	public void showGameFailedPanel()
	{
		// Sets the shared gameOver flag before the end sequence; ScreensSwitching clears it again.
		timer.gameOver = true;
		switcher = 2;
		ShowGameOver ();
		failed_coins.text = PlayerPrefs.GetInt ("coins").ToString ();
	}

	IEnumerator failedPanelVisible()
	{
		failedPanel.gameObject.SetActive (true);
		yield return null;
	}

	public void showLevelCompletePanel()
	{
		timer.gameOver = true;
		switcher = 1;
		ShowGameOver ();
		completed_coins.text = PlayerPrefs.GetInt ("coins").ToString ();
	}

	/// <summary>
	/// Advances to the next of 7 levels, wrapping 7 back to 1, and raises the saved unlock count to
	/// that level if it was lower.
	/// </summary>
	public void loadNextLevel()
	{
		Time.timeScale = 1;
		levelSelection.loadedLevelno++;
		if (levelSelection.loadedLevelno > 7) {
			levelSelection.loadedLevelno = 1;
		}
		// The unlock count only rises. Finishing level 3 with 5 unlocked keeps 5, while finishing
		// it with 3 unlocked saves 4.
		int unlockedLevels = PlayerPrefs.GetInt ("levelsUnlocked", 1);
		if (unlockedLevels < levelSelection.loadedLevelno) {
			unlockedLevels = levelSelection.loadedLevelno;
		}
		PlayerPrefs.SetInt ("levelsUnlocked", unlockedLevels);
		SceneManager.LoadScene ("test4");
	}
	IEnumerator levelCompletedPanelVisible()
	{
		levelCompletePanel.gameObject.SetActive (true);
		yield return null;
	}

	public void VideoButtonClicked()
	{

	}

	public void ShowGameOver()
	{
		switch (switcher) {
		case 1:
			LevelCompleteImage.SetActive (true);
			adsrc.PlayOneShot(LevelCompleteSound);
			break;
		case 2:
			LevelFailImage.SetActive (true);
			adsrc.PlayOneShot (LevelFailedSound);
			break;
		default:
			break;
		}
		BGSound.SetActive (false);
		for (int i = 0; i < gameplay_buttons.Length; i++) {
			gameplay_buttons [i].SetActive (false);
		}
		// Invoke runs on scaled time, so these delays wait on Time.timeScale.
		Invoke ("Wait_Img_Fun", 1f);
	}

	void Wait_Img_Fun()
	{
		WaitImage.SetActive (true);
		Invoke ("ShowAdGameOver", 2f);
	}

	void ShowAdGameOver()
	{
		// AdCallVC persists across sessions, and the interstitial shows only on even counts: 0, 2
		// and 4 show one, 1 and 3 skip it.
		int AdCall = PlayerPrefs.GetInt ("AdCallVC", 0);
		if (AdCall % 2 == 0) {
			admob.ShowInterstitial ();
		}
		AdCall++;
		PlayerPrefs.SetInt ("AdCallVC", AdCall);

		switch (switcher) {
		case 1:
			LevelCompleteImage.SetActive (false);
			break;
		case 2:
			LevelFailImage.SetActive (false);
			break;
		default:
			break;
		}
		Invoke ("GameOVER_Dialouge", 0.7f);
	}

	void GameOVER_Dialouge()
	{
		WaitImage.SetActive (false);
		StartCoroutine (ShowPanel ());
	}

	IEnumerator ShowPanel()
	{
		yield return new WaitForSeconds (0.7f);
		switch (switcher) {
		case 1:
			StartCoroutine (levelCompletedPanelVisible ());
			break;
		case 2:
			StartCoroutine (failedPanelVisible ());
			break;
		default:
			break;
		}
	}


	public void SHowAnimationPanel()
	{
		StartCoroutine (FlashAnimationPanel ());
	}

	IEnumerator FlashAnimationPanel()
	{
		animationPanel.SetActive (true);
		yield return new WaitForSeconds (2);
		animationPanel.SetActive (false);
	}

	public void ShowObjectivesPanel()
	{
		ObjectivesPanel.SetActive (true);
	}

	public void ScreensSwitching(int x)
	{
		// Case 1 moves from the first objectives screen to the second and swaps Next for OK; case
		// 2 closes the panel and clears timer.gameOver.
		switch (x) {
		case 1:
			screen1.SetActive (false);
			screen2.SetActive (true);
			okButton.SetActive (true);
			nextButton1.SetActive (false);
			break;
		case 2:
			timer.gameOver = false;
			ObjectivesPanel.SetActive (false);
			break;
		default:
			break;
		}
	}

}
