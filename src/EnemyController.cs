/*
 * Loads per-type enemy stats from JSON, with a copy saved in PlayerPrefs winning over the bundled
 * asset, and hands them out through a scene singleton that also holds shared lists of enemies and
 * rocket targets. The remaining classes are the serializable shapes JsonFx fills for enemy and
 * boss data. List order in them carries meaning, such as the boss stage index.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using JsonFx.Json;
using System;

public class EnemyController : MonoBehaviour
{
    [SerializeField]
    private TextAsset enemyDataJson;

    [SerializeField]
    private List<EnemyData> lstenemyData = new List<EnemyData>();
	[SerializeField]
	private List<Enemy> lstEnemies = new List<Enemy> ();

	[SerializeField]
	private List<Enemy> lstRocketTargetEnemies = new List<Enemy> ();

    private static EnemyController _instance = null;
    /// <summary>
    /// Returns the instance set in Awake, or searches the scene if it is read before that.
    /// </summary>
    public static EnemyController Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(EnemyController)) as EnemyController;
            }
            return _instance;
        }
    }

	/// <summary>
	/// Both setters replace the whole list, so callers holding the old reference stop seeing later
	/// changes.
	/// </summary>
	public List<Enemy> Enemies{
		get{
			return lstEnemies;
		}
		set{
			lstEnemies = value;
		}
	}

	public List<Enemy> RocketTargetEnemies{
		get{
			return lstRocketTargetEnemies;
		}
		set{
			lstRocketTargetEnemies = value;
		}
	}

    void Awake()
    {
        _instance = this;
    }

	// Use this for initialization
	void Start () {
        GetEnemyDataFromJson();
    }	

    /// <summary>
    /// Writes under the key GetEnemyDataFromJson checks first. Empty data leaves any earlier copy
    /// as it is, and new data is read only at the next Start.
    /// </summary>
    public void SaveDataFromServer(string data)
    {
        if (!string.IsNullOrEmpty(data))
        {
            PlayerPrefs.SetString("Pref_Enemy_Info", data);
        }
        else
        {
            Debug.LogWarning(":: EnemyController.cs :: SaveDataFromServer :: Empty data recieved from server. ");
        }
    }

	void GetEnemyDataFromJson(){		
		if (enemyDataJson != null) {

			string data = (!string.IsNullOrEmpty(PlayerPrefs.GetString("Pref_Enemy_Info")))
                ? PlayerPrefs.GetString("Pref_Enemy_Info")
                : enemyDataJson.text;

            // If parsing fails, the list set in the inspector stays in use.
            try {
				EnemyDataContainer enemyDataContainer = JsonReader.Deserialize<EnemyDataContainer> (data);
				lstenemyData = enemyDataContainer.enemyInfo;
                Debug.Log ("Deserialized Player Data Successfully.");
            } catch (Exception ex) {
				Debug.LogError ("Error Deserializing Enemy Data :: Error : " + ex.Message + " :: Call Stack : "+ex.StackTrace + " :: Source : "+ex.Source);
			}
		} else {
			Debug.LogWarning ("Json file of Enemy info not found.");
		}
	}

	/// <summary>
	/// Returns the first entry of the requested type. With no list or no match it returns a new
	/// EnemyData, so callers never get null but may get an empty levelData.
	/// </summary>
	public EnemyData GetEnemyData(EEnemyType a_Enemytype){		
		bool bDataFound = false;
		if (lstenemyData != null) {
			for (int i = 0; i < lstenemyData.Count; i++) {
				if (lstenemyData [i].e_Enemytype == a_Enemytype) {
					bDataFound = true;
					return lstenemyData [i];
				}
			}
		} else {
			Debug.LogWarning (":: EnemyController :: GetEnemyData :: Enemy data not found.");
			return new EnemyData ();
		}
		if (!bDataFound) {
			
			Debug.LogWarning (":: EnemyController :: GetEnemyData :: Data for enemy of type " + a_Enemytype + " not found.");
		}
		return new EnemyData ();
	}

}


[System.Serializable]
public class BossDataContainer{
	public List<BossData> bossInfo = new List<BossData>();
}

[System.Serializable]
public class BossData{
    [Tooltip("Boss type")]
    public EnemyBosses.EBossType e_Bosstype;
	/// <summary>
	/// Range limits only the inspector slider; values read from JSON are not clamped.
	/// </summary>
	[Range(0,100)]
    [Tooltip("Dispense coins on enemy boss death")]
    public int dispenseCoins = 1;
	[Range(0,20000)]
    [Tooltip("Score on enemy boss death")]
    public int scoreOnGettingKilled = 10000;
	/// <summary>
	/// Index i pairs with WeaponStages[i] on the boss. Each weaponData list must match that stage's
	/// Weapons count.
	/// </summary>
	public List<BossWeaponData> stageData = new List<BossWeaponData>();
}

[System.Serializable]
public class BossWeaponData{
	public List<WeaponsProperties> weaponData = new List<WeaponsProperties>();
}

[System.Serializable]
public class EnemyDataContainer{
	public List<EnemyData> enemyInfo = new List<EnemyData>();
}

[System.Serializable]
public class EnemyData{
	public EEnemyType e_Enemytype;
	public List<EnemyLevelData> levelData = new List<EnemyLevelData>();
}

[System.Serializable]
public class EnemyLevelData{
	[Range(0,2000)]
	[Tooltip("Enemy health")]
	public int Health;
	[Range(0,100)]
	[Tooltip("Enemy move speed")]
	public float Speed = 50f;
	[Range(0,100)]
	[Tooltip("Dispense coins on enemy death")]
	public int dispenseCoins = 1;
	[Range(0,1000)]
	[Tooltip("Score on enemy death")]
	public int scoreOnGettingKilled = 500;
	[Range(0,500)]
	[Tooltip("Damage to player when hit with enemy")]
	public int PlayerHitDamage = 20;

	/// <summary>
	/// Uses the same record type as boss weapons, so one JSON shape serves both.
	/// </summary>
	public List<WeaponsProperties> weaponsData = new List<WeaponsProperties>();
}

[System.Serializable]
public class WeaponsProperties{	
	[Range(0, 2000)]
	[Tooltip("Health of enemy boss wepon")]
	public int health;
	[Range(0, 20)]
	[Tooltip("This field is used only for Missiles")]
	public float fireInterval = 1f;
	[Range(0, 100)]
	[Tooltip("fire rate")]
	public int maxBulletAtATime = 3;	
	[Range(0, 500)]
	[Tooltip("Damage when bullet hits to player")]
	public int bulletHitDamage = 10;
	[Range(0, 500)]
	[Tooltip("Bullet move speed")]
	public float bulletSpeed = 220f;
	[Range(0, 2)]
	[Tooltip("Missile turn speed")]
	public float bulletTurnSpeed = 1f;
	[Range(0, 1000)]
	[Tooltip("Score on enemy boss weapon destroy")]
	public int scoreOnDestroy = 500;
	[Range(0, 100)]
	[Tooltip("Dispense coins on enemy boss weapon destroy")]
	public int dispenseCoins = 1;
	[Range(0, 500)]
	[Tooltip("Damage to enemy boss wepon")]
	public int playerHitDamage = 20;
}
