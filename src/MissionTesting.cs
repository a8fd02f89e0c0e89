/*
 * Loads level 1 sublevel 1, sets five enemies, raises three kill events a frame later and logs the
 * results after another frame. A KillEnemy mission there would report 3 of 5, which fails.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MissionTesting : MonoBehaviour 
{
    [SerializeField]
    private MissionHandler handler;

    IEnumerator Start()
    {
        handler.LoadMission(1, 1);

        GameVars.TotalEnemies = 5;

        yield return new WaitForEndOfFrame();
        EventManager.Instance.TriggerEvent(EventManager.eGameEvents.EnemyKilledOrRecycle);
        EventManager.Instance.TriggerEvent(EventManager.eGameEvents.EnemyKilledOrRecycle);
        EventManager.Instance.TriggerEvent(EventManager.eGameEvents.EnemyKilledOrRecycle);

        yield return new WaitForEndOfFrame();
        Debug.Log(handler.GetMissionResults().ToText());
    }

    void Update()
    {

    }
}
