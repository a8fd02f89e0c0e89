using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Game wide events: listeners register a callback for an event and every callback of that event
/// is called when it is triggered.
/// </summary>
public class EventManager : MonoBehaviour
{
    public enum eGameEvents
    {
        None,
        PlayerDied,
        PlayerDamage,
        GamePaused,
        GameUnPaused,
        AddPoints,
        CollectCoin,
        EnemyKilledOrRecycle,
        HostageRescued,
        BossWeaponDamaged
    }

    public delegate void EventCallback(params object[] args);

    private static EventManager _instance = null;

    public static EventManager Instance { get { return _instance; } }

    private Dictionary<eGameEvents, List<EventCallback>> m_Events = new Dictionary<eGameEvents, List<EventCallback>>();

    void Awake()
    {
        _instance = this;
    }

    public void RegisterEvent(eGameEvents a_event, EventCallback a_callback)
    {
        List<EventCallback> callbacks;
        if (!m_Events.TryGetValue(a_event, out callbacks))
        {
            callbacks = new List<EventCallback>();
            m_Events.Add(a_event, callbacks);
        }
        callbacks.Add(a_callback);
    }

    public void DeRegisterEvent(eGameEvents a_event, EventCallback a_callback)
    {
        List<EventCallback> callbacks;
        if (m_Events.TryGetValue(a_event, out callbacks))
        {
            callbacks.Remove(a_callback);
        }
    }

    /// <summary>
    /// Calls a copy of the event's callback list, so a callback may deregister while it runs.
    /// </summary>
    public void TriggerEvent(eGameEvents a_event, params object[] args)
    {
        List<EventCallback> callbacks;
        if (m_Events.TryGetValue(a_event, out callbacks))
        {
            foreach (EventCallback callback in callbacks.ToArray())
            {
                callback(args);
            }
        }
    }
}
