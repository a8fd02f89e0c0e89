/*
 * Counts each EnemyKilledOrRecycle event toward a target read from GameVars.TotalEnemies when
 * results are built; it gives no extra result strings.
 */
using UnityEngine;

public class MissionTrackerKillEnemy : MissionTracker
{
    public MissionTrackerKillEnemy(BaseMission a_info) : base(a_info)
    {
        m_EventBeingTracked = EventManager.eGameEvents.EnemyKilledOrRecycle;
        Init();
    }

    public override int GetRequiredValue()
    {
        return GameVars.TotalEnemies;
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
