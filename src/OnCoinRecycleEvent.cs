/*
 * Callback signature that receives a coin's GameObject when it is recycled.
 */
using UnityEngine;

public delegate void OnCoinRecycleEvent(GameObject coin);
