/*
 * Counts each CollectCoin event toward a target read from GameVars.TotalCoins when results are
 * built; it gives no extra result strings.
 */
using UnityEngine;

public class MissionTrackerCollectAllCoins : MissionTracker
{
    public MissionTrackerCollectAllCoins(BaseMission a_info)
        : base(a_info)
    {
        m_EventBeingTracked = EventManager.eGameEvents.CollectCoin;
        Init();
    }

    public override int GetRequiredValue()
    {
        return GameVars.TotalCoins;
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
