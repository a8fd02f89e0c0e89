using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using E = EventManager.eGameEvents;

/// <summary>Jobs 13 and 14, and the rules the level jobs rest on: missions, unlocks, pickups, zones, the boss.</summary>
public class RuleTests : GameTest
{
	static bool[] Results(MissionHandler mh) => mh.GetMissionResults().Select(r => r.GetResult()).ToArray();

	/// <summary>Normal: KillEnemy (at least all), RescueHostages (exactly all), CollectAllCoins (exactly all dispensed).</summary>
	[Fact]
	public void MissionResults_KillRescueCollect()
	{
		Menu();
		var mh = One<MissionHandler>();
		mh.LoadMission(1, 1);
		SetVar("TotalEnemies", 2);
		SetVar("TotalHostages", 1);
		SetVar("TotalCoins", 2);
		Raise(E.EnemyKilledOrRecycle);
		Raise(E.CollectCoin);
		Assert.Equal(new[] { false, false, false }, Results(mh));
		Raise(E.EnemyKilledOrRecycle);
		Raise(E.EnemyKilledOrRecycle);
		Raise(E.HostageRescued);
		Raise(E.CollectCoin);
		Assert.Equal(new[] { true, true, true }, Results(mh));
		Raise(E.HostageRescued);
		Raise(E.CollectCoin);
		Assert.Equal(new[] { true, false, false }, Results(mh));
	}

	/// <summary>Hard: NoDamage, RescueHostages_NoDamage, KillAllEnemy_NoDamage; one hit fails all three; reloading starts afresh.</summary>
	[Fact]
	public void MissionResults_NoDamageCombinations()
	{
		Menu();
		var mh = One<MissionHandler>();
		mh.LoadMission(1, 2);
		SetVar("TotalEnemies", 1);
		SetVar("TotalHostages", 1);
		Assert.Equal(new[] { true, false, false }, Results(mh));
		Raise(E.HostageRescued);
		Assert.Equal(new[] { true, true, false }, Results(mh));
		Raise(E.EnemyKilledOrRecycle);
		Assert.Equal(new[] { true, true, true }, Results(mh));
		Raise(E.PlayerDamage, 5);
		Assert.Equal(new[] { false, false, false }, Results(mh));
		mh.LoadMission(1, 2);
		Raise(E.HostageRescued);
		Raise(E.EnemyKilledOrRecycle);
		Assert.Equal(new[] { true, true, true }, Results(mh));
	}

	[Fact]
	public void Job13_MissionsJudgedAtLevelEndAndSaved()
	{
		Level(1);
		CrashOne();
		GameManager.I.OnBossDestroyed();
		Run("wait 6.1");
		var lh = One<LevelHandler>();
		Assert.Equal(new[] { false, true, false }, lh.GetMissions(1, 1));
		Assert.Equal(new[] { 0, 1, 0 }, Enumerable.Range(0, 3).Select(i => PlayerPrefs.GetInt("Pref_Level_1_1_Mission_" + i)));
		Assert.False(lh.IsLevelUnlocked(1, 2));
	}

	/// <summary>
	/// At the level's end: all three missions of the place done unlock its next difficulty; finishing alive
	/// unlocks the next level at the same difficulty; there is nothing beyond level 8 and Hard.
	/// </summary>
	[Theory]
	[InlineData(3, 1, true, true)]
	[InlineData(3, 1, false, false)]
	[InlineData(8, 2, true, false)]
	public void LevelFinished_UnlockRules(int level, int sub, bool missionsDone, bool died)
	{
		var done = Enumerable.Range(0, 3).Select(i => ("Pref_Level_" + level + "_" + sub + "_Mission_" + i, missionsDone ? 1 : 0));
		Level(level, sub == 2, done.ToArray());
		SetVar("TotalEnemies", missionsDone ? 0 : 5); // 5 fails this run's kill mission
		SetVar("PlayerDied", died);
		GameManager.I.TransitionToState(EAirliftStates.LevelEnd);
		Assert.Equal(new[] { "LevelFinish" }, Screens());
		var lh = One<LevelHandler>();
		Assert.Equal(missionsDone, lh.IsLevelUnlocked(level, 2));
		Assert.Equal(!died && level < 8, lh.IsLevelUnlocked(level + 1, sub));
		Assert.Equal(!died && level < 8 ? 1 : 0, PlayerPrefs.GetInt("Pref_Level_" + (level + 1) + "_" + sub + "_Unlocked"));
	}

	/// <summary>Pickups are picked by weight (each owns a slice of the total; all 0 gives health) up to the level's cap.</summary>
	[Theory]
	[InlineData(0, 0, 1, 0, "ShieldPickup")]
	[InlineData(0, 0, 0, 1, "MegabombPickup")]
	[InlineData(0, 3, 0, 0, "RocketBarragePickup")]
	[InlineData(0, 0, 0, 0, "HealthPickup")]
	public void SpawnCollectable_WeightedPickUpToCap(float health, float barrage, float shield, float bomb, string expected)
	{
		Level(1);
		var data = One<LevelHandler>().GetLevelDataBasedOnDifficulty();
		(data.Health, data.RocketBarrage, data.Shield, data.MegaBomb, data.NoOfCollectables) = (health, barrage, shield, bomb, 2);
		for (int i = 0; i < 3; i++)
			Call(GameManager.I, "SpawnCollectable", new Vector3(0, 0, 200));
		var pickups = EngineHost.SceneObjects.Where(g => g.activeInHierarchy && g.GetComponent<CollectableItem>() != null).ToList();
		Assert.Equal(2, pickups.Count);
		Assert.All(pickups, p => Assert.Equal(expected, p.tag));
		Assert.Equal(2, Var("CollectablesSpawned"));
	}

