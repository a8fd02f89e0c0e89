/*
 * Drives a boss that fights in stages. It first glides along waypoint children of the main camera,
 * then strafes sideways at a fixed distance ahead of the camera, turning the current stage's
 * weapons toward the player. Coins, score and per-weapon stats come from JSON, and a copy saved in
 * PlayerPrefs wins over the bundled asset. Hits arrive through the BossWeaponDamaged event: a
 * weapon of the active stage is destroyed at zero health, and clearing a whole stage activates the
 * next one, until the last stage ends in OnBossDestroyed. BossWeapons holds one stage's weapons
 * and does the lookups, showing and hiding for it.
 */
using System;
using System.Collections.Generic;
using JsonFx.Json;
using UnityEngine;

public class EnemyBosses : MonoBehaviour {

	/// <summary>
	/// Values are matched against e_Bosstype in the JSON. The three AircraftCarrier values also
	/// pick the ground explosion sound instead of the air one.
	/// </summary>
	public enum EBossType{
		BomberPlaneLevel1=0,
		AircraftCarrierLevel2,
		BomberPlaneLevel3,
		AircraftCarrierLevel4,
		BomberPlaneLevel5,
		BomberPlaneLevel6,
		BomberPlaneLevel7,
		AircraftCarrierLevel8
	}

	[SerializeField]
	private EBossType eBossType;

	[SerializeField]
	private TextAsset bossDataJson;
	/// <summary>
	/// Coins dropped at the boss position when the last stage is cleared. The matching JSON entry's
	/// dispenseCoins overwrites this value.
	/// </summary>
	[SerializeField]
	
	private int dipenseCoins = 10;

	/// <summary>
	/// Points added when the boss dies. The JSON value scoreOnGettingKilled overwrites this value.
	/// </summary>
	[SerializeField]
	private int score = 10000;

	/// <summary>
	/// One entry per stage, in the order the stages are fought. Index i must line up with
	/// stageData[i] in the JSON for its stats to be applied.
	/// </summary>
	public List<BossWeapons> WeaponStages = new List<BossWeapons>();
	/// <summary>
	/// Strafe limits on world x rather than a point: x is the left limit and y the right limit. For
	/// example, (-30, 30) keeps the boss sweeping between x -30 and x 30.
	/// </summary>
	[SerializeField]
	private Vector2 position = Vector2.zero;
	[SerializeField]
	private float strafeSpeed = 50f;

	[SerializeField] 
	private bool isBossActive;

    private List<BossWeaponData> lstBossStageData = new List<BossWeaponData>();

	/// <summary>
	/// Index into WeaponStages of the stage now taking damage. When it reaches WeaponStages.Count,
	/// the boss has been destroyed.
	/// </summary>
	private int Stage;
	/// <summary>
	/// Assigned only in MoveBossAheadPlayer. While it is null, the active branch of Update logs a
	/// warning and skips movement.
	/// </summary>
	private Camera mainCam;
	private int currWayPoint;
	[SerializeField]
	private float moveSpeedBeforeActive = 2f;
	/// <summary>
	/// Filled by MoveBossAheadPlayer. While it is empty, Update never ends the entry phase.
	/// </summary>
	private List<Transform> bossWayPoint = new List<Transform>();
	[SerializeField]
	private bool isLookAt = true;
	[SerializeField]
	private float lookAtSpeed = 1f;

	private GameObject collectibleHandler;
	[SerializeField]
	private GameObject target;
	/// <summary>
	/// Z distance to the camera, kept while the boss is active. A value of zero also means the
	/// distance has not been measured yet.
	/// </summary>
	private float zoffset;

	/// <summary>
	/// Strafe direction: +1 moves right and -1 moves left.
	/// </summary>
	private float dir = 1f;

	private bool isGamePaused;

	public int GetCurrentStage{
		get{
			return Stage;
		}
	}

	/// <summary>
	/// Stage indexes outside WeaponStages are ignored, so a call past the last stage does nothing.
	/// </summary>
	private void ActivateWeapons(int stage){
		if (stage >= 0 && stage < WeaponStages.Count) {
			WeaponStages [stage].Activate (GameManager.I.IsLevelWaterLevel ());
		}
	}

