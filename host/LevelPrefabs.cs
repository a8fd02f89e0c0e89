using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Utility;

/// <summary>
/// The assets of the Tutorial and Level scenes, made once per Setup: the prefabs the code loads from
/// Resources and the ones the scenes' components hold in their fields (bullets, pickups, effects,
/// tiles, clouds). Blank placeholder art.
/// </summary>
public static partial class LevelScenes
{
	/// <summary>Ground and sea pieces of the tiles sit on this layer (EnemyTrigger's ray mask 4096).</summary>
	const int GroundLayer = 12;
	const float TileLength = 400f;

	static GameObject playerBullet, playerMissile, enemyBullet, enemyMissile, barrageShell;
	static GameObject coin, healthPickup, barragePickup, shieldPickup, megabombPickup, floatingText;
	static GameObject[] effects;
	static GameObject landTile, coastTile;
	static GameObject[] clouds;

	public static void RegisterPrefabs()
	{
		playerBullet = Projectile<Bullet>("PlayerBullet", "PlayerBullet", new Vector3(2, 2, 10));
		playerMissile = Projectile<Missile>("PlayerMissile", "PlayerBullet", new Vector3(3, 3, 6));
		enemyBullet = Projectile<Bullet>("EnemyBullet", "EnemyBullet", new Vector3(2, 2, 8));
		enemyMissile = Projectile<Missile>("EnemyMissile", "EnemyBullet", new Vector3(3, 3, 6));
		barrageShell = Projectile<BarrageShell>("BarrageShell", "BarrageShell", new Vector3(3, 3, 6), typeof(AutoMoveAndRotate));

		coin = Pickup<CoinCollectable>("Coin");
		healthPickup = Pickup<HealthCollectable>("HealthPickup");
		barragePickup = Pickup<BarrageCollectable>("RocketBarragePickup");
		shieldPickup = Pickup<ShieldCollectable>("ShieldPickup");
		megabombPickup = Pickup<MegabombCollectable>("MegabombPickup");

		var text = Make.Go("FloatingText", null, null, typeof(RectTransform));
		var ft = Make.Add<FloatingText>(text);
		ft.animator = Make.Add<Animator>(text);
		ft.text = Make.Add<Text>(text);
		floatingText = EngineHost.Prefab(text);

		var names = System.Enum.GetNames(typeof(EParticles));
		effects = new GameObject[names.Length];
		for (int i = 0; i < names.Length; i++)
			effects[i] = EngineHost.Prefab(Make.Go(names[i]));

		landTile = Tile("LandTile", "Ground");
		coastTile = Tile("CoastTile", "Sea");
		clouds = new[] { Cloud("Cloud_1"), Cloud("Cloud_2") };

		Resources.Register("InGameElements/Hostage", EngineHost.Prefab(Hostage("Hostage")));
		var waterTiler = Make.Go("WaterLevelTiler", null, "LevelTiler");
		Tiler(waterTiler, Tile("SeaTile", "Sea"), 4);
		Resources.Register("InGameElements/WaterLevelTiler", EngineHost.Prefab(waterTiler));
		Resources.Register("Other/CoolDownFiller", CoolDownFiller());
		Resources.Register("Popups/DamagePoints", DamagePoints());
		Resources.Register("Popups/LevelUpText", LevelUpText());
	}

	static GameObject Projectile<T>(string name, string tag, Vector3 size, params System.Type[] more) where T : Projectile
	{
		var go = Make.Go(name, null, tag, typeof(Rigidbody));
		Box(go, size);
		foreach (var t in more)
			go.AddComponent(t);
		Make.Add<T>(go);
		return EngineHost.Prefab(go);
	}

	static GameObject Pickup<T>(string name) where T : CollectableItem
	{
		var go = Make.Go(name, null, name);
		Box(go, new Vector3(8, 8, 8));
		Make.Add<T>(go);
		return EngineHost.Prefab(go);
	}

