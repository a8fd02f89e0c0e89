/*
 * Builds the game's persistent objects and its menu scenes in code, registers a builder for every
 * scene name with EngineHost, then asks for scene index 0. Setup is the entry point. It makes the
 * level prefabs and the pop-up prefab first and builds the kept objects once. It then registers
 * builders for Comic, MainMenu, Tutorial and Level_1 to Level_8. Each builder creates GameObjects
 * through Make and wires private component fields by name with Make.Set, so the field names used
 * here must match the game's components exactly. Scene builders rely on objects made by BuildKept,
 * such as AirliftGPG.Instance in the main menu.
 */
using System.Collections;
using Privador.UI;
using PrivadorPlugin;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's scenes, built in code as the scene files would hold them: the kept objects, "Comic"
/// and "MainMenu" (the Tutorial and Level scenes are LevelScenes').
/// </summary>
public static class GameScenes
{
	/// <summary>
	/// Order matters here. The level prefabs and the pop-up prefab are made before any scene
	/// builder can reference them, and the kept objects are built before a scene is requested.
	/// </summary>
	public static void Setup()
	{
		LevelScenes.RegisterPrefabs();
		Resources.Register("Popups/POP_UP", PopupPrefab());
		EngineHost.Build(BuildKept);
		EngineHost.RegisterScene("Comic", BuildComic);
		EngineHost.RegisterScene("MainMenu", BuildMainMenu);
		EngineHost.RegisterScene("Tutorial", LevelScenes.BuildTutorial);
		for (int i = 1; i <= 8; i++)
		{
			// Copies the counter so each lambda captures its own level. A C# for variable is
			// shared across iterations, so capturing i would hand every builder the value 9.
			int level = i;
			EngineHost.RegisterScene("Level_" + level, () => LevelScenes.BuildLevel(level));
		}
		Application.LoadLevel(0);
		EngineHost.Step();
	}

	static GameObject PopupPrefab()
	{
		var root = Make.Go("POP_UP", null, null, typeof(RectTransform));
		var panel = Make.Add<UIPopupPanel>(root);
		// Fills the panel's private fields by name. Ok becomes the close button, while Yes and No
		// are the choice buttons. The whole tree becomes the prefab Setup registers under
		// Popups/POP_UP.
		Make.Set(panel, "_titleText", Make.Text(root.transform, "Title"));
		Make.Set(panel, "_messageText", Make.Text(root.transform, "Message"));
		Make.Set(panel, "_iconImage", Make.Add<Image>(Make.Go("Icon", root.transform)));
		Make.Set(panel, "_yesButton", Make.Button(root.transform, "Yes"));
		Make.Set(panel, "_noButton", Make.Button(root.transform, "No"));
		Make.Set(panel, "_closeButton", Make.Button(root.transform, "Ok"));
		return EngineHost.Prefab(root);
	}

	/// <summary>The objects kept across scenes (each marked by the game's DontDestroyOnLoad component).</summary>
	static void BuildKept()
	{
		// Each Kept object carries the DontDestroyOnLoad component, and most also get a tag.
		// GameManager and GameFSM share the GameController object.
		var gc = Kept("GameController", "GameController");
		Make.Add<GameManager>(gc);
		Make.Add<GameFSM>(gc);
		Make.Add<EventManager>(Kept("EventManager"));
		BuildAudio(Kept("AudioManager"));
		Make.Add<PlayerProfile>(Kept("PlayerProfile", "PlayerProfileManager"));
		Make.Fill(Make.Add<LevelHandler>(Kept("LevelHandler", "LevelHandler")), "LevelHandler.json");
		// The missions asset is a ScriptableObject rather than a component, so it is created on
		// its own. It is filled from JSON and only then stored in MissionHandler's m_MissionData
		// field.
		var missions = ScriptableObject.CreateInstance<MissionsTypeScriptableObject>();
		Make.Fill(missions, "MissionsTypeScriptableObject.json");
		Make.Set(Make.Add<MissionHandler>(Kept("MissionHandler", "MissionHandler")), "m_MissionData", missions);
		Make.Add<PointsHandler>(Kept("PointsHandler", "PointHandler"));
		Make.Fill(Make.Add<UpgradeHandler>(Kept("UpgradeHandler", "UpgradeHandler")), "UpgradeHandler.json");
		var gpg = Make.Add<AirliftGPG>(Kept("AirliftGPG"));
		Make.Fill(gpg, "AirliftGPG.json");
		// AdsManager and UnityAdsClient live on the same object.
		var ads = Kept("AdsManager");
		Make.Add<AdsManager>(ads);
		Make.Add<UnityAdsClient>(ads);
		Make.Fill(Make.Add<PrivadorStore>(Kept("PrivadorStore")), "PrivadorStore.json");
		Make.Add<UIHelper>(Kept("UIHelper"));
		// Built with Make.Go instead of Kept because it also needs a RectTransform. It still gets
		// DontDestroyOnLoad, but no tag.
		Make.Add<UIPopUpManager>(Make.Go("UIPopUpManager", null, null, typeof(RectTransform), typeof(DontDestroyOnLoad)));
	}

