/*
 * Callback signature that receives a barrage's GameObject when it is recycled.
 */
using UnityEngine;

public delegate void OnBarrageRecycleEvent(GameObject b);
