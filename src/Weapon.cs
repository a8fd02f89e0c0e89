using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The base class of all weapons.
/// </summary>
public class Weapon : MonoBehaviour
{
	#region MEMBERS
    /// <summary>
    /// weapon data
    /// </summary>
    [SerializeField]
    WeaponsData m_WeaponData;
    
    /// <summary>
    /// flag for checking whether this weapon is an enemy weapon or not.
    /// </summary>
    bool isWeaponEnemy = false;

    /// <summary>
    /// bullet prefab.
    /// </summary>
    [SerializeField]
    Transform bulletPrefab;

    /// <summary>
    /// the position from where the weapons bullet will be fired from.
    /// </summary>
    [SerializeField]
    Transform bulletSpawnTransform;

    /// <summary>
    /// event to be invoked when the weapon's bullet if hit on any object is inactive.
    /// </summary>
    OnObjectRecycleEvent onBulletRecycle;

    ///<summary>
    /// flag for making the weapon fire rapidly.
    ///</summary>
    [SerializeField]
    protected bool autoFire;

    /// <summary>
    /// flag for checking whether the weapon is allowed to fire.
    /// </summary>
    bool isWeaponActive = true;

    /// <summary>
    /// interval b/w each weapon firing.
    /// </summary>
    protected float fireInterval = 3f;

    /// <summary>
    /// interval b/w each bullet firing.
    /// </summary>
    float bulletSpawnInterval = 0.05f;

    /// <summary>
    /// the max number of pullets the weapon can fire at a time.
    /// </summary>
    protected float maxBulletAtATime = 5;

    /// <summary>
    /// the id of the bullet prefab this weapon is using currenlty in the bullet recycler.
    /// </summary>
    int currBulletID = -1;

    /// <summary>
    /// f;ag for checking whether the game has been paused or not
    /// </summary>
    bool isGamePaused = false;
	#endregion

	#region PROPERTIES
    public WeaponsData WeaponData
    {
        set { m_WeaponData = value; }
        get { return m_WeaponData; }
    }
	#endregion

	#region FUNCTIONS
    
    public virtual void OnEnable()
    {
        onBulletRecycle += OnBulletPooled;

        if(EventManager.Instance)
        {
            EventManager.Instance.RegisterEvent(EventManager.eGameEvents.GamePaused, OnGamePaused);
            EventManager.Instance.RegisterEvent(EventManager.eGameEvents.GameUnPaused, OnGameUnPaused);
        }
    }
    
    public virtual void Start()
    {
        // Only weapons under a root tagged "Player" fire on their own; other weapons wait for
        // StartFiring to be called from outside.
        if(transform.root.tag == "Player")
             StartFiring();
    }

    /// <summary>
    /// function to start weapon firing.
    /// </summary>
    public void StartFiring()
    {
        // The bullet id is looked up by prefab name, so the recycler must already hold a pool
        // registered under that exact name before firing starts.
        currBulletID = BulletRecycler.Instance.GetBulletID(bulletPrefab.name);

        // Copies the serialized data into the firing fields; later changes made through
        // UpdateWeaponData only reach the coroutine when StartFiring runs again.
        fireInterval = m_WeaponData.FireInterval;
        maxBulletAtATime = m_WeaponData.MaxBulletAtATime;

        if (autoFire)
        {
            Fire();
        }
    }