	/// <summary>
	/// Uses the first child of the main camera tagged BossWayPoint. That child's own children, in
	/// hierarchy order, become the path, and the boss is placed on the first one. The list is
	/// appended to, so a second call adds the points again.
	/// </summary>
	public void MoveBossAheadPlayer(){
		mainCam = Camera.main;
		if (mainCam) {
			for(int i = 0; i < mainCam.transform.childCount; i++){
				Transform trans = mainCam.transform.GetChild (i);
				if (trans.tag == "BossWayPoint") {
					for(int j = 0; j < trans.childCount; j++){
						bossWayPoint.Add (trans.GetChild (j));
						if (j == 0) {
							transform.position = trans.GetChild (j).transform.position;
						}					
					}
					currWayPoint = 0;
					break;
				}
			}
		} else {
			Debug.LogWarning (" EnemyBossess :: MAin Camera not found.");
		}
	}

	/// <summary>
	/// Resets to the first stage and switches Update from the waypoint phase to strafing. Update
	/// calls this once the last waypoint is reached.
	/// </summary>
	public void StartBoss(){
		Stage = 0;
		isBossActive = true;
		ActivateWeapons (Stage);
	}

	/// <summary>
	/// Hides every stage's weapons before any stage is activated. Listeners are added here and
	/// removed in OnDisable, so a disabled boss gets no damage or pause events.
	/// </summary>
	void OnEnable(){
		DisableWeapons ();
		if (EventManager.Instance) {
			EventManager.Instance.RegisterEvent (EventManager.eGameEvents.BossWeaponDamaged, OnBossWeaponDamaged);
			EventManager.Instance.RegisterEvent (EventManager.eGameEvents.GamePaused, OnGamePaused);
			EventManager.Instance.RegisterEvent (EventManager.eGameEvents.GameUnPaused, OnGameUnPaused);
		}
	}

	/// <summary>
	/// JSON stats are applied here, after OnEnable. For server data to reach this boss,
	/// SaveDataFromServer must have run before this Start.
	/// </summary>
	void Start () {		
		collectibleHandler = GameObject.FindGameObjectWithTag (GameConst.Tag.CollectibleHandler);
		GetBossDataFromJson();		
		isBossActive = false;
	}

	void DisableWeapons(){
        for (int i = 0; i < WeaponStages.Count; i++) {
            WeaponStages[i].DisableAllWeapons(GameManager.I.IsLevelWaterLevel());
        }
    }

    /// <summary>
    /// Stores server JSON under the key that GetBossDataFromJson reads first. Empty data leaves any
    /// earlier saved copy in place.
    /// </summary>
    public void SaveDataFromServer(string data)
    {
        if (!string.IsNullOrEmpty(data))
        {
            PlayerPrefs.SetString("Pref_Boss_Info", data);
        }
        else
        {
            Debug.LogWarning(":: EnemyBosses.cs :: SaveDataFromServer :: Empty data recieved from server. ");
        }
    }

    void GetBossDataFromJson(){
		if (bossDataJson != null) {

			// A non-empty saved copy is used instead of the bundled text, but only when
			// bossDataJson is assigned.
			string data = (!string.IsNullOrEmpty(PlayerPrefs.GetString("Pref_Boss_Info")))
                ? PlayerPrefs.GetString("Pref_Boss_Info")
                : bossDataJson.text;
            try {

                BossDataContainer bossDataContainer = JsonReader.Deserialize<BossDataContainer>(data);

				Debug.Log ("Deserialized Boss Data Successfully.");

				bool bLevelDataFound = false;

				// The first entry whose type equals eBossType supplies the coins, score and
				// per-stage weapon data. Later entries of the same type are ignored.
				for (int i = 0; i < bossDataContainer.bossInfo.Count; i++) {
					if (bossDataContainer.bossInfo [i].e_Bosstype == eBossType) {
                        dipenseCoins = bossDataContainer.bossInfo[i].dispenseCoins;
                        score = bossDataContainer.bossInfo[i].scoreOnGettingKilled;
						lstBossStageData = bossDataContainer.bossInfo [i].stageData;

						InitializeWeaponDataFromJson ();
						bLevelDataFound = true;
						break;
					}
				}
				if (!bLevelDataFound) {
					Debug.LogWarning ("EnemyBosses.cs :: InitializeWeaponDataFromJson :: Data for Enemyboss" +
                    gameObject.transform.root.name + " not found.");
                }
			} catch (Exception e) {
				Debug.LogError ("Error Desieralizing Boss Data :: Error : " + e.Message);
            }
		} else {
			Debug.LogWarning ("Json file of Enemy info not found.");
		}		
	}

