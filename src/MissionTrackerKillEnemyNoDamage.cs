/*
 * Combines a kill tracker and a no-damage tracker built on the same mission. Its own event is None
 * and its callback does nothing, so the two children do the counting.
 */
using System.Collections.Generic;
using UnityEngine;

public class MissionTrackerKillEnemyNoDamage : MissionTracker
{
    private MissionTrackerKillEnemy m_enemyAllKill;
    private MissionTrackerNoDamage m_NoDamage;

    public MissionTrackerKillEnemyNoDamage(BaseMission a_info) 
        : base(a_info)
    {
        m_EventBeingTracked = EventManager.eGameEvents.None;
        m_enemyAllKill = new MissionTrackerKillEnemy(a_info);
        m_NoDamage = new MissionTrackerNoDamage(a_info);
        Init();
    }

    public override int GetRequiredValue()
    {
        return 1;
    }

    public override void OnEventCallback(params object[] args)
    {
        
    }

    public override string[] Getparams()
    {
        // The order must match what MissionResultEnemyKillsNoDamage parses: no-damage required and
        // achieved, then kills required and achieved.
        var list =  new List<string>() { m_NoDamage.GetRequiredValue().ToString(), m_NoDamage.GetAchievedValue().ToString(), m_enemyAllKill.GetRequiredValue().ToString(), m_enemyAllKill.GetAchievedValue().ToString()  };
        return list.ToArray();
    }

    public override void Cleanup()
    {
        base.Cleanup();
        // The children registered their own events, so they must be cleaned up too.
        m_enemyAllKill.Cleanup();
        m_NoDamage.Cleanup();
    }
}