	/// <summary>
	/// A tile (tagged "LevelTile", its box for the chunk trigger) laid from its start along z: a ground or sea
	/// piece on the ground layer, the "SpawnGroundEnemy" points ground and sea enemies are put on, and the
	/// "hostagepos" points.
	/// </summary>
	static GameObject Tile(string name, string ground)
	{
		var tile = Make.Go(name, null, "LevelTile");
		Box(tile, new Vector3(300, 100, TileLength), new Vector3(0, 0, TileLength / 2));
		var piece = At(Make.Go(ground, tile.transform), new Vector3(0, -5, TileLength / 2));
		piece.layer = GroundLayer;
		Box(piece, new Vector3(300, 10, TileLength));
		var spots = new[] { new Vector3(0, 0, 150), new Vector3(-40, 0, 120), new Vector3(40, 0, 180), new Vector3(-20, 0, 240) };
		for (int i = 0; i < spots.Length; i++)
			At(Make.Go("SpawnGroundEnemy_" + (i + 1), tile.transform, "SpawnGroundEnemy"), spots[i]);
		At(Make.Go("HostagePos_1", tile.transform, "hostagepos"), new Vector3(30, 0, 100));
		At(Make.Go("HostagePos_2", tile.transform, "hostagepos"), new Vector3(-30, 0, 300));
		return EngineHost.Prefab(tile);
	}

	static void Tiler(GameObject go, GameObject tile, int ahead)
	{
		var tiler = Make.Add<LevelTiler>(go);
		Make.Set(tiler, "tilePrefabs", new List<GameObject> { tile });
		Make.Set(tiler, "tilesAhead", ahead);
		Make.Set(tiler, "tileLength", TileLength);
	}

	static GameObject Cloud(string name)
	{
		var go = Make.Go(name);
		Box(go, new Vector3(60, 10, 60));
		Make.Add<Cloud>(go);
		return EngineHost.Prefab(go);
	}

	/// <summary>A hostage with its rope line; its child collider passes the player's hovering on.</summary>
	static GameObject Hostage(string name, Transform parent = null)
	{
		var go = Child(name, parent, "Hostage");
		Make.Add<LineRenderer>(go);
		Make.Add<Hostage>(go);
		var col = Child(name + "_Collider", go.transform);
		Box(col, new Vector3(30, 120, 120), new Vector3(0, 40, 0));
		Make.Add<HostageCollider>(col);
		return go;
	}

	static GameObject CoolDownFiller()
	{
		var go = Make.Go("CoolDownFiller", null, null, typeof(RectTransform));
		Make.Add<Image>(go);
		Make.Add<Text>(Make.Go("Timer", go.transform, null, typeof(RectTransform)));
		return EngineHost.Prefab(go);
	}

	static GameObject DamagePoints()
	{
		var go = Make.Go("DamagePoints", null, null, typeof(RectTransform));
		var inner = Make.Go("DamagePoints", go.transform, null, typeof(RectTransform));
		Make.Add<Animator>(inner);
		Make.Text(inner.transform, "Text");
		return EngineHost.Prefab(go);
	}

	static GameObject LevelUpText()
	{
		var go = Make.Go("LevelUpText", null, null, typeof(RectTransform));
		var text = Make.Text(go.transform, "Text");
		Make.Add<Animator>(text.gameObject);
		return EngineHost.Prefab(go);
	}

	static GameObject Box(GameObject go, Vector3 size, Vector3 center = default)
	{
		var box = Make.Add<BoxCollider>(go);
		box.size = size;
		box.center = center;
		box.isTrigger = true;
		return go;
	}

	/// <summary>A child object at its parent's place (its local pose zero).</summary>
	static GameObject Child(string name, Transform parent, string tag = null) => At(Make.Go(name, parent, tag), Vector3.zero);

	static GameObject At(GameObject go, Vector3 localPosition, float yaw = 0)
	{
		go.transform.localPosition = localPosition;
		go.transform.localRotation = Quaternion.Euler(0, yaw, 0);
		return go;
	}
}