	/// <summary>
	/// Copies stats onto the weapons only when the stage counts match. If a stage's weapon count
	/// differs, every later stage is skipped; a null weapon object stops only the rest of its own
	/// stage. Example: with 3 stages where stage 1 has 4 entries in JSON but 3 in the scene, stage
	/// 0 takes the JSON values and stages 1 and 2 keep their inspector values.
	/// </summary>
	void InitializeWeaponDataFromJson(){		
		if (lstBossStageData.Count == WeaponStages.Count) {
			for (int i = 0; i < lstBossStageData.Count; i++) {
				if (lstBossStageData [i].weaponData.Count == WeaponStages [i].Weapons.Count) {
                    
					for (int j = 0; j < lstBossStageData [i].weaponData.Count; j++) {
						if (WeaponStages [i].Weapons [j].weapon != null) {
							EnemyBossWeapon wep = WeaponStages [i].Weapons [j];							
							wep.health = lstBossStageData [i].weaponData [j].health;
							wep.dispenseCoins = lstBossStageData [i].weaponData [j].dispenseCoins;
							wep.scoreOnDestroy = lstBossStageData [i].weaponData [j].scoreOnDestroy;
							// The Weapon component receives the whole record, including firing
							// fields that EnemyBossWeapon does not store.
							wep.weapon.UpdateWeaponData (lstBossStageData [i].weaponData [j]);
							WeaponStages [i].Weapons [j] = wep;														
						} else {
							Debug.LogWarning ("EnemyBosses.cs :: InitializeWeaponDataFromJson :: Weapon object not found for Enemyboss : " + gameObject.transform.root.name + " :: at stage : " + i + " at index : " + j);
							break;
						}
					}
				} else {
					Debug.LogWarning ("EnemyBosses.cs :: InitializeWeaponDataFromJson :: WeaponData mismatch for Enemyboss : " + gameObject.transform.root.name + " :: at stage : " + i);
					break;
				}								
			}
		} else {
			Debug.LogWarning ("EnemyBosses.cs :: InitializeWeaponDataFromJson :: Data mismatch for Enemyboss : " + gameObject.transform.root.name);
		}		
	}

	/// <summary>
	/// args is expected to hold the Weapon and then an int damage. Only weapons of the current
	/// stage count, so hits on weapons of other stages are ignored.
	/// </summary>
	void OnBossWeaponDamaged(params object[] args){		
		Weapon enemy = (Weapon)args [0];
		int damage = (int)args [1];
		if (enemy){
			BossWeapons current = WeaponStages [Stage];
			if (current.CheckIfBossWeapon (enemy)) {
				// Health drops on the stored entry. Example: 100 health taking 30-damage hits goes
				// 70, 40, 10, then -20, and that fourth hit destroys the weapon.
				int health = current.TakeWeaponDamage (enemy, damage);
				// The weapon object's position is where the coins drop and the explosion spawns.
				Transform trans = current.GetTransform (enemy);
				if (health <= 0) {
					current.DestroyWeapon (enemy, GameManager.I.IsLevelWaterLevel());
					if (collectibleHandler) {
						collectibleHandler.GetComponent<CollectableHandler> ().DispenseCoins (current.GetDispenseCoins (enemy), trans.position);
					} else {
						Debug.LogWarning ("Enemy.cs :: CheckHealth :: Gameobject with tag 'CollectableHandler' not found.");
					}

					if (VisualEffectsHandler.Instance) {
						VisualEffectsHandler.Instance.GetParticle (EParticles.Explosion_1, trans.position);
					}else{
						Debug.LogWarning (":: EnemyBosses.cs :: OnBossWeaponDamaged :: VisualEffectsHandler Instance not found.");
					}

					if (EventManager.Instance) {
						EventManager.Instance.TriggerEvent(EventManager.eGameEvents.AddPoints, current.GetScoreOnDestroy (enemy));
					}

					if (eBossType == EBossType.AircraftCarrierLevel2 || eBossType == EBossType.AircraftCarrierLevel4 || eBossType == EBossType.AircraftCarrierLevel8) {
						AudioManager.PlaySound (ESounds.GROUNDEXPLOSION);
					} else {
						AudioManager.PlaySound (ESounds.AIREXPLOSION);
					}
					
					// This must be given the same water-level flag as DestroyWeapon. Both check
					// the same ancestor, parent or grandparent, to decide whether a weapon is
					// gone.
					if (current.CheckIfAllWeaponDestroyed(GameManager.I.IsLevelWaterLevel())) {
						// Moving past the last index ends the fight. The stage check in Update's
						// aiming code covers this value.
						Stage++;
                        if (Stage < WeaponStages.Count) {
                            Debug.Log("Starting stage " + Stage);
                            ActivateWeapons(Stage);

                        } else {
                            OnBossDestroyed ();
                        }
					}else{
						Debug.Log ("NOT all weapons destroyed :"+current);
					}
				}
			}
		}else{
			Debug.Log (" :: EnemyBosses :: OnBossWeaponDamaged :: Weapon comp not found");
		}
	}

