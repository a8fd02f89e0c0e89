using UnityEngine;

/// <summary>
/// Brings out the level's boss (tag "BossSpawner"). The boss is a scene root tagged "EnemyBoss",
/// kept inactive until then, whose first child holds EnemyBosses.
/// </summary>
public class BossSpawner : MonoBehaviour
{
    [SerializeField]
    private GameObject boss;

    public void SpawnBoss()
    {
        if (boss == null)
        {
            Debug.LogWarning(":: BossSpawner.cs :: SpawnBoss :: Boss not set.");
            return;
        }

        boss.SetActive(true);
        EnemyBosses enemyBoss = boss.transform.GetChild(0).GetComponent<EnemyBosses>();
        if (enemyBoss)
        {
            enemyBoss.gameObject.SetActive(true);
            // Starts the approach along the camera's boss waypoints.
            enemyBoss.MoveBossAheadPlayer();
        }
        else
        {
            Debug.LogWarning(":: BossSpawner.cs :: SpawnBoss :: EnemyBosses not found on the first child of " + boss.name);
        }
    }
}
