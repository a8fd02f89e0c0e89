/*
 * Start takes the enemy's stats from EnemyController's data for its type and level. Each enable
 * resets health and state, so a reused enemy comes back whole. While active it listens for pause
 * events and sits in the controller's rocket target list. Hits arrive through the child trigger
 * methods: player bullets deal their damage, while megabombs, barrage shells and touching the
 * player kill outright. Death hands out coins, score, a floating text and events, then passes the
 * object to onKilled or disables it.
 */
using UnityEngine;

/// <summary>
/// Base of the level's enemies. Start takes the data of its type and level from EnemyController.
/// Contacts reach it through the EnemyCollider on its child: its weapons start firing when the
/// player's "EnemyTriggerBox" reaches it, and it is recycled when it leaves the "Boundingbox".
/// </summary>
public class Enemy : MonoBehaviour
{
    #region MEMBERS
    [SerializeField]
    private EEnemyType enemyType;

    /// <summary>
    /// 1 based; levelData[EnemyLevel - 1] of the enemy data is used.
    /// </summary>
    [SerializeField]
    private int enemyLevel = 1;

    [SerializeField]
    private EEnemyTransition enemytransition = EEnemyTransition.AUTOMATIC;

    [SerializeField]
    private float speed = 50f;

    /// <summary>
    /// called with this enemy's object when it is killed.
    /// </summary>
    public OnObjectRecycleEvent onKilled;

    /// <summary>
    /// Empty until Start fills it, so StartWeapons before Start does nothing instead of failing.
    /// </summary>
    private Weapon[] weaponsList = new Weapon[0];
    /// <summary>
    /// Zero until Start reads the level data, and it stays zero when no data is found.
    /// </summary>
    private int maxHealth;
    private int health;
    private int dispenseCoins;
    private int scoreOnGettingKilled;
    private int playerHitDamage;
    private bool isWeaponsFiring;
    /// <summary>
    /// Set on death, so a later lethal hit or a bounds exit does not count the enemy again.
    /// </summary>
    private bool isDead;
    #endregion

    #region PROPERTIES
    public EEnemyType EnemyType
    {
        get { return enemyType; }
    }

    public int EnemyLevel
    {
        get { return enemyLevel; }
    }

    public EEnemyTransition Enemytransition
    {
        get { return enemytransition; }
    }

    public float Speed
    {
        get { return speed; }
        set { speed = value; }
    }

    public Weapon[] WeaponsList
    {
        get { return weaponsList; }
    }
    #endregion

    #region UNITY_FUNCTIONS
    public virtual void Start()
    {
        // true includes inactive weapons; they receive their data here, but StartWeapons fires
        // only the active ones.
        weaponsList = GetComponentsInChildren<Weapon>(true);

        if (EnemyController.Instance)
        {
            EnemyData data = EnemyController.Instance.GetEnemyData(enemyType);
            // enemyLevel is 1 based: with three entries, levels 1 to 3 are valid and level 2 reads
            // levelData[1].
            if (enemyLevel >= 1 && enemyLevel <= data.levelData.Count)
            {
                EnemyLevelData levelData = data.levelData[enemyLevel - 1];
                maxHealth = levelData.Health;
                Speed = levelData.Speed;
                dispenseCoins = levelData.dispenseCoins;
                scoreOnGettingKilled = levelData.scoreOnGettingKilled;
                playerHitDamage = levelData.PlayerHitDamage;

                // weaponsData is in the order of the weapons under the enemy.
                for (int i = 0; i < weaponsList.Length && i < levelData.weaponsData.Count; i++)
                {
                    weaponsList[i].UpdateWeaponData(levelData.weaponsData[i]);
                }
            }
            else
            {
                Debug.LogWarning(":: Enemy.cs :: Start :: Data for enemy " + enemyType + " of level " + enemyLevel + " not found.");
            }
        }
        else
        {
            Debug.LogWarning(":: Enemy.cs :: Start :: EnemyController Instance not found.");
        }
        // On the first enable OnEnable runs before Start, while maxHealth is still 0, so health is
        // set again here; without data it stays 0 and any hit kills.
        health = maxHealth;
    }

    public virtual void OnEnable()
    {
        // Resetting here restores a reused enemy: full health, alive, and weapons free to start
        // again at the next trigger box.
        health = maxHealth;
        isDead = false;
        isWeaponsFiring = false;

        if (EventManager.Instance)
        {
            // Registered on each enable and removed in OnDisable, so the registrations pair up and
            // a disabled enemy gets no pause calls.
            EventManager.Instance.RegisterEvent(EventManager.eGameEvents.GamePaused, OnGamePaused);
            EventManager.Instance.RegisterEvent(EventManager.eGameEvents.GameUnPaused, OnGameUnPaused);
        }
        // A rocket target while active.
        if (EnemyController.Instance)
        {
            EnemyController.Instance.RocketTargetEnemies.Add(this);
        }
    }

    public virtual void OnDisable()
    {
        if (EventManager.Instance)
        {
            EventManager.Instance.DeRegisterEvent(EventManager.eGameEvents.GamePaused, OnGamePaused);
            EventManager.Instance.DeRegisterEvent(EventManager.eGameEvents.GameUnPaused, OnGameUnPaused);
        }
        if (EnemyController.Instance)
        {
            // Leaving the target list on disable keeps inactive enemies out of it.
            EnemyController.Instance.RocketTargetEnemies.Remove(this);
        }
    }
    #endregion

