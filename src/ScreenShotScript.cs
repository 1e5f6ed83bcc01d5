/*
 * Saves a numbered screenshot when F is pressed, keeping the counter in player prefs so names
 * continue across sessions.
 */
using UnityEngine;

public class ScreenShotScript : MonoBehaviour
{
	private int imageName;

	public int resolutionX = 2;

	private void Start()
	{
		this.imageName = PlayerPrefs.GetInt("ImageName");
	}

	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.F))
		{
			this.imageName++;
			PlayerPrefs.SetInt("ImageName", this.imageName);
			MonoBehaviour.print("meknvlkefnvldknv");
			// The second argument is a supersize factor, so 2 captures at twice the screen
			// resolution.
			Application.CaptureScreenshot("Image" + this.imageName + ".png", this.resolutionX);
		}
	}

	private void OnMouseDown()
	{
	}
}
