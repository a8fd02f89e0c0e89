using Privador.UI;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Utility;

/// <summary>
/// The "Tutorial" and "Level_1".."Level_8" scenes, built in code as their scene files would hold
/// them: the player, the main camera with its trigger boxes and boss waypoints, the level UI, the
/// managers and pools, the tiler, the boss and the enemy zones. Contacts come from the host's
/// commands (there is no physics); the boxes only give the places.
/// </summary>
public static partial class LevelScenes
{
	/// <summary>Camera scroll per frame (CameraMovement moves a fixed amount each frame).</summary>
	const float CameraSpeed = 0.5f;
	const float CameraHeight = 100f;
	const float PlayerAhead = 60f;
	const float GroundY = -40f;

	public static void BuildTutorial()
	{
		var camera = BuildCamera(false);
		var player = BuildPlayer();
		camera.GetComponent<CameraMovement>().player = player;
		BuildManagers(false);
		var hud = BuildUI(camera.GetComponent<Camera>(), true);

		var manager = Make.Go("TutorialManager", null, "TutorialManager");
		var tutorial = Make.Add<TutorialManager>(manager);
		Make.Add<TutorialTriggers>(Child("TutorialTriggers", manager.transform));

		var set1 = Child("EnemySet1", manager.transform);
		for (int i = 0; i < 5; i++)
			TutorialPlane(set1.transform, "EnemySet1_Plane_" + (i + 1), new Vector3(-40 + 20 * i, 0, 30 * (i % 2)), 180, 40);
		var set2 = Child("EnemySet2", manager.transform);
		for (int i = 0; i < 6; i++)
			TutorialPlane(set2.transform, "EnemySet2_Plane_" + (i + 1), new Vector3(-20 * (i % 3), 0, 40 * i), 120, 60);
		var hostages = Child("HostageSet", manager.transform);
		for (int i = 0; i < 2; i++)
			At(Hostage("Hostage_" + (i + 1), hostages.transform), new Vector3(-20 + 40 * i, 0, 40 * i));
		set1.SetActive(false);
		set2.SetActive(false);
		hostages.SetActive(false);
		Make.Set(tutorial, "enemySet1", set1);
		Make.Set(tutorial, "enemySet2", set2);
		Make.Set(tutorial, "hostageSet", hostages);
		Make.Set(tutorial, "ScoreLabel", hud.gameObject.FindInChildren("ScoreLabel"));
		Make.Set(tutorial, "ScoreText", hud.gameObject.FindInChildren("Score"));
	}

	static void TutorialPlane(Transform set, string name, Vector3 pos, float yaw, float speed)
	{
		var plane = At(Make.Go(name, set), pos, yaw);
		Box(plane, new Vector3(20, 20, 20));
		var fly = Make.Add<SimpleFlyingEnemies>(plane);
		fly.rotation = yaw;
		fly.speed = speed;
	}

	public static void BuildLevel(int level)
	{
		bool water = System.Array.IndexOf(GameConst.WaterLevel, level) >= 0;
		var camera = BuildCamera(water);
		var player = BuildPlayer();
		camera.GetComponent<CameraMovement>().player = player;
		BuildManagers(water);
		BuildUI(camera.GetComponent<Camera>(), false);

		var spawner = Make.Add<BossSpawner>(Make.Go("BossSpawner", null, "BossSpawner"));
		Make.Set(spawner, "boss", BuildBoss(level, water));

		BuildZones(level, water);
	}

	/// <summary>
	/// The main camera moving on along z, with the player's trigger box (enemies and zones it reaches
	/// wake up), the play bounds, the chunk trigger (tiles it leaves are removed) and the boss waypoints.
	/// </summary>
	static GameObject BuildCamera(bool water)
	{
		var camera = Make.Go("Main Camera", null, "MainCamera");
		camera.transform.position = new Vector3(0, CameraHeight, 0);
		Make.Add<Camera>(camera);
		Make.Add<CameraMovement>(camera).Speed = CameraSpeed;

		var ahead = new Vector3(0, -CameraHeight, 300);
		Box(At(Make.Go("EnemyTriggerBox", camera.transform, "EnemyTriggerBox"), ahead), new Vector3(300, 300, 700));
		Box(At(Make.Go("Boundingbox", camera.transform, "Boundingbox"), ahead), new Vector3(400, 400, 800));
		var chunk = At(Make.Go("LevelChunkTrigger", camera.transform), ahead);
		Box(chunk, new Vector3(300, 300, 800));
		Make.Add<LevelChunkTrigger>(chunk);

		var points = Child("BossWayPoint", camera.transform, "BossWayPoint");
		float y = (water ? GroundY : 0) - CameraHeight;
		At(Make.Go("BossWayPoint_1", points.transform), new Vector3(0, y, 800));
		At(Make.Go("BossWayPoint_2", points.transform), new Vector3(0, y, 550));
		At(Make.Go("BossWayPoint_3", points.transform), new Vector3(0, y, 400));
		return camera;
	}

