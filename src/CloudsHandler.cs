/*
 * Builds one ObjectRecycler with three objects for each cloud prefab, then runs a coroutine that
 * spawns a cloud from a randomly chosen pool at intervals. Each cloud is placed ahead of the main
 * camera and receives its recycler through Init so it can return itself later. GamePaused and
 * GameUnPaused events from EventManager hold and release the spawn loop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CloudsHandler : MonoBehaviour {

    [SerializeField]
    private List<GameObject> m_PrefabReffs;
    [SerializeField]
    private List< ObjectRecycler> m_CloudPool;
    private ObjectRecycler recycler;
    private float wait=0;
    [SerializeField]
    private Vector3 spawnPos = Vector3.zero;

    private bool isPaused = false;

    private void Start()
    {
        for (int i = 0; i < m_PrefabReffs.Count; i++)
        {
            recycler = new ObjectRecycler(m_PrefabReffs[i], 3, gameObject);
            m_CloudPool.Add(recycler);
        }
        StartCoroutine("spawnclouds");
    }



    private ObjectRecycler GetCloud()
    {
        int random = UnityEngine.Random.Range(0, m_CloudPool.Count);
        return m_CloudPool[random];
    }


   

    IEnumerator spawnclouds()
    {
        while (true)
        {
            // While paused, the loop waits frame by frame, so if the previous wait has already run
            // out, a cloud spawns as soon as the game is unpaused.
            while(isPaused)
            {
                yield return null;
            }

            // Random.Range with int arguments excludes the maximum, so the wait is a whole number
            // from 10 to 19 seconds.
            wait= UnityEngine.Random.Range(10, 20);
            Spawn();
            yield return new WaitForSeconds(wait);
        }
    }

    [ContextMenu("SpawnCloud")]
    private void Spawn()
    {
        // Clouds appear at the camera's x, at a fixed height of 36, and 200 units ahead of the
        // camera along z.
        spawnPos = Camera.main.transform.position;
        spawnPos.y = 36;
        spawnPos.z += 200;

        ObjectRecycler recycler = GetCloud();
        GameObject go = recycler.nextFree;

       

        // If the recycler hands back no object, nothing spawns this cycle.
        if (go)
        {
            go.SetActive(true);
            go.transform.position = spawnPos;
            go.SendMessage("Init", recycler);
        }
    }

    private void OnEnable()
    {
        // If EventManager is absent when the component is enabled, no handlers are registered and
        // pausing never stops spawning.
        if (EventManager.Instance)
        {
            EventManager.Instance.RegisterEvent(EventManager.eGameEvents.GamePaused, OnGamePaused);
            EventManager.Instance.RegisterEvent(EventManager.eGameEvents.GameUnPaused, OnGameUnPaused);
        }
    }

    private void OnDisable()
    {
        if (EventManager.Instance)
        {
            EventManager.Instance.DeRegisterEvent(EventManager.eGameEvents.GamePaused, OnGamePaused);
            EventManager.Instance.DeRegisterEvent(EventManager.eGameEvents.GameUnPaused, OnGameUnPaused);
        }
    }

    private void OnGamePaused(params object[] args)
    {
        isPaused = true;
    }

    private void OnGameUnPaused(params object[] args)
    {
        isPaused = false;
    }

}
