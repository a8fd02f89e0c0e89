/*
 * Central MonoBehaviour singleton that the game states and other scripts reach through
 * GameManager.I to drive the game state machine, spawn collectables and bosses, reset per-run data
 * and send analytics. Start looks up the mission, points, collectable and level handlers by tag,
 * and subscribes to the player-died event and the replay-upload callback. The menu handlers reset
 * the static GameVars counters and move the state machine to LoadGame or Intro. PlayerDied and
 * OnBossDestroyed move it to PlayerDied or LevelEnd. Boss spawning runs as coroutines started by
 * string name, so PlayerDied can stop them by the same name.
 */
using System;
using System.Collections;
using Privador.UI;
using Privador.UI.Controller;
using static Privador.UI.UIEnums;
using UnityEngine;
using PrivadorPlugin;

/// <summary>
/// Game manager will hold the all the system and managers, when needed any reference it can access through this class
/// </summary>
public class GameManager : MonoBehaviour 
{
	// Singleton
	static private GameManager          _instance = null;

	/// <summary>
	/// Returns whichever instance ran Awake last, and is null until one has.
	/// </summary>
	static public GameManager           I { get { return _instance; } }
	
	/// <summary>
	/// Serialized references can be set in the Inspector; GetRefferences fills any that are still
	/// null by looking up the component or a tagged object.
	/// </summary>
	[SerializeField]
	private CFSM                        m_GameFsm;
	[SerializeField]
	private MissionHandler missionHandler;
	[SerializeField]
	private CollectableHandler collectableHandler;
	[SerializeField]
	private LevelHandler m_LevelHandler;
	
	/// <summary>
	/// Scratch holder reused by GetRefferences and the boss coroutines for the result of the last
	/// tag lookup.
	/// </summary>
	private GameObject                  go;
	private PointsHandler               m_PointsHandler;
    private GameObject player;
    [SerializeField]
    float landBossSpawntime = 3f;
    /// <summary>
    /// Time.time recorded by ResetData; CanSpawnHostages measures elapsed time against it.
    /// </summary>
    private float _time;
    /// <summary>
    /// Z threshold for the water-level boss: SpawnBoss sets it 100 units behind the new tiler's
    /// position, and SpawnAircraftCarrierBoss waits until the player passes it.
    /// </summary>
    Vector3 newTilerPosition = Vector3.zero;
	

	//
	// UNITY Methods
	//



    /// <summary>
    /// Setting the instance of the game manager
    /// </summary>
	void Awake()
	{
		// Assigned in Awake, which Unity runs before any Start in the loaded scene, so Start
		// methods elsewhere can already use GameManager.I.
		_instance              = this;
	}
	
    public void TransitionToState(Enum a_newState)
    {
        // Forwards to the state machine; states such as Intro call back into this to chain from
        // one state to the next.
        m_GameFsm.TransitionTo(a_newState);
    }

    // Use this for initialization
    void Start()
	{
		GetRefferences();
		// Subscribed here and removed in OnDestroy, so the handler is detached from the event
		// manager when this object is destroyed.
		EventManager.Instance.RegisterEvent(EventManager.eGameEvents.PlayerDied, PlayerDied);
        Debug.Log("IsSupported :" + Everyplay.IsSupported());
        Debug.Log("IsRecordingSupported :" + Everyplay.IsRecordingSupported());
        Everyplay.UploadDidComplete += Everyplay_UploadDidComplete;
    }

    /// <summary>
    /// Shows a reward popup and then grants 100 coins through AddCoinsToProfile, which also saves
    /// the profile.
    /// </summary>
    private void Everyplay_UploadDidComplete(int videoId)
    {
        Privador.UI.UIPopUpManager.Instance.ShowPopup("REWARD", "You have received 100 coins for sharing the replay", null);
        AddCoinsToProfile(100);
    }

    // Update is called once per frame
    void Update()
	{
        
	}

