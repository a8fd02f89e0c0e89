using UnityEngine;

/// <summary>
/// Receives the object being handed back for reuse.
/// </summary>
public delegate void OnObjectRecycleEvent(GameObject recycledObject);
