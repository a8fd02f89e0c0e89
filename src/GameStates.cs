/*
 * Defines the states of the game state machine that GameManager drives through TransitionToState,
 * each identified by the EAirliftStates value that GetStateType returns. The base state fetches
 * GameManager.I on first entry so subclasses can call back into it. A normal start runs LoadGame,
 * which waits 1.5 seconds and moves to Intro, which loads the mission and moves straight on to
 * Gameplay. Level end records mission results, unlocks levels, posts scores and achievements, and
 * shows an ad. Player death waits, shows an ad and then the game-over screen.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Privador.UI;
using Privador.UI.Controller;
using static Privador.UI.UIEnums;

/// <summary>
/// Base state of the game states, all other state will inherit this class
/// </summary>
public class CAirliftBaseState : CState
{
    /// <summary>
    /// Filled lazily on entry and kept afterwards, so it refers to the instance that was current on
    /// the first entry.
    /// </summary>
    internal GameManager _GameManager;

    public override void OnEnter()
    {
        base.OnEnter();
        if (_GameManager == null)
        {
            _GameManager = GameManager.I;
        }
    }
}

/// <summary>
/// Idle state of the game, on which state the game starts
/// </summary>
public class CGameStateIdle : CAirliftBaseState
{
    public CGameStateIdle()
    {
    }

    public override Enum GetStateType()
    {
        return EAirliftStates.Idle;
    }
}

/// <summary>
/// Game state which gets activated when the level starts
/// </summary>
public class CGameStateIntro : CAirliftBaseState
{
    public CGameStateIntro()
    {
    }

    public override Enum GetStateType()
    {
        return EAirliftStates.Intro;
    }

    public override void OnEnter()
    {
        base.OnEnter();
        // Loads the mission without going through GameManager, and logs a separate warning for a
        // missing object or a missing component.
        GameObject go = GameObject.FindGameObjectWithTag("MissionHandler");
        if (go)
        {
            var missionHandler = go.GetComponent<MissionHandler>();
            if (missionHandler != null)
            {
                missionHandler.LoadMission(1, GameVars.SubLevel);
            }
            else
            {
                Debug.LogWarning("CGameStateIntro::OnEnter, mission handler component not found");
            }
        }
        else
        {
            Debug.LogWarning("CGameStateIntro::OnEnter, mission handler GO not found");
        }
        // Moves straight on to Gameplay within the same entry, so Intro is left as soon as it is
        // entered.
        if (_GameManager)
        {
            _GameManager.TransitionToState(EAirliftStates.Gameplay);
        }

        AudioManager.PlayMusic(ESounds.INGAME_BG);
    }
}

/// <summary>
/// State which gets activated when the level finishes
/// </summary>
public class CGameStateLevelFinished : CAirliftBaseState
{
    /// <summary>
    /// isNextUnlocked, index and count are scratch fields reused within OnEnter.
    /// </summary>
    bool isNextUnlocked;
    int index;
    int count;
    LevelHandler m_LevelHandler;

    /// <summary>
    /// Per-sub-level mission-completed flags read from the level handler; refreshed after new
    /// results are saved.
    /// </summary>
    List<bool> m_missionscompleted = new List<bool>();

    public CGameStateLevelFinished()
    {
    }

    public override Enum GetStateType()
    {
        return EAirliftStates.LevelEnd;
    }

    public override void OnEnter()
    {
        base.OnEnter();
        // Closes the timed level event and raises the paused event before the finish screen is
        // shown.
        GameManager.I.LogEndLevelTime();
        EventManager.Instance.TriggerEvent(EventManager.eGameEvents.GamePaused);
        GameManager.I.LogGameplayEvent("level_end");
        if (m_LevelHandler == null)
        {
            var go = GameObject.FindGameObjectWithTag("LevelHandler");
            if (go)
            {
                m_LevelHandler = go.GetComponent<LevelHandler>();
            }
        }
        UIScreenManager.Instance.GoToScreen(UIScreenID.LevelFinish, true);
        AudioManager.PlaySound(ESounds.MISSIONCOMPLETE);
        MissionHandler missionHandler = GameObject.FindGameObjectWithTag("MissionHandler").GetComponent<MissionHandler>();
        List<MissionResultBase> missionlist = missionHandler.GetMissionResults();
        Debug.Log("Missions :" + missionHandler.LstTrackedMissions.ToText());
        Debug.Log("Mission results :" + missionlist.ToText());
        m_missionscompleted = m_LevelHandler.GetMissions(GameVars.CurrentLevel, GameVars.SubLevel);
        // Pairs each stored flag with the mission result at the same index, and marks and saves
        // only newly completed missions, so earlier completions are kept even when failed this
        // time.
        for (index = 0; index < m_missionscompleted.Count; index++)
        {
            if (!m_missionscompleted[index] && missionlist[index] != null && missionlist[index].GetResult())
            {
                m_LevelHandler.SetMissionCompleted(GameVars.CurrentLevel, GameVars.SubLevel, index);
                m_LevelHandler.Save();
            }
        }
        // Read again so the count below includes the missions just saved.
        m_missionscompleted = m_LevelHandler.GetMissions(GameVars.CurrentLevel, GameVars.SubLevel);
        count = 0;
        for (index = 0; index < m_missionscompleted.Count; index++)
        {
            if(m_missionscompleted[index])
            {
                count += 1;
            }
        }
        // When exactly three flags are set, the next sub-level of the same level is unlocked. For
        // example, stored flags true, true, false plus a third mission completed now give a count
        // of 3.
        if(count == 3)
        {
            isNextUnlocked = m_LevelHandler.IsLevelUnlocked(GameVars.CurrentLevel, GameVars.SubLevel+1);
            if (!isNextUnlocked)
            {
                m_LevelHandler.SetLevelUnlocked(GameVars.CurrentLevel, GameVars.SubLevel+1);
                m_LevelHandler.Save();
            }
        }
        // Surviving the level unlocks the same sub-level of the next level; the unlock is written
        // only if it is not already set.
        if (!GameVars.PlayerDied)
        {
            isNextUnlocked = m_LevelHandler.IsLevelUnlocked(GameVars.CurrentLevel + 1, GameVars.SubLevel);
            if (!isNextUnlocked)
            {
                m_LevelHandler.SetLevelUnlocked(GameVars.CurrentLevel + 1, GameVars.SubLevel);
                m_LevelHandler.Save();
            }
        }

        {
            // Scores need the profile, and achievements also need the play-games singleton; the
            // profile is saved whether or not achievements were tracked.
            int score = GameManager.I.GetCurrentLevelScore();
            if (PlayerProfile.Instance)
            {
                PlayerProfile.Instance.SetEasyLevelScore(GameVars.CurrentLevel, score);
                PlayerProfile.Instance.AddScore(score);
                if (AirliftGPG.Instance)
                {
                    AirliftGPG.Instance.PostScoreInLeaderboard(ELeaderboard.LEADERBOARDS_1, PlayerProfile.Instance.GetTotalScore());
                    AirliftGPG.Instance.TrackAchievement(1/*quest_givecoins_level1*/, (EAchievement)GameVars.CurrentLevel);
                    HUD hud = GameObject.FindGameObjectWithTag("HUD").GetComponentInChildren<HUD>(true);
                    if (hud)
                    {
                        // Tracks All_Mine when the HUD coin count equals GameVars.TotalCoins for
                        // this run.
                        if (GameVars.TotalCoins == hud.GetCoinCount())
                        {
                            AirliftGPG.Instance.TrackAchievement(1/*quest_collectgold_level X*/, EAchievement.All_Mine);
                        }
                        // Each Add call returns a counter that is passed as progress to two
                        // achievements.
                        int enemyKillCounter = PlayerProfile.Instance.AddEnemyDeath(hud.GetEnemyDeath());
                        AirliftGPG.Instance.TrackAchievement(enemyKillCounter/*killenemy_X*/, EAchievement.Seek_N_Destroy);
                        AirliftGPG.Instance.TrackAchievement(enemyKillCounter/*killenemy_X*/, EAchievement.Domination);
                        int hostageRescueCounter = PlayerProfile.Instance.AddHostageRescue(hud.GetHostageCount());
                        AirliftGPG.Instance.TrackAchievement(hostageRescueCounter/*rescue_X*/, EAchievement.Humanitarian);
                        AirliftGPG.Instance.TrackAchievement(hostageRescueCounter/*rescue_X*/, EAchievement.The_Saviour);
                        int coinCollectedCounter = PlayerProfile.Instance.AddCoins(hud.GetCoinCount());
                        AirliftGPG.Instance.TrackAchievement(coinCollectedCounter/*goldcollcted_X*/, EAchievement.Was_That_All_Of_Them);
                        AirliftGPG.Instance.TrackAchievement(coinCollectedCounter/*goldcollcted_X*/, EAchievement.The_Kings_Vault);
                    }
                    else
                    {
                        Debug.LogWarning(":: CGameStateLevelFinished :: OnEnter :: HUD Reference not found.");
                    }
                    Player player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
                    if (player)
                    {
                        float playerHealth = player.GetHealthPercentage();
                        // Finishing with under 10 percent health tracks BraveHeart.
                        if (playerHealth < 10)
                        {
                            AirliftGPG.Instance.TrackAchievement(1/*quest_bravery*/, EAchievement.BraveHeart);
                        }
                    }
                    else
                    {
                        Debug.LogWarning(":: CGameStateLevelFinished :: OnEnter :: Player Reference not found.");
                    }
                }
                else
                {
                    Debug.LogWarning(":: CGameStateLevelFinished :: OnEnter :: AirliftGPG Instance not found.");
                }
                PlayerProfile.Instance.SaveProgress();
            }
            else
            {
                Debug.Log(":: CGameStateLevelFinished :: OnEnter :: PlayerProfile Instance not found.");
            }
        }
        // The coroutine shows the ad 2.5 seconds later; a running replay recording is stopped now
        // and logged as a page navigation.
        StartCoroutine(WaitToShowAd());
        if (Everyplay.IsRecordingSupported() && Everyplay.IsRecording())
        {

            Everyplay.StopRecording();
            GameManager.I.PageNavigation("auto_call", "gameplay", Analytic.Page.EveryplayStopRecord);
        }
    }

    IEnumerator WaitToShowAd()
    {
        yield return new WaitForSeconds(2.5f);
        AdsManager.S_ShowUnityAd();
    }
}