    /// <summary>
    /// Setting required refference to use at run time
    /// </summary>
    void GetRefferences()
    {
        // Each lookup runs only when its field is still null, so references set in the Inspector
        // or found earlier are kept and the method is cheap to call again, as SpawnCollectable and
        // ResetData do. A missing tagged object leaves the field null without an error.
        if (m_GameFsm == null)
        {
            m_GameFsm = GetComponent<CFSM>();
        }
        if (missionHandler == null)
        {
            go = GameObject.FindGameObjectWithTag("MissionHandler");
            if (go)
            {
                missionHandler = go.GetComponent<MissionHandler>();
            }
        }
        if (m_PointsHandler == null)
        {
            go = GameObject.FindGameObjectWithTag("PointHandler");
            if (go)
            {
                m_PointsHandler = go.GetComponent<PointsHandler>();
            }
        }
        if (collectableHandler == null)
        {
            go = GameObject.FindGameObjectWithTag(GameConst.Tag.CollectibleHandler);
            if (go)
            {
                collectableHandler = go.GetComponent<CollectableHandler>();
            }
        }
        if (m_LevelHandler == null)
        {
            GameObject levelHandlerGo = GameObject.FindGameObjectWithTag("LevelHandler");
            if (levelHandlerGo)
            {
                m_LevelHandler = levelHandlerGo.GetComponent<LevelHandler>();
            }
        }
    }

    private void OnDestroy()
    {
        if (EventManager.Instance)
        {
            EventManager.Instance.DeRegisterEvent(EventManager.eGameEvents.PlayerDied, PlayerDied);
        }
    }

    /// <summary>
    /// This function invoke the players profile to save the amount of the coins collected in the level
    /// </summary>
    /// <param name="coinsToAdd">Coins collected in the game level</param>
	internal void AddCoinsToProfile(int coinsToAdd)
    {
        // Saves right after adding, so the new coin total is written at once rather than at level
        // end.
        PlayerProfile.Instance.AddCoins(coinsToAdd);
        PlayerProfile.Instance.SaveProgress();
    }

	/// <summary>
	/// Spawning the collectables in the game level
	/// </summary>
	/// <param name="a_pos">Position of the collectable to be spawned</param>
	internal void SpawnCollectable(Vector3 a_pos)
	{
        // This direct lookup expects the tagged object to exist; GetRefferences afterwards fills
        // the remaining handlers, including the level handler used next.
        if (collectableHandler == null)
        {
            collectableHandler = GameObject.FindGameObjectWithTag(GameConst.Tag.CollectibleHandler).GetComponent<CollectableHandler>();
        }
        GetRefferences();

        Collectables collType = Collectables.Health;
		LevelDifficultyData levelData = m_LevelHandler.GetLevelDataBasedOnDifficulty();

		// Stops once this run's spawn count reaches the level's cap; ResetData sets the count back
		// to 0.
		if (GameVars.CollectablesSpawned >= levelData.NoOfCollectables)
        {
			return;
		}
		// Weighted pick: each type owns a slice of 0..totalProb in the order Health,
		// RocketBarrage, Shield, MegaBomb. With weights 40, 30, 20 and 10, a roll of 55 passes
		// Health (up to 40) and lands in RocketBarrage (up to 70). A roll of exactly 40 still
		// picks Health because the checks use <=.
		float totalProb = levelData.Health + levelData.RocketBarrage + levelData.Shield + levelData.MegaBomb;
		float rand = UnityEngine.Random.Range(0f, totalProb);

		if (rand <= levelData.Health)
        {
			collType = Collectables.Health;
		} 
        else if (rand <= levelData.Health + levelData.RocketBarrage)
        {
			collType = Collectables.RocketBarrage;
		}
        else if (rand <= levelData.Health + levelData.RocketBarrage + levelData.Shield)
        {
			collType = Collectables.Shield;
		}
        else if (rand <= totalProb)
        {
			collType = Collectables.MegaBomb;
		}
		
        switch (collType)
        {
            case Collectables.Health:
                collectableHandler.DispenseHealth(a_pos);
                break;
            case Collectables.MegaBomb:
                collectableHandler.DispenseMegaBomb(a_pos);
                break;
            case Collectables.RocketBarrage:
                collectableHandler.DispenseRocketBarrage(a_pos);
                break;
            case Collectables.Shield:
                collectableHandler.DispenseShield(a_pos);
                break;
        }
        // Counted only after a dispense, so the early return above never advances the count.
        GameVars.CollectablesSpawned++;
    }

