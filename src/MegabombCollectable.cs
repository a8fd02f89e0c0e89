/*
 * Collect gives the player one more megabomb; Recycle passes this object to onCollect when a
 * handler is set.
 */
using UnityEngine;

/// <summary>
/// Gives the player one megabomb.
/// </summary>
public class MegabombCollectable : CollectableItem
{
    public OnMegabombRecycleEvent onCollect;

    protected override void Collect(Player player)
    {
        player.AddMegaBomb();
    }

    protected override void Recycle()
    {
        if (onCollect != null)
        {
            onCollect(gameObject);
        }
    }
}