/// <summary>
/// State of the game which gets activated when we click on play game button in main menu
/// </summary>
public class CGameStateLoadGame : CAirliftBaseState
{
    public CGameStateLoadGame()
    {
    }

    public override Enum GetStateType()
    {
        return EAirliftStates.LoadGame;
    }

    public override void OnEnter()
    {
        base.OnEnter();

        // After 1.5 seconds, the state moves itself to Intro; the banner ad is hidden at once.
        StartCoroutine(wait());
        AdsManager.S_HideBannerAd();
    }

    IEnumerator wait()
    {
        yield return new WaitForSeconds(1.5f);
        TransitionTo(EAirliftStates.Intro);
    }
}

/// <summary>
/// State of the game which gets activated when the game esc key or pause is clicked
/// </summary>
public class CGameStatePause : CAirliftBaseState
{
    public CGameStatePause()
    {
    }

    public override Enum GetStateType()
    {
        return EAirliftStates.Pause;
    }

    public override void OnEnter()
    {
        base.OnEnter();
        // Raising the events in OnEnter and OnExit ties them to entering and leaving this state,
        // whatever caused the transition.
        EventManager.Instance.TriggerEvent(EventManager.eGameEvents.GamePaused);
    }

    public override void OnExit()
    {
        base.OnExit();
        EventManager.Instance.TriggerEvent(EventManager.eGameEvents.GameUnPaused);
    }
}

