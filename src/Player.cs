/*
 * Awake finds the megabomb child and the barrage controller, and Start overwrites the serialized
 * health, weapon damage and power-up values with upgrade data before filling health and measuring
 * the distance to the camera. Each frame Update runs the power-up timers, applies touch drag and
 * pins z to the camera. Pause state comes only from the GamePaused and GameUnPaused events, which
 * the player listens to while it is enabled. Damage flows through TakeDamage, which raises
 * PlayerDamage and PlayerDied for other scripts. Power-up counts are uses left: the Add methods
 * raise them and each use lowers them.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's aircraft (tag and name "Player"): keeps pace with the camera, moves sideways and
/// up and down with a touch drag, takes damage from enemy bullets and crashes, and holds the
/// shield, megabomb and rocket barrage power-ups. Health, weapon damage and power-up counts come
/// from the upgrades.
/// </summary>
public class Player : MonoBehaviour
{
    #region MEMBERS
    /// <summary>
    /// Any weapon may be left empty; SetWeaponDamage skips a missing one.
    /// </summary>
    [SerializeField]
    private Weapon mainCannon;
    [SerializeField]
    private Weapon secondaryCannon;
    [SerializeField]
    private Weapon missileLauncher;

    /// <summary>
    /// shown while the shield is up (optional).
    /// </summary>
    [SerializeField]
    private GameObject shieldObject;

    /// <summary>
    /// world units moved per pixel of touch drag.
    /// </summary>
    [SerializeField]
    private float touchSensitivity = 0.1f;

    /// <summary>
    /// damage taken when a tutorial plane crashes into the player.
    /// </summary>
    [SerializeField]
    private int crashDamage = 20;

    /// <summary>
    /// seconds the megabomb stays out.
    /// </summary>
    [SerializeField]
    private float megabombTime = 1f;

    /// <summary>
    /// count of each power-up given for the tutorial.
    /// </summary>
    [SerializeField]
    private int tutorialPowerUps = 2;

    // values below are replaced by the upgrades in Start
    [SerializeField]
    private int maxHealth = 100;
    [SerializeField]
    private int barrageCount = 1;
    [SerializeField]
    private float barrageTime = 5f;
    [SerializeField]
    private int shieldCount = 1;
    [SerializeField]
    private float shieldTime = 5f;
    [SerializeField]
    private int megabombCount = 1;

    /// <summary>
    /// Kept between 0 and maxHealth: TakeDamage clamps at zero and AddHealth caps at the maximum.
    /// </summary>
    private int health;
    private bool isDead;
    private bool isShieldActive;
    /// <summary>
    /// Changed only by the pause event callbacks; while set, power-up timers and touch movement
    /// stop.
    /// </summary>
    private bool isGamePaused;
    private bool isBarrageStarted;
    private float tutorialTouchMoveTime;
    private float shieldTimeLeft;
    private float megabombTimeLeft;
    private float barrageTimeLeft;
    /// <summary>
    /// Distance along z from the camera, measured once in Start and held for the rest of the run.
    /// </summary>
    private float zOffset;
    private Transform cameraTransform;
    private GameObject megabomb;
    private BarrageController barrage;
    #endregion

    #region UNITY_FUNCTIONS
    /// <summary>
    /// Takes the first Megabomb-tagged descendant in hierarchy order; without one, DetonateMegaBomb
    /// does nothing.
    /// </summary>
    void Awake()
    {
        List<GameObject> megabombs = gameObject.FindInChildWithTag(GameConst.Tag.Megabomb);
        if (megabombs.Count > 0)
        {
            megabomb = megabombs[0];
        }
        else
        {
            Debug.LogWarning(":: Player.cs :: Awake :: Megabomb child not found.");
        }
        // Passing true includes inactive children, so a barrage that is switched off is still
        // found.
        BarrageController[] barrages = GetComponentsInChildren<BarrageController>(true);
        if (barrages.Length > 0)
        {
            barrage = barrages[0];
        }
    }

    void Start()
    {
        // Both singletons are needed to read upgrades; without either, the serialized defaults
        // stay in use.
        if (PlayerProfile.Instance && UpgradeHandler.Instance)
        {
            maxHealth = (int)GetUpgradeValue(EShipEquipment.Health, "HEALTH_LEVEL", 0);
            SetWeaponDamage(mainCannon, (int)GetUpgradeValue(EShipEquipment.Maincannon, "MAINCANNON_LEVEL", 0));
            SetWeaponDamage(secondaryCannon, (int)GetUpgradeValue(EShipEquipment.Secondarycannon, "SECCANNON_LEVEL", 0));
            SetWeaponDamage(missileLauncher, (int)GetUpgradeValue(EShipEquipment.MissileLauncher, "MISSILES_LEVEL", 0));
            megabombCount = (int)GetUpgradeValue(EShipEquipment.Shockwavebomb, "MEGABOMB_LEVEL", 0);
            barrageCount = (int)GetUpgradeValue(EShipEquipment.RocketBarrage, "BARRAGE_LEVEL", 0);
            // Index 1 of the same upgrade row is read as seconds, index 0 as the count.
            barrageTime = GetUpgradeValue(EShipEquipment.RocketBarrage, "BARRAGE_LEVEL", 1);
            shieldCount = (int)GetUpgradeValue(EShipEquipment.Shield, "SHIELD_LEVEL", 0);
            shieldTime = GetUpgradeValue(EShipEquipment.Shield, "SHIELD_LEVEL", 1);
        }
        else
        {
            Debug.LogWarning(":: Player.cs :: Start :: PlayerProfile or UpgradeHandler not found, using default values.");
        }
        // Set after the upgrade read so the player starts at the upgraded maximum.
        health = maxHealth;

        if (Camera.main)
        {
            cameraTransform = Camera.main.transform;
            zOffset = transform.position.z - cameraTransform.position.z;
        }
        else
        {
            Debug.LogWarning(":: Player.cs :: Start :: Main camera not found.");
        }
    }

    /// <summary>
    /// Registered on enable and removed on disable, so EventManager holds no callbacks of a
    /// disabled player.
    /// </summary>
    void OnEnable()
    {
        if (EventManager.Instance)
        {
            EventManager.Instance.RegisterEvent(EventManager.eGameEvents.GamePaused, OnGamePaused);
            EventManager.Instance.RegisterEvent(EventManager.eGameEvents.GameUnPaused, OnGameUnPaused);
        }
    }

    void OnDisable()
    {
        if (EventManager.Instance)
        {
            EventManager.Instance.DeRegisterEvent(EventManager.eGameEvents.GamePaused, OnGamePaused);
            EventManager.Instance.DeRegisterEvent(EventManager.eGameEvents.GameUnPaused, OnGameUnPaused);
        }
    }

    void Update()
    {
        if (!isGamePaused)
        {
            UpdatePowerUps();
        }

        Vector3 pos = transform.position;

        // Touch drag moves the player sideways (x) and up and down (y).
        if (!isGamePaused && !isDead && Input.touchCount > 0)
        {
            // Only the first touch steers, and only in its Moved phase; for example a 50 pixel
            // drag at 0.1 sensitivity moves 5 units.
            Touch touch = Input.GetTouch(0);
            if (touch.phase == TouchPhase.Moved)
            {
                pos.x += touch.deltaPosition.x * touchSensitivity;
                pos.y += touch.deltaPosition.y * touchSensitivity;
                // Adds the frame time of every dragging frame, so it counts seconds spent moving,
                // not the distance.
                tutorialTouchMoveTime += Time.deltaTime;
            }
        }

        // Keeps the same distance ahead of the camera as at Start.
        if (cameraTransform)
        {
            // Runs even while paused or dead, so the player stays at its place relative to the
            // camera.
            pos.z = cameraTransform.position.z + zOffset;
        }
        transform.position = pos;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "EnemyBullet")
        {
            Projectile bullet = other.gameObject.GetComponent<Projectile>();
            if (bullet != null)
            {
                // Damage goes through TakeDamage, so under the shield or after death the bullet is
                // still removed but costs no health.
                TakeDamage(bullet.Damage);
                if (VisualEffectsHandler.Instance)
                {
                    VisualEffectsHandler.Instance.GetParticle(EParticles.Explosion_3, other.transform.position);
                }
                bullet.DestroyBullet();
            }
            else
            {
                Debug.LogWarning(" :: Player :: OnTriggerEnter :: Bullet script is not attached to the object with tag 'EnemyBullet'");
            }
        }
        else if (other.gameObject.GetComponent<SimpleFlyingEnemies>())
        {
            // Any collider carrying SimpleFlyingEnemies counts as a crash and costs the fixed
            // crashDamage.
            TakeDamage(crashDamage);
        }
    }
    #endregion

    #region HEALTH
    /// <summary>
    /// Takes health unless the shield is up, raising PlayerDamage; at no health it raises
    /// PlayerDied once.
    /// </summary>
    public void TakeDamage(int damage)
    {
        // isDead is set before PlayerDied is raised, so later hits return here and the event fires
        // once.
        if (isDead || isShieldActive)
            return;

        health -= damage;
        if (EventManager.Instance)
        {
            // Raised before the death check, so the killing hit raises both PlayerDamage and
            // PlayerDied.
            EventManager.Instance.TriggerEvent(EventManager.eGameEvents.PlayerDamage, damage);
        }

        // For example 15 health hit for 20 goes to -5, is clamped to 0 and the player dies.
        if (health <= 0)
        {
            health = 0;
            isDead = true;
            if (VisualEffectsHandler.Instance)
            {
                VisualEffectsHandler.Instance.GetParticle(EParticles.Explosion_1, transform.position);
            }
            AudioManager.PlaySound(ESounds.AIREXPLOSION);
            if (EventManager.Instance)
            {
                EventManager.Instance.TriggerEvent(EventManager.eGameEvents.PlayerDied);
            }
        }
    }

    public void AddHealth(int value)
    {
        if (isDead)
            return;
        // For example 90 health plus 25 with a maximum of 100 gives 100.
        health = Mathf.Min(health + value, maxHealth);
    }

    public float GetHealthPercentage()
    {
        // For example 40 health of 160 gives 25.
        return health * 100f / maxHealth;
    }
    #endregion

    #region POWER_UPS
    public void SetShieldActive()
    {
        // Does nothing without a shield left; a use while one is up still spends a count.
        if (shieldCount < 1)
            return;
        shieldCount--;
        isShieldActive = true;
        if (shieldObject)
        {
            shieldObject.SetActive(true);
        }
        // A shield used while one is up starts its time again.
        shieldTimeLeft = shieldTime;
    }

    public void DetonateMegaBomb()
    {
        // Each detonation spends one megabomb and restarts the full megabombTime, even if the bomb
        // is already out.
        if (megabombCount < 1 || megabomb == null)
            return;
        megabombCount--;
        megabomb.SetActive(true);
        AudioManager.PlaySound(ESounds.MEGABOMBEXPLODE);
        if (VisualEffectsHandler.Instance)
        {
            VisualEffectsHandler.Instance.GetParticle(EParticles.Explosion_2, megabomb.transform.position);
        }
        megabombTimeLeft = megabombTime;
    }

    public void StartBarrage()
    {
        // While the barrage is already running, a use only spends a count and restarts its timer.
        if (barrageCount < 1 || barrage == null)
            return;
        barrageCount--;
        if (!barrage.gameObject.activeSelf)
        {
            barrage.gameObject.SetActive(true);
            // The first time the barrage's own Start begins the shooting.
            if (isBarrageStarted)
            {
                // A component's Start runs once, so later activations restart the shooting through
                // EnableBarrage.
                barrage.EnableBarrage(true);
            }
            isBarrageStarted = true;
        }
        barrageTimeLeft = barrageTime;
    }

    /// <summary>
    /// Counts down the power-ups in use (not while paused) and ends each one when its time is up.
    /// </summary>
    void UpdatePowerUps()
    {
        // The three timers run on their own; each power-up ends when its own time reaches zero.
        if (isShieldActive)
        {
            shieldTimeLeft -= Time.deltaTime;
            if (shieldTimeLeft <= 0)
            {
                isShieldActive = false;
                if (shieldObject)
                {
                    shieldObject.SetActive(false);
                }
            }
        }

        if (megabomb && megabomb.activeSelf)
        {
            megabombTimeLeft -= Time.deltaTime;
            if (megabombTimeLeft <= 0)
            {
                // Hiding the megabomb child is what ends it; nothing else is reset.
                megabomb.SetActive(false);
            }
        }

        if (barrage && barrage.gameObject.activeSelf)
        {
            barrageTimeLeft -= Time.deltaTime;
            if (barrageTimeLeft <= 0)
            {
                // Shooting is stopped before the object is switched off, so the next StartBarrage
                // must turn it back on.
                barrage.EnableBarrage(false);
                barrage.gameObject.SetActive(false);
            }
        }
    }

    public void AddRocketBarrage()
    {
        barrageCount++;
    }

    public void AddShield()
    {
        shieldCount++;
    }

    public void AddMegaBomb()
    {
        megabombCount++;
    }

    public int GetBarrageCount()
    {
        return barrageCount;
    }

    public int GetMegabombCount()
    {
        return megabombCount;
    }

    public int GetShieldCount()
    {
        return shieldCount;
    }
    #endregion

    #region TUTORIAL
    public void SetTutorialValues()
    {
        // Overwrites the upgraded counts, so uses earned before are lost.
        barrageCount = tutorialPowerUps;
        shieldCount = tutorialPowerUps;
        megabombCount = tutorialPowerUps;
    }

    /// <summary>
    /// seconds the player has been moved by touch.
    /// </summary>
    public float GetTutorialTouchMoveTime()
    {
        return tutorialTouchMoveTime;
    }
    #endregion

    #region HELPERS
    float GetUpgradeValue(EShipEquipment equipment, string levelKey, int index)
    {
        // The upgrade level saved under levelKey picks the row of equipment data for that item.
        var values = UpgradeHandler.Instance.GetEquipmentData(equipment, PlayerProfile.Instance.GetUpgradeLevel(levelKey));
        return values[index];
    }

    void SetWeaponDamage(Weapon weapon, int damage)
    {
        if (weapon)
        {
            // zero leaves the other settings as they are.
            weapon.UpdateWeaponData(0, 0, damage, 0, 0);
        }
    }

    void OnGamePaused(params object[] args)
    {
        // Only the flags change here; Update reads them each frame.
        isGamePaused = true;
    }

    void OnGameUnPaused(params object[] args)
    {
        isGamePaused = false;
    }
    #endregion
}
