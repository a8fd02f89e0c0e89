/*
 * Lays out each level's enemy zones and builds its boss; every enemy and the boss start inactive.
 * BuildZones places ten EnemyTrigger zones along z and fills each one with planes or ground and
 * sea enemies, picked from the level's rows of the two tables. BuildEnemy gives each enemy the
 * component class, movement, collider child and weapons its type calls for. BuildBoss makes a
 * two-stage boss whose weapons come from the same Gun helper. Both rely on the enemy bullet and
 * missile prefabs set by RegisterPrefabs, so that must run before a level is built.
 */
using UnityEngine;
using UnityStandardAssets.Utility;

/// <summary>
/// The enemies of the Level scenes: the enemy zones along the way (EnemyTrigger with its planes and
/// its ground or sea enemies) and the level's boss, kept inactive for the BossSpawner.
/// </summary>
public static partial class LevelScenes
{
	/// <summary>
	/// Zone z, counting from 0, sits at FirstZone + z * ZoneSpacing along z. Zone_1 is at 700,
	/// Zone_2 at 1050 and Zone_10 at 3850.
	/// </summary>
	const float FirstZone = 700f;
	const float ZoneSpacing = 350f;

	/// <summary>The planes and the ground (or, on water levels, sea) enemies of each level, level 1 first.</summary>
	static readonly EEnemyType[][] airEnemies = {
		new[] { EEnemyType.NonFiringEnemyPlane, EEnemyType.PrimaryMachineGunPlane },
		new[] { EEnemyType.PrimaryMachineGunPlane, EEnemyType.PrimaryMissilePlane },
		new[] { EEnemyType.PrimaryMachineGunPlane, EEnemyType.SecondaryMachineGunPlane, EEnemyType.MiniBomberPlane_1 },
		new[] { EEnemyType.SecondaryMachineGunPlane, EEnemyType.PrimaryMissilePlane },
		new[] { EEnemyType.SecondaryMachineGunPlane, EEnemyType.SecondaryMissilePlane, EEnemyType.MiniBomberPlane_1 },
		new[] { EEnemyType.SecondaryMissilePlane, EEnemyType.MiniBomberPlane_2 },
		new[] { EEnemyType.MiniBomberPlane_1, EEnemyType.MiniBomberPlane_2, EEnemyType.SecondaryMachineGunPlane },
		new[] { EEnemyType.SecondaryMissilePlane, EEnemyType.MiniBomberPlane_2 },
	};
	/// <summary>
	/// Row level - 1 gives the level's ground enemies; rows 2, 4 and 8 hold ships. Both tables need
	/// one row for each of levels 1 to 8, or BuildZones indexes past their end.
	/// </summary>
	static readonly EEnemyType[][] groundEnemies = {
		new[] { EEnemyType.GroundPrimaryGunTank, EEnemyType.GroundPrimaryArtillaryGun },
		new[] { EEnemyType.Ship_Enemy_Small, EEnemyType.Ship_Enemy_Big },
		new[] { EEnemyType.GroundPrimaryGunTank, EEnemyType.GroundPrimaryMissileTank, EEnemyType.GroundPrimaryMissilePad },
		new[] { EEnemyType.Ship_Enemy_Small, EEnemyType.Ship_Enemy_Big },
		new[] { EEnemyType.GroundSecondaryGunTank, EEnemyType.GroundSecondaryArtillaryGun, EEnemyType.GroundPrimaryMissilePad },
		new[] { EEnemyType.GroundSecondaryMissileTank, EEnemyType.GroundSecondaryMissilePad, EEnemyType.GroundSecondaryArtillaryGun },
		new[] { EEnemyType.GroundSecondaryGunTank, EEnemyType.GroundSecondaryMissileTank, EEnemyType.GroundSecondaryMissilePad },
		new[] { EEnemyType.Ship_Enemy_Small, EEnemyType.Ship_Enemy_Big, EEnemyType.Ship_Enemy_Small },
	};

