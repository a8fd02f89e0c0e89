/*
 * Flies an enemy plane straight ahead along its set yaw and counts it as killed on its first
 * qualifying trigger hit. Update moves it by speed each frame and, while the HUD has counted fewer
 * than 3 enemy deaths, moves it back ahead of the player once it passes behind the camera.
 * OnTriggerEnter passes the collider to three tag checks, and each match calls CheckHealth.
 * CheckHealth plays the explosion, disables the plane, spawns coins and a "+100" label, and adds
 * score and one death to the HUD. The pause handlers are virtual and empty here.
 */
using UnityEngine;

public class SimpleFlyingEnemies : MonoBehaviour {

	/// <summary>
	/// Distance ahead of the player on z where a plane that has passed the camera is placed again.
	/// </summary>
	const int flyheightDistance = 570;

	public float rotation;
	public float speed;

	private GameObject player;
	private HUD hud;

	// Use this for initialization
	void Start () {
		hud = GameObject.FindGameObjectWithTag("hudHandler").GetComponent<HUD>();
		player = GameObject.FindGameObjectWithTag("Player");
	}
	
	// Update is called once per frame
	private void Update () {

		transform.position += transform.forward * Time.deltaTime * speed;
		// The yaw is reapplied from the rotation field every frame, so any rotation set elsewhere
		// is overwritten on the next Update.
		transform.rotation = Quaternion.Euler(0, rotation, 0);

		// Once the HUD has counted 3 deaths, planes are no longer recycled and fly on past the
		// camera.
		if(hud.GetEnemyDeath() < 3)
		{
			if(transform.position.z < Camera.main.transform.position.z) {
				// Only z is reset, so the plane keeps its lane, for example x = 50 stays 50.
				transform.position = new Vector3 (transform.position.x, transform.position.y, player.transform.position.z + flyheightDistance);
			}
		}
	}

	public virtual void OnTriggerEnter(Collider other) {

		CheckBulletCollision(other);
		CheckPlayerCollision(other);
		CheckMegaCollision(other);
	}

	private void CheckBulletCollision(Collider other) {

		if (other.tag == "PlayerBullet") {
			// A PlayerBullet without a Projectile component only logs a warning, and the plane
			// survives.
			var bullet = other.gameObject.GetComponent(typeof(Projectile)) as Projectile;
			if(bullet != null) {
				CheckHealth();
			} else {
				Debug.LogWarning(" :: EnemyPlane :: OnTriggerEnter :: Bullet script is not attached to the object with tag 'PlayerBullet'");
			}
		}
	}
	
	private void CheckPlayerCollision(Collider other) {
		
		if (other.tag == "Player") {
			var player = other.gameObject.GetComponent(typeof(Player)) as Player;
			if(player != null) {
				CheckHealth();
			} else {
				Debug.LogWarning(" :: EnemyPlane :: OnTriggerEnter :: Player script is not attached to the object with tag 'Player'");
			}
		}
	}

	private void CheckMegaCollision(Collider other) {

		if(other.tag == GameConst.Tag.Megabomb) {
			CheckHealth();
		}

		if(other.tag == "BarrageShell") {
			Debug.Log("collision with enemy plane");
			CheckHealth();
		}
	}

	public virtual void SelfDestroyed() {

	}

	/// <summary>
	/// No health is stored, so every call is a kill. It explodes, deactivates the plane, and adds 2
	/// coins, 100 score and one enemy death.
	/// </summary>
	public void CheckHealth()
	{
			if(VisualEffectsHandler.Instance)
			{
				VisualEffectsHandler.Instance.GetParticle(EParticles.Explosion_1, transform.position);
			}
			else
			{
				Debug.LogWarning(":: EnemyTrigger.cs :: OnAllEnemyChildDestroyed :: VisualEffectsHandler Instance not found.");
			}

			AudioManager.PlaySound(ESounds.AIREXPLOSION);
			// Deactivating triggers OnDisable, which deregisters the pause handlers. Reactivating
			// the plane registers them again through OnEnable.
			gameObject.SetActive (false);

			GameObject ch = GameObject.FindGameObjectWithTag (GameConst.Tag.CollectibleHandler);
			if(ch) {
				ch.GetComponent<CollectableHandler> ().DispenseCoins (2, transform.position);
				ch.GetComponent<CollectableHandler> ().ShowText ("+" + 100, transform.position);
			}
			else {
				Debug.LogWarning("Enemy.cs :: CheckHealth :: Gameobject with tag 'CollectableHandler' not found.");
			}

			HUD hud = GameObject.FindGameObjectWithTag ("hudHandler").GetComponent<HUD> ();
			if(hud) {
				hud.AddScore(100);
				// This death count is what Update compares against 3 to stop recycling.
				hud.AddEnemyDeath();
			}else {
				Debug.LogWarning("hud not found");
			}
	}

	public virtual void OnEnable() {
		if(EventManager.Instance) {
			EventManager.Instance.RegisterEvent(EventManager.eGameEvents.GamePaused, OnGamePaused);
			EventManager.Instance.RegisterEvent(EventManager.eGameEvents.GameUnPaused, OnGameUnPaused);
		}
	}
	
	public virtual void OnDisable() {
		if(EventManager.Instance) {
			EventManager.Instance.DeRegisterEvent(EventManager.eGameEvents.GamePaused, OnGamePaused);
			EventManager.Instance.DeRegisterEvent(EventManager.eGameEvents.GameUnPaused, OnGameUnPaused);
		}
	}

	public virtual void OnGamePaused(params object[] args) {

	}	

	public virtual void OnGameUnPaused(params object[] args) {

	}
}