	/// <summary>
	/// Runs once the last stage is cleared. Deactivating the object also fires OnDisable, which
	/// removes the listeners. The transform's position can still be read afterwards, so the
	/// explosions use it.
	/// </summary>
	void OnBossDestroyed(){		
		
		if (collectibleHandler) {
			collectibleHandler.GetComponent<CollectableHandler> ().DispenseCoins (dipenseCoins, transform.position);
		} else {
			Debug.LogWarning ("Enemy.cs :: CheckHealth :: Gameobject with tag 'CollectableHandler' not found.");
		}

		gameObject.SetActive (false);

		float explosionOffset = 2f;

		if (VisualEffectsHandler.Instance) {
			// Spawns five explosions: one at the centre and one 2 units along each horizontal
			// axis. For a boss at (0,0,50), the blasts land at z 48 and 52 and at x -2 and 2.
			Vector3 posFront = Vector3.back * explosionOffset;
			Vector3 posBack = Vector3.forward * explosionOffset;
			Vector3 posLeft = Vector3.left * explosionOffset;
			Vector3 posRight = Vector3.right * explosionOffset;
			VisualEffectsHandler.Instance.GetParticle (EParticles.Explosion_1, transform.position);
			VisualEffectsHandler.Instance.GetParticle (EParticles.Explosion_1, transform.position + posFront);
			VisualEffectsHandler.Instance.GetParticle (EParticles.Explosion_1, transform.position + posBack);
			VisualEffectsHandler.Instance.GetParticle (EParticles.Explosion_1, transform.position + posLeft);
			VisualEffectsHandler.Instance.GetParticle (EParticles.Explosion_1, transform.position + posRight);
			if (eBossType == EBossType.AircraftCarrierLevel2 || eBossType == EBossType.AircraftCarrierLevel4 || eBossType == EBossType.AircraftCarrierLevel8) {
				AudioManager.PlaySound (ESounds.GROUNDEXPLOSION);
			} else {
				AudioManager.PlaySound (ESounds.AIREXPLOSION);
			}
		}else{
			Debug.LogWarning (":: EnemyBosses.cs :: OnBossWeaponDamaged :: VisualEffectsHandler Instance not found.");
		}

		if (EventManager.Instance) {
			EventManager.Instance.TriggerEvent(EventManager.eGameEvents.AddPoints, score);
		}

		// GameManager is told last, after the coins, effects and points.
		GameManager.I.OnBossDestroyed ();
	}