	/// <summary>
	/// The zones in order: 'A' planes that fly in by themselves, 'M' planes released one by one along a
	/// path, 'G' ground or sea enemies; Hard zones only spawn on the Hard difficulty.
	/// </summary>
	static readonly (char kind, GameConst.Difficulty difficulty)[] zones = {
		('A', GameConst.Difficulty.Normal), ('G', GameConst.Difficulty.Normal), ('M', GameConst.Difficulty.Hard),
		('G', GameConst.Difficulty.Hard), ('A', GameConst.Difficulty.Normal), ('G', GameConst.Difficulty.Normal),
		('M', GameConst.Difficulty.Hard), ('A', GameConst.Difficulty.Normal), ('G', GameConst.Difficulty.Normal),
		('A', GameConst.Difficulty.Normal),
	};

	static void BuildZones(int level, bool water)
	{
		// level is 1-based, so level 1 reads row 0 of each table.
		var air = airEnemies[level - 1];
		var ground = groundEnemies[level - 1];
		for (int z = 0; z < zones.Length; z++)
		{
			string name = "Zone_" + (z + 1);
			var zone = At(Make.Go(name), new Vector3(0, 0, FirstZone + z * ZoneSpacing));
			// The zone's trigger box is 300 wide, 300 high and 50 deep.
			Box(zone, new Vector3(300, 300, 50));
			var trigger = Make.Add<EnemyTrigger>(zone);
			trigger.triggerType = zones[z].difficulty;
			Make.Set(trigger, "m_ProbabilityToSpawn", 1f);
			int count = 0;
			switch (zones[z].kind)
			{
				case 'A':
					// Three planes in a row at x -40, 0 and 40, with the middle one 30 further
					// along z. Types rotate through the level's row starting at index z. For
					// example, level 1 Zone_1 (z 0) gets NonFiringEnemyPlane,
					// PrimaryMachineGunPlane, NonFiringEnemyPlane.
					for (int i = 0; i < 3; i++)
						BuildEnemy(zone.transform, name + "_Plane_" + (i + 1), air[(z + i) % air.Length], level, EEnemyTransition.AUTOMATIC,
							new Vector3(-40 + 40 * i, 0, 30 * (i % 2)), 180);
					count = 3;
					break;
				case 'M':
					// All four planes are given this one path list, and its points are added only
					// after the planes are built.
					var path = new List<Transform>();
					// All four start at x -120, and their types rotate through the row from index
					// z as in 'A' zones. GetComponent finds the tracker because every air type
					// reaches BuildEnemy's plane branch, which adds it for MANUAL planes.
					for (int i = 0; i < 4; i++)
						BuildEnemy(zone.transform, name + "_Plane_" + (i + 1), air[(z + i) % air.Length], level, EEnemyTransition.MANUAL,
							new Vector3(-120, 0, 0), 180).GetComponent<WaypointProgressCustomTracker>().waypoints = path;
					var points = Child(name + "_Path", zone.transform);
					// Path points, relative to the zone: from the start spot ahead and across to x
					// 120, ending at z -1200.
					foreach (var p in new[] { new Vector3(-120, 0, -50), new Vector3(0, 0, -200), new Vector3(120, 0, -350), new Vector3(120, 0, -1200) })
						path.Add(At(Make.Go(name + "_Path_" + (path.Count + 1), points.transform), p).transform);
					count = 4;
					break;
				case 'G':
					// Three enemies at x -30, 0 and 30 on GroundY. The name says Ship_ or Ground_
					// from the water flag, while the actual type comes from the ground row.
					for (int i = 0; i < 3; i++)
						BuildEnemy(zone.transform, name + "_" + (water ? "Ship_" : "Ground_") + (i + 1), ground[(z + i) % ground.Length], level, EEnemyTransition.AUTOMATIC,
							new Vector3(-30 + 30 * i, GroundY, 0), 180);
					count = 3;
					break;
			}
			// totalEnemies equals the number built in this zone: 3 for 'A' and 'G', 4 for 'M'.
			Make.Set(trigger, "totalEnemies", count);
		}
	}

