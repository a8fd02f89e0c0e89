/*
 * Plays levels through the host's commands and checks a level's run, its HUD, the pause menu,
 * video recording, the finish and game-over screens, analytics and server data overrides. Every
 * test begins with Level, which boots a returning player through the menu into the chosen level.
 * Play then moves forward with wait, hit, stay, click and drag commands, and the asserts read back
 * the shown screens, the game's log, prefs and components. Score, Player and Power are small
 * readers of the HUD text and the Player component.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Jobs 8-12 and 17-19: playing a level, its HUD and menus, its end.</summary>
public class LevelTests : GameTest
{
	/// <summary>
	/// int.Parse throws on an empty or non-numeric Score text, so a broken HUD fails the test here
	/// instead of comparing a wrong number.
	/// </summary>
	static int Score() => int.Parse(TextOf("Score"));

	/// <summary>
	/// One throws if no Player exists, so this only works while a level is loaded.
	/// </summary>
	static Player Player() => One<Player>();

	/// <summary>Health and power-ups in one figure: a pickup raises it.</summary>
	static float Power() => Player().GetHealthPercentage() + 100 * (Player().GetShieldCount() + Player().GetBarrageCount() + Player().GetMegabombCount());

	[Fact]
	public void Job8_LevelMovesOnZonesReleaseEnemiesKillsGiveScoreCoinsAndPickups()
	{
		Level(1);
		var player = Find("Player").transform;
		// The start z is kept so that one second of play can show the player moving forward.
		float z = player.position.z;
		Assert.Contains("Gameplay", Log.ToString());
		Assert.Contains(EngineHost.SceneObjects, g => g.tag == "LevelTile" && g.activeInHierarchy);
		Run("wait 1");
		Assert.True(player.position.z > z);
		Assert.Contains(EngineHost.SceneObjects, g => g.tag == "PlayerBullet" && g.activeInHierarchy); // the guns fire by themselves
		// The planes are looked up with inactive children included, since they sleep until their
		// zone is reached. Assert.Equal then requires Reach to wake exactly these, in the same
		// order.
		var planes = Find(Zone(true)).GetComponentsInChildren<Enemy>(true);
		Assert.DoesNotContain(planes, e => e.gameObject.activeSelf);
		Assert.Equal(planes, Reach(Zone(true)));

		// The health before the crash shows that hitting the Player costs health and removes the
		// plane.
		float health = Player().GetHealthPercentage();
		Hit(planes[0], "Player");
		Assert.True(Player().GetHealthPercentage() < health);
		Assert.False(planes[0].gameObject.activeSelf);
		int score = Score();
		Assert.True(score > 0);

		// Pressing the button arms the Megabomb. The second plane then meets its collider, which
		// must add score and drop a coin.
		Run("click PowerUp_Megabomb");
		Hit(planes[1], "Megabomb");
		Assert.True(Score() > score);
		Assert.Contains(EngineHost.SceneObjects, g => g.tag == "Coin" && g.activeInHierarchy);
		Assert.Contains(": +", Show()); // the floating score
		// A ground or sea enemy hit by the Megabomb leaves a pickup. Single needs exactly one
		// active collectable that is not a coin at this point.
		Hit(Reach(Zone(false))[0], "Megabomb");
		var pickup = EngineHost.SceneObjects.Single(g => g.activeInHierarchy && g.GetComponent<CollectableItem>() != null && g.tag != "Coin");
		// Power is read before the pickup touches the Player, so any kind of pickup, health or
		// power-up, shows as a rise.
		float power = Power();
		Run("hit " + pickup.tag + " Player");
		Assert.True(Power() > power);
		Assert.False(pickup.activeInHierarchy);
		// After the drag the player's x must be positive, and the health indicator must sit at the
		// same x.
		Run("drag 40 0 0.5");
		Run("hit Coin Player");
		Assert.Equal(1, HUD.Instance.GetCoinCount());
		Assert.True(player.position.x > 0);
		Assert.Equal(player.position.x, Find("PlayerHealthIndicator").transform.position.x);

		// Leaving the chunk trigger retires the first tile, which ends up null or inactive. The
		// number of active tiles afterwards must equal the number of all tiles before, so each
		// retired tile is replaced.
		int tiles = EngineHost.SceneObjects.Count(g => g.tag == "LevelTile");
		var first = EngineHost.SceneObjects.First(g => g.tag == "LevelTile");
		Run("leave LevelChunkTrigger LevelTile");
		Assert.True(first == null || !first.activeInHierarchy);
		Assert.Equal(tiles, EngineHost.SceneObjects.Count(g => g.tag == "LevelTile" && g.activeInHierarchy));
		Assert.Contains(EngineHost.SceneObjects, g => g.GetComponent<Cloud>() != null && g.activeInHierarchy);
	}

	/// <summary>On water levels the ships' cannons turn to the player (the ships are turned around); the boss comes once the player passes the start of the water tiler that takes over.</summary>
	[Fact]
	public void Job8_WaterLevelBossComesWithWaterTiler()
	{
		Level(2);
		// Ships are released first and get three seconds to turn their turrets.
		var ships = Reach(Zone(false));
		Run("wait 3");
		foreach (var ship in ships)
		{
			// Only the flat direction counts: y is zeroed before normalizing. A dot product above
			// 0.9 means the turret points within about 25 degrees of the player.
			var cannon = ship.transform.FindChild("Turret_1");
			var toPlayer = Player().transform.position - cannon.position;
			toPlayer.y = 0;
			toPlayer = toPlayer.normalized;
			Assert.True(cannon.forward.x * toPlayer.x + cannon.forward.z * toPlayer.z > 0.9f, ship.name);
		}
		// SpawnBoss must disable this tiler and hand the chunk trigger over to the water tiler.
		var land = One<LevelTiler>();
		GameManager.I.SpawnBoss();
		Run("wait 0.1");
		Assert.True(land.CustomDisabled);
		var water = EngineHost.SceneObjects.Single(g => g.name.StartsWith("WaterLevelTiler")).GetComponent<LevelTiler>();
		Assert.Equal(water, Find("LevelChunkTrigger").GetComponent<LevelChunkTrigger>().LvlTiler);
		// The boss does not come with SpawnBoss itself; it waits for the player to reach the
		// water.
		Assert.False(Active("Boss"));
		// Waits in one-second steps until the player is within 100 units (in z) of the water
		// tiler. The limit of 100 steps stops the loop if the player never gets there.
		for (int i = 0; i < 100 && Find("Player").transform.position.z <= water.transform.position.z - 100; i++)
			Run("wait 1");
		Run("wait 0.1");
		Assert.True(Active("AircraftCarrier"));
	}

	[Fact]
	public void Job8_HostagesAppearOnTilesAndHoveringRescuesThem()
	{
		Level(1);
		// After eleven seconds every active tile is passed through the chunk trigger so hostages
		// get placed. ToList copies the tiles first, since the hits can change the scene objects
		// while looping.
		Run("wait 11");
		foreach (var tile in EngineHost.SceneObjects.Where(g => g.tag == "LevelTile" && g.activeInHierarchy).ToList())
			Run("hit LevelChunkTrigger " + tile.name);
		Assert.Contains("Hostage", Run("list Hostage"));
		// One second of hovering rescues nobody. After a further stay of 2.5 seconds, one hostage
		// is counted and its floating text is shown.
		Run("stay Hostage_Collider Player 1");
		Assert.Equal(0, HUD.Instance.GetHostageCount());
		Run("stay Hostage_Collider Player 2.5");
		Assert.Equal(1, HUD.Instance.GetHostageCount());
		Assert.Contains(": SAVED!!", Show());
	}

	[Fact]
	public void Job9_16_HudCountsPowerUpsCooldownAndPause()
	{
		// Music is muted before the start, yet the in-game music still plays. Pause must stop it
		// anyway.
		PlayerPrefs.SetString("Pref_Music_IsMute", "True");
		// SHIELD_LEVEL 2 starts the player with two shields.
		Level(1, false, ("SHIELD_LEVEL", 2));
		var music = Find("AudioManager").GetComponents<AudioSource>().Single(s => s.clip.name == "INGAME_BG");
		Assert.True(music.isPlaying);
		Assert.Contains("ShieldCount: 2", Show());
		Run("click PowerUp_Shield");
		Assert.Contains("ShieldCount: 1", Show());
		CrashOne();
		// The raised shield absorbs the crash, so health stays full.
		Assert.Equal(100, Player().GetHealthPercentage()); // the shield is up
		// A used power-up is on cooldown: disabled at once, usable again after 5.1 seconds.
		Assert.Contains("[PowerUp_Shield] cannot be pressed", Show());
		Run("wait 5.1");
		Assert.Contains("[PowerUp_Shield] can be pressed", Show());
		Run("click PowerUp_Shield");
		// Using the last shield removes its button from the shown list.
		Assert.DoesNotContain("PowerUp_Shield", Show());
		Assert.Contains("use_powerup :: power_name = PowerUp_Shield", Log.ToString());

		// A released plane, the player and the camera are sampled so one second of pause can prove
		// that all three stay frozen.
		var plane = Reach(Zone(true))[1].transform;
		Run("click Pause");
		Assert.Equal(new[] { "PauseMenu" }, Screens());
		Assert.Equal("Pause", State());
		Assert.False(music.isPlaying); // stopped though muted
		float z = plane.position.z, playerZ = Player().transform.position.z, cameraZ = Camera.main.transform.position.z;
		Run("wait 1");
		Assert.Equal(z, plane.position.z);
		Assert.Equal(playerZ, Player().transform.position.z);
		Assert.Equal(cameraZ, Camera.main.transform.position.z);
		Run("click Resume");
		Assert.Equal(new[] { "HUD" }, Screens());
		Assert.Equal("Gameplay", State());
		// Escape during play pauses just as the Pause button does.
		Run("key Escape");
		Assert.Equal(new[] { "PauseMenu" }, Screens());
		Assert.Equal("Pause", State());
	}

	[Fact]
	public void Job10_PauseMenuRestartAndMainmenu()
	{
		Level(1);
		// The crash gives a nonzero score, so Restart has something to reset.
		CrashOne();
		Assert.NotEqual("0", TextOf("Score"));
		Run("click Pause");
		Run("click Restart");
		Run("wait 0.1");
		Assert.Equal(new[] { "HUD" }, Screens());
		Assert.Equal("0", TextOf("Score"));
		// Restart must also put the zone's enemies back to sleep.
		Assert.DoesNotContain(Find(Zone(true)).GetComponentsInChildren<Enemy>(true), e => e.gameObject.activeSelf);
		Assert.Equal("Gameplay", State());
		Run("click Pause");
		Run("click Mainmenu");
		Run("wait 0.1");
		Assert.Equal(new[] { "MainMenu" }, Screens());
		Assert.Equal("Idle", State());
	}

	[Fact]
	public void Job10_PauseMenuRecordStopAndShareVideo()
	{
		Level(1);
		Run("click Pause");
		// The record button's label shows its state: RECORD while idle, STOP while recording.
		Assert.Equal("RECORD", Find("EveryplayBtn").GetComponentInChildren<Text>().text);
		Assert.False(Active("EveryplayBtnShare"));
		Run("click EveryplayBtn");
		Assert.True(Everyplay.IsRecording());
		Assert.Contains("Recording Started, Click Resume to continue.", Show());
		Run("click Resume");
		Run("click Pause");
		// The label is checked after the pause menu has been reopened.
		Assert.Equal("STOP", Find("EveryplayBtn").GetComponentInChildren<Text>().text);
		Run("click EveryplayBtn");
		Assert.False(Everyplay.IsRecording());
		Assert.Contains("uploaded video", Log.ToString());
		Run("click Resume");
		Run("click Pause");
		// The share button appears only after a recording has been stopped.
		Assert.True(Active("EveryplayBtnShare"));
		Run("click EveryplayBtnShare");
		Assert.Contains("Message: Sharing...", Show());
	}

	/// <summary>Boss gone: six seconds later the finish screen with the run's figures and all that is recorded.</summary>
	[Fact]
	public void Job11_LevelEndShowsRunFiguresAndRecordsProgress()
	{
		// Saved totals of 10 coins and 1000 score show that the run's figures are added to them,
		// not written over them.
		Level(1, false, ("Pref_Coins", 10), ("Pref_Score", 1000));
		CrashOne();
		Run("hit Coin Player");
		int score = One<PointsHandler>().Points;
		Assert.True(score > 0);
		GameManager.I.OnBossDestroyed();
		// The finish screen is timed: 5.9 seconds after the boss is destroyed the HUD is still up,
		// and by 6.1 seconds LevelFinish has replaced it.
		Run("wait 5.9");
		Assert.Equal(new[] { "HUD" }, Screens());
		Run("wait 0.2");
		Assert.Equal(new[] { "LevelFinish" }, Screens());
		var show = Show();
		Assert.Contains("CoinsCount: 1", show);
		Assert.Contains("HostagesCount: 0", show);
		Assert.Contains("EnemiesCount: 1", show);
		Assert.Contains("ScoreCount: " + score, show);
		Assert.Equal(1, PlayerPrefs.GetInt("Pref_Level_2_1_Unlocked"));
		Assert.Equal(score, PlayerPrefs.GetInt("Pref_LevelScore_1"));
		// Totals: 1000 + score, and 10 saved coins + 1 collected = 11. The leaderboard gets the
		// same total score.
		Assert.Equal(1000 + score, PlayerPrefs.GetInt("Pref_Score"));
		Assert.Equal(11, PlayerPrefs.GetInt("Pref_Coins"));
		Assert.Equal(1000 + score, GooglePlayGames.PlayGamesPlatform.Instance.Scores["<LEADERBOARD_SCORE_ID>"]);
		Assert.Equal("1_True", Pref("<ACHIEVEMENT_ACCOMPLISHED_MISSION_I_ID>"));
		// The achievements screen lists seek-and-destroy as 25 enemies, so one kill leaves it
		// False.
		Assert.Equal("1_False", Pref("<ACHIEVEMENT_SEEK_AND_DESTROY_ID>"));
		// 2.5 seconds later the rewarded ad adds 100 coins: 11 + 100 = 111. The prefs hold 111
		// only once the player has left to the main menu.
		Run("wait 2.5");
		Assert.Contains("You have received 100 coins for viewing the advertisement", Show());
		Assert.Equal(111, PlayerProfile.Instance.GetTotalCoins());
		Run("click Ok");
		Run("click close");
		Run("wait 0.1");
		Assert.Equal(new[] { "MainMenu" }, Screens());
		Assert.Equal(111, PlayerPrefs.GetInt("Pref_Coins"));
	}

	[Fact]
	public void Job12_PlayerDeathShowsGameOverAddsTotalsReplayAndBack()
	{
		Level(1, false, ("Pref_Coins", 10));
		CrashOne();
		Run("hit Coin Player");
		int score = HUD.Instance.GetScore();
		// Damage far above full health kills the player at once.
		Player().TakeDamage(1000);
		Assert.Equal("PlayerDied", State());
		Run("wait 2.6");
		Assert.Contains("GameOver", Screens());
		var show = Show();
		Assert.Contains("CoinsCount: 1", show);
		Assert.Contains("EnemiesCount: 1", show);
		Assert.Contains("ScoreCount: " + score, show);
		// No Pref_Score was saved, so the total is this run's score alone.
		Assert.Equal(score, PlayerPrefs.GetInt("Pref_Score"));
		Assert.Equal(1, PlayerPrefs.GetInt("Pref_EnemyDeaths"));
		Assert.False(Active("EveryplayBtn")); // nothing recorded
		Run("click Replay");
		Run("wait 0.1");
		Assert.Equal(new[] { "HUD" }, Screens());
		Assert.Equal("Gameplay", State());
		// A recording is made from Pause before the second death, so the game-over screen offers
		// the upload.
		Run("click Pause");
		Run("click EveryplayBtn");
		Run("click Resume");
		Player().TakeDamage(1000);
		Run("wait 2.6");
		Run("click EveryplayBtn");
		Assert.Contains("uploaded video", Log.ToString());
		Run("click Back");
		Run("wait 0.1");
		Assert.Equal(new[] { "MainMenu" }, Screens());
	}

	[Fact]
	public void Job17_CompletedUploadGives100CoinsWithPopup()
	{
		Level(1, false, ("Pref_Coins", 5));
		Run("click Pause");
		Run("click EveryplayBtn");
		Run("click Resume");
		GameManager.I.OnBossDestroyed();
		// A 6.1-second wait passes the finish delay seen in the level-end test. Uploading from
		// there gives 5 + 100 = 105 coins.
		Run("wait 6.1");
		Assert.True(Active("EveryplayBtn"));
		Run("click EveryplayBtn");
		Assert.Contains("You have received 100 coins for sharing the replay", Show());
		Assert.Equal(105, PlayerProfile.Instance.GetTotalCoins());
	}

	[Fact]
	public void Job17_UploadRewardIsSavedWhenLeavingThroughPause()
	{
		Level(1, false, ("Pref_Coins", 30));
		Run("click Pause");
		Run("click EveryplayBtn");
		Run("click Resume");
		Run("click Pause");
		// Stopping from Pause shows the reward popup. Leaving by Mainmenu must still save 30 + 100
		// = 130 coins.
		Run("click EveryplayBtn");
		Run("wait 0.1");
		Assert.Contains("You have received 100 coins for sharing the replay", Show());
		Run("click Mainmenu");
		Run("wait 1");
		Assert.Equal(130, PlayerPrefs.GetInt("Pref_Coins"));
	}

	[Fact]
	public void Job18_AnalyticsOfLevelStartPowerUpsTimeAndQuit()
	{
		Level(1);
		Run("click PowerUp_Megabomb");
		Run("wait 2");
		Run("click Pause");
		Run("click Restart");
		Run("click Pause");
		Run("click Mainmenu");
		// Each event is searched for in the log with the analytics prefix; their order is not
		// checked.
		var log = Log.ToString();
		foreach (var e in new[] { "LogEvent :: page_view :: page = level_selection", "LogEvent :: page_nav :: btn_name = Start :: from = level_selection :: to = gameplay",
			"LogEvent :: level_start :: level = 1 :: sub_level = 1", "BeginLogEvent :: level_1_1", "LogEvent :: use_powerup :: power_name = PowerUp_Megabomb",
			"LogEvent :: page_view :: page = pause", "EndLogEvent :: level_1_1 :: level = 1 :: sub_level = 1 :: seconds", "LogEvent :: replay",
			"LogEvent :: level_quit :: level = 1 :: sub_level = 1" })
			Assert.Contains(":: PrivadorAnalytics :: " + e, log);
	}

	[Fact]
	public void Job19_EnemyAndBossDataSavedFromServerOverrideData()
	{
		Level(1);
		// The bundled data gives this plane 20 health before any override.
		Assert.Equal(20, EnemyController.Instance.GetEnemyData(EEnemyType.NonFiringEnemyPlane).levelData[0].Health);
		// The JSON is edited by exact text replacement. If the data files' formatting differs,
		// Replace changes nothing and the 777 and 333 asserts fail.
		var enemy = Make.Data("EnemyData.json").Replace("\"Health\": 20,", "\"Health\": 777,");
		var boss = Make.Data("BossData.json").Replace("\"health\": 100,", "\"health\": 333,");
		EnemyController.Instance.SaveDataFromServer(enemy);
		One<EnemyBosses>().SaveDataFromServer(boss);
		// An empty answer from the server must leave the saved override in place, as the 777 after
		// Restart proves.
		EnemyController.Instance.SaveDataFromServer("");
		Run("click Pause");
		Run("click Restart");
		Run("wait 0.1");
		Assert.Equal(777, EnemyController.Instance.GetEnemyData(EEnemyType.NonFiringEnemyPlane).levelData[0].Health);
		GameManager.I.SpawnBoss();
		Run("wait 3.1");
		Assert.Equal(333, One<EnemyBosses>().WeaponStages[0].Weapons[0].health);
	}
}
