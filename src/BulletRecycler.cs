using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scene singleton holding one pool per bullet prefab under the "BulletGroup" object; weapons
/// look their pool up by the prefab's name.
/// </summary>
public class BulletRecycler : MonoBehaviour
{
    [SerializeField]
    private List<GameObject> bulletPrefabs = new List<GameObject>();

    [SerializeField]
    private int bulletsPerPrefab = 30;

    private List<string> bulletNames = new List<string>();
    private List<ObjectRecycler> bulletPools = new List<ObjectRecycler>();

    private static BulletRecycler _instance;
    public static BulletRecycler Instance
    {
        get { return _instance; }
    }

    void Awake()
    {
        _instance = this;

        GameObject bulletGroup = GameObject.FindGameObjectWithTag("BulletGroup");
        if (bulletGroup == null)
        {
            Debug.LogWarning(":: BulletRecycler.cs :: Awake :: BulletGroup not found, bullets are kept under " + name);
            bulletGroup = gameObject;
        }

        for (int i = 0; i < bulletPrefabs.Count; i++)
        {
            bulletNames.Add(bulletPrefabs[i].name);
            bulletPools.Add(new ObjectRecycler(bulletPrefabs[i], bulletsPerPrefab, bulletGroup));
        }
    }

    /// <summary>
    /// The id of the pool of the bullet prefab with that name, or -1.
    /// </summary>
    public int GetBulletID(string bulletName)
    {
        int id = bulletNames.IndexOf(bulletName);
        if (id < 0)
        {
            Debug.LogWarning(":: BulletRecycler.cs :: GetBulletID :: no pool for bullet " + bulletName);
        }
        return id;
    }

    /// <summary>
    /// A free bullet of that pool (inactive), or null when all are in use.
    /// </summary>
    public GameObject GetBulletFromID(int id)
    {
        if (id < 0 || id >= bulletPools.Count)
            return null;
        return bulletPools[id].nextFree;
    }

    public void FreeBullet(int id, GameObject bullet)
    {
        if (id < 0 || id >= bulletPools.Count)
        {
            Debug.LogWarning(":: BulletRecycler.cs :: FreeBullet :: no pool with id " + id);
            return;
        }
        bulletPools[id].freeObject(bullet);
    }
}
