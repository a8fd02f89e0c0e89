/*
 * On pickup it adds one to the HUD coin count and raises CollectCoin, then hands itself back
 * through onCollect, which CollectableHandler points at its coin pool.
 */
using UnityEngine;

/// <summary>
/// A coin: counts on the HUD and raises CollectCoin.
/// </summary>
public class CoinCollectable : CollectableItem
{
    public OnCoinRecycleEvent onCollect;

    protected override void Collect(Player player)
    {
        if (HUD.Instance)
        {
            HUD.Instance.AddCoinCount();
        }
        if (EventManager.Instance)
        {
            EventManager.Instance.TriggerEvent(EventManager.eGameEvents.CollectCoin);
        }
    }

    protected override void Recycle()
    {
        if (onCollect != null)
        {
            onCollect(gameObject);
        }
    }
}
