/*
 * Each test drives the player with text commands such as click, wait, enter, break, mouse, key and
 * render, and then reads the scene, the printed log and PlayerPrefs. The base class's constructor
 * resets the statics and PlayerPrefs, so every test starts from the menu of a new run. Waits
 * advance the game clock, so the asserted times are counted from the last command.
 */
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class GameTests : GameTest
{
	/// <summary>
	/// Two unlocked vehicles let the classic shop step to car 2. Both sides then spawn car 2, and
	/// its controllers, rigidbodies and camera get wired to the buttons, chain ends and camera.
	/// </summary>
	[Fact]
	public void LevelStartShowsTheChosenCarsJoinsTheChainAndHoldsTheClockUntilOk()
	{
		PlayerPrefs.SetInt("vehiclesUnlocked", 2);
		Run("click Play", "click ClassicRight", "click ClassicNext", "click Level1", "wait 1");
		Assert.True(Shown("RightCar2") && Shown("LeftCar2") && Shown("Chain") && !Shown("RightCar1"));
		Assert.NotNull(Resources.Load("Tracks1"));
		Assert.NotNull(player.Find("Tracks2(Clone)"));
		Assert.Same(Get<RCC_CarControllerV3>("RightCar2"), Get<RCC_MobileButtons>("RightCarButtons").carControllers[0]);
		Assert.Same(Get<RCC_CarControllerV3>("LeftCar2"), Get<RCC_MobileButtons>("LeftCarButtons").carControllers[0]);
		Assert.Same(Get<Rigidbody>("LeftCar2"), Get<CharacterJoint>("ChainLeftEnd").connectedBody);
		Assert.Same(Get<Rigidbody>("RightCar2"), Get<CharacterJoint>("ChainRightEnd").connectedBody);
		Assert.Equal("RightCar2", player.Find("CarCamera").transform.parent.gameObject.name);
		Assert.True(Shown("ObjectivesPanel") && Shown("ControlsSet1"));
		// The timer text stays null while the objectives are open, so the clock does not start
		// until OK is clicked.
		Assert.Null(Text("TimerText"));
		Run("click ObjectivesNext");
		Assert.True(Shown("ObjectivesScreen2") && Shown("OK") && !Shown("ObjectivesScreen1"));
		Run("click OK", "wait 1");
		Assert.False(Shown("ObjectivesPanel"));
		// One second after OK, level 1 reads 01 : 29.
		Assert.Equal("01 : 29", Text("TimerText"));
	}

	[Fact]
	public void ClockOfANewRunCountsDownFromLevelOneAndFailsAtZero()
	{
		// In a new run the clock starts at level 1's time. The first tick must not throw, which
		// would print an exception into the log.
		string output = StartLevel() + Run("wait 1");
		Assert.Equal("01 : 29", Text("TimerText"));
		Assert.DoesNotContain("Exception", output);
		// After 1 + 89.5 seconds the clock has passed zero, yet it shows 00 : 00 and fails the
		// level.
		output = Run("wait 89.5");
		Assert.Equal("00 : 00", Text("TimerText"));
		Assert.True(Shown("LevelFailImage"));
		Assert.Contains("Sound: LevelFailedSound", output);
	}

	[Fact]
	public void AfterAFailedLevelTheNextShowsTheObjectivesAndItsClockRuns()
	{
		StartLevel();
		// Five seconds let the fail sequence reach the failed panel, whose restart button reloads
		// the level.
		Run("break ChainLeftEnd", "wait 5", "click FailedRestart", "wait 1");
		Assert.True(Shown("ObjectivesPanel"));
		Assert.Null(Text("TimerText"));
		Run("click ObjectivesNext", "click OK", "wait 1");
		Assert.Equal("01 : 29", Text("TimerText"));
	}

	[Fact]
	public void GeneratorsMoveTheTracksInTurn()
	{
		StartLevel();
		Run("enter RightCar1 Generator1");
		// Each generator puts the other track piece at its own fixed offset, and the two offsets
		// differ.
		Assert.Equal(player.Find("Tracks1(Clone)").transform.position.x - 5270f, player.Find("Tracks2(Clone)").transform.position.x);
		Assert.True(Shown("Generator2") && !Shown("Generator1"));
		// Generator1 is hidden after use, so entering it again does not trigger it.
		Assert.Contains("does not meet", Run("enter RightCar1 Generator1"));
		Run("enter RightCar1 Generator2");
		Assert.Equal(player.Find("Tracks2(Clone)").transform.position.x - 5596f, player.Find("Tracks1(Clone)").transform.position.x);
		Assert.True(Shown("Generator1") && !Shown("Generator2"));
	}

	[Fact]
	public void CheckpointPaysOncePerPass()
	{
		StartLevel();
		// Each pass pays 100 coins, and they are saved under the coins key.
		Run("enter RightCar1 Checkpoint1");
		Assert.Equal("100", Text("CoinsText"));
		Assert.True(Shown("CoinsAnimation"));
		// A second entry straight after the first does not trigger, so it pays nothing.
		Assert.Contains("does not meet", Run("enter RightCar1 Checkpoint1"));
		Run("wait 1.5");
		Assert.False(Shown("CoinsAnimation"));
		// Two seconds after the first pass the checkpoint triggers again and the total reaches
		// 200.
		Run("wait 0.5", "enter RightCar1 Checkpoint1");
		Assert.Equal(200, PlayerPrefs.GetInt("coins"));
	}

	[Fact]
	public void BrokenChainFailsTheLevelOnce()
	{
		StartLevel();
		// Breaking both ends must still play the fail sound only once.
		string output = Run("break ChainRightEnd", "break ChainLeftEnd");
		Assert.Single(Regex.Matches(output, "LevelFailedSound"));
		Assert.True(Shown("LevelFailImage"));
	}

	[Fact]
	public void GameOverShowsImageWaitAdOnEveryOtherTimeAndThePanel()
	{
		StartLevel();
		Run("enter RightCar1 Checkpoint1");
		string output = Run("enter RightCar1 Destination");
		Assert.Contains("Sound: LevelCompleteSound", output);
		Assert.True(Shown("LevelCompleteImage"));
		Assert.False(Shown("BGSound") || Shown("Pause") || Shown("CameraSwitch"));
		// The wait image appears exactly one second after completion, so 0.98 s is just before it.
		Run("wait 0.98");
		Assert.False(Shown("WaitImage"));
		Run("wait 0.02");
		Assert.True(Shown("WaitImage"));
		// Three seconds in, the interstitial is shown and the complete image is gone. At 3.7 s
		// nothing is up yet, and the panel is up by 4.4 s.
		Assert.Contains("AdMob: interstitial shown", Run("wait 2"));
		Assert.False(Shown("LevelCompleteImage"));
		Run("wait 0.7");
		Assert.False(Shown("WaitImage") || Shown("LevelCompletePanel"));
		Run("wait 0.7");
		Assert.True(Shown("LevelCompletePanel"));
		Assert.Equal("100", Text("CompletedCoins"));
		// The second game over in the same run is a failure, and it shows no ad. The coin count of
		// 100 carries over to the failed panel.
		Run("click LevelCompleteRestart", "click ObjectivesNext", "click OK", "break ChainLeftEnd");
		Assert.DoesNotContain("AdMob", Run("wait 4.4"));
		Assert.True(Shown("FailedPanel"));
		Assert.Equal("100", Text("FailedCoins"));
	}

	[Fact]
	public void PauseShowsAnAdAndStopsTimeUntilResume()
	{
		StartLevel();
		Run("wait 1");
		// Pausing shows an interstitial. The clock then holds at 01 : 29 through a one-second
		// wait, and it runs again after Resume.
		Assert.Contains("AdMob: interstitial shown", Run("click Pause"));
		Assert.True(Shown("PausePanel"));
		Run("wait 1");
		Assert.Equal("01 : 29", Text("TimerText"));
		Run("click Resume", "wait 1");
		Assert.False(Shown("PausePanel"));
		Assert.Equal("01 : 28", Text("TimerText"));
	}

	[Fact]
	public void NextLevelWrapsAfterSevenAndUnlocksOnlyTheLevelItLoads()
	{
		StartLevel();
		// Finishing level 1 and clicking NextLevel loads level 2, whose clock reads 02 : 29, and
		// raises levelsUnlocked to 2.
		Run("enter RightCar1 Destination", "wait 4.4", "click NextLevel", "click ObjectivesNext", "click OK", "wait 1");
		Assert.Equal("02 : 29", Text("TimerText"));
		Assert.Equal(2, PlayerPrefs.GetInt("levelsUnlocked"));
		Run("click Pause", "click PauseHome", "click Play", "click ClassicNext", "click Level1", "click ObjectivesNext", "click OK");
		// Replaying level 1 and moving on does not raise the count past 2.
		Run("enter RightCar1 Destination", "wait 4.4", "click NextLevel");
		Assert.Equal(2, PlayerPrefs.GetInt("levelsUnlocked"));
		PlayerPrefs.SetInt("levelsUnlocked", 7);
		Run("click Pause", "click PauseHome", "click Play", "click ClassicNext", "click Level7", "click ObjectivesNext", "click OK");
		// NextLevel from level 7 wraps to level 1 (clock 01 : 29) and leaves levelsUnlocked at 7.
		Run("enter RightCar1 Destination", "wait 4.4", "click NextLevel", "click ObjectivesNext", "click OK", "wait 1");
		Assert.Equal("01 : 29", Text("TimerText"));
		Assert.Equal(7, PlayerPrefs.GetInt("levelsUnlocked"));
		Run("click Pause");
		Assert.Contains("Scene menu loaded", Run("click PauseHome"));
		// Leaving through PauseHome loads the menu with time running at normal speed again, after
		// the pause stopped it.
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void CameraSwitchesBetweenTheCars()
	{
		StartLevel();
		Run("click CameraSwitch");
		Assert.Equal("LeftCar1", player.Find("CarCamera").transform.parent.gameObject.name);
		Run("click CameraSwitch");
		Assert.Equal("RightCar1", player.Find("CarCamera").transform.parent.gameObject.name);
	}

	[Fact]
	public void MouseTurnsTheCameraAndPitchStaysWithinSixtyDegrees()
	{
		StartLevel();
		Run("mouse 1 2", "wait 0.02");
		// The first mouse move turns the camera to pitch -30 and yaw 15.
		Assert.Equal(new Vector3(-30f, 15f, 0f), player.Find("CarCamera").transform.localEulerAngles);
		Run("mouse 0 10", "wait 0.02");
		// Pitch is clamped to between -60 and 60 degrees, however far the mouse moves.
		Assert.Equal(-60f, player.Find("CarCamera").transform.localEulerAngles.x);
		Run("mouse 0 -20", "wait 0.02");
		Assert.Equal(60f, player.Find("CarCamera").transform.localEulerAngles.x);
	}

	[Fact]
	public void ScreenshotIsSavedUnderTheNextNumber()
	{
		// The counter holds the last number used, so the next screenshot becomes Image5.png and
		// the saved counter becomes 5.
		PlayerPrefs.SetInt("ImageName", 4);
		StartLevel();
		Run("key F", "wait 0.02");
		Assert.True(File.Exists("Image5.png"));
		Assert.Equal(5, PlayerPrefs.GetInt("ImageName"));
		// The image is written to the working directory and removed here.
		File.Delete("Image5.png");
	}

	[Fact]
	public void ArrowTurnsTowardTheDestinationAtItsSpeed()
	{
		// The arrow turns before the objectives are closed. It reaches 90 degrees by 2.5 s and
		// stays there.
		Run("click Play", "click Next", "wait 0.5");
		Assert.Equal(28.648f, player.Find("DestinationArrow").transform.eulerAngles.y, 2);
		Run("wait 2");
		Assert.Equal(90f, player.Find("DestinationArrow").transform.eulerAngles.y, 2);
	}

	[Fact]
	public void ChainLinksAreJoinedToTheirParents()
	{
		StartLevel();
		// Each link joins the link or chain end before it.
		Assert.Same(Get<Rigidbody>("ChainLeftEnd"), Get<CharacterJoint>("ChainLink1").connectedBody);
		Assert.Same(Get<Rigidbody>("ChainLink2"), Get<CharacterJoint>("ChainLink3").connectedBody);
	}

	[Fact]
	public void ImageEffectsDrawThroughTheirMaterials()
	{
		StartLevel();
		// Rendering the car camera blits each effect's material with the parameters set on it.
		string output = Run("render CarCamera");
		Assert.Contains("Blit SepiaToneEffect", output);
		Assert.Contains("Blit TwirlEffect _Angle=0.87266463 _Center=(0.50, 0.50, 0.00, 0.00) _Radius=(0.30, 0.30, 0.00, 0.00)", output);
		Assert.Contains("Blit VortexEffect _Angle=0.87266463 _Center=(0.50, 0.50, 0.00, 0.00) _Radius=(0.40, 0.40, 0.00, 0.00)", output);
	}
}