    /// <summary>
    /// Selecting the level to play
    /// </summary>
    /// <param name="level">Level number(1 based index)</param>
    public void SelectLevel(int level)
    {
        // Stored 1-based; IsLevelWaterLevel and the analytics event names read this value.
        GameVars.CurrentLevel = level;
    }
 
    /// <summary>
    /// Event fired on click of play button in main menu. Initialize data to start game and start game.
    /// </summary>
    internal void OnClickPlayMainMenu()
    {
        // Data is reset before the state change, so LoadGame and the states after it start from
        // cleared counters; the timed level event begins after the start event is logged.
        ResetData();
        TransitionToState(EAirliftStates.LoadGame);
        LogGameplayEvent("level_start");
        LogStartLevelTime();
    }

    /// <summary>
    /// Event fired on click of replay game. Initialize data and start game.
    /// </summary>
    internal void OnClickGameRestart()
    {
        // Moves to Intro, then reloads the scene by its current index, and starts the level timer
        // again under the same level_X_Y name.
        ResetData();
        LogGameplayEvent(Analytic.Event.Replay);
        TransitionToState(EAirliftStates.Intro);
        Application.LoadLevel(Application.loadedLevel);
        LogStartLevelTime();
    }

    internal void ResetData()
    {
        // Resolves missionHandler and m_PointsHandler first, since both are dereferenced below.
        GetRefferences();

        GameVars.TotalCoins         = 0;
        GameVars.TotalEnemies       = 0;
        GameVars.TotalHostages      = 0;
        GameVars.EnemiesSpawned     = 0;
        GameVars.PlayerDied         = false;
        GameVars.BossSpawned = false;
        GameVars.TestingLevel = false;
        GameVars.CollectablesSpawned = 0;
        // Marks the run start for CanSpawnHostages.
        this._time = Time.time;

        // Passes a fixed 1 with the current sub-level; CGameStateIntro loads the same pair again
        // when it is entered.
        missionHandler.LoadMission(1, GameVars.SubLevel);
        m_PointsHandler.ResetPoints();
    }

    internal int GetCurrentLevelScore()
    {
        return m_PointsHandler.Points;
    }

    internal void OnLoadMainMenuFromGame()
    {
        // Destroy hud so that player cannot pause game in main menu.
        var hud = GameObject.FindGameObjectWithTag("HUD");
        if (hud)
        {
            Destroy(hud);
        }

        // The state goes to Idle before the main menu scene loads.
        TransitionToState(EAirliftStates.Idle);
		
		Application.LoadLevel("MainMenu");
    }

	public void PlayerDied(params object[] args)
	{
        // Closes the timed level event begun by LogStartLevelTime before the state changes.
        LogEndLevelTime();
        GameVars.PlayerDied = true;
        TransitionToState(EAirliftStates.PlayerDied);
        // StopCoroutine with a string only stops coroutines started with the same string, which is
        // how SpawnBoss starts both. Only the one that matches the level type is stopped.
        if (IsLevelWaterLevel())
        {
            StopCoroutine("SpawnAircraftCarrierBoss");
        }
        else
        {
            StopCoroutine("SpawnBobmberBoss");
        }
    }

