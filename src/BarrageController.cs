/*
 * Fires volleys of pooled shells from each child transform of this object at a fixed interval.
 * Start builds an ObjectRecycler of missileObject copies and starts the Shoot coroutine. Each
 * volley takes one free shell per gun, places it at that gun, and gives the projectile a callback
 * that returns it to the pool on hit. Pause and unpause events set a flag that holds the loop
 * before its next volley. EnableBarrage either lets the loop end or restarts it.
 */
using UnityEngine;
using System.Collections;
using UnityStandardAssets.Utility;


public class BarrageController : MonoBehaviour
{
    public Transform missileObject;
    /// <summary>
    /// Pool size. At five volleys a second, three guns use up all 30 shells in two seconds unless
    /// shells come back on hit.
    /// </summary>
    int maxMissiles = 30;
    ObjectRecycler barrageRecycler;
    OnObjectRecycleEvent onShellRecycle;
    bool isGamePaused;
    public int damage = 100;
    public float shellSpeed = 3f;
    public bool isShooting = true;
    float shootInterval = 0.2f;

    void OnEnable()
    {
        onShellRecycle += OnShellPooled;

        if (EventManager.Instance)
        {
            EventManager.Instance.RegisterEvent(EventManager.eGameEvents.GamePaused, OnGamePaused);
            EventManager.Instance.RegisterEvent(EventManager.eGameEvents.GameUnPaused, OnGameUnPaused);
        }
    }
    // Use this for initialization
    void Start()
    {
        onShellRecycle += OnShellPooled;
        GameObject bulletGroup = GameObject.FindGameObjectWithTag("BulletGroup");
        if (bulletGroup == null)
        {
            Debug.LogWarning(":: BarrageController.cs :: Start :: BulletGroup reference not found in the scene Finding BulletGroup reference.");
            bulletGroup = GameObject.FindGameObjectWithTag("BulletGroup");
        }
        barrageRecycler = new ObjectRecycler(missileObject.gameObject, maxMissiles, bulletGroup);
        // The loop starts here whatever isShooting holds, and isShooting is only checked after the
        // first wait, so at least one volley fires.
        StartCoroutine("Shoot");
    }

    void Update()
    {
        
    }

    /// <summary>
    /// Calling this with true while a Shoot loop still runs restarts that loop, so one loop fires.
    /// </summary>
    public void EnableBarrage(bool value)
    {
        // With false, the running loop is not stopped here; it ends once its current wait is over.
        isShooting = value;
        if (isShooting)
        {
            StopCoroutine("Shoot");
            StartCoroutine("Shoot");
        }
    }

    void FireGuns()
    {
        // Iterating a Transform visits its direct children, so each child counts as one gun.
        foreach (Transform gun in transform)
        {
            GameObject obj = barrageRecycler != null ? barrageRecycler.nextFree : null;
            if (obj == null)
            {
                // When the pool is empty, the remaining guns skip this volley and the shot sound
                // is not played.
                return;
            }
            obj.transform.position = gun.position;
            obj.transform.rotation = gun.rotation;
            obj.SetActive(true);

            Projectile projectile = obj.GetComponent<Projectile>();

            if (projectile)
            {
                projectile.Damage = damage;
                projectile.Speed = shellSpeed;
                projectile.TurnSpeed = 0f;
                // The hit callback holds OnShellPooled, which hands the shell back to the
                // recycler.
                projectile.onHit = onShellRecycle;
            }
            else
            {
                Debug.Log("barrage shell is null");
            }
        }
        AudioManager.PlaySound(ESounds.BARRRAGESHOOT);
    }

    void OnShellPooled(GameObject shell)
    {
        barrageRecycler.freeObject(shell);
    }

    void OnDisable()
    {
        onShellRecycle -= OnShellPooled;

        if (EventManager.Instance)
        {
            EventManager.Instance.DeRegisterEvent(EventManager.eGameEvents.GamePaused, OnGamePaused);
            EventManager.Instance.DeRegisterEvent(EventManager.eGameEvents.GameUnPaused, OnGameUnPaused);
        }
    }

    IEnumerator Shoot()
    {
        while (true)
        {
            // A pause only holds the loop here, before a volley; a wait already under way still
            // runs to its end.
            while (isGamePaused)
            {
                yield return null;
            }

            FireGuns();

            yield return new WaitForSeconds(shootInterval);

            if (!isShooting)
            {
                yield break;
            }
        }
    }

    void OnGamePaused(params object[] args)
    {
        isGamePaused = true;
    }

    void OnGameUnPaused(params object[] args)
    {
        isGamePaused = false;
    }

    public void EnableBarrageBullets(bool isEnable)
    {
        AutoMoveAndRotate[] lst =  this.GetComponentsInChildren<AutoMoveAndRotate>(true);

        for (int i = 0; i < lst.Length; i++)
        {
            lst[i].enabled = isEnable;
        }
    }
}