	/// <summary>
	/// An enemy (inactive until its zone releases it) of the class that goes with its type, its weapons
	/// and its collider child that passes contacts on.
	/// </summary>
	static GameObject BuildEnemy(Transform zone, string name, EEnemyType type, int level, EEnemyTransition transition, Vector3 pos, float yaw)
	{
		var go = At(Make.Go(name, zone), pos, yaw);
		Enemy enemy;
		var guns = new List<Vector3>();
		bool turret = true;
		// turret is cleared only in the plane branch, so every ground or ship enemy mounts each
		// weapon on its own pivot. missiles marks the six missile types, which get launchers
		// instead of machine guns.
		bool missiles = type == EEnemyType.PrimaryMissilePlane || type == EEnemyType.SecondaryMissilePlane
			|| type == EEnemyType.GroundPrimaryMissileTank || type == EEnemyType.GroundSecondaryMissileTank
			|| type == EEnemyType.GroundPrimaryMissilePad || type == EEnemyType.GroundSecondaryMissilePad;
		switch (type)
		{
			// Each case picks the enemy class and the local gun positions. Tanks, sentry guns and
			// missile pads each get one gun 3 up.
			case EEnemyType.GroundPrimaryGunTank: case EEnemyType.GroundSecondaryGunTank:
			case EEnemyType.GroundPrimaryMissileTank: case EEnemyType.GroundSecondaryMissileTank:
				enemy = Make.Add<Tank>(go);
				guns.Add(new Vector3(0, 3, 0));
				break;
			case EEnemyType.GroundPrimaryArtillaryGun: case EEnemyType.GroundSecondaryArtillaryGun:
				enemy = Make.Add<SentryGun>(go);
				guns.Add(new Vector3(0, 3, 0));
				break;
			case EEnemyType.GroundPrimaryMissilePad: case EEnemyType.GroundSecondaryMissilePad:
				enemy = Make.Add<MissilePad>(go);
				guns.Add(new Vector3(0, 3, 0));
				break;
			// Ships get an empty canonTransfrom list. Small ships have one gun; big ships have
			// two, 10 ahead and 10 behind.
			case EEnemyType.Ship_Enemy_Small:
				enemy = Make.Add<NormalEnemyShip>(go);
				Make.Set(enemy, "canonTransfrom", new List<Transform>());
				guns.Add(new Vector3(0, 4, 5));
				break;
			case EEnemyType.Ship_Enemy_Big:
				enemy = Make.Add<EnemyShipTypeBig>(go);
				Make.Set(enemy, "canonTransfrom", new List<Transform>());
				guns.Add(new Vector3(0, 4, 10));
				guns.Add(new Vector3(0, 4, -10));
				break;
			default:
				// Every type not listed above, which means every plane, becomes an EnemyPlane.
				// AUTOMATIC planes move by AutoMoveAndRotate; MANUAL ones follow waypoints at
				// speed 60. NonFiringEnemyPlane adds no gun, so it ends up with no weapon.
				enemy = Make.Add<EnemyPlane>(go);
				if (transition == EEnemyTransition.AUTOMATIC)
					Make.Add<AutoMoveAndRotate>(go);
				else
					Make.Add<WaypointProgressCustomTracker>(go).speed = 60;
				if (type != EEnemyType.NonFiringEnemyPlane)
					guns.Add(new Vector3(0, 0, 6));
				turret = false;
				break;
		}
		// Type, level and transition are written into the enemy's private fields by name.
		Make.Set(enemy, "enemyType", type);
		Make.Set(enemy, "enemyLevel", level);
		Make.Set(enemy, "enemytransition", transition);

		// The 20-unit box that carries EnemyCollider sits on a child; the enemy's own object gets
		// no collider here.
		var col = Child(name + "_Collider", go.transform);
		Box(col, new Vector3(20, 20, 20));
		Make.Add<EnemyCollider>(col);

		// For a turret type, gun i gets a pivot Turret_i at its position, and the weapon sits at
		// the pivot's origin. A plane's gun sits directly on the plane. Example: Ship_Enemy_Big
		// gets Turret_1 and Turret_2 at z 10 and -10, each with a MachineGun firing enemyBullet
		// (interval 1.5, burst 3, damage 5, speed 150).
		for (int i = 0; i < guns.Count; i++)
		{
			var parent = go.transform;
			if (turret)
				parent = At(Make.Go("Turret_" + (i + 1), go.transform), guns[i]).transform;
			var bullet = missiles ? enemyMissile : enemyBullet;
			if (missiles)
				Gun<Weapon>(parent, "Launcher_" + (i + 1), turret ? Vector3.zero : guns[i], 0, bullet, 3f, 1, 10, 80, 1);
			else
				Gun<MachineGun>(parent, "Gun_" + (i + 1), turret ? Vector3.zero : guns[i], 0, bullet, 1.5f, 3, 5, 150, 1);
		}
		// Deactivated only after all its children and components are in place.
		go.SetActive(false);
		return go;
	}