    /// <summary>
    /// function to fire each bullet.
    /// </summary>
    /// <returns></returns>
    IEnumerator FireBullets()
    {
        // Loops until the coroutine is stopped or the object is disabled; each cycle fires
        // maxBulletAtATime bullets spaced bulletSpawnInterval apart, then waits fireInterval. With
        // the defaults of 5 bullets, 0.05 s and 3 s, one cycle takes 5 × 0.05 + 3 = 3.25 s.
        while (true)
        {
            // maxBulletAtATime is a float, so the int counter is compared against it; a value of
            // zero or less fires nothing and only waits out the interval.
            for (int i = 0; i < maxBulletAtATime; i++)
            {
                if (bulletPrefab == null)
                {
                    Debug.LogWarning("Bullet prefab is null");
                    // Ends the coroutine for good; firing only restarts if Fire is called again.
                    yield break;
                }

                // Waiting here rather than before the burst means a pause or leaving the bounding
                // box holds the burst mid-way and resumes it at the same bullet index.
                while(!isWeaponActive || isGamePaused)
                {
                    yield return null;
                }

                GameObject bullet = BulletRecycler.Instance.GetBulletFromID(currBulletID);

                if (bullet)
                {
                    if (bulletSpawnTransform == null)
                    {
                        Debug.LogWarning("Bullet spawn position not set.");
                        // Falls back to the weapon's own transform and keeps it, so the warning is
                        // logged once per weapon.
                        bulletSpawnTransform = transform;
                    }

                    //set bullet properties
                    bullet.transform.position = bulletSpawnTransform.position;
                    bullet.transform.rotation = bulletSpawnTransform.rotation;
                    bullet.SetActive(true);

                    Projectile bulletRef = bullet.GetComponent(typeof(Projectile)) as Projectile;

                    if (bulletRef)
                    {
                        //set bullet weapon data
                        bulletRef.Damage = m_WeaponData.DamagePerBullet;
                        bulletRef.Speed = m_WeaponData.BulletSpeed;
                        bulletRef.TurnSpeed = m_WeaponData.BulletTurnSpeed;
                        // Replaces any earlier handler on the pooled bullet, so the bullet reports
                        // its recycle to whichever weapon fired it last.
                        bulletRef.onHit = onBulletRecycle;

                        // play sound if it is a missile
                        if (bulletRef is Missile)
                        {
                            AudioManager.PlaySound(ESounds.MISSILELAUNCH_1);
                        }

                        // play sound if it is a bullet and is fired from either Player or Enemy
                        if (bulletRef is Bullet)
                        {
                            // The bullet's tag decides isWeaponEnemy, so the bounding-box checks
                            // in OnTriggerStay and OnTriggerExit only take effect after this
                            // weapon has fired at least one tagged bullet.
                            if (bulletRef.gameObject.tag == "PlayerBullet")
                            {
                                // make the isWeaponEnemy flag false
                                isWeaponEnemy = false;

                                AudioManager.PlaySound(ESounds.PLAYERSHOOTING);
                            }
                            else if (bulletRef.gameObject.tag == "EnemyBullet")
                            {
                                // make the isWeaponEnemy flag true
                                isWeaponEnemy = true;
                                AudioManager.PlaySound(ESounds.ENEMYSHOOTING);
                            }
                        }
                    }                   
                }
                else
                {
                    Debug.LogWarning(":: Weapon.cs :: FireBullets :: no bullet available in pool for bullet with bullet id : " + currBulletID);
                }

                yield return new WaitForSeconds(bulletSpawnInterval);
            }

            // A missing pooled bullet still costs its spawn delay, so the cycle timing stays the
            // same when the pool is empty.
            yield return new WaitForSeconds(fireInterval);
        }
    }

    /// <summary>
    /// method called when the bullet is released back in the recycler (bullet is off hit or reached a maximum point).
    /// </summary>
    /// <param name="bulletObject"></param>
    void OnBulletPooled(GameObject bulletObject)
    {
        // Frees the bullet under this weapon's current id, not the id the bullet was taken from.
        BulletRecycler.Instance.FreeBullet(currBulletID, bulletObject);
    }

    protected void Fire()
    {
        // Started by name so it can be stopped by name; each call starts another coroutine, so
        // calling it twice doubles the fire rate.
        StartCoroutine("FireBullets");
    }

    public virtual void OnDisable()
    {
        onBulletRecycle -= OnBulletPooled;

        if(EventManager.Instance)
        {
            EventManager.Instance.DeRegisterEvent(EventManager.eGameEvents.GamePaused, OnGamePaused);
            EventManager.Instance.DeRegisterEvent(EventManager.eGameEvents.GameUnPaused, OnGameUnPaused);
        }
    }

    /// <summary>
    /// function called when game has been paused.
    /// </summary>
    /// <param name="args"></param>
    void OnGamePaused(params object[] args)
    {
        isGamePaused = true;
    }

