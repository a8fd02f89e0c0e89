using UnityEngine;

/// <summary>
/// Gives the player one rocket barrage.
/// </summary>
public class BarrageCollectable : CollectableItem
{
    public OnBarrageRecycleEvent onCollect;

    protected override void Collect(Player player)
    {
        player.AddRocketBarrage();
    }

    protected override void Recycle()
    {
        if (onCollect != null)
        {
            onCollect(gameObject);
        }
    }
}