	/// <summary>
	/// The player (tag and name "Player") ahead of the camera: main and secondary cannons and the
	/// missile launcher, the megabomb child, the rocket barrage (off until used) and the shield.
	/// </summary>
	static GameObject BuildPlayer()
	{
		var go = Make.Go("Player", null, "Player", typeof(Rigidbody));
		go.transform.position = new Vector3(0, 0, PlayerAhead);
		Box(go, new Vector3(12, 12, 12));
		var player = Make.Add<Player>(go);
		Make.Set(player, "mainCannon", Gun<MachineGun>(go.transform, "MainCannon", new Vector3(0, 0, 6), 0, playerBullet, 0.5f, 3, 10, 400, 1));
		Make.Set(player, "secondaryCannon", Gun<MachineGun>(go.transform, "SecondaryCannon", new Vector3(4, 0, 4), 0, playerBullet, 1f, 2, 5, 400, 1));
		Make.Set(player, "missileLauncher", Gun<Weapon>(go.transform, "MissileLauncher", new Vector3(-4, 0, 4), 0, playerMissile, 3f, 1, 30, 150, 3));

		var bomb = Child("Megabomb", go.transform, GameConst.Tag.Megabomb);
		Box(bomb, new Vector3(300, 300, 600), new Vector3(0, 0, 250));
		bomb.SetActive(false);

		var barrage = Child("Barrage", go.transform);
		var bc = Make.Add<BarrageController>(barrage);
		bc.missileObject = barrageShell.transform;
		bc.shellSpeed = 200;
		for (int i = 0; i < 4; i++)
			At(Make.Go("BarrageGun_" + (i + 1), barrage.transform), new Vector3(-30 + 20 * i, 0, 10));
		barrage.SetActive(false);

		var shield = Child("Shield", go.transform);
		shield.SetActive(false);
		Make.Set(player, "shieldObject", shield);

		Make.Add<PlayerHealthIndicator>(Make.Go("PlayerHealthIndicator")).offsetVector = new Vector3(0, 0, -12);
		return go;
	}

	/// <summary>A weapon firing from its "Muzzle" child, with the data an inspector would show.</summary>
	static Weapon Gun<T>(Transform parent, string name, Vector3 pos, float yaw, GameObject bullet, float interval, int burst, int damage, float speed, float turn) where T : Weapon
	{
		var go = At(Make.Go(name, parent), pos, yaw);
		var muzzle = Child("Muzzle", go.transform);
		var weapon = Make.Add<T>(go);
		var data = new WeaponsData();
		Make.Set(data, "m_fireInterval", interval);
		Make.Set(data, "m_maxBulletAtATime", burst);
		Make.Set(data, "m_DamagePerBullet", damage);
		Make.Set(data, "m_BulletSpeed", speed);
		Make.Set(data, "m_BulletTurnSpeed", turn);
		Make.Set(weapon, "m_WeaponData", data);
		Make.Set(weapon, "bulletPrefab", bullet.transform);
		Make.Set(weapon, "bulletSpawnTransform", muzzle.transform);
		Make.Set(weapon, "autoFire", true);
		return weapon;
	}

	/// <summary>The enemy data, the pools (bullets, effects, pickups), the tiler and the clouds.</summary>
	static void BuildManagers(bool water)
	{
		var controller = Make.Add<EnemyController>(Make.Go("EnemyController"));
		Make.Set(controller, "enemyDataJson", Make.TextAsset("EnemyData.json"));
		Make.Go("BulletGroup", null, "BulletGroup");
		var bullets = Make.Add<BulletRecycler>(Make.Go("BulletRecycler"));
		Make.Set(bullets, "bulletPrefabs", new List<GameObject> { playerBullet, playerMissile, enemyBullet, enemyMissile });
		Make.Set(bullets, "bulletsPerPrefab", 60);

		var vfx = Make.Add<VisualEffectsHandler>(Make.Go("VisualEffectsHandler"));
		Make.Set(vfx, "particlePrefabs", new List<GameObject>(effects));

		var ch = Make.Add<CollectableHandler>(Make.Go("CollectableHandler", null, GameConst.Tag.CollectibleHandler));
		Make.Set(ch, "coinPrefab", coin);
		Make.Set(ch, "healthPrefab", healthPickup);
		Make.Set(ch, "rocketBarragePrefab", barragePickup);
		Make.Set(ch, "shieldPrefab", shieldPickup);
		Make.Set(ch, "megaBombPrefab", megabombPickup);
		Make.Set(ch, "floatingTextPrefab", floatingText);

		var tiler = Make.Go("LevelTiler", null, "LevelTiler");
		tiler.transform.position = new Vector3(0, GroundY, -200);
		Tiler(tiler, water ? coastTile : landTile, 4);

		var cloudsHandler = Make.Add<CloudsHandler>(Make.Go("CloudsHandler"));
		Make.Set(cloudsHandler, "m_PrefabReffs", new List<GameObject>(clouds));
		Make.Set(cloudsHandler, "m_CloudPool", new List<ObjectRecycler>());
	}

