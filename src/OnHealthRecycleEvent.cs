/*
 * Callback signature that receives a health pickup GameObject when it is recycled.
 */
using UnityEngine;

public delegate void OnHealthRecycleEvent(GameObject h);