    void OnApplicationPause(bool pauseStatus)
    {
        // On pause, the state moves to Pause and GamePaused is raised. On resume, Gameplay is
        // restored only if none of the pause, game-over or level-finish screens is open, so
        // returning to the app does not unpause a menu.
        if (pauseStatus)
        {
            TransitionToState(EAirliftStates.Pause);
            EventManager.Instance.TriggerEvent(EventManager.eGameEvents.GamePaused);
        }
        else
        {
            if (UIScreenManager.Instance)
            {
                if (!UIScreenManager.Instance.IsScreenOpened(UIScreenID.PauseMenu)
                    && !UIScreenManager.Instance.IsScreenOpened(UIScreenID.GameOver)
                    && !UIScreenManager.Instance.IsScreenOpened(UIScreenID.LevelFinish))
                {
                    TransitionToState(EAirliftStates.Gameplay);
                    EventManager.Instance.TriggerEvent(EventManager.eGameEvents.GameUnPaused);
                }
            }
        }
    }

    public void SpawnBoss()
    {
        // Does nothing once a boss has been marked as spawned in this run; ResetData clears the
        // flag.
        if (!GameVars.BossSpawned)
        {
            if (!IsLevelWaterLevel())
            {
                StartCoroutine("SpawnBobmberBoss");
            }
            else
            {
                // Water levels swap in a new tiler. The current tiler is flagged CustomDisabled,
                // the new one is placed at its Spawnpos, and the boss trigger point is set 100
                // units back on z. For example, a Spawnpos z of 500 gives a threshold of 400.
                float aircraftCarrierDistance = 100f;
                GameObject DisableTiler = GameObject.FindGameObjectWithTag("LevelTiler");
                LevelTiler DisableTilerScript = DisableTiler.GetComponent<LevelTiler>();
                GameObject LoadAircraftTiler = Resources.Load<GameObject>("InGameElements/WaterLevelTiler");
                GameObject newTiler = Instantiate(LoadAircraftTiler);
                LevelTiler newTilerScript = newTiler.GetComponent<LevelTiler>();

                DisableTilerScript.CustomDisabled = true;

                newTilerScript.transform.position = DisableTilerScript.Spawnpos;

                newTilerPosition = newTilerScript.transform.position;
                newTilerPosition.z -= aircraftCarrierDistance;

                //spawning tilers in the one chunk specially water level..
                LevelChunkTrigger levelChunkTrigger = GameObject.FindGameObjectWithTag("MainCamera").GetComponentInChildren<LevelChunkTrigger>();
                // Points the camera's chunk trigger at the new tiler so that later chunks come
                // from it; if the trigger is not found, only a warning is logged.
                if (levelChunkTrigger != null)
                {
                    levelChunkTrigger.LvlTiler = newTilerScript;
                }
                else
                {
                    Debug.LogWarning(":: GameManager.cs :: SpawnBoss :: LvlChunktrigger Ref not found.");
                }
                // Cached for SpawnAircraftCarrierBoss, which polls the player's position every
                // frame.
                player = GameObject.FindGameObjectWithTag("Player");
                StartCoroutine("SpawnAircraftCarrierBoss");
            }
        }
    }

    /// <summary>
    /// Waits landBossSpawntime seconds, then asks the tagged BossSpawner to spawn and marks the
    /// boss as spawned; without a spawner, only a warning is logged.
    /// </summary>
    IEnumerator SpawnBobmberBoss()
    {
        yield return new WaitForSeconds(landBossSpawntime);

        go = GameObject.FindGameObjectWithTag("BossSpawner");
        if (go)
        {
            BossSpawner bs = go.GetComponent<BossSpawner>();
            bs.SpawnBoss();
            GameVars.BossSpawned = true;
        }
        else
        {
            Debug.LogWarning("Boss Spawner not found in scene...");
        }
    }

    IEnumerator SpawnAircraftCarrierBoss()
    {
        // Yields one frame at a time until the player's z exceeds the threshold. If the player
        // object is gone, the loop ends and the boss spawns at once.
        while (player != null && player.transform.position.z <= newTilerPosition.z)
        {
            yield return null;
        }
        go = GameObject.FindGameObjectWithTag("BossSpawner");
        if (go)
        {
            BossSpawner bs = go.GetComponent<BossSpawner>();
            bs.SpawnBoss();
            GameVars.BossSpawned = true;
        }
        else
        {
            Debug.LogWarning("Boss Spawner not found in scene...");
        }
    }

