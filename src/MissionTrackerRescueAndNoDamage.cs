/*
 * Combines a hostage-rescue tracker and a no-damage tracker built on the same mission. Its own
 * event is None and its callback does nothing, so the two children do the counting.
 */
using System.Collections.Generic;
using UnityEngine;


public class MissionTrackerRescueAndNoDamage : MissionTracker
{
    private MissionTrackerRescueHostages m_hostages;
    private MissionTrackerNoDamage m_NoDamage;

    public MissionTrackerRescueAndNoDamage(BaseMission a_info) 
        : base(a_info)
    {
        m_EventBeingTracked = EventManager.eGameEvents.None;
        m_hostages = new MissionTrackerRescueHostages(a_info);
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
        // The order must match what MissionResultRescueAndNoDamage parses: no-damage required and
        // achieved, then hostages required and achieved.
        var list =  new List<string>() { m_NoDamage.GetRequiredValue().ToString(), m_NoDamage.GetAchievedValue().ToString(), m_hostages.GetRequiredValue().ToString(), m_hostages.GetAchievedValue().ToString()  };
        return list.ToArray();
    }

    public override void Cleanup()
    {
        // Each child removes its own event listener here.
        base.Cleanup();
        m_hostages.Cleanup();
        m_NoDamage.Cleanup();
    }
}
