using UnityEngine;

/// <summary>
/// Receives the enemy object being handed back for reuse.
/// </summary>
public delegate void OnObjectRecycleEvent(GameObject enemyObject);