    #region TRIGGERS
    /// <summary>
    /// OnTriggerEnter of the child EnemyCollider.
    /// </summary>
    public void TriggerEnterChild(Collider col)
    {
        if (col.tag == "EnemyTriggerBox")
        {
            // StartWeapons guards itself, so repeated trigger box entries start the weapons only
            // once per enable.
            StartWeapons();
        }
        else if (col.tag == "PlayerBullet")
        {
            Projectile bullet = col.gameObject.GetComponent<Projectile>();
            if (bullet != null)
            {
                if (VisualEffectsHandler.Instance)
                {
                    VisualEffectsHandler.Instance.GetParticle(EParticles.Explosion_3, col.transform.position);
                }
                else
                {
                    Debug.LogWarning(":: Enemy.cs :: TriggerEnterChild :: VisualEffectsHandler Instance not found.");
                }
                // The bullet is released even when the enemy is already dead, because only
                // TakeDamage checks isDead.
                bullet.DestroyBullet();
                TakeDamage(bullet.Damage);
            }
            else
            {
                Debug.LogWarning(" :: Enemy :: TriggerEnterChild :: Bullet script is not attached to the object with tag 'PlayerBullet'");
            }
        }
        else if (col.tag == GameConst.Tag.Megabomb || col.tag == "BarrageShell")
        {
            // A value large enough to take out any enemy in one hit, as for the boss weapons.
            TakeDamage(100000);
        }
        else if (col.tag == "Player")
        {
            Player player = col.gameObject.GetComponent<Player>();
            if (player != null)
            {
                player.TakeDamage(playerHitDamage);
                // The player takes this enemy's hit damage, and the enemy dies from the contact.
                TakeDamage(100000);
            }
            else
            {
                Debug.LogWarning(" :: Enemy :: TriggerEnterChild :: Player script is not attached to the object with tag 'Player'");
            }
        }
    }

    public void TriggerStayChild(Collider col)
    {
    }

    /// <summary>
    /// OnTriggerExit of the child EnemyCollider: leaving the play bounds recycles the enemy.
    /// </summary>
    public void TriggerExitChild(Collider col)
    {
        // A dead enemy already raised EnemyKilledOrRecycle in CheckHealth, so this check keeps the
        // event from firing twice.
        if (col.tag == "Boundingbox" && !isDead)
        {
            if (EventManager.Instance)
            {
                EventManager.Instance.TriggerEvent(EventManager.eGameEvents.EnemyKilledOrRecycle);
            }
            gameObject.SetActive(false);
        }
    }
    #endregion

    #region HEALTH
    void StartWeapons()
    {
        if (isWeaponsFiring)
            return;
        isWeaponsFiring = true;
        for (int i = 0; i < weaponsList.Length; i++)
        {
            if (weaponsList[i] != null && weaponsList[i].gameObject.activeInHierarchy)
            {
                weaponsList[i].StartFiring();
            }
        }
    }

    void TakeDamage(int damage)
    {
        if (isDead)
            return;
        // Health may drop below zero; CheckHealth treats anything at or under 0 as death.
        health -= damage;
        CheckHealth();
    }

    /// <summary>
    /// At no health the enemy explodes, gives its coins and score, counts a death and hands itself
    /// to onKilled.
    /// </summary>
    void CheckHealth()
    {
        if (health > 0)
            return;

        isDead = true;

        if (VisualEffectsHandler.Instance)
        {
            VisualEffectsHandler.Instance.GetParticle(EParticles.Explosion_1, transform.position);
        }
        else
        {
            Debug.LogWarning(":: Enemy.cs :: CheckHealth :: VisualEffectsHandler Instance not found.");
        }

        // The handler is looked up by tag on each death; the coin count and score come from the
        // level data read in Start.
        GameObject ch = GameObject.FindGameObjectWithTag(GameConst.Tag.CollectibleHandler);
        if (ch)
        {
            ch.GetComponent<CollectableHandler>().DispenseCoins(dispenseCoins, transform.position);
            ch.GetComponent<CollectableHandler>().ShowText("+" + scoreOnGettingKilled, transform.position);
        }
        else
        {
            Debug.LogWarning("Enemy.cs :: CheckHealth :: Gameobject with tag 'CollectableHandler' not found.");
        }

        if (EventManager.Instance)
        {
            // AddPoints carries the score as its argument, and the same amount also goes straight
            // to the HUD below.
            EventManager.Instance.TriggerEvent(EventManager.eGameEvents.AddPoints, scoreOnGettingKilled);
            EventManager.Instance.TriggerEvent(EventManager.eGameEvents.EnemyKilledOrRecycle);
        }

        if (HUD.Instance)
        {
            HUD.Instance.AddScore(scoreOnGettingKilled);
            HUD.Instance.AddEnemyDeath();
        }
        else
        {
            Debug.LogWarning("hud not found");
        }

        // Subclasses act here while the object is still active, before it is handed on.
        SelfDestroyed();

        // With a listener, the listener decides what happens to the object; otherwise it is
        // deactivated, which also runs OnDisable.
        if (onKilled != null)
        {
            onKilled(gameObject);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
    #endregion

    #region OVERRIDABLE
    public virtual void SelfDestroyed()
    {
    }

    /// <summary>
    /// Empty hooks for subclasses, reached through the pause events registered in OnEnable.
    /// </summary>
    public virtual void OnGamePaused(params object[] args)
    {
    }

    public virtual void OnGameUnPaused(params object[] args)
    {
    }
    #endregion
}