    public void OnBossDestroyed()
    {
        // Started by name, like the boss coroutines.
        StartCoroutine("wait");
    }

    IEnumerator wait()
    {
        // Leaves 6 seconds after the boss dies before the level-end state runs.
        yield return new WaitForSeconds(6f);
        I.TransitionToState(EAirliftStates.LevelEnd);
    }

    public bool IsLevelWaterLevel()
    {
        // Linear scan that compares the current level with each configured water-level number.
        foreach (int level in GameConst.WaterLevel)
        {
            if (GameVars.CurrentLevel == level)
                return true;
        }
        return false;
    }

    public bool CanSpawnHostages()
    {
        // True only after more than 10 seconds since ResetData; at exactly 10 seconds it is still
        // false.
        return ((Time.time - _time) > 10);
    }

    public void PageNavigation(string btnName, string from, string to)
    {
        // Arguments after the event name are passed as alternating key and value strings.
        LogAnalytic("page_nav", "btn_name", btnName, "from", from, "to", to);
    }

    public void ViewPage(string page)
    {
        LogAnalytic("page_view", "page", page);
    }

    public void LogUpgradeItem(string a_itemName, int a_newLevel)
    {
        LogAnalytic("upgrade_item", "item_name", a_itemName, "level_achieved", a_newLevel.ToString());
    }

    public void LogPowerUpused(string a_powerUpName)
    {
        LogAnalytic("use_powerup", "power_name", a_powerUpName, "level", GameVars.CurrentLevel.ToString(), "sub_level", GameVars.SubLevel.ToString());
    }

    public void LogTryBuy(string a_itemName)
    {
        LogAnalytic("buy_item", "name", a_itemName);
    }

    public void LogBuySuccess(string a_itemName)
    {
        LogAnalytic("buy_item_success", "name", a_itemName);
    }

    public void LogGameplayEvent(string a_name)
    {
        LogAnalytic(a_name, "level", GameVars.CurrentLevel.ToString(), "sub_level", GameVars.SubLevel.ToString());
    }

    public void LogStartLevelTime()
    {
        string level = GameVars.CurrentLevel.ToString();
        string subLevel = GameVars.SubLevel.ToString();

        // For level 3, sub-level 1, the name is level_3_1; LogEndLevelTime builds the same name,
        // so both calls refer to one timed event.
        BeginLogEvent("level_" + level + "_" + subLevel,
            "level", level,
            "sub_level", subLevel
            );
    }

    public void LogEndLevelTime()
    {
        string level = GameVars.CurrentLevel.ToString();
        string subLevel = GameVars.SubLevel.ToString();

        EndLogEvent("level_" + level + "_" + subLevel,
            "level", level,
            "sub_level", subLevel
            );
    }
    /// <summary>
    /// These overloads forward to the analytics singleton with their arguments unchanged.
    /// </summary>
    public void LogAnalytic(string logevent)
    {
        PrivadorAnalytics.GetInstance().LogEvent(logevent);
    }

    public void LogAnalytic(string logevent, params string[] param)
    {
        PrivadorAnalytics.GetInstance().LogEvent(logevent, param);
    }

    public void BeginLogEvent(string eventName)
    {
        PrivadorAnalytics.GetInstance().BeginLogEvent(eventName);
    }

    public void BeginLogEvent(string eventName, params string[] param)
    {
        PrivadorAnalytics.GetInstance().BeginLogEvent(eventName, param);
    }

    public void EndLogEvent(string eventName)
    {
        PrivadorAnalytics.GetInstance().EndLogEvent(eventName);
    }

    public void EndLogEvent(string eventName, params string[] param)
    {
        PrivadorAnalytics.GetInstance().EndLogEvent(eventName, param);
    }
}