    /// <summary>
    /// function called when game has been unpaused.
    /// </summary>
    /// <param name="args"></param>
    void OnGameUnPaused(params object[] args)
    {
        isGamePaused = false;
    }

    /// <summary>
    /// function to handle trigger events with different gameobject.
    /// </summary>
    /// <param name="other"></param>
    protected virtual void OnTriggerEnter(Collider other)
    {
        // get the root gameobject for this weapon
        Transform rootTransform       = this.transform.root;
        
        // check whether root gameobject is Enemy Boss
        if (rootTransform.tag == "EnemyBoss")
        {
            // Any other collider tag leaves damage at 0, yet the damage event is still raised
            // below.
            int bulletDamage = 0;

            // if the collider is a player bullet
            if (other.tag == "PlayerBullet")
            {
                // get playerbullet Damage

                Projectile bullet = other.gameObject.GetComponent<Projectile>();

                if (bullet != null)
                {
                    bulletDamage = bullet.Damage;
                    
                    // instantiate particles
                    if (VisualEffectsHandler.Instance)
                    { 
                        // create an explosion particle
                        VisualEffectsHandler.Instance.GetParticle(EParticles.Explosion_3, this.transform.position);
                    }
                    else
                    {
                        Debug.LogWarning(":: EnemyBosses.cs :: OnBossWeaponDamaged :: VisualEffectsHandler Instance not found.");
                    }

                    // set the bullet to be inactive
                    bullet.DestroyBullet();
                }
                else
                {
                    Debug.LogWarning(" :: EnemyPlane :: OnTriggerEnter :: Bullet script is not attached to the object with tag 'PlayerBullet'");
                }
            }

            // player megabomb
            else if (other.tag == GameConst.Tag.Megabomb)
            {
                // A value large enough to take out any boss weapon in one hit.
                bulletDamage = 100000;
            }

            // barrage missile
            else if (other.tag == "BarrageShell")
            {
                bulletDamage = 100000;
            }

            // get the script controlling the enemy boss
            EnemyBosses enemyRef = rootTransform.GetComponentInChildren<EnemyBosses>();

            if (enemyRef)
            {
                if (EventManager.Instance)
                {
                    // The event is raised only when the boss script is found, but the script
                    // itself is not passed; listeners get this weapon and the damage.
                    EventManager.Instance.TriggerEvent(EventManager.eGameEvents.BossWeaponDamaged, this, bulletDamage);
                }
            }
            else
            {
                Debug.LogWarning("Weapon.cs :: OnTriggerEnter :: Gameobject with tag 'Enemy Boss' doesn't have EnemyBosses component");
            }
        }
    }

    /// <summary>
    /// function to handle trigger stay
    /// </summary>
    /// <param name="other"></param>
    public void OnTriggerStay(Collider other)
    {
        // Stay as well as Exit is handled so an enemy weapon becomes active again each frame it is
        // inside the bounding box.
        if (other.tag == "Boundingbox" && isWeaponEnemy)
        {
            isWeaponActive = true;
        }
    }

    /// <summary>
    /// function to handle OnTriggerExit
    /// </summary>
    /// <param name="other"></param>
    public void OnTriggerExit(Collider other)
    {
        if (other.tag == "Boundingbox" && isWeaponEnemy)
        {
            isWeaponActive = false;
        }
    }

    /// <summary>
    /// function to set weapon data.
    /// </summary>
    /// <param name="a_weaponProperties"></param>
    public void UpdateWeaponData(WeaponsProperties a_weaponProperties)
    {
        // Updates every Weapon on this GameObject, not only this one, so weapons sharing an object
        // get the same settings.
        Weapon[] weapons = GetComponents<Weapon>();

        for (int i = 0; i < weapons.Length; i++)
        {
            weapons[i].WeaponData.BulletSpeed = a_weaponProperties.bulletSpeed;
            weapons[i].WeaponData.FireInterval = a_weaponProperties.fireInterval;
            weapons[i].WeaponData.MaxBulletAtATime = a_weaponProperties.maxBulletAtATime;
            weapons[i].WeaponData.DamagePerBullet = a_weaponProperties.bulletHitDamage;
            weapons[i].WeaponData.BulletTurnSpeed = a_weaponProperties.bulletTurnSpeed;
        }        
    }

