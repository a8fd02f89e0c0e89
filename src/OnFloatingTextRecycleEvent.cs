/*
 * Callback signature that receives a floating text GameObject when it is recycled.
 */
using UnityEngine;

public delegate void OnFloatingTextRecycleEvent(GameObject floatingText);
