/*
 * Counts each HostageRescued event. The target is GameVars.TotalHostages, which each Hostage
 * raises in Start, read when results are built.
 */
using UnityEngine;

public class MissionTrackerRescueHostages : MissionTracker
{
    public MissionTrackerRescueHostages(BaseMission a_info) : base(a_info)
    {
        m_EventBeingTracked = EventManager.eGameEvents.HostageRescued;
        m_CurrentValue = 0;
        Init();
    }

    public override int GetRequiredValue()
    {
        return GameVars.TotalHostages;
    }

    public override void OnEventCallback(params object[] args)
    {
        m_CurrentValue++;
    }

    public override string[] Getparams()
    {
        return null;
    }
}
