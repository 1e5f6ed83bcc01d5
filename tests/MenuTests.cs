/*
 * These tests cover the menu scene: the logo, the dialogs, settings, the two car shops, the
 * unlock-all purchase and level selection. They check which panels show, what gets printed to the
 * log, and the PlayerPrefs values for coins, controls and unlocks. Several tests finish by
 * entering a level, so a choice made in the menu is checked in the game scene.
 */
using Soomla.Store;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void LogoLeavesAfterFiveSecondsAndPlayAndBackSwitchPanels()
	{
		// The logo hides exactly five seconds after start.
		Run("wait 4.9");
		Assert.True(Shown("StartLogo"));
		Run("wait 0.1");
		Assert.False(Shown("StartLogo"));
		Run("click Play");
		Assert.True(Shown("VehicleSelectionPanel"));
		Assert.False(Shown("StartPanel"));
		Run("click Back");
		Assert.True(Shown("StartPanel"));
		Assert.False(Shown("VehicleSelectionPanel"));
	}

	[Fact]
	public void RateNowOpensTheStorePageLaterOnlyClosesAndMoreAppsSearches()
	{
		Run("click RateUs");
		Assert.True(Shown("RateUsDialog"));
		// RateNow opens the store's details page and closes the dialog. Later only closes it, so
		// nothing is printed.
		Assert.Contains("Opens market://details", Run("click RateNow"));
		Assert.False(Shown("RateUsDialog"));
		Assert.DoesNotContain("Opens", Run("click RateUs", "click Later"));
		Assert.False(Shown("RateUsDialog"));
		Assert.Contains("Opens market://search", Run("click MoreApps"));
	}

	[Fact]
	public void ChosenControlsSchemeIsSavedAndShownInTheGame()
	{
		// Choosing a control scheme closes the settings dialog by itself and saves the scheme
		// under racingControls.
		Run("click Settings", "click Controls2");
		Assert.False(Shown("SettingsDialog"));
		Run("click Settings", "click SettingsClose");
		Assert.False(Shown("SettingsDialog"));
		Assert.Equal(2, PlayerPrefs.GetInt("racingControls"));
		StartLevel();
		// In the level only the chosen scheme's control set is active.
		Assert.True(Shown("ControlsSet2"));
		Assert.False(Shown("ControlsSet1"));
		Assert.False(Shown("ControlsSet3"));
	}

	[Fact]
	public void ExitNoClosesTheDialogAndYesQuits()
	{
		Run("click Exit");
		Assert.True(Shown("ExitDialog"));
		Assert.DoesNotContain("quits", Run("click No"));
		Assert.False(Shown("ExitDialog"));
		Assert.Contains("The game quits", Run("click Exit", "click Yes"));
	}

	[Fact]
	public void CarShopBrowsesBuysAndStartsTheGameWithTheOwnedCar()
	{
		// With 600 coins, buying car 2 at 500 leaves 100. The next car then costs more than that,
		// so a short notice appears and hides after half a second.
		PlayerPrefs.SetInt("coins", 600);
		Run("click Play");
		Assert.Equal("600", Text("Coins"));
		Assert.False(Shown("Left"));
		Run("click Right");
		Assert.True(Shown("Car2") && Shown("Buy") && !Shown("Car1") && !Shown("Next"));
		Assert.Equal(new Vector2(-54.4f, -57.1f), Get<RectTransform>("Lock2").anchoredPosition);
		Assert.Equal("500  XP", Text("Price2"));
		Run("click Buy");
		Assert.Equal("100", Text("Coins"));
		Assert.True(Shown("Next") && !Shown("Buy"));
		Run("click Right", "click Buy");
		Assert.True(Shown("NotEnoughCash"));
		Run("wait 0.5");
		Assert.False(Shown("NotEnoughCash"));
		// Seven clicks from car 3 reach car 10, the last car, where Right hides. Eight Left clicks
		// go back to car 2.
		for (int car = 3; car < 10; car++)
		{
			Run("click Right");
		}
		Assert.False(Shown("Right"));
		Assert.True(Shown("Car10"));
		for (int car = 10; car > 2; car--)
		{
			Run("click Left");
		}
		// Next loads the game scene behind the loading screen and spawns the car in view.
		string output = Run("click Next");
		Assert.Contains("shown: LoadingScreen", output);
		Assert.Contains("Scene test4 loaded", output);
		Assert.True(Shown("RightCar2") && !Shown("RightCar1"));
	}

	[Fact]
	public void UnlockAllUnlocksOnlyWhenTheMarketPaysAndStaysUnlocked()
	{
		Run("click Play");
		// The market refuses payment at first, so every lock stays.
		Assert.Contains("not paid", Run("click Unlock"));
		Assert.True(Shown("Lock2") && Shown("Unlock"));
		// Once the market pays, all ten locks, Unlock and Buy hide, and they stay hidden after a
		// return to the menu.
		Market.Pays = true;
		Run("click Unlock");
		for (int car = 1; car <= 10; car++)
		{
			Assert.False(Shown("Lock" + car));
		}
		Assert.False(Shown("Unlock") || Shown("Buy"));
		Run("click Next", "click Pause", "click PauseHome", "click Play");
		Assert.False(Shown("Lock10") || Shown("Unlock") || Shown("Buy"));
	}

	[Fact]
	public void ClassicShopBuysTheNextCarInOrderAndOpensLevelSelection()
	{
		PlayerPrefs.SetInt("coins", 1200);
		Run("click Play", "click ClassicRight");
		Assert.True(Shown("ClassicCar2") && Shown("ClassicBuy") && !Shown("ClassicNext"));
		Assert.Equal(new Vector2(-54.4f, -57.1f), Get<RectTransform>("ClassicLock2").anchoredPosition);
		Assert.Equal("500  XP", Text("ClassicPrice2"));
		// From car 3 the buy still unlocks car 2, the next car in order. Coins fall from 1200 to
		// 200, too few for the next purchase.
		Run("click ClassicRight", "click ClassicBuy");
		Assert.Equal("200", Text("ClassicCoins"));
		Assert.False(Shown("ClassicLock2"));
		Assert.True(Shown("ClassicLock3"));
		Run("click ClassicBuy");
		Assert.True(Shown("ClassicNotEnoughCash"));
		Run("click ClassicNext");
		Assert.True(Shown("LevelSelectionPanel") && !Shown("VehicleSelectionPanel"));
	}

	[Fact]
	public void OnlyUnlockedLevelsStartAndBackReturnsToTheCars()
	{
		// With two levels unlocked, level 2's lock is hidden and level 3 stays locked.
		PlayerPrefs.SetInt("levelsUnlocked", 2);
		Run("click Play", "click ClassicNext");
		Assert.False(Shown("LevelLock2"));
		Assert.Contains("under its lock", Run("click Level3"));
		Run("click LevelBack");
		Assert.True(Shown("VehicleSelectionPanel") && !Shown("LevelSelectionPanel"));
		string output = Run("click ClassicNext", "click Level2", "click ObjectivesNext", "click OK", "wait 1");
		Assert.Contains("shown: LoadingScreen", output);
		Assert.Equal("02 : 29", Text("TimerText"));
	}

	[Fact]
	public void ShopCarsAndLoadingIconSpin()
	{
		Run("click Play", "wait 1");
		// After one second car 1 has turned 30 degrees, and the loading icon turns 180 degrees.
		Assert.Equal(30f, player.Find("Car1").transform.eulerAngles.y, 3);
		player.Find("LoadingScreen").SetActive(true);
		Run("wait 1");
		Assert.Equal(180f, player.Find("LoadingIcon").transform.eulerAngles.z, 3);
	}
}
