using System.Collections;
using UnityEngine;

/// <summary>
/// Base of the pickups that CollectableHandler hands out: acts when the player touches it, and is
/// handed back when taken, when it leaves the "Boundingbox" or when its time runs out.
/// </summary>
public abstract class CollectableItem : MonoBehaviour
{
    /// <summary>
    /// seconds before an untaken pickup is handed back.
    /// </summary>
    [SerializeField]
    private float lifeTime = 10f;

    protected virtual void OnEnable()
    {
        StartCoroutine(WaitToRecycle());
    }

    protected virtual void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            Player player = other.gameObject.GetComponent<Player>();
            if (player)
            {
                Collect(player);
                Recycle();
            }
        }
    }

    protected virtual void OnTriggerExit(Collider other)
    {
        if (other.tag == "Boundingbox")
        {
            Recycle();
        }
    }

    IEnumerator WaitToRecycle()
    {
        yield return new WaitForSeconds(lifeTime);
        Recycle();
    }

    /// <summary>
    /// what the pickup gives the player.
    /// </summary>
    protected abstract void Collect(Player player);

    /// <summary>
    /// hands the pickup back through its recycle event.
    /// </summary>
    protected abstract void Recycle();
}
