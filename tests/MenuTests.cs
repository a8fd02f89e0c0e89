/*
 * Drives the front end before any level: the opening comic, the main menu's buttons, settings and
 * their saved mute flags, credits, achievements, the screen history behind Escape, and level
 * selection up to loading a level. Tests start with Boot for the comic or Menu for the main menu,
 * some with saved prefs such as TUT_COMPLETE. The asserts check shown screen ids, texts, the
 * AudioSources' mute and playing flags, and lines in the game's log.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GooglePlayGames;
using Privador.UI;
using UnityEngine;
using Xunit;

/// <summary>Jobs 1-4 and 7: the comic, the main menu, settings, credits/help/achievements, level selection.</summary>
public class MenuTests : GameTest
{
	[Fact]
	public void Job1_ComicTapsStepThroughImagesThenLoadsMainMenu()
	{
		Boot();
		Assert.True(Active("Comic_1"));
		// Each tap shows the next comic image and hides the one before.
		Run("tap");
		Assert.True(Active("Comic_2"));
		Assert.False(Active("Comic_1"));
		Run("tap");
		Run("tap");
		Assert.True(Active("Comic_4"));
		// Loading starts only with the tap on the fourth image; six seconds later the main menu is
		// shown.
		Assert.DoesNotContain("LOADING", Show());
		Run("tap");
		Assert.Contains("LoadingText: LOADING...", Show());
		Assert.False(Active("Comic_4"));
		Run("wait 6");
		Assert.Equal(new[] { "MainMenu" }, Screens());
	}

	[Fact]
	public void Job2_StartOpensTutorialFirstTime()
	{
		// Without TUT_COMPLETE, Start skips level selection and goes straight to play with the
		// tutorial.
		Menu();
		Run("click Start");
		Run("wait 1");
		Assert.Equal(new[] { "HUD" }, Screens());
		Assert.NotNull(Find("TutorialManager"));
	}

	[Fact]
	public void Job2_MenuButtonsOpenTheirScreensAndComingBackShowsInterstitial()
	{
		Menu(("TUT_COMPLETE", 1));
		Assert.True(Source("MENU_BG").isPlaying);
		// Each tuple names the menu button, the screen it opens, and the button that closes that
		// screen. Level selection's back button is simply named Button.
		foreach (var (button, screen, back) in new[] { ("Start", "LevelSelection", "Button"), ("Settings", "Settings", "Close"), ("Store", "Store", "Close"),
			("Upgrade", "Upgrade", "Close"), ("Credits", "Credits", "Close"), ("Achievements", "Achievements", "Back") })
		{
			Run("click " + button);
			Assert.Equal(new[] { screen }, Screens());
			// The count of interstitial shows is taken before each return, so every trip back to
			// the main menu must add exactly one.
			int shown = Count(Log.ToString(), "InterstitialAd YOUR_INTERSTITIAL_AD_UNIT_ID :: Show");
			Run("click " + back);
			Assert.Equal(new[] { "MainMenu" }, Screens());
			Assert.Equal(shown + 1, Count(Log.ToString(), "InterstitialAd YOUR_INTERSTITIAL_AD_UNIT_ID :: Show"));
		}
	}

	/// <summary>
	/// Single throws unless exactly one AudioSource holds the clip.
	/// </summary>
	static AudioSource Source(string clip) => EngineHost.SceneObjects.SelectMany(g => g.GetComponents<AudioSource>()).Single(s => s.clip.name == clip);

	/// <summary>
	/// Splitting yields one piece more than the number of matches: "a-b-c" split on "-" gives three
	/// pieces, so two matches.
	/// </summary>
	static int Count(string text, string part) => text.Split(part).Length - 1;

	[Fact]
	public void Job2_LeaderboardShowsAndGooglePlusSignsOut()
	{
		Menu();
		Run("click Leaderboard");
		Assert.Contains("ShowLeaderboardUI :: <LEADERBOARD_SCORE_ID>", Log.ToString());
		Assert.Contains("[GooglePlus] can be pressed", Show());
		// Signing out removes the GooglePlus button from the shown list.
		Run("click GooglePlus");
		Assert.False(PlayGamesPlatform.Instance.localUser.authenticated);
		Assert.DoesNotContain("GooglePlus", Show());
	}

	[Fact]
	public void Job2_EscapeAtRootAsksToQuitAndYesQuits()
	{
		Menu();
		Run("key Escape");
		Assert.Contains("Message: Do you want to Quit the game ?", Show());
		Run("click No");
		Assert.DoesNotContain("popup:", Show());
		// No answers the quit popup without quitting; only Yes sets QuitRequested.
		Assert.False(EngineHost.QuitRequested);
		Run("key Escape");
		Run("click Yes");
		Assert.True(EngineHost.QuitRequested);
	}

	[Fact]
	public void Job3_SettingsTogglesMuteAndAreSavedSliderSetsVolume()
	{
		Menu();
		Run("click Settings");
		// A click returns the toggle's new state as text.
		Assert.Equal("Sound: off", Run("click Sound"));
		Assert.Equal("Music: off", Run("click Music"));
		Run("click Volume 0.25");
		var sources = EngineHost.SceneObjects.SelectMany(g => g.GetComponents<AudioSource>()).ToList();
		// With both flags muted, every AudioSource must be muted.
		Assert.All(sources, s => Assert.True(s.mute));
		Assert.Equal("True", Pref("Pref_Sound_IsMute"));
		Assert.Equal("True", Pref("Pref_Music_IsMute"));
		Assert.Equal(0.25f, AudioListener.volume);
		// Turning sound back on unmutes the button click only; the menu music keeps the music
		// flag's mute.
		Run("click Sound");
		Assert.Equal("False", Pref("Pref_Sound_IsMute"));
		Assert.False(Source("BUTTONCLICK").mute);
		Assert.True(Source("MENU_BG").mute);
		Run("click Help");
		Assert.Equal(new[] { "Help" }, Screens());
		Run("click Close");
		Assert.Equal(new[] { "Settings" }, Screens());
		Run("click Close");
		Assert.Equal(new[] { "MainMenu" }, Screens());
	}

	[Fact]
	public void Job3_SavedMuteIsAppliedAtTheNextStart()
	{
		// The flag is saved before Menu, so it is read at start, not when Settings is opened.
		PlayerPrefs.SetString("Pref_Music_IsMute", "True");
		Menu();
		Assert.True(Source("MENU_BG").mute);
		Assert.False(Source("BUTTONCLICK").mute);
		Run("click Settings");
		Assert.Contains("[Music] off", Show());
		Assert.Contains("[Sound] on", Show());
		Assert.Equal("Music: on", Run("click Music"));
		Assert.False(Source("MENU_BG").mute);
	}

	[Fact]
	public void Job4_CreditsShowDataTextAchievementsLeaveByEscape()
	{
		Menu();
		Run("click Credits");
		var credits = Make.Data("Credits.txt");
		// The credits text must match the data file exactly.
		Assert.Equal(credits, TextOf("CreditsText"));
		Run("click Close");
		Run("click Achievements");
		Assert.Equal(new[] { "Achievements" }, Screens());
		Assert.Contains("Seek_N_Destroy: Destroy 25 enemies", Show());
		Run("key Escape");
		Assert.Equal(new[] { "MainMenu" }, Screens());
	}

	/// <summary>UIScreenManager keeps each screen once, in first-visit order; GoBack returns one step and forgets the screen left.</summary>
	[Fact]
	public void ScreenHistory_GoBackWalksVisitedScreensThenEscapeAsksToQuit()
	{
		Menu();
		Run("click Settings");
		Run("click Credits");
		// Escape from Credits, opened from Settings, returns to Settings, not to MainMenu.
		Run("key Escape");
		Assert.Equal(new[] { "Settings" }, Screens());
		Run("click Help");
		Run("click Close");
		Assert.Equal(new[] { "Settings" }, Screens());
		// At MainMenu the history is empty, so the next Escape asks to quit.
		Run("key Escape");
		Assert.Equal(new[] { "MainMenu" }, Screens());
		Assert.DoesNotContain("popup:", Show());
		Run("key Escape");
		Assert.Contains("popup:", Show());
		Run("click No");
		// Back on the first screen by a plain screen change: still nothing to go back to.
		UIScreenManager.Instance.GoToScreen(UIEnums.UIScreenID.Settings);
		UIScreenManager.Instance.GoToScreen(UIEnums.UIScreenID.MainMenu);
		Run("key Escape");
		Assert.Equal(new[] { "MainMenu" }, Screens());
		Assert.Contains("popup:", Show());
	}

	[Fact]
	public void Job7_LevelSelectionLocksDifficultyTextsAndStartLoadsLevel()
	{
		// Level 2 is unlocked on easy, one of its missions is marked done, and its best score is
		// 4321. The screen opens on mission 2.
		Menu(("TUT_COMPLETE", 1), ("Pref_Level_2_1_Unlocked", 1), ("Pref_Level_2_1_Mission_1", 1), ("Pref_LevelScore_2", 4321));
		Run("click Start");
		var show = Show();
		Assert.Contains("MissionIndex: MISSION-2", show);
		Assert.Contains("HighScore: 4321", show);
		Assert.Contains("[Mission_1] can be pressed", show);
		Assert.Contains("[Mission_3] cannot be pressed", show);
		Assert.Contains("MissionText2: Rescue all hostages", show);
		Assert.False(Active("Done1"));
		Assert.True(Active("Done2"));
		// Hard is locked for level 2, so Mission_2 cannot be pressed and Start stays on level
		// selection.
		Run("click HardButton");
		show = Show();
		Assert.Contains("MissionText1: Take no damage", show);
		Assert.False(Active("Done2"));
		Assert.Contains("[Mission_2] cannot be pressed", show);
		Run("click Start");
		Assert.Equal(new[] { "LevelSelection" }, Screens());
		Run("click EasyButton");
		Assert.Contains("[Mission_2] can be pressed", Show());
		Run("click Mission_1");
		Assert.Contains("MissionIndex: MISSION-1", Show());
		Run("click Mission_2");
		Run("click Start");
		// Start shows the Loading screen with a tip; two seconds later the HUD is up and level 2
		// has its enemy zones.
		Assert.Equal(new[] { "Loading" }, Screens());
		Assert.False(string.IsNullOrEmpty(TextOf("Tip")));
		Run("wait 2");
		Assert.Equal(new[] { "HUD" }, Screens());
		Assert.Equal(2, (int)Var("CurrentLevel"));
		Assert.Contains(EngineHost.SceneObjects, g => g.GetComponent<EnemyTrigger>() != null);
	}

	[Fact]
	public void Job7_ButtonGoesBack()
	{
		Menu(("TUT_COMPLETE", 1));
		Run("click Start");
		Run("click Button");
		Assert.Equal(new[] { "MainMenu" }, Screens());
	}
}
