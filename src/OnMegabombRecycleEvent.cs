/*
 * Callback signature that receives a megabomb's GameObject when it is recycled.
 */
using UnityEngine;

public delegate void OnMegabombRecycleEvent(GameObject m);
