/*
 * Callback signature that receives a shield's GameObject when it is recycled.
 */
using UnityEngine;

public delegate void OnShieldRecycleEvent(GameObject s);