	/// <summary>
	/// Creates a root object with no parent, the DontDestroyOnLoad component and the given tag.
	/// </summary>
	static GameObject Kept(string name, string tag = null) => Make.Go(name, null, tag, typeof(DontDestroyOnLoad));

	/// <summary>A source with a blank clip per sound; MENU_BG and INGAME_BG go to the music list.</summary>
	static void BuildAudio(GameObject go)
	{
		var manager = Make.Add<AudioManager>(go);
		// GameSound is a non-public type nested in AudioManager, so it is reached through
		// reflection. The lists are created as List<GameSound> through MakeGenericType so they fit
		// AudioManager's typed list fields.
		var entryType = typeof(AudioManager).GetNestedType("GameSound", System.Reflection.BindingFlags.NonPublic);
		var sounds = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(entryType));
		var music = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(entryType));
		foreach (ESounds s in Enum.GetValues(typeof(ESounds)))
		{
			// NONE gets no source and no entry. Every other ESounds value lands in exactly one
			// list: music for MENU_BG and INGAME_BG, sounds for the rest.
			if (s == ESounds.NONE)
				continue;
			// Each sound gets its own AudioSource on the manager's object, with an empty clip
			// named after the sound. For example, MENU_BG gets a clip called MENU_BG.
			var source = Make.Add<AudioSource>(go);
			source.clip = new AudioClip { name = s.ToString() };
			// Passing true lets Activator call a non-public constructor of GameSound.
			var entry = Activator.CreateInstance(entryType, true);
			Make.Set(entry, "m_eSound", s);
			Make.Set(entry, "m_eAudioSourceRef", source);
			(s == ESounds.MENU_BG || s == ESounds.INGAME_BG ? music : sounds).Add(entry);
		}
		Make.Set(manager, "m_lstGameSound", sounds);
		Make.Set(manager, "m_lstGameMusic", music);
	}

	static void BuildComic()
	{
		var canvas = Make.Go("Canvas", null, null, typeof(RectTransform));
		var strip = Make.Go("ComicStrip", canvas.transform);
		var images = new List<Image>();
		for (int i = 1; i <= 4; i++)
			images.Add(Make.Add<Image>(Make.Go("Comic_" + i, strip.transform)));
		var tap = Make.Button(strip.transform, "TapToContinue");
		// The button's label is a Text child, so it is found with GetComponentInChildren and
		// overwritten.
		tap.GetComponentInChildren<Text>().text = "TAP TO CONTINUE";
		var loading = Make.Go("Loading", strip.transform);
		Make.Text(loading.transform, "LoadingText", "LOADING...");
		// The loading object starts hidden and is handed to ComicStrip through loadingScreen.
		loading.SetActive(false);
		var comic = Make.Add<ComicStrip>(strip);
		Make.Set(comic, "comicImages", images);
		Make.Set(comic, "tapToContinueBtn", tap);
		Make.Set(comic, "loadingScreen", loading);
		// LoadLevelByWait targets MainMenu but is added disabled, so it does not run until
		// something enables it.
		var wait = Make.Add<LoadLevelByWait>(strip);
		Make.Set(wait, "levelName", "MainMenu");
		wait.enabled = false;
	}

	static void BuildMainMenu()
	{
		var canvas = Make.Go("Canvas", null, null, typeof(RectTransform));
		// The manager opens MainMenu first. The loop at the end of this method matches that by
		// leaving only the main menu object active.
		var manager = Make.Add<UIScreenManager>(canvas);
		manager.screenToStart = UIEnums.UIScreenID.MainMenu;

		var menu = Screen<MainMenu>(canvas, "MainMenu", UIEnums.UIScreenID.MainMenu,
			"Start", "Settings", "Store", "Upgrade", "Achievements", "Credits", "Leaderboard", "Facebook", "Twitter", "GooglePlus");
		// googleLogoutBtn is not a separate button. It is the GooglePlus button that Screen
		// already created, fetched back by name.
		Make.Set(menu, "googleLogoutBtn", menu.GetButton("GooglePlus", true));

		var settings = Screen<Settings>(canvas, "Settings", UIEnums.UIScreenID.Settings, "Help", "Credits", "Close");
		Make.Set(settings, "soundToggle", Toggle(settings.transform, "Sound", settings.ToggleSound));
		Make.Set(settings, "musicToggle", Toggle(settings.transform, "Music", settings.ToggleMusic));
		var slider = Make.Add<Slider>(Make.Go("Volume", settings.transform));
		slider.value = 1;
		// The listener ignores the float it receives and passes the slider itself, so MusicSlider
		// reads the value from the slider.
		slider.onValueChanged.AddListener(v => settings.MusicSlider(slider));

		var store = Screen<StoreScreen>(canvas, "Store", UIEnums.UIScreenID.Store, "Close");
		Make.Set(store, "coinsLabel", Make.Text(store.transform, "Coins"));
		// Five store buttons, btn1 to btn5, map to IAPItems values 0 to 4 through the cast below
		// (btn1 to 0, btn5 to 4). Each button has its own cost and reward texts.
		for (int i = 1; i <= 5; i++)
		{
			var b = Make.Button(store.transform, "btn" + i);
			var info = Make.Add<IAPButtonInfo>(b.gameObject);
			Make.Set(info, "item", (IAPItems)(i - 1));
			Make.Set(info, "costText", Make.Text(b.transform, "Cost"));
			Make.Set(info, "rewardText", Make.Text(b.transform, "Reward"));
		}

		var upgrade = Screen<UpgradeScreen>(canvas, "Upgrade", UIEnums.UIScreenID.Upgrade, "Close");
		Make.Set(upgrade, "CoinsText", Make.Text(upgrade.transform, "Coins"));
		// Each tuple gives an upgrade's name, the UpgradeScreen field for its price text, and the
		// field for its level bar. For Health, button ButtonHealth gets child HealthPrice with
		// text HealthCost, stored in HealthText. A HealthBar object holding HealthLevel1 up to
		// MaxUpgradeLevel images is stored in healthBar.
		foreach (var (item, text, bar) in new[] {
			("Health", "HealthText", "healthBar"), ("MainCannon", "MainCannonText", "mainCannonBar"),
			("SecondaryCannon", "SecCannonText", "secCannonBar"), ("Missiles", "MissilesText", "missilesBar"),
			("Rescue", "RescueText", "rescueBar"), ("Megabomb", "MegabombText", "megabombBar"),
			("Barrage", "BarrageText", "barrageBar"), ("Shield", "ShieldText", "shieldBar") })
		{
			var button = Make.Button(upgrade.transform, "Button" + item);
			var price = Make.Go(item + "Price", button.transform);
			Make.Set(upgrade, text, Make.Text(price.transform, item + "Cost"));
			var levels = Make.Go(item + "Bar", upgrade.transform);
			Make.Add<Image>(levels);
			for (int i = 1; i <= PlayerProfile.MaxUpgradeLevel; i++)
				Make.Add<Image>(Make.Go(item + "Level" + i, levels.transform));
			Make.Set(upgrade, bar, levels);
		}

		BuildLevelSelection(canvas);

		var credits = Screen<CreditsScreen>(canvas, "Credits", UIEnums.UIScreenID.Credits, "Close");
		credits.m_CreditsTextFile = Make.TextAsset("Credits.txt");
		credits.m_CreditsDisplay = Make.Text(credits.transform, "CreditsText");

		var help = Screen<HelpScreen>(canvas, "Help", UIEnums.UIScreenID.Help, "Close");
		Make.Text(help.transform, "HelpText", "Drag to fly. Your guns fire by themselves. Hover over hostages to rescue them.");

		var achievements = Screen<AchievementsScreen>(canvas, "Achievements", UIEnums.UIScreenID.Achievements, "Back");
		// Dereferences AirliftGPG.Instance, so the kept AirliftGPG that BuildKept builds and fills
		// from AirliftGPG.json has to exist before this scene is built. Each achievement gets one
		// text, named after its enum value.
		foreach (var a in AirliftGPG.Instance.AchievementsList)
			Make.Text(achievements.transform, a.eAchievement.ToString(), a.description);

		var loading = Screen<LoadLevelScreen>(canvas, "Loading", UIEnums.UIScreenID.Loading);
		Make.Set(loading, "tipsLabel", Make.Text(loading.transform, "Tip"));

		// Passing true includes inactive screens, and every screen except the main menu is
		// switched off.
		foreach (var s in canvas.GetComponentsInChildren<UIScreen>(true))
			s.gameObject.SetActive(s == menu);
	}

	static void BuildLevelSelection(GameObject canvas)
	{
		var screen = Screen<LevelSelection>(canvas, "LevelSelection", UIEnums.UIScreenID.LevelSelection, "Start", "Button");
		var missions = Make.Go("Missions", screen.transform, null, typeof(RectTransform));
		// Eight mission buttons, Mission_1 to Mission_8, each labelled with its number.
		for (int i = 1; i <= 8; i++)
			Make.Button(missions.transform, "Mission_" + i).GetComponentInChildren<Text>().text = "" + i;
		Make.Set(screen, "missionListParentObj", missions);
		// lstMission holds the two difficulty buttons, Easy first and Hard second.
		Make.Set(screen, "lstMission", new List<Button> { Make.Button(screen.transform, "EasyButton"), Make.Button(screen.transform, "HardButton") });
		Make.Set(screen, "missionIndexText", Make.Text(screen.transform, "MissionIndex"));
		Make.Set(screen, "missionHighScoreText", Make.Text(screen.transform, "HighScore"));
		// Three mission rows, each a text with a Done image and a DONE label under it. They are
		// stored in m_Texts and TasksDone in the same order.
		var texts = new Text[3];
		var done = new Image[3];
		for (int i = 0; i < 3; i++)
		{
			texts[i] = Make.Text(screen.transform, "MissionText" + (i + 1));
			done[i] = Make.Add<Image>(Make.Go("Done" + (i + 1), texts[i].transform));
			Make.Text(done[i].transform, "DoneMark" + (i + 1), "DONE");
		}
		Make.Set(screen, "m_Texts", texts);
		Make.Set(screen, "TasksDone", done);
		// One scroll position per mission button, all starting at zero. The count of eight matches
		// the Mission buttons above.
		Make.Set(screen, "scrollPosition", new List<float> { 0, 0, 0, 0, 0, 0, 0, 0 });
		// Each state sprite is a blank Sprite named after the field it fills.
		foreach (var f in new[] { "lvlButtonNormalState", "lvlButtonSelectedState", "missionButtonNormalState", "missionButtonSelectedState" })
			Make.Set(screen, f, new Sprite { name = f });
	}

	/// <summary>A screen under the canvas, with its buttons; built with requireAnimations off.</summary>
	static T Screen<T>(GameObject canvas, string name, UIEnums.UIScreenID id, params string[] buttons) where T : UIScreen
	{
		// Each screen sits on its own RectTransform object under the canvas, and each named button
		// becomes a child of that screen. Unlike the level scenes' version, canGoBack is left as
		// it is.
		var screen = Make.Add<T>(Make.Go(name, canvas.transform, null, typeof(RectTransform)));
		screen.screenID = id;
		screen.requireAnimations = false;
		foreach (var b in buttons)
			Make.Button(screen.transform, b);
		return screen;
	}

	static Toggle Toggle(Transform parent, string name, UnityEngine.Events.UnityAction changed)
	{
		var toggle = Make.Add<Toggle>(Make.Go(name, parent));
		// isOn is set before the listener is attached, so this starting value does not call the
		// handler.
		toggle.isOn = true;
		// The listener drops the bool, so the handler has to read the toggle's state itself.
		toggle.onValueChanged.AddListener(v => changed());
		return toggle;
	}
}
