/*
 * Loads the mission set for a level and sublevel, and turns each of its missions into a tracker
 * that counts game events from the moment it is built. GetMissionResults then reads each tracker's
 * required and achieved values, plus the extra strings from combined types, into a matching result
 * object. Both steps switch on MissionTypes, so a new type needs a case in both GetMissionTracker
 * and GetResultCalculator. Trackers are cleaned up on reload and on destroy so they stop listening
 * to events.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MissionHandler : MonoBehaviour 
{
    [SerializeField]
    private MissionsTypeScriptableObject m_MissionData;
    [SerializeField]
    private MissionInfo m_CurrentMission;

    private List<MissionTracker> m_LstTrackedMissions = new List<MissionTracker>();
    public List<MissionTracker> LstTrackedMissions
    {
        get 
        {
            return m_LstTrackedMissions;
        }
        set
        {
            m_LstTrackedMissions = value;
        }
    }
    private List<MissionResultBase> m_LstMissionResults = new List<MissionResultBase>();

    public MissionInfo CurrentMission
    {
        get 
        {
            return m_CurrentMission;
        }
        set 
        {
            m_CurrentMission = value;
        }
    }

    private MissionInfo foundMission;

	
    public void OnDestroy()
    {
        ClearMissionTrackers();
        m_LstMissionResults.Clear();
        m_CurrentMission = null;
        foundMission = null;
    }

    public void LoadMission(int a_levelId, int a_subLevel)
    {
        // When no mission matches, m_CurrentMission keeps its previous value, which may be the one
        // set in the Inspector, and trackers are rebuilt from that.
        foundMission = m_MissionData.GetMission(a_levelId, a_subLevel);
        if(foundMission != null)
        {
            m_CurrentMission = foundMission;
        }

        InitiliseMissions();
    }

    private void ClearMissionTrackers()
    {
        // Cleanup removes each tracker's event listeners; clearing the list alone would leave them
        // counting.
        for (int i = 0; i < LstTrackedMissions.Count; i++)
        {
            LstTrackedMissions[i].Cleanup();
        }
        LstTrackedMissions.Clear();
    }

    private void InitiliseMissions()
    {
        // Old trackers are cleared first, so loading twice does not leave two trackers counting
        // the same events.
        ClearMissionTrackers();
        for (int i = 0; i < m_CurrentMission.Missions.Count; i++)
        {
            BaseMission tmpMission = m_CurrentMission.Missions[i];
            // Trackers register with EventManager in their constructors, so counting starts here.
            MissionTracker tracker = GetMissionTracker(tmpMission.Type, tmpMission);
            if (tracker == null)
            {
                Debug.LogWarning("MissionHandler::InitiliseMissions , mission tracker not found for type "+tmpMission.Type);
                // Types with no case are skipped here and later produce no result.
                continue;
            }
            LstTrackedMissions.Add(tracker);
        }
        Debug.Log("Missions Loaded " + LstTrackedMissions.ToText());
    }

    private MissionTracker GetMissionTracker(MissionTypes a_MissionType, BaseMission a_mission)
    {
        MissionTracker returnVal = null;
        switch (a_MissionType)
        {
            case MissionTypes.NoDamage:
                returnVal = new MissionTrackerNoDamage(a_mission);
                break;
            case MissionTypes.KillEnemy:
                returnVal = new MissionTrackerKillEnemy(a_mission);
                break;
            case MissionTypes.RescueHostages:
                returnVal = new MissionTrackerRescueHostages(a_mission);
                break;
            case MissionTypes.RescueHostages_NoDamage:
                returnVal = new MissionTrackerRescueAndNoDamage(a_mission);
                break;
            case MissionTypes.KillAllEnemy_NoDamage:
                returnVal = new MissionTrackerKillEnemyNoDamage(a_mission);
                break;
            case MissionTypes.CollectAllCoins:
                returnVal = new MissionTrackerCollectAllCoins(a_mission);
                break;
        }
        return returnVal;
    }

    


    public List<MissionResultBase> GetMissionResults()
    {
        // Results are rebuilt on every call from the trackers' current counts, and the same list
        // instance is returned each time, so a list kept from an earlier call gets overwritten.
        m_LstMissionResults.Clear();
        InitResults();
        return m_LstMissionResults;
    }

    private void InitResults()
    {
        for (int i = 0; i < LstTrackedMissions.Count; i++)
        {
            MissionTracker tracker = LstTrackedMissions[i];
            MissionResultBase resultCalc = null;
            if (tracker != null)
            {
                MissionTypes a_MissionType = tracker.GetMissionType();
                // For example, a KillEnemy tracker with GameVars.TotalEnemies at 5 that saw 3 kill
                // events gives MissionResultEnemyKills with total 5 and achieved 3, whose result
                // is false.
                resultCalc = GetResultCalculator(a_MissionType, tracker.GetRequiredValue(), tracker.GetAchievedValue(), tracker.Getparams());
                if (resultCalc != null)
                {
                    m_LstMissionResults.Add(resultCalc);
                }
                else
                {
                    // Reached when the tracker's type has no case in GetResultCalculator.
                    Debug.LogWarning("MissionHandkler::InitResults :: Could not create results for tracked mission : " + tracker);
                }
            }
        }  
    }

    private MissionResultBase GetResultCalculator(MissionTypes a_MissionType, int a_total, int a_achieved, params string[] a_vals)
    {
        MissionResultBase returnVal = null;
        switch (a_MissionType)
        {
            case MissionTypes.NoDamage:
                returnVal = new MissionResultNoDamage(a_MissionType, a_total, a_achieved, a_vals);
                break;
            case MissionTypes.KillEnemy:
                returnVal = new MissionResultEnemyKills(a_MissionType, a_total, a_achieved, a_vals);
                break;
            case MissionTypes.RescueHostages:
                returnVal = new MissionResultRescueHostages(a_MissionType, a_total, a_achieved, a_vals);
                break;
            case MissionTypes.RescueHostages_NoDamage:
                returnVal = new MissionResultRescueAndNoDamage(a_MissionType, a_total, a_achieved, a_vals);
                break;
            case MissionTypes.KillAllEnemy_NoDamage:
                returnVal = new MissionResultEnemyKillsNoDamage(a_MissionType, a_total, a_achieved, a_vals);
                break;
            case MissionTypes.CollectAllCoins:
                returnVal = new MissionResultCollectAllCoins(a_MissionType, a_total, a_achieved, a_vals);
                break;
        }
        return returnVal;
    }

	
}


/// <summary>
/// One level's mission set. The Range attributes limit the Inspector values to levels 1 to 8 and
/// sublevels 1 to 2, while the constructor sets any values without checks and starts the list with
/// one mission.
/// </summary>
[System.Serializable]
public class MissionInfo
{
    [Range(1, 8)]
    public int LevelNo;
    [Range(1, 2)]
    public int SubLevelNo;
    public List<BaseMission> Missions = new List<BaseMission>();

    public MissionInfo(int levelIndex , int subid , BaseMission bm)
    {
        LevelNo = levelIndex;
        SubLevelNo = subid;
        Missions.Add(bm);
    }

    public override string ToString()
    {
        return string.Format("Level :{0} , SubLevel:{1}, Missions:{2}", LevelNo, SubLevelNo, Missions.ToText());
    }
}