	/// <summary>
	/// The level's boss: a root tagged "EnemyBoss" (inactive until the BossSpawner brings it out) whose
	/// first child holds EnemyBosses, with two stages of two weapons on turret pivots; the carriers of the
	/// water levels have each turret on a base with the "Collider" the stage switches on.
	/// </summary>
	static GameObject BuildBoss(int level, bool water)
	{
		// The tag is on the root, while the boss component sits on the child body named after the
		// water flag.
		var root = Make.Go("Boss", null, "EnemyBoss");
		var body = Child(water ? "AircraftCarrier" : "BomberPlane", root.transform);
		var boss = Make.Add<EnemyBosses>(body);
		// The boss type is the level minus one, so level 1 uses EBossType value 0 and level 8
		// value 7.
		Make.Set(boss, "eBossType", (EnemyBosses.EBossType)(level - 1));
		Make.Set(boss, "bossDataJson", Make.TextAsset("BossData.json"));
		Make.Set(boss, "position", new Vector2(-50, 50));
		Make.Set(boss, "strafeSpeed", 20f);
		Make.Set(boss, "moveSpeedBeforeActive", 40f);
		Make.Set(boss, "lookAtSpeed", 2f);
		// Two stages of two weapons each. Stage 1 has machine guns at z -10 and stage 2 has
		// launchers at z 10, each pair at x -15 and 15. This gives the ids 1_1, 1_2, 2_1 and 2_2.
		for (int s = 0; s < 2; s++)
		{
			var stage = new BossWeapons();
			for (int w = 0; w < 2; w++)
			{
				string id = (s + 1) + "_" + (w + 1);
				var pos = new Vector3(w == 0 ? -15 : 15, 0, s == 0 ? -10 : 10);
				Transform pivotParent = body.transform;
				// On water levels each weapon stands on a TurretBase at that spot, whose Collider
				// child is a 12x40x12 box with WeaponCollider. The pivot then moves to 4 up on the
				// base.
				if (water)
				{
					var turretBase = At(Make.Go("TurretBase_" + id, body.transform), pos);
					Box(Child("Collider", turretBase.transform), new Vector3(12, 40, 12)).AddComponent<WeaponCollider>();
					pivotParent = turretBase.transform;
					pos = new Vector3(0, 4, 0);
				}
				var pivot = At(Make.Go("Turret_" + id, pivotParent), pos, 180);
				var weapon = s == 0
					? Gun<MachineGun>(pivot.transform, "BossGun_" + id, Vector3.zero, 0, enemyBullet, 1.5f, 3, 5, 150, 1)
					: Gun<Weapon>(pivot.transform, "BossLauncher_" + id, Vector3.zero, 0, enemyMissile, 3f, 1, 10, 80, 1);
				// On land the box goes on the weapon object itself, with no WeaponCollider.
				if (!water)
					Box(weapon.gameObject, new Vector3(12, 40, 12));
				stage.Weapons.Add(new EnemyBossWeapon { weapon = weapon });
			}
			boss.WeaponStages.Add(stage);
		}
		// The root starts inactive and is returned to BuildLevel, which stores it in the
		// BossSpawner's boss field.
		root.SetActive(false);
		return root;
	}
}