/// <summary>
/// State of the game which gets activated when the is playing the game or the game is in progress
/// </summary>
public class CGameStatePlay : CAirliftBaseState
{
    public CGameStatePlay()
    {
    }

    public override Enum GetStateType()
    {
        return EAirliftStates.Gameplay;
    }

    public override void OnEnter()
    {
        base.OnEnter();
    }
}

/// <summary>
/// State of the game which gets activated when the player health become less than zero
/// </summary>
public class CGameStatePlayerDied : CAirliftBaseState
{
    public CGameStatePlayerDied()
    {
    }

    public override Enum GetStateType()
    {
        return EAirliftStates.PlayerDied;
    }

    public override void OnEnter()
    {
        base.OnEnter();
        // Delays the ad, the recording stop, the game-over screen and the paused event by 2.5
        // seconds.
        StartCoroutine(WaitToShowAd());
    }

    IEnumerator WaitToShowAd()
    {
        yield return new WaitForSeconds(2.5f);
        AdsManager.S_ShowUnityAd();
        if (Everyplay.IsRecordingSupported() && Everyplay.IsRecording())
        {
            
            Everyplay.StopRecording();
            GameManager.I.PageNavigation("auto_call", "gameplay", Analytic.Page.EveryplayStopRecord);
        }
        Privador.UI.UIScreenManager.Instance.GoToScreen(Privador.UI.UIEnums.UIScreenID.GameOver, true);

        EventManager.Instance.TriggerEvent(EventManager.eGameEvents.GamePaused);
    }
}
