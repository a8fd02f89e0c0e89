/*
 * Builds one pool per pickup kind plus one for floating texts in Awake, all parented to this
 * object. Each Dispense method takes a free object, places it, and points its onCollect at the
 * matching recycle method. Only then does it activate the object, so each item hands itself back
 * to the pool it came from. When a pool is empty the request is logged and dropped.
 */
using UnityEngine;

/// <summary>
/// Hands out the pickups (coins, health, rocket barrage, shield, megabomb) and the floating texts
/// from its pools, and takes them back through their recycle events. Tagged
/// GameConst.Tag.CollectibleHandler.
/// </summary>
public class CollectableHandler : MonoBehaviour
{
    [SerializeField]
    private GameObject coinPrefab;
    [SerializeField]
    private GameObject healthPrefab;
    [SerializeField]
    private GameObject rocketBarragePrefab;
    [SerializeField]
    private GameObject shieldPrefab;
    [SerializeField]
    private GameObject megaBombPrefab;
    [SerializeField]
    private GameObject floatingTextPrefab;

    /// <summary>
    /// Each of the four power-up pools gets pickupPoolSize objects; a request beyond a pool's free
    /// objects is dropped with a warning.
    /// </summary>
    [SerializeField]
    private int coinPoolSize = 30;
    [SerializeField]
    private int pickupPoolSize = 3;
    [SerializeField]
    private int textPoolSize = 10;

    /// <summary>
    /// distance between the coins of one dispense, along x.
    /// </summary>
    [SerializeField]
    private float coinSpacing = 2f;

    private ObjectRecycler coinPool;
    private ObjectRecycler healthPool;
    private ObjectRecycler rocketBarragePool;
    private ObjectRecycler shieldPool;
    private ObjectRecycler megaBombPool;
    private ObjectRecycler textPool;

    void Awake()
    {
        // The pools are built in Awake so they exist before any Start call can dispense into them.
        coinPool = new ObjectRecycler(coinPrefab, coinPoolSize, gameObject);
        healthPool = new ObjectRecycler(healthPrefab, pickupPoolSize, gameObject);
        rocketBarragePool = new ObjectRecycler(rocketBarragePrefab, pickupPoolSize, gameObject);
        shieldPool = new ObjectRecycler(shieldPrefab, pickupPoolSize, gameObject);
        megaBombPool = new ObjectRecycler(megaBombPrefab, pickupPoolSize, gameObject);
        textPool = new ObjectRecycler(floatingTextPrefab, textPoolSize, gameObject);
    }

    /// <summary>
    /// Every dispensed coin counts in GameVars.TotalCoins, even when the pool has none left to
    /// show.
    /// </summary>
    public void DispenseCoins(int count, Vector3 pos)
    {
        GameVars.TotalCoins += count;

        for (int i = 0; i < count; i++)
        {
            GameObject coin = coinPool.nextFree;
            if (coin == null)
            {
                Debug.LogWarning(":: CollectableHandler.cs :: DispenseCoins :: no coin left in pool.");
                return;
            }
            // Coins are centred on pos along x: 3 coins with spacing 2 land at -2, 0 and +2, and 2
            // coins at -1 and +1.
            coin.transform.position = pos + Vector3.right * (i - (count - 1) * 0.5f) * coinSpacing;
            // The handback is set before SetActive, whose OnEnable starts the lifetime countdown
            // that ends in Recycle.
            coin.GetComponent<CoinCollectable>().onCollect = OnCoinRecycle;
            coin.SetActive(true);
        }
    }

    public void DispenseHealth(Vector3 pos)
    {
        // Place positions the object but does not activate it, so the caller wires onCollect
        // first.
        GameObject go = Place(healthPool, pos);
        if (go)
        {
            go.GetComponent<HealthCollectable>().onCollect = OnHealthRecycle;
            go.SetActive(true);
        }
    }

    public void DispenseRocketBarrage(Vector3 pos)
    {
        GameObject go = Place(rocketBarragePool, pos);
        if (go)
        {
            go.GetComponent<BarrageCollectable>().onCollect = OnBarrageRecycle;
            go.SetActive(true);
        }
    }

    public void DispenseShield(Vector3 pos)
    {
        GameObject go = Place(shieldPool, pos);
        if (go)
        {
            go.GetComponent<ShieldCollectable>().onCollect = OnShieldRecycle;
            go.SetActive(true);
        }
    }

    public void DispenseMegaBomb(Vector3 pos)
    {
        GameObject go = Place(megaBombPool, pos);
        if (go)
        {
            go.GetComponent<MegabombCollectable>().onCollect = OnMegabombRecycle;
            go.SetActive(true);
        }
    }

    /// <summary>
    /// Shows the text at the position; the FloatingText hands itself back after its time.
    /// </summary>
    public void ShowText(string text, Vector3 pos)
    {
        GameObject go = Place(textPool, pos);
        if (go)
        {
            // The text is set before activation, so the first frame shown already carries it.
            FloatingText floatingText = go.GetComponent<FloatingText>();
            floatingText.SetText(text);
            floatingText.onCollect = OnFloatingTextRecycle;
            go.SetActive(true);
        }
    }

    /// <summary>
    /// Shared by the single-object dispensers: takes the pool's next free object and moves it to
    /// pos, or logs and returns null when none is left.
    /// </summary>
    GameObject Place(ObjectRecycler pool, Vector3 pos)
    {
        GameObject go = pool.nextFree;
        if (go)
        {
            go.transform.position = pos;
        }
        else
        {
            Debug.LogWarning(":: CollectableHandler.cs :: Place :: no object left in pool.");
        }
        return go;
    }

    /// <summary>
    /// Each recycle method frees into the pool that dispensed the object, matching the onCollect
    /// set on it.
    /// </summary>
    void OnCoinRecycle(GameObject coin)
    {
        coinPool.freeObject(coin);
    }

    void OnHealthRecycle(GameObject h)
    {
        healthPool.freeObject(h);
    }

    void OnBarrageRecycle(GameObject b)
    {
        rocketBarragePool.freeObject(b);
    }

    void OnShieldRecycle(GameObject s)
    {
        shieldPool.freeObject(s);
    }

    void OnMegabombRecycle(GameObject m)
    {
        megaBombPool.freeObject(m);
    }

    void OnFloatingTextRecycle(GameObject text)
    {
        textPool.freeObject(text);
    }
}