	/// <summary>
	/// A zone releases its group when reached if its difficulty is not above the chosen one and its roll
	/// passes, counting its enemies; after totalEnemiesPattern - 1 groups a zone brings the boss instead.
	/// Killing a whole group pays its bonus.
	/// </summary>
	[Fact]
	public void EnemyTrigger_SpawnConditionsBossAndGroupBonus()
	{
		Level(1);
		var zones = EngineHost.SceneObjects.Select(g => g.GetComponent<EnemyTrigger>()).Where(t => t != null).ToList();
		var normal = zones.Where(t => t.triggerType == GameConst.Difficulty.Normal).Select(t => t.name).ToList();
		var hard = zones.First(t => t.triggerType == GameConst.Difficulty.Hard).name;
		int Enemies(string zone) => Find(zone).GetComponentsInChildren<Enemy>(true).Length;
		bool Released(string zone) => Find(zone).GetComponentsInChildren<Enemy>().Length > 0;
		Make.Set(Find(normal[1]).GetComponent<EnemyTrigger>(), "m_ProbabilityToSpawn", 0f);

		Run("hit EnemyTriggerBox " + normal[0]);
		Assert.True(Released(normal[0]));
		Assert.Equal(Enemies(normal[0]), Var("TotalEnemies"));
		Run("hit EnemyTriggerBox " + hard); // Hard zone on Normal
		Run("hit EnemyTriggerBox " + normal[1]); // roll fails
		Assert.False(Released(hard) || Released(normal[1]));
		Assert.Equal(1, Var("EnemiesSpawned"));
		Run("hit EnemyTriggerBox " + normal[2]);
		Run("hit EnemyTriggerBox " + normal[3]);
		Assert.Equal(3, Var("EnemiesSpawned")); // totalEnemiesPattern 4 - 1
		Assert.Equal(Enemies(normal[0]) + Enemies(normal[2]) + Enemies(normal[3]), Var("TotalEnemies"));
		Run("hit EnemyTriggerBox " + normal[4]);
		Assert.False(Released(normal[4]));
		Run("wait 3.1");
		Assert.True(Active("Boss"));
		Assert.Equal(true, Var("BossSpawned"));

		var points = One<PointsHandler>();
		int before = points.Points;
		foreach (var enemy in Find(normal[0]).GetComponentsInChildren<Enemy>())
			Hit(enemy, "Player");
		Assert.Equal(HUD.Instance.GetScore() + 500, points.Points - before);
	}

	/// <summary>The boss fights stage by stage: only the current stage's weapons take damage; the last stage's end destroys it.</summary>
	[Fact]
	public void Boss_StageProgressThenLevelFinish()
	{
		Level(1);
		GameManager.I.SpawnBoss();
		Run("wait 3.1");
		var boss = One<EnemyBosses>();
		Run("wait 30");
		Assert.True(Active("BossGun_1_1"));
		Assert.False(Active("BossLauncher_2_1"));
		var stages = boss.WeaponStages;
		Raise(E.BossWeaponDamaged, stages[1].Weapons[0].weapon, 100000);
		Assert.Equal(0, boss.GetCurrentStage);
		Raise(E.BossWeaponDamaged, stages[0].Weapons[0].weapon, 60);
		Raise(E.BossWeaponDamaged, stages[0].Weapons[1].weapon, 100000);
		Assert.Equal(0, boss.GetCurrentStage);
		Raise(E.BossWeaponDamaged, stages[0].Weapons[0].weapon, 60);
		Assert.Equal(1, boss.GetCurrentStage);
		Assert.True(Active("BossLauncher_2_1"));
		Raise(E.BossWeaponDamaged, stages[1].Weapons[0].weapon, 100000);
		Raise(E.BossWeaponDamaged, stages[1].Weapons[1].weapon, 100000);
		Assert.False(Active("BomberPlane"));
		Run("wait 6.1");
		Assert.Equal(new[] { "LevelFinish" }, Screens());
	}

	[Fact]
	public void Job14_TutorialCheckpointsAdvanceByTimeAndEventsThenEnd()
	{
		Menu(("Pref_Coins", 300), ("HEALTH_LEVEL", 2));
		Run("click Start");
		var tut = One<TutorialManager>();
		Run("wait 1");
		Assert.Equal(TutorialManager.messages[1], TextOf("TutorialText"));
		Run("wait 10");
		Assert.Equal(3, tut.stage);
		Run("wait 20");
		Assert.Equal(3, tut.stage); // waits for the player to move
		Run("drag 60 20 3.5");
		Assert.Equal(4, tut.stage);
		Run("wait 7");
		Assert.Equal(5, tut.stage);
		for (int i = 1; i <= 4; i++)
		{
			Assert.Equal(5, tut.stage);
			Run("hit EnemySet1_Plane_" + i + " PlayerBullet");
		}
		Run("wait 0.1");
		Assert.Equal(6, tut.stage);
		Run("wait 18");
		Assert.Equal(8, tut.stage);
		Assert.True(Active("Hostage_1"));
		Run("stay Hostage_1_Collider Player 3.5");
		Assert.Equal(9, tut.stage);
		Run("wait 21");
		Assert.Equal(11, tut.stage);
		Run("click PowerUp_Megabomb");
		for (int i = 1; i <= 5; i++)
			Run("hit EnemySet2_Plane_" + i + " Megabomb");
		Run("wait 0.1");
		Assert.Equal(12, tut.stage);
		Run("wait 11");
		Assert.Equal(1, PlayerPrefs.GetInt("TUT_COMPLETE"));
		Assert.Equal(0, PlayerPrefs.GetInt("Pref_Coins"));
		Assert.Equal(0, PlayerPrefs.GetInt("HEALTH_LEVEL"));
		Assert.Equal(new[] { "MainMenu" }, Screens());
	}
}
