using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scene singleton with a pool of effects per EParticles value; an effect is shown at a position
/// for a moment and then handed back.
/// </summary>
public class VisualEffectsHandler : MonoBehaviour
{
    /// <summary>
    /// One prefab per EParticles value, in the enum's order.
    /// </summary>
    [SerializeField]
    private List<GameObject> particlePrefabs = new List<GameObject>();

    [SerializeField]
    private int particlesPerType = 5;

    /// <summary>
    /// seconds an effect stays shown.
    /// </summary>
    [SerializeField]
    private float showTime = 1f;

    private List<ObjectRecycler> particlePools = new List<ObjectRecycler>();

    private static VisualEffectsHandler _instance;
    public static VisualEffectsHandler Instance
    {
        get { return _instance; }
    }

    void Awake()
    {
        _instance = this;
        for (int i = 0; i < particlePrefabs.Count; i++)
        {
            particlePools.Add(new ObjectRecycler(particlePrefabs[i], particlesPerType, gameObject));
        }
    }

    public void GetParticle(EParticles type, Vector3 position)
    {
        int index = (int)type;
        if (index >= particlePools.Count)
        {
            Debug.LogWarning(":: VisualEffectsHandler.cs :: GetParticle :: no effect for " + type);
            return;
        }

        GameObject particle = particlePools[index].nextFree;
        // A type whose effects are all shown skips this one.
        if (particle)
        {
            particle.transform.position = position;
            particle.SetActive(true);
            StartCoroutine(FreeParticle(particlePools[index], particle));
        }
    }

    IEnumerator FreeParticle(ObjectRecycler pool, GameObject particle)
    {
        yield return new WaitForSeconds(showTime);
        pool.freeObject(particle);
    }
}
