/*
 * Collect adds this item's health amount to the player, capped at the player's maximum by
 * AddHealth; Recycle passes this object to onCollect when a handler is set.
 */
using UnityEngine;

/// <summary>
/// Gives the player health.
/// </summary>
public class HealthCollectable : CollectableItem
{
    [SerializeField]
    private int health = 25;

    public OnHealthRecycleEvent onCollect;

    protected override void Collect(Player player)
    {
        player.AddHealth(health);
    }

    protected override void Recycle()
    {
        if (onCollect != null)
        {
            onCollect(gameObject);
        }
    }
}