	/// <summary>
	/// The level UI (tagged "HUD"): the screen manager starting on the HUD, the HUD (score, power-up
	/// buttons with their counts and cooldowns, Pause), PauseMenu, GameOver and LevelFinish, the
	/// tutorial text and the pop-up helper. Escape on these screens is handled by their own onEscape.
	/// </summary>
	static HUD BuildUI(Camera cam, bool tutorial)
	{
		var canvas = Make.Go("LevelUI", null, "HUD", typeof(RectTransform));
		Make.Add<UIScreenManager>(canvas).screenToStart = UIEnums.UIScreenID.HUD;

		var hud = Screen<HUD>(canvas, "HUD", UIEnums.UIScreenID.HUD, "Pause");
		hud.gameObject.tag = "hudHandler";
		hud.cam = cam;
		Make.Text(hud.transform, "ScoreLabel", "SCORE");
		Make.Text(hud.transform, "Score", "0");
		foreach (var (button, field, count, countTag) in new[] {
			("PowerUp_Barrage", "barrageButton", "BarrageCount", "hudBarrageCount"),
			("PowerUp_Shield", "shieldButton", "ShieldCount", "hudShieldCount"),
			("PowerUp_Megabomb", "bombButton", "MegabombCount", "hudMegabombCount") })
		{
			var b = Make.Button(hud.transform, button);
			Make.Set(Make.Add<CoolDownButton>(b.gameObject), "_coolDownTime", 5f);
			Make.Text(b.transform, count).gameObject.tag = countTag;
			Make.Set(hud, field, b.gameObject);
		}

		var pause = Screen<PauseMenu>(canvas, "PauseMenu", UIEnums.UIScreenID.PauseMenu, "Resume", "Restart", "Mainmenu", "EveryplayBtn", "EveryplayBtnShare");
		Make.Set(pause, "m_RecordBtnGO", pause.GetButton("EveryplayBtn", true).gameObject);
		Make.Set(pause, "m_recordBtn", pause.GetButton("EveryplayBtn", true).GetComponentInChildren<Text>(true));
		Make.Set(pause, "EveryplayBtnShare", pause.GetButton("EveryplayBtnShare", true).gameObject);

		var over = Screen<GameOverScreen>(canvas, "GameOver", UIEnums.UIScreenID.GameOver, "Replay", "Back", "EveryplayBtn");
		Results(over);
		var finish = Screen<LevelFinish>(canvas, "LevelFinish", UIEnums.UIScreenID.LevelFinish, "close", "EveryplayBtn");
		Results(finish);

		if (tutorial)
			Make.Text(canvas.transform, "TutorialText").gameObject.tag = "TutorialText";
		Make.Add<Gratification>(Make.Go("Gratification", canvas.transform, null, typeof(RectTransform)));

		foreach (var s in canvas.GetComponentsInChildren<UIScreen>(true))
			s.gameObject.SetActive(s == hud);
		return hud;
	}

	/// <summary>The run's figures of the game over and level finish screens, and their video button.</summary>
	static void Results(UIScreen screen)
	{
		Make.Set(screen, "starsCount", Make.Text(screen.transform, "CoinsCount"));
		Make.Set(screen, "civilianCount", Make.Text(screen.transform, "HostagesCount"));
		Make.Set(screen, "enemiesCount", Make.Text(screen.transform, "EnemiesCount"));
		Make.Set(screen, "scoreCount", Make.Text(screen.transform, "ScoreCount"));
		Make.Set(screen, "videoBtn", screen.GetButton("EveryplayBtn", true));
	}

	/// <summary>A screen under the canvas with its buttons; no animations, and Escape does not walk the screen history.</summary>
	static T Screen<T>(GameObject canvas, string name, UIEnums.UIScreenID id, params string[] buttons) where T : UIScreen
	{
		var screen = Make.Add<T>(Make.Go(name, canvas.transform, null, typeof(RectTransform)));
		screen.screenID = id;
		screen.requireAnimations = false;
		screen.canGoBack = false;
		foreach (var b in buttons)
			Make.Button(screen.transform, b);
		return screen;
	}
}