    /// <summary>
    /// function to set weapon data
    /// </summary>
    public void UpdateWeaponData(float a_fireInterval, int a_maxBulletAtaTime, int a_Damage, float a_BulletSpeed, float a_BulletTurnSpeed)
    {
        Weapon[] weapons = GetComponents<Weapon>();

        for (int i = 0; i < weapons.Length; i++)
        {
            // A value of zero or less leaves that field as it is, so callers can change only some
            // of the settings.
            if (a_fireInterval > 0)
            {
                weapons[i].WeaponData.FireInterval = a_fireInterval;
            }

            if (a_maxBulletAtaTime > 0)
            {
                weapons[i].WeaponData.MaxBulletAtATime = a_maxBulletAtaTime;
            }

            if (a_Damage > 0)
            {
                weapons[i].WeaponData.DamagePerBullet = a_Damage;
            }

            if (a_BulletSpeed > 0)
            {
                weapons[i].WeaponData.BulletSpeed = a_BulletSpeed;
            }

            if (a_BulletTurnSpeed > 0)
            {
                weapons[i].WeaponData.BulletTurnSpeed = a_BulletTurnSpeed;
            }
        }
             
    }

    /// <summary>
    /// function that redirects the OnTriggerEnter of the child whose OnTriggerEnter functions have been disabled(Weapon)
    /// </summary>
    /// <param name="col"></param>
    public void TriggerEnterChild(Collider col)
    {
        // Lets a child collider pass its trigger on to this weapon, so boss damage is handled as
        // if the hit were on the weapon.
        OnTriggerEnter(col);
    }

    public void TriggerStayChild(Collider col)
    {
    }

    public void TriggerExitChild(Collider col)
    {
    }
	#endregion
}

/// <summary>
/// Class that holds basic data about the weapon
/// </summary>
[System.Serializable]
public class WeaponsData
{
    #region MEMBERS
    /// <summary>
    /// The interval with which the weapon fires
    /// </summary>
    [SerializeField]
    float m_fireInterval = 3.0f;

    /// <summary>
    /// the max number of bullets this weapon can fire at once.
    /// </summary>
    [SerializeField]
    int m_maxBulletAtATime = 3;

    /// <summary>
    /// The damage inflicted by a bullet
    /// </summary>
    [SerializeField]
    int m_DamagePerBullet = 10;

    /// <summary>
    /// The speed with which the bullet travels
    /// </summary>
    [SerializeField]
    float m_BulletSpeed = 10.0f;

    /// <summary>
    /// The turn speed of the bullets.
    /// </summary>
    [SerializeField]
    float m_BulletTurnSpeed = 1.0f;
    #endregion

    #region PROPERTIES
    public float FireInterval
    {
        get { return m_fireInterval; }
        set { m_fireInterval = value; }
    }

    public int MaxBulletAtATime
    {
        get { return m_maxBulletAtATime; }
        set { m_maxBulletAtATime = value; }
    }

    public int DamagePerBullet
    {
        get { return m_DamagePerBullet; }
        set { m_DamagePerBullet = value; }
    }

    public float BulletSpeed
    {
        get { return m_BulletSpeed; }
        set { m_BulletSpeed = value; }
    }

    public float BulletTurnSpeed
    {
        get { return m_BulletTurnSpeed; }
        set { m_BulletTurnSpeed = value; }
    }
    #endregion

    #region FUNCTIONS
    /// <summary>
    /// An empty constructor keeps the field defaults for serialization.
    /// </summary>
    public WeaponsData(){}

    /// <summary>
    /// Constructor
    /// </summary>
    public WeaponsData(int fireInterval, int damagePerBullet, float bulletSpeed)
    {
        m_fireInterval = fireInterval;
        m_DamagePerBullet = damagePerBullet;
        m_BulletSpeed = bulletSpeed;
    }
    #endregion
}
