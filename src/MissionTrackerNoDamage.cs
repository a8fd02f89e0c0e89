/*
 * Marks any PlayerDamage event by setting the count to 1, however many arrive. With a required
 * value of 0, the mission holds only while the count stays 0.
 */
using UnityEngine;

public class MissionTrackerNoDamage : MissionTracker
{
    public MissionTrackerNoDamage(BaseMission a_info) : base(a_info)
    {
        m_EventBeingTracked = EventManager.eGameEvents.PlayerDamage;
        m_CurrentValue = 0;
        Init();
    }

    public override int GetRequiredValue()
    {
        return 0;
    }

    public override void OnEventCallback(params object[] args)
    {
        m_CurrentValue = 1;
    }

    public override string[] Getparams()
    {
        return null;
    }
}
