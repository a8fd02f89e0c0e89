/*
 * Collecting adds one shield to the player; recycling hands this game object to the onCollect
 * listener when one is set.
 */
using UnityEngine;

/// <summary>
/// Gives the player one shield.
/// </summary>
public class ShieldCollectable : CollectableItem
{
    public OnShieldRecycleEvent onCollect;

    protected override void Collect(Player player)
    {
        player.AddShield();
    }

    protected override void Recycle()
    {
        if (onCollect != null)
        {
            onCollect(gameObject);
        }
    }
}