	/// <summary>
	/// Has two phases. While inactive the boss follows the waypoints; while active it strafes and
	/// aims.
	/// </summary>
	void Update () {
		if (isGamePaused)
			return;	
		if (isBossActive) {
			Vector3 curr = transform.position;
			// Past the right limit dir flips to -1; below the left limit it flips to +1. At
			// strafeSpeed 50 and a 0.02 s frame, the boss moves 1 unit per frame.
			if (curr.x > position.y) {
				dir = -1;
			} else if (curr.x < position.x) {
				dir = 1;
			}
			curr.x += dir * Time.deltaTime * strafeSpeed;
			if (mainCam) {
				// Measured on the first active frame. After that, z is set from the camera every
				// frame, so the boss keeps pace as the camera advances.
				if (zoffset == 0) {
					zoffset = transform.position.z - mainCam.transform.position.z;
				}
				curr.z = mainCam.transform.position.z + zoffset;
			} else {
				Debug.LogWarning (":: EnemyBosses :: Main camera not found in the scene");
				return;
			}

			transform.position = curr;

			if (isLookAt) {
				if (target == null) {
					target = GameObject.FindGameObjectWithTag ("Player");
				}

				// Skipped once Stage has passed the last stage.
				if (GetCurrentStage < WeaponStages.Count && target != null) {
					for (int i = 0; i < WeaponStages [GetCurrentStage].Weapons.Count; i++) {
						Transform parent = WeaponStages [GetCurrentStage].Weapons [i].weapon.transform.parent;
						// The target's height is replaced by the pivot's own, so each weapon
						// parent turns only around the vertical axis.
						Vector3 targetPosition = new Vector3 (target.transform.position.x, 
							                         parent.position.y, 
							                         target.transform.position.z);					
						Quaternion targetRotation = Quaternion.LookRotation (targetPosition - parent.position);
						// The Slerp fraction is deltaTime times lookAtSpeed, for example 0.02 per
						// frame at speed 1, so the aim eases toward the player instead of
						// snapping.
						parent.rotation = Quaternion.Slerp (parent.rotation, targetRotation, Time.deltaTime * lookAtSpeed);						
					}
				}
			}

		}else{
			if (bossWayPoint.Count > 0) {
				// Moves toward the next waypoint and counts it as reached within 1 unit. With 3
				// points, indexes 0 and 1 head for points 1 and 2, and index 2 starts the boss. A
				// single waypoint starts the boss at once.
				if (currWayPoint >= 0 && currWayPoint < (bossWayPoint.Count - 1)) {
					Vector3 moveDirection = bossWayPoint [currWayPoint + 1].transform.position - transform.position;
					moveDirection.Normalize ();
					transform.position += moveDirection * Time.deltaTime * moveSpeedBeforeActive;
					float distance = Vector3.Distance (transform.position, bossWayPoint [currWayPoint + 1].transform.position);
					if (distance <= 1.0f) {
						currWayPoint++;
					}
				} else if (currWayPoint >= bossWayPoint.Count - 1) {
					StartBoss ();
				}
			}
		}
	}

	/// <summary>
	/// Pausing only freezes Update; the weapons are left as they are.
	/// </summary>
	void OnGamePaused(params object[] args){
		isGamePaused = true;
	}

	void OnGameUnPaused(params object[] args){
		isGamePaused = false;
	}

	void OnDisable(){
		if (EventManager.Instance) {
			EventManager.Instance.DeRegisterEvent (EventManager.eGameEvents.BossWeaponDamaged, OnBossWeaponDamaged);
			EventManager.Instance.DeRegisterEvent (EventManager.eGameEvents.GamePaused, OnGamePaused);
			EventManager.Instance.DeRegisterEvent (EventManager.eGameEvents.GameUnPaused, OnGameUnPaused);
		}
	}
}

/// <summary>
/// Holds one stage's weapons. On water levels each weapon's grandparent, which also holds a child
/// named by colliderName, is what gets hidden on destroy; elsewhere the weapon's parent is hidden.
/// </summary>
[System.Serializable]
public class BossWeapons{

	public List<EnemyBossWeapon> Weapons = new List<EnemyBossWeapon> ();
	private string colliderName = "Collider";

	/// <summary>
	/// Shows each weapon and starts it firing. On water levels it also shows the matching collider
	/// children of each weapon's grandparent.
	/// </summary>
	internal void Activate(bool isWaterBoss = false){
		for (int i = 0; i < Weapons.Count; i++) {
			if (isWaterBoss) {
				Transform collider = Weapons [i].weapon.transform.parent.parent;
				for (int j = 0; j < collider.childCount; j++) {
					if (collider.GetChild(j).name == colliderName) {
						collider.GetChild (j).gameObject.SetActive (true);
					}
				}
			}
			Weapons [i].weapon.gameObject.SetActive (true);
			Weapons [i].weapon.StartFiring ();
		}
	}

