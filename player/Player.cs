// The engine's part for the console: builds the scenes "menu" and "test4" with the game's own classes, runs frames
// and takes typed commands, one a line. Sounds, images and the two tracks are blank placeholders.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Player
{
	/// <summary>
	/// Maps each button's object name to the action the click command runs; each scene builder
	/// clears it and Button fills it, and a repeated name keeps only the last action.
	/// </summary>
	Dictionary<string, Action> buttons = new Dictionary<string, Action>();
	/// <summary>
	/// Level button names mapped to their lock objects, filled only by BuildMenu; a click on a
	/// level button is refused while its lock is active in the hierarchy.
	/// </summary>
	Dictionary<string, GameObject> covers = new Dictionary<string, GameObject>();
	/// <summary>
	/// Each object's shown state and Text at the last Report, which prints only what differs from
	/// it; Settle clears it on a scene load so the new scene is reported in full.
	/// </summary>
	Dictionary<GameObject, (bool shown, string text)> seen = new Dictionary<GameObject, (bool shown, string text)>();
	/// <summary>
	/// Set by the Application.quitting handler, which Application.Quit raises; Main then stops
	/// reading input.
	/// </summary>
	bool quit;

	public static void Main()
	{
		Player player = new Player();
		string line;
		// Runs one command a line until a script quits the game or input ends, when ReadLine gives
		// null.
		while (!player.quit && (line = Console.ReadLine()) != null)
		{
			player.Run(line);
		}
	}

	public Player()
	{
		// Builders must be registered before the first load, since Engine.Load calls the one
		// stored under the scene's name.
		Engine.scenes["menu"] = BuildMenu;
		Engine.scenes["test4"] = BuildGame;
		// Obj puts each track into Engine.objects and Register takes it out again, so the tracks
		// stay loadable through Resources.Load but never appear in reports or get scene messages.
		Resources.Register("Tracks1", Obj("Tracks1"));
		Resources.Register("Tracks2", Obj("Tracks2"));
		Application.quitting += () => quit = true;
		// LoadScene only sets Engine.pendingScene; the Settle call that follows does the load, and
		// Report then lists everything the menu shows.
		SceneManager.LoadScene("menu");
		Settle();
		Report();
	}

	public void Run(string line)
	{
		// Extra spaces give no empty words, so "click  Play" still reads as two words; a blank
		// line does nothing at all, not even a report.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
		{
			return;
		}
		// A script's exception is printed as the engine console would and the command ends there,
		// but Settle and Report still run, so a scene asked for before the throw still loads.
		try
		{
			Command(words);
		}
		catch (Exception e)
		{
			Engine.Report(e);
		}
		// Settles after every command, since a click can call a script that asks for another
		// scene.
		Settle();
		Report();
	}

	public GameObject Find(string name)
	{
		// The first object created with that name wins, so of two objects sharing a name only the
		// earlier is reachable by commands; null when none matches.
		return Engine.objects.FirstOrDefault(o => o.name == name);
	}

	void Command(string[] words)
	{
		// The second and third words are looked up for every command; each case's guard checks
		// what it needs, and a failed guard falls through to the not-understood message.
		GameObject target = words.Length > 1 ? Find(words[1]) : null;
		GameObject other = words.Length > 2 ? Find(words[2]) : null;
		switch (words[0])
		{
			// Only names registered by Button pass; activeInHierarchy also counts parents, so Play
			// counts as hidden whenever StartPanel is.
			case "click" when words.Length == 2 && buttons.ContainsKey(words[1]):
				if (!target.activeInHierarchy)
				{
					Console.WriteLine(words[1] + " is hidden and takes no press");
				}
				else if (covers.TryGetValue(words[1], out GameObject cover) && cover.activeInHierarchy)
				{
					Console.WriteLine(words[1] + " is under its lock and takes no press");
				}
				else
				{
					buttons[words[1]]();
				}
				return;
			// Runs frames of 0.02 seconds, rounded to the nearest count: "wait 1" runs 50 frames,
			// while "wait 0.01" gives 0.5, which Math.Round takes to the even 0, so no frame runs;
			// zero or negative waits run none.
			case "wait" when words.Length == 2 && Number(words[1], out float seconds):
				for (int i = 0; i < Math.Round(seconds / 0.02f); i++)
				{
					Engine.Frame(0.02f);
					// Settling after each frame loads a scene asked for mid-wait at once, so the
					// remaining frames run in the new scene.
					Settle();
				}
				return;
			// Enum.TryParse also accepts numeric text such as "5", so IsDefined keeps only named
			// keys; the key counts as down for the next frame only, since Engine.Frame clears it.
			case "key" when words.Length == 2 && Enum.TryParse(words[1], out KeyCode key) && Enum.IsDefined(key):
				Input.keysDown.Add(key);
				return;
			// Both axes hold for the next frame and are then cleared, so a mouse command followed
			// by "wait 0.1" moves for one frame, not five.
			case "mouse" when words.Length == 3 && Number(words[1], out float mouseX) && Number(words[2], out float mouseY):
				Input.axes["Mouse X"] = mouseX;
				Input.axes["Mouse Y"] = mouseY;
				return;
			// Simulates other's collider entering target: OnTriggerEnter goes to every component
			// of target, and is refused when either object is hidden or other has no enabled
			// collider.
			case "enter" when words.Length == 3 && target != null && other != null:
				Collider collider = other.GetComponent<Collider>();
				if (!target.activeInHierarchy || !other.activeInHierarchy || collider == null || !collider.enabled)
				{
					Console.WriteLine(words[1] + " does not meet " + words[2]);
					return;
				}
				Engine.Send(target, "OnTriggerEnter", collider);
				// Reaching Destination also opens the level-complete panel through the UI object's
				// uiManager, besides whatever the trigger message did.
				if (words[2] == "Destination")
				{
					Find("UI").GetComponent<uiManager>().showLevelCompletePanel();
				}
				return;
			case "break" when words.Length == 2 && target != null:
				// An infinite break force is passed to every component of the target that has
				// OnJointBreak.
				Engine.Send(target, "OnJointBreak", float.PositiveInfinity);
				return;
			case "render" when words.Length == 2 && target != null:
				// Two blank textures go in as source and destination; an image effect on target
				// then draws through Graphics.Blit, which prints its material and values.
				Engine.Send(target, "OnRenderImage", new RenderTexture(), new RenderTexture());
				return;
			case "show" when words.Length == 2 && target != null:
				Transform t = target.transform;
				Text text = target.GetComponent<Text>();
				// The anchored position appears only for a RectTransform and the text only when a
				// Text is attached; text is tested through Object's bool conversion, which is a
				// null check.
				Console.WriteLine(target.name + ": " + (target.activeInHierarchy ? "shown" : "hidden") + ", parent " + (t.parent ? t.parent.gameObject.name : "none") + ", position " + t.position + ", angles " + t.eulerAngles + (t is RectTransform r ? ", anchored " + r.anchoredPosition : "") + (text ? ", text \"" + text.text + "\"" : ""));
				return;
		}
		// Reached by an unknown command, a wrong word count, a name not in the current scene, or
		// text that is not a number.
		Console.WriteLine("Not understood (a command or a name in this scene): " + string.Join(" ", words));
	}

	static bool Number(string word, out float value)
	{
		// Invariant culture makes "0.5" parse the same under every system locale;
		// NumberStyles.Float also takes a sign, an exponent and surrounding spaces.
		return float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
	}

	/// <summary>
	/// Loads the scene that a script asked for, after printing what the old one last showed, and starts what is shown.
	/// </summary>
	void Settle()
	{
		// Set by SceneManager.LoadScene during a script call; Engine.Load resets it to null.
		string scene = Engine.pendingScene;
		if (scene != null)
		{
			// Reporting first prints the old scene's last changes before its objects are cleared.
			Report();
			Engine.Load(scene);
			Console.WriteLine("Scene " + scene + " loaded");
			// With seen empty, the next Report treats every object as new and lists all the shown
			// ones.
			seen.Clear();
		}
		// Runs on every settle, so behaviours shown by a command get Start before the next frame;
		// the started flag keeps Start to once each.
		Engine.StartShown();
	}

	/// <summary>
	/// Prints the objects shown or hidden since the last report (after a load, all those shown; else not those that
	/// only followed their parent) and the texts on screen that changed.
	/// </summary>
	void Report()
	{
		List<string> shown = new List<string>();
		List<string> hidden = new List<string>();
		Dictionary<GameObject, (bool shown, string text)> now = new Dictionary<GameObject, (bool shown, string text)>();
		foreach (GameObject o in Engine.objects)
		{
			// An object without Text counts as empty text, so it never prints a text line.
			string text = o.GetComponent<Text>()?.text ?? "";
			bool isShown = o.activeInHierarchy;
			now[o] = (isShown, text);
			bool known = seen.TryGetValue(o, out var before);
			GameObject parent = o.transform.parent?.gameObject;
			// Leaves out a child whose parent's shown state changed since the last report, since
			// the parent's own line covers it: showing PausePanel prints only "shown: PausePanel",
			// not Resume, PauseHome or PauseRestart under it.
			bool parentChanged = known && parent != null && parent.activeInHierarchy != seen[parent].shown;
			// An object not seen before counts as previously hidden, so after a load each shown
			// object is listed.
			if (isShown != (known && before.shown) && !parentChanged)
			{
				(isShown ? shown : hidden).Add(o.name);
			}
			// Text prints only for shown objects whose text differs from the last report, or from
			// empty for a new object; a text changed while hidden is recorded but not printed,
			// even when the object later shows.
			if (isShown && text != (before.text ?? ""))
			{
				Console.WriteLine("text " + o.name + ": " + text);
			}
		}
		if (shown.Count > 0)
		{
			Console.WriteLine("shown: " + string.Join(", ", shown));
		}
		if (hidden.Count > 0)
		{
			Console.WriteLine("hidden: " + string.Join(", ", hidden));
		}
		// The new snapshot replaces the old, so objects gone from Engine.objects drop out.
		seen = now;
	}

	/// <summary>
	/// The new GameObject adds itself to Engine.objects; a false shown hides it and, through
	/// activeInHierarchy, everything under it.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null, bool shown = true)
	{
		GameObject o = new GameObject(name);
		o.transform.parent = parent?.transform;
		o.SetActive(shown);
		return o;
	}

	/// <summary>
	/// Creates a fresh object holding one component of T and returns the component; callers reach
	/// the object through its gameObject.
	/// </summary>
	static T Add<T>(string name, GameObject parent = null, bool shown = true) where T : Component, new()
	{
		return Obj(name, parent, shown).AddComponent<T>();
	}

	/// <summary>
	/// Registers the press under the name, replacing any earlier one, and creates the object whose
	/// visibility click checks.
	/// </summary>
	GameObject Button(string name, GameObject parent, Action press, bool shown = true)
	{
		buttons[name] = press;
		return Obj(name, parent, shown);
	}

	void BuildMenu()
	{
		// Clearing drops the previous scene's buttons and locks so they can no longer be clicked.
		buttons.Clear();
		covers.Clear();
		startMenu menu = Add<startMenu>("StartMenu");
		menu.startLogo = Obj("StartLogo");
		menu.StartPanel = Obj("StartPanel");
		Button("Play", menu.StartPanel, menu.PlayButton);
		Button("RateUs", menu.StartPanel, () => menu.RateAndMoreApps(1));
		Button("MoreApps", menu.StartPanel, () => menu.RateAndMoreApps(2));
		Button("Settings", menu.StartPanel, menu.ShowSettingsDialog);
		Button("Exit", menu.StartPanel, menu.ShowExitDialog);
		menu.RateUsDialog = Obj("RateUsDialog", null, false);
		Button("RateNow", menu.RateUsDialog, () => menu.Rate(1));
		Button("Later", menu.RateUsDialog, () => menu.Rate(2));
		menu.SettingsDialog = Obj("SettingsDialog", null, false);
		// i 0 becomes SettingsClose with scheme 0, and 1 to 3 become Controls1 to Controls3 with
		// schemes 1 to 3.
		for (int i = 0; i < 4; i++)
		{
			// Copied per pass because a lambda capturing the loop variable would see its final
			// value, 4, after the loop.
			int scheme = i;
			Button(i == 0 ? "SettingsClose" : "Controls" + i, menu.SettingsDialog, () => menu.ControlsSettings(scheme));
		}
		menu.ExitDialog = Obj("ExitDialog", null, false);
		Button("Yes", menu.ExitDialog, () => menu.ExitDialogYesOrNo(1));
		Button("No", menu.ExitDialog, () => menu.ExitDialogYesOrNo(2));
		GameObject cars = menu.VehicleSelectionPanel = Obj("VehicleSelectionPanel", null, false);
		Button("Back", cars, menu.backButton);
		GameObject loading = Obj("LoadingScreen", null, false);
		Add<loadingRotate>("LoadingIcon", loading).speed = 180f;
		levelSelection levels = Add<levelSelection>("LevelSelectionPanel", null, false);
		levels.levelSelectionPanel = levels.gameObject;
		levels.vehicleSelectionPanel = cars;
		levels.loadingSCreen = loading;
		levels.locks = new GameObject[7];
		for (int i = 0; i < 7; i++)
		{
			// Copied for the same reason as scheme: Level1 to Level7 pass 1 to 7.
			int level = i + 1;
			Button("Level" + level, levels.gameObject, () => levels.LoadLevel(level));
			// The same lock object goes into the script's locks array and into covers, so whatever
			// shows or hides a lock also decides whether click accepts that level.
			levels.locks[i] = covers["Level" + level] = Obj("LevelLock" + level, levels.gameObject);
		}
		Button("LevelBack", levels.gameObject, levels.BackButton);
		vehiclePurchasing1 shop = Add<vehiclePurchasing1>("Shop", cars);
		shop.loadingSCreen = loading;
		// The main shop has 10 cars named Car1 to Car10 and the classic one 5 named ClassicCar1 to
		// ClassicCar5; both Unlock buttons call the main shop's unlockAllButtonClicked.
		Shop(shop, "", 10, cars, levels.gameObject, shop.unlockAllButtonClicked);
		Shop(Add<vehiclePurchasing>("ClassicShop", cars), "Classic", 5, cars, levels.gameObject, shop.unlockAllButtonClicked);
	}

	/// <summary>
	/// Fills either version of the car shop, whose fields have the same names.
	/// </summary>
	void Shop(dynamic shop, string prefix, int count, GameObject purchasingPanel, GameObject levelPanel, Action unlock)
	{
		GameObject root = shop.gameObject;
		GameObject[] vehicles = new GameObject[count];
		// Locks always number ten, so the five-car classic shop still gets ClassicLock1 to
		// ClassicLock10.
		GameObject[] locks = new GameObject[10];
		Text[] prices = new Text[count];
		for (int i = 0; i < 10; i++)
		{
			locks[i] = Obj(prefix + "Lock" + (i + 1), root);
			// Each lock gets a RectTransform in place of its Transform, all starting at the same
			// anchored position.
			locks[i].AddComponent<RectTransform>().anchoredPosition = new Vector2(900f, -57.1f);
			if (i < count)
			{
				// Only the first car starts shown; prices run 500 apart from 0, so Car1 is 0, Car2
				// 500 and Car10 4500.
				vehicles[i] = Obj(prefix + "Car" + (i + 1), root, i == 0);
				vehicles[i].AddComponent<vehiclePrice>().price = 500 * i;
				vehicles[i].AddComponent<rotate>().speed = 30f;
				prices[i] = Add<Text>(prefix + "Price" + (i + 1), root);
			}
		}
		shop.vehicles = vehicles;
		shop.locks = locks;
		shop.vehiclesPrice_text = prices;
		shop.maxVehicles = count;
		shop.coins_text = Add<Text>(prefix + "Coins", root);
		shop.PurchasingPanel = purchasingPanel;
		shop.LevelSelectionPanel = levelPanel;
		shop.NotEnoughCashDialog = Obj(prefix + "NotEnoughCash", root, false);
		// Lambdas wrap the calls because a method group on a dynamic value can't be converted to
		// an Action; Left and Buy start hidden.
		shop.right_Arrow = Button(prefix + "Right", root, () => shop.RightArrow());
		shop.left_Arrow = Button(prefix + "Left", root, () => shop.LeftArrow(), false);
		shop.buyButton = Button(prefix + "Buy", root, () => shop.PurchaseVehicle(), false);
		shop.nextButton = Button(prefix + "Next", root, () => shop.NextButton());
		shop.UnlockButton = Button(prefix + "Unlock", root, unlock);
	}

	void BuildGame()
	{
		buttons.Clear();
		covers.Clear();
		gameManager manager = Add<gameManager>("GameManager");
		uiManager ui = Add<uiManager>("UI");
		GameObject screen = ui.gameObject;
		// The AudioSource sits on the UI object; its PlayOneShot prints the clip's name, such as
		// LevelCompleteSound.
		screen.AddComponent<AudioSource>();
		manager.ui_script = ui;
		ui.managerScript = manager;
		ui.coins_text = Add<Text>("CoinsText", screen);
		ui.coinsAnimated = Obj("CoinsAnimation", screen, false);
		ui.controlsButtons = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			ui.controlsButtons[i] = Obj("ControlsSet" + (i + 1), screen, false);
		}
		ui.BGSound = Obj("BGSound");
		ui.LevelCompleteImage = Obj("LevelCompleteImage", screen, false);
		ui.LevelFailImage = Obj("LevelFailImage", screen, false);
		ui.WaitImage = Obj("WaitImage", screen, false);
		ui.LevelCompleteSound = new AudioClip { name = "LevelCompleteSound" };
		ui.LevelFailedSound = new AudioClip { name = "LevelFailedSound" };
		ui.admob = Add<GoogleMobileAdsDemoScript>("AdMob");
		ui.pausePanel = Obj("PausePanel", screen, false);
		Button("Resume", ui.pausePanel, () => ui.PauseResumeGame(2));
		ui.failedPanel = Obj("FailedPanel", screen, false);
		ui.failed_coins = Add<Text>("FailedCoins", ui.failedPanel);
		ui.levelCompletePanel = Add<Image>("LevelCompletePanel", screen, false);
		ui.completed_coins = Add<Text>("CompletedCoins", ui.levelCompletePanel.gameObject);
		Button("NextLevel", ui.levelCompletePanel.gameObject, ui.loadNextLevel);
		// Each panel gets a Home button loading menu and a Restart loading test4, named from the
		// panel: PausePanel gives PauseHome and PauseRestart, LevelCompletePanel gives
		// LevelCompleteHome and LevelCompleteRestart.
		foreach (GameObject panel in new[] { ui.pausePanel, ui.failedPanel, ui.levelCompletePanel.gameObject })
		{
			string prefix = panel.name.Replace("Panel", "");
			Button(prefix + "Home", panel, () => ui.LoadScene("menu"));
			Button(prefix + "Restart", panel, () => ui.LoadScene("test4"));
		}
		ui.gameplay_buttons = new[] { Button("Pause", screen, () => ui.PauseResumeGame(1)), Button("CameraSwitch", screen, manager.CameraSwitcher) };
		ui.animationPanel = Obj("AnimationPanel", screen, false);
		ui.animationPanelImage = ui.animationPanel.AddComponent<Image>();
		ui.ObjectivesPanel = Obj("ObjectivesPanel", screen, false);
		ui.screen1 = Obj("ObjectivesScreen1", ui.ObjectivesPanel);
		ui.screen2 = Obj("ObjectivesScreen2", ui.ObjectivesPanel, false);
		ui.nextButton1 = Button("ObjectivesNext", ui.ObjectivesPanel, () => ui.ScreensSwitching(1));
		ui.okButton = Button("OK", ui.ObjectivesPanel, () => ui.ScreensSwitching(2), false);

		timer clock = Add<timer>("Timer");
		clock.ui_script = ui;
		clock.timerLabel = Add<Text>("TimerText", screen);
		clock.minutes = new float[] { 1f, 2f, 3f, 4f, 5f, 6f, 7f };
		clock.seconds = new float[] { 30f, 30f, 30f, 30f, 30f, 30f, 30f };

		manager.VehiclesRight = new GameObject[10];
		manager.VehiclesLeft = new GameObject[10];
		// Ten cars a side, all hidden; only the right-hand cars get collsionsDetection, wired to
		// the manager, the UI and the background sound object.
		for (int i = 0; i < 10; i++)
		{
			manager.VehiclesRight[i] = Car("RightCar" + (i + 1));
			collsionsDetection detection = manager.VehiclesRight[i].AddComponent<collsionsDetection>();
			detection.manager_script = manager;
			detection.ui_script = ui;
			detection.bg_sound = ui.BGSound;
			manager.VehiclesLeft[i] = Car("LeftCar" + (i + 1));
		}
		manager.RightCarButtonScript = Add<RCC_MobileButtons>("RightCarButtons");
		// Each button script gets a one-slot controller array whose slot starts null.
		manager.RightCarButtonScript.carControllers = new RCC_CarControllerV3[1];
		manager.LeftCarButtonScript = Add<RCC_MobileButtons>("LeftCarButtons");
		manager.LeftCarButtonScript.carControllers = new RCC_CarControllerV3[1];

		manager.Chain = Obj("Chain", null, false);
		GameObject link = ChainEnd("ChainLeftEnd", manager);
		manager.chainLeftJoint = link.GetComponent<CharacterJoint>();
		manager.chainRightJointObject = ChainEnd("ChainRightEnd", manager);
		// link steps down the chain: ChainLink1 is a child of ChainLeftEnd, ChainLink2 of
		// ChainLink1 and ChainLink3 of ChainLink2, so all stay hidden under the hidden Chain until
		// it is shown.
		for (int i = 1; i <= 3; i++)
		{
			link = Obj("ChainLink" + i, link);
			link.AddComponent<Rigidbody>();
			link.AddComponent<CharacterJoint>();
			link.AddComponent<AutoConnectJoint>();
		}

		manager.Generator1 = Trigger("Generator1", true);
		manager.Generator2 = Trigger("Generator2", false);
		for (int i = 1; i <= 3; i++)
		{
			// The checkpoint tag lets scripts tell checkpoints apart through CompareTag.
			Trigger("Checkpoint" + i, true).tag = "checkpoint";
		}
		GameObject destination = Trigger("Destination", true);
		// DestinationArrow points at this transform, 100 units along x.
		destination.transform.position = new Vector3(100f, 0f, 0f);
		destinationArrow arrow = Add<destinationArrow>("DestinationArrow");
		arrow.speed = 1f;
		arrow.target = destination.transform;

		GameObject camera = manager.carCamera = Obj("CarCamera");
		camera.AddComponent<MouseLook>();
		camera.AddComponent<ScreenShotScript>();
		camera.AddComponent<SepiaToneEffect>();
		camera.AddComponent<TwirlEffect>();
		camera.AddComponent<VortexEffect>();
		ui.rcc_camera = camera.AddComponent<RCC_Camera>();
	}

	static GameObject Car(string name)
	{
		GameObject car = Obj(name, null, false);
		car.AddComponent<Rigidbody>();
		car.AddComponent<RCC_CarControllerV3>();
		return car;
	}

	/// <summary>
	/// Each end hangs under Chain with a joints component pointing at the manager; the manager
	/// keeps the left end's CharacterJoint and the right end's object.
	/// </summary>
	GameObject ChainEnd(string name, gameManager manager)
	{
		GameObject end = Obj(name, manager.Chain);
		end.AddComponent<Rigidbody>();
		end.AddComponent<CharacterJoint>();
		end.AddComponent<joints>().manager_script = manager;
		return end;
	}

	/// <summary>
	/// The BoxCollider lets the enter command use this object as the one entering, since that
	/// command looks up a Collider on it.
	/// </summary>
	static GameObject Trigger(string name, bool shown)
	{
		GameObject trigger = Obj(name, null, shown);
		trigger.AddComponent<BoxCollider>();
		return trigger;
	}
}
