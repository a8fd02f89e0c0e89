/*
 * Tests the achievement and leaderboard component, the popup manager and scene components that no
 * game code calls, driving each through the GameTest helpers and reading results from PlayerPrefs,
 * the platform's recorded Progress and Scores, the Show text and the Log. Most tests start from
 * Menu. Job15 writes its prefs before Menu so that the load reads them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GooglePlayGames;
using Privador.UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Jobs 15, 16 (popups) and 20, and the GPG component's achievement rule.</summary>
public class ServiceTests : GameTest
{
	/// <summary>
	/// Used both as the PlayerPrefs key and as the key in PlayGamesPlatform's Progress dictionary.
	/// </summary>
	const string Seek = "<ACHIEVEMENT_SEEK_AND_DESTROY_ID>";

	/// <summary>Progress is absolute and saved as "progress_unlocked"; reaching the target saves "1_True", reports 100 once, and stays.</summary>
	[Fact]
	public void TrackAchievement_SavesProgressFormatUnlocksAtTargetOnce()
	{
		Menu();
		// The unsaved default reads "0_false" in lower case, while saved values read "False" or
		// "True", so these asserts compare exact strings.
		Assert.Equal("0_false", Pref(Seek));
		AirliftGPG.Instance.TrackAchievement(24, EAchievement.Seek_N_Destroy);
		Assert.Equal("24_False", Pref(Seek));
		// Below the target, progress is only saved and nothing is reported.
		Assert.False(PlayGamesPlatform.Instance.Progress.ContainsKey(Seek));
		// Going from 24 to 25 crosses the target: the saved value switches to "1_True" and 100 is
		// reported.
		AirliftGPG.Instance.TrackAchievement(25, EAchievement.Seek_N_Destroy);
		Assert.Equal("1_True", Pref(Seek));
		Assert.Equal(100, PlayGamesPlatform.Instance.Progress[Seek]);
		// Progress is emptied so the next assert can show that a call after unlocking reports
		// nothing.
		PlayGamesPlatform.Instance.Progress.Clear();
		AirliftGPG.Instance.TrackAchievement(30, EAchievement.Seek_N_Destroy);
		Assert.Equal("1_True", Pref(Seek));
		Assert.Empty(PlayGamesPlatform.Instance.Progress);
	}

	[Fact]
	public void Job15_SavedProgressReloadsAndSignedOutReportsWaitForSignIn()
	{
		// Set before Menu so the component's load picks these up into AchievementsList.
		PlayerPrefs.SetString(Seek, "1_True");
		PlayerPrefs.SetString("<ACHIEVEMENT_HUMANITARIAN_ID>", "3_False");
		Menu();
		var list = AirliftGPG.Instance.AchievementsList;
		Assert.True(list.Single(a => a.eAchievement == EAchievement.Seek_N_Destroy).isUnlocked);
		Assert.Equal(3, list.Single(a => a.eAchievement == EAchievement.Humanitarian).progress);

		// Sign-in is still pending right after the click, so the two reports below are made while
		// signed out.
		Run("click GooglePlus");
		Assert.False(AirliftGPG.Instance.IsUserAuthenticated());
		AirliftGPG.Instance.TrackAchievement(5, EAchievement.Humanitarian);
		AirliftGPG.Instance.PostScoreInLeaderboard(ELeaderboard.LEADERBOARDS_1, 777);
		Run("wait 0.1");
		Assert.True(AirliftGPG.Instance.IsUserAuthenticated());
		// After sign-in completes within the 0.1 second wait, both held reports arrive:
		// Humanitarian at 100 and the score of 777.
		Assert.Equal(100, PlayGamesPlatform.Instance.Progress["<ACHIEVEMENT_HUMANITARIAN_ID>"]);
		Assert.Equal(777, PlayGamesPlatform.Instance.Scores["<LEADERBOARD_SCORE_ID>"]);
	}

	[Fact]
	public void Job16_PopupsShowTheirButtonsCallActionsAndClose()
	{
		Menu();
		var popups = UIPopUpManager.Instance;
		int closed = 0, yes = 0;
		// A title, text and one callback give an Ok-only popup whose callback runs on Ok.
		popups.ShowPopup("INFO", "Info text", () => closed++);
		Assert.Contains("Message: Info text", Show());
		Assert.Contains("[Ok] can be pressed", Show());
		Assert.DoesNotContain("[Yes]", Show());
		Run("click Ok");
		Assert.Equal(1, closed);
		Assert.DoesNotContain("popup:", Show());

		// Two callbacks give Yes and No buttons. No gets null here.
		popups.ShowPopup("Sure?", () => yes++, null);
		Assert.Contains("[Yes] can be pressed", Show());
		Assert.Contains("[No] can be pressed", Show());
		Assert.DoesNotContain("[Ok]", Show());
		Run("click Yes");
		Assert.Equal(1, yes);
		Assert.DoesNotContain("popup:", Show());

		popups.ShowPopup("STATIC", "Static text");
		Assert.Contains("[Ok] can be pressed", Show());
		Run("click Ok");

		// A duration gives a popup with no buttons. It is still shown at 0.8 seconds and gone by
		// 1.2, bracketing the 1 second.
		popups.ShowPopup("Timed text", 1f);
		var show = Show();
		Assert.Contains("Message: Timed text", show);
		Assert.DoesNotContain("[Ok]", show);
		Assert.DoesNotContain("[Yes]", show);
		Run("wait 0.8");
		Assert.Contains("Timed text", Show());
		Run("wait 0.4");
		Assert.DoesNotContain("popup:", Show());
	}

	/// <summary>The components no code of the game calls, placed in a scene as a scene would hold them.</summary>
	[Fact]
	public void Job20_UncalledComponentsWorkWhenPlaced()
	{
		Menu();
		Text credits = null, ticker = null;
		Gratification grat = null;
		GameObject kept = null;
		EngineHost.Build(() =>
		{
			var c = Make.Add<Credits>(Make.Go("CreditsRoll"));
			c.m_CreditsTextFile = Make.TextAsset("Credits.txt");
			c.m_CreditsDisplay = credits = Make.Text(c.transform, "Roll");
			ticker = Make.Text(null, "Ticker");
			grat = Make.Add<Gratification>(Make.Go("Gratification", null, null, typeof(RectTransform)));
			var mt = Make.Add<MissionTesting>(Make.Go("MissionTesting"));
			Make.Set(mt, "handler", GameObject.FindGameObjectWithTag("MissionHandler").GetComponent<MissionHandler>());
			kept = Make.Go("Kept", null, null, typeof(DontDestroyOnLoad));
			Make.Add<TutorialTriggers>(kept);
		});
		Run("wait 0.1");
		Assert.Equal(Make.Data("Credits.txt"), credits.text);
		// MissionTesting writes each mission's type, required count, achieved count and result to
		// the log.
		Assert.Contains("Type:KillEnemy Required :5 Achieved:3  RESULT:False", Log.ToString());

		grat.LevelUpText("LEVEL UP");
		Assert.Equal("LEVEL UP", grat.GetComponentsInChildren<Text>().Single().text);
		grat.StartCoroutine(grat.ScoreTicker(0, 250, ticker, 100));
		Assert.Equal("100", ticker.text);
		int frames = 0;
		// Counts 0.02-second frames until the LEVEL UP text disappears, capped at 100 so the loop
		// cannot run forever.
		while (grat.GetComponentsInChildren<Text>().Any(t => t.text == "LEVEL UP") && frames++ < 100)
		{
			grat.LevelUpText("LEVEL UP"); // called each frame, as meant
			grat.DamagePointsSpawn(Vector3.zero, 50, 4, null); // shown for two seconds, on its own timer
			Run("wait 0.02");
		}
		Assert.InRange(frames, 49, 52); // shown for a second, then removed
		Assert.Equal("250", ticker.text);

		// After the load, the DontDestroyOnLoad object survives while the credits text is
		// destroyed and compares equal to null.
		Application.LoadLevel("MainMenu");
		Run("wait 0.1");
		Assert.True(kept != null && kept.activeInHierarchy);
		Assert.True(credits == null);
	}
}