	internal bool CheckIfBossWeapon(Weapon a_enemy){
		bool isBossWeapon = false;
		for (int i = 0; i < Weapons.Count; i++) {
			if (Weapons [i].weapon == a_enemy) {
				isBossWeapon = true;
				break;
			}
		}
		return isBossWeapon;
	}

	/// <summary>
	/// EnemyBossWeapon is a class, so lowering wep.health changes the entry held in the list. A
	/// weapon not in this stage returns 0.
	/// </summary>
	internal int TakeWeaponDamage(Weapon a_enemy, int damage){
		for (int i = 0; i < Weapons.Count; i++) {
			if (Weapons [i].weapon == a_enemy) {
				EnemyBossWeapon wep = Weapons [i];
				wep.health -= damage;
				return wep.health;
			}
		}
		return 0;
	}

	/// <summary>
	/// A weapon counts as destroyed when the object DestroyWeapon hides is inactive. A stage with
	/// no weapons counts as all destroyed.
	/// </summary>
	internal bool CheckIfAllWeaponDestroyed(bool isWaterBoss = false){
		bool allDestroyed = true;
		for (int i = 0; i < Weapons.Count; i++) {
			if (isWaterBoss) {				
				if (Weapons [i].weapon.transform.parent.parent.gameObject.activeSelf) {
					allDestroyed = false;
					break;
				}
			} else {
				if (Weapons [i].weapon.transform.parent.gameObject.activeSelf) {
					allDestroyed = false;
					break;
				}
			}
		}
		return allDestroyed;
	}

	/// <summary>
	/// Hides the weapon's pivot or grandparent rather than the Weapon object itself, matching what
	/// CheckIfAllWeaponDestroyed checks.
	/// </summary>
	internal void DestroyWeapon(Weapon a_enemy, bool isWaterBoss = false){
		for (int i = 0; i < Weapons.Count; i++) {
			if (Weapons [i].weapon == a_enemy) {
				if (isWaterBoss) {					
					Weapons [i].weapon.transform.parent.parent.gameObject.SetActive (false);
				}else{
					Weapons [i].weapon.transform.parent.gameObject.SetActive (false);
				}
			}			
		}
	}

	internal Transform GetTransform(Weapon a_enemy){
		for (int i = 0; i < Weapons.Count; i++) {
			if(Weapons[i].weapon == a_enemy){
				return Weapons[i].weapon.gameObject.transform;
			}
		}
		return null;
	}

	/// <summary>
	/// Like GetScoreOnDestroy, this returns 0 for a weapon not in this stage.
	/// </summary>
	internal int GetDispenseCoins(Weapon a_enemy){
		for (int i = 0; i < Weapons.Count; i++) {
			if(Weapons[i].weapon == a_enemy){
				return Weapons[i].dispenseCoins;
			}
		}
		return 0;
	}

	internal int GetScoreOnDestroy(Weapon a_enemy){
		for (int i = 0; i < Weapons.Count; i++) {
			if(Weapons[i].weapon == a_enemy){
				return Weapons[i].scoreOnDestroy;
			}
		}
		return 0;
}

	/// <summary>
	/// Hides only the Weapon objects and collider children, not their parents, so
	/// CheckIfAllWeaponDestroyed still sees these weapons as alive.
	/// </summary>
	internal void DisableAllWeapons(bool isWaterBoss = false){
		for (int i = 0; i < Weapons.Count; i++) {
			if (isWaterBoss) {
				Transform collider = Weapons [i].weapon.transform.parent.parent;
				for (int j = 0; j < collider.childCount; j++) {
					if (collider.GetChild(j).name == colliderName) {
						collider.GetChild (j).gameObject.SetActive (false);
					}
				}
			}
			Weapons [i].weapon.gameObject.SetActive (false);
		}
	}

	public override string ToString ()
	{
		return "Weapons :" + Weapons.ToText ();
	}
}

/// <summary>
/// Stats for one boss weapon. Health, coins and score are overwritten from JSON when the counts
/// match.
/// </summary>
[System.Serializable]
public class EnemyBossWeapon{
	public Weapon weapon;
	public int health = 100;
	[HideInInspector]
	public int dispenseCoins = 1;
	[HideInInspector]
	public int scoreOnDestroy = 500;
}
