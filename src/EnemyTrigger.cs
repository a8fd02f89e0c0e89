/*
 * Spawn zone whose children are enemies, woken when a collider tagged EnemyTriggerBox enters it.
 * An entry either activates a boss child, or, when the level data still allows patterns, the sub
 * level is high enough and a random roll passes, places ground and sea enemies on markers and
 * hooks their onKilled to OnAllEnemyChildDestroyed. It then shows AUTOMATIC enemies at once and
 * hands MANUAL ones to a timed coroutine. Once the pattern count is used up, it asks GameManager
 * for the boss instead. Kills play explosion sounds and pay a bonus when totalEnemies have died,
 * and EventManager pauses hold the manual release.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyTrigger : MonoBehaviour
{
    /// <summary>
    /// Used twice: as the difficulty for the level data lookup, and as a threshold, since the zone
    /// spawns only when GameVars.SubLevel is at least its integer value.
    /// </summary>
    public GameConst.Difficulty triggerType = GameConst.Difficulty.Normal;

    private LevelHandler _levelHandler = null;
    
    [SerializeField, Range(0,1)]
    private float m_ProbabilityToSpawn = .5f;

    [SerializeField]
    private float spawnIntervalForCustomPathEnemy = 1;

    /// <summary>
    /// Overwritten by the EnemyLevel of each child that gets hooked, so the last such child decides
    /// the bonus. Levels 1, 2 and 3 give 500, 1000 and 1500 points; any other value gives none.
    /// </summary>
    [SerializeField]
    private int childEnemiesLvl = 1;
    /// <summary>
    /// Set by hand rather than counted from the children; the bonus fires only when the kill count
    /// equals it exactly.
    /// </summary>
    [SerializeField]
    private int totalEnemies = 1;

    private bool isManualSpawnEnemyExist = false;
    private int totalEnemiesKilled;

    /// <summary>
    /// Holds OnAllEnemyChildDestroyed from OnEnable. Delegates are immutable, so each child's
    /// onKilled receives the invocation list as it stands when the child is hooked; OnEnable runs
    /// before Start and the trigger callbacks, so that list is already filled.
    /// </summary>
    private OnObjectRecycleEvent onEnemyKilled;
    /// <summary>
    /// Shared by both raycasts; the downward cast runs only when the upward one misses, so it holds
    /// whichever hit.
    /// </summary>
    RaycastHit rayhit = new RaycastHit();
    
    /// <summary>
    /// Makes the zone fire only once per enable; OnEnable clears it.
    /// </summary>
    bool isCollided = false;
    bool isGamePaused = false;

    private void DoLevelTesting()
    {
        // Test-mode path. Unlike the trigger path, it needs no level handler, rolls no probability
        // and counts nothing. It also activates ground and sea enemies whether or not a marker was
        // found.
        if (GameVars.TestingLevel)
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                var enemyComponent = transform.GetChild(i).GetComponent<Enemy>();

                if (enemyComponent)
                {
                    // && binds tighter than ||, so this reads as: type inside the enum range from
                    // GroundPrimaryGunTank to GroundSecondaryMissilePad, or either ship type. The
                    // range relies on the enum's declared order.
                    if (enemyComponent.EnemyType.ToInt() >= EEnemyType.GroundPrimaryGunTank.ToInt() && enemyComponent.EnemyType.ToInt() <= EEnemyType.GroundSecondaryMissilePad.ToInt()
                        || enemyComponent.EnemyType.ToInt() == EEnemyType.Ship_Enemy_Big.ToInt() || enemyComponent.EnemyType.ToInt() == EEnemyType.Ship_Enemy_Small.ToInt())
                        SpawnGroundWaterEnemies(i,enemyComponent);

                    enemyComponent.onKilled -= onEnemyKilled;
                    enemyComponent.onKilled += onEnemyKilled;
                    childEnemiesLvl = enemyComponent.EnemyLevel;

                    if (enemyComponent.Enemytransition == EEnemyTransition.AUTOMATIC)
                    {
                        this.transform.GetChild(i).gameObject.SetActive(true);
                    }
                    else
                    {
                        if (!isManualSpawnEnemyExist)
                            isManualSpawnEnemyExist = true;
                    }
                }
            }

            if (isManualSpawnEnemyExist)
                StartCoroutine(SpawnEnemiesManually());
        }
    }
    bool SpawnGroundWaterEnemies(int i, Enemy enemyComponent)
    {
        // Casts a ray up, then down if that misses, up to 9999 units against layer mask 4096, to
        // find the piece of ground or sea above or below the enemy.
        if (Physics.Raycast(enemyComponent.transform.position, Vector3.up, out rayhit, 9999f, 4096) || Physics.Raycast(enemyComponent.transform.position, Vector3.down, out rayhit, 9999f, 4096))
        {
            var parentObject = rayhit.collider.gameObject.transform.parent.gameObject;
            // Markers are the tagged children of the hit collider's parent object.
            var childEnemyPositionList = parentObject.FindInChildWithTag("SpawnGroundEnemy");

            // The child's index picks the marker, counting every child of the zone. With an air
            // enemy at index 0, a tank at index 1 and a single marker, the tank finds no marker,
            // is not moved, and false is returned.
            if ( i >= 0 && i < childEnemyPositionList.Count)
            {
                enemyComponent.transform.position = childEnemyPositionList[i].transform.position;
                return true;
            }
        }

        return false;
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "EnemyTriggerBox" && !isCollided)
        {
            isCollided = true;

            #region Boss_Initilisation

            // Passing true includes inactive children, so a boss kept disabled inside the zone is
            // still found; a zone with a boss skips all normal spawning.
            var boss = GetComponentInChildren<EnemyBosses>(true);
            if (boss)
            {
                boss.gameObject.SetActive(true);
                boss.MoveBossAheadPlayer();
            }
            #endregion
            else
            {
                // DoLevelTesting also runs from Start; each subscription first removes the
                // zone's earlier one, so every enemy holds the handler once.
                DoLevelTesting();

                if (_levelHandler == null)
                {
                    // Without a level handler nothing more happens, though the test-mode step
                    // above has already run.
                    return;
                }

                var levelData = _levelHandler.GetLevelDataBasedOnDifficulty(GameVars.CurrentLevel, triggerType);

                // Spawning continues while the shared counter is below totalEnemiesPattern minus
                // one. With 5 patterns, zones spawn at counts 0 to 3. After that, the next
                // non-boss zone entered calls SpawnBoss with no sub level or probability check.
                if (GameVars.EnemiesSpawned < (levelData.totalEnemiesPattern - 1))
                {
                    if (GameVars.SubLevel >= triggerType.ToInt())
                    {
                        float random = UnityEngine.Random.Range(0f, 1f);
                        if (random <= m_ProbabilityToSpawn)
                        {
                            // Counts every Enemy under the zone, inactive ones included, before
                            // any are filtered out, so ground enemies left without a marker still
                            // add to GameVars.TotalEnemies.
                            UpdateEnemyCount();

                            for (int i = 0; i < transform.childCount; i++)
                            {
                                var enemyComponent = transform.GetChild(i).GetComponent<Enemy>();

                                if (enemyComponent)
                                {
                                    bool isChildEnabled = false;

                                    if (enemyComponent.EnemyType.ToInt() >= EEnemyType.GroundPrimaryGunTank.ToInt() && enemyComponent.EnemyType.ToInt() <= EEnemyType.GroundSecondaryMissilePad.ToInt()
                                        || enemyComponent.EnemyType.ToInt() == EEnemyType.Ship_Enemy_Big.ToInt() || enemyComponent.EnemyType.ToInt() == EEnemyType.Ship_Enemy_Small.ToInt())
                                    {
                                        // A ground or sea enemy with no marker is left disabled
                                        // and is not subscribed, and SpawnEnemiesManually skips it.
                                        isChildEnabled = SpawnGroundWaterEnemies(i, enemyComponent);
                                    }
                                    else
                                    {
                                        isChildEnabled = true;
                                    }

                                    if (isChildEnabled)
                                    {
                                        enemyComponent.onKilled -= onEnemyKilled;
                                        enemyComponent.onKilled += onEnemyKilled;
                                        childEnemiesLvl = enemyComponent.EnemyLevel;

                                        // AUTOMATIC enemies appear at once; MANUAL ones are released
                                        // one by one by SpawnEnemiesManually.
                                        if (enemyComponent.Enemytransition == EEnemyTransition.AUTOMATIC)
                                        {
                                            this.transform.GetChild(i).gameObject.SetActive(true);
                                        }
                                        else
                                        {
                                            if (!isManualSpawnEnemyExist)
                                                isManualSpawnEnemyExist = true;
                                        }
                                    }
                                }
                            }

                            // Incremented once per zone that passes the roll, not once per enemy.
                            GameVars.EnemiesSpawned++;

                            if (isManualSpawnEnemyExist)
                                StartCoroutine(SpawnEnemiesManually());
                        }
                        else
                        {
                            // isCollided is already true, so a failed roll stands until the zone
                            // is enabled again.
                            return;
                        }
                    }
                    else
                    {
                        Debug.LogWarning("Sub level condition not satisfied :" + GameVars.SubLevel);
                    }
                }
                else
                {
                    GameManager.I.SpawnBoss();
                }
            }
        }
    }

    /// <summary>
    /// Releases the subscribed MANUAL children one per spawnIntervalForCustomPathEnemy seconds,
    /// waiting while the game is paused; the wait also runs for children it skips.
    /// </summary>
    IEnumerator SpawnEnemiesManually()
    {
        // isGamePaused is checked only before each child, not during the WaitForSeconds between
        // them.
        for (int i = 0; i < this.transform.childCount; i++)
        {
            while(isGamePaused)
            {
                yield return null;
            }
            var enemyComponent = this.transform.GetChild(i).GetComponent<Enemy>();

            // The non-null onKilled test is what limits release to hooked children; a child whose
            // onKilled holds any other handler passes as well.
            if (enemyComponent && enemyComponent.Enemytransition == EEnemyTransition.MANUAL && enemyComponent.onKilled != null)
            {
                this.transform.GetChild(i).gameObject.SetActive(true);
            }

            yield return new WaitForSeconds(spawnIntervalForCustomPathEnemy);
        }
    }

    #region Unity_Function

    void Start()
    {
        // The handler is looked up by tag only here. Without it, OnTriggerEnter stops after its
        // test-mode step.
        var levelHandlerGo = GameObject.FindGameObjectWithTag("LevelHandler");
        if (levelHandlerGo)
            this._levelHandler = levelHandlerGo.GetComponent<LevelHandler>();
        else
            Debug.LogWarning("Scene does not have level handler");

        DoLevelTesting();
    }

    #endregion

    void UpdateEnemyCount()
    {
        var tempList = this.gameObject.GetComponentsInChildren<Enemy>(true);
        GameVars.TotalEnemies += tempList.Length;
    }

    void OnAllEnemyChildDestroyed(GameObject go)
    {
        // Receives the killed enemy's GameObject and deactivates it rather than destroying it. It
        // picks the ground explosion for the eight listed ground types and both ships, and the air
        // explosion for any other Enemy.
        totalEnemiesKilled++;
        go.SetActive(false);

        var enemyComponent = go.GetComponent<Enemy>();
        if (enemyComponent)
        {
            if (enemyComponent.EnemyType == EEnemyType.GroundPrimaryArtillaryGun || enemyComponent.EnemyType == EEnemyType.GroundPrimaryGunTank || enemyComponent.EnemyType == EEnemyType.GroundPrimaryMissilePad ||
                enemyComponent.EnemyType == EEnemyType.GroundPrimaryMissileTank || enemyComponent.EnemyType == EEnemyType.GroundSecondaryArtillaryGun || enemyComponent.EnemyType == EEnemyType.GroundSecondaryGunTank ||
                enemyComponent.EnemyType == EEnemyType.GroundSecondaryMissilePad || enemyComponent.EnemyType == EEnemyType.GroundSecondaryMissileTank || enemyComponent.EnemyType == EEnemyType.Ship_Enemy_Big ||
                enemyComponent.EnemyType == EEnemyType.Ship_Enemy_Small)
                AudioManager.PlaySound(ESounds.GROUNDEXPLOSION);
            else
                AudioManager.PlaySound(ESounds.AIREXPLOSION);
        }

        // Equality means the bonus is paid once, on the kill that reaches totalEnemies. For
        // example, totalEnemies 3 with childEnemiesLvl 2 adds 1000 points on the third kill.
        if (totalEnemies == totalEnemiesKilled && EventManager.Instance)
        {
            if (childEnemiesLvl == 1)
            {
                EventManager.Instance.TriggerEvent(EventManager.eGameEvents.AddPoints, 500);
            }
            else if (childEnemiesLvl == 2)
            {
                EventManager.Instance.TriggerEvent(EventManager.eGameEvents.AddPoints, 1000);
            }
            else if (childEnemiesLvl == 3)
            {
                EventManager.Instance.TriggerEvent(EventManager.eGameEvents.AddPoints, 1500);
            }
        }
    }

    #region Event_Registeration

    public virtual void OnEnable()
    {
        isCollided = false;
        totalEnemiesKilled = 0;
        // Paired with the removal in OnDisable, so repeated enables do not stack the handler.
        onEnemyKilled += OnAllEnemyChildDestroyed;
        if (EventManager.Instance)
        {
            EventManager.Instance.RegisterEvent(EventManager.eGameEvents.GamePaused, OnGamePaused);
            EventManager.Instance.RegisterEvent(EventManager.eGameEvents.GameUnPaused, OnGameUnPaused);
        }
    }
    public virtual void OnDisable()
    {
        onEnemyKilled -= OnAllEnemyChildDestroyed;
        if (EventManager.Instance)
        {
            EventManager.Instance.DeRegisterEvent(EventManager.eGameEvents.GamePaused, OnGamePaused);
            EventManager.Instance.DeRegisterEvent(EventManager.eGameEvents.GameUnPaused, OnGameUnPaused);
        }
    }
    #endregion

    #region OnEventTriggerFunction

    void OnGamePaused(params object[] args)
    {
        isGamePaused = true;
    }
    void OnGameUnPaused(params object[] args)
    {
        isGamePaused = false;
    }

    #endregion

}
