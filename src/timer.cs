/*
 * Counts down the current level's time each frame while the shared gameOver flag is false, and
 * shows it as minutes and seconds. The level number from gameManager selects, one-based, the
 * entries in the minutes and seconds arrays. When both run out it sets gameOver and shows the
 * failure panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class timer : MonoBehaviour
{
	public Text timerLabel;

	private float time;

	public float[] minutes;

	public float[] seconds;

	public static bool gameOver;

	public uiManager ui_script;

	private int selectedLevel;

	private void Start()
	{
		this.selectedLevel = gameManager.selectedLevel;
	}

	private void Update()
	{
		if (!timer.gameOver)
		{
			this.seconds[this.selectedLevel - 1] -= Time.deltaTime;
			if (this.seconds[this.selectedLevel - 1] < 0f)
			{
				// Seconds wrap to 60 and borrow a minute. For example, 1 min 0.01 s after a 0.02 s
				// frame becomes 0 min 60 s.
				this.seconds[this.selectedLevel - 1] = 60f;
				if (this.minutes[this.selectedLevel - 1] > 0f)
				{
					this.minutes[this.selectedLevel - 1] -= 1f;
				}
				else
				{
					// With no minutes left, the display is frozen at zero and the countdown stops.
					this.seconds[this.selectedLevel - 1] = 0f;
					timer.gameOver = true;
					this.timerLabel.text = string.Format("{0:00} : {1:00}", this.minutes[this.selectedLevel - 1], this.seconds[this.selectedLevel - 1]);
					this.ui_script.showGameFailedPanel();
				}
			}
			this.timerLabel.text = string.Format("{0:00} : {1:00}", this.minutes[this.selectedLevel - 1], this.seconds[this.selectedLevel - 1]);
		}
	}
}
