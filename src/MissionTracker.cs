/*
 * Base for objects that count one game event toward a mission. Each subclass constructor sets
 * m_EventBeingTracked and then calls Init, which registers OnEventCallback for that event; Cleanup
 * removes it from the same event. Without an EventManager instance at construction, the tracker
 * never registers and its count stays where the constructor left it.
 */
using System;
using UnityEngine;

public abstract class MissionTracker
{
    [SerializeField]
    protected BaseMission m_TrackedMission;
    [SerializeField]
    protected int m_CurrentValue;
    [SerializeField]
    protected EventManager.eGameEvents m_EventBeingTracked;

    public MissionTracker(BaseMission a_info)
    {
        m_TrackedMission = a_info;
    }

    public virtual void Init()
    {
        if (EventManager.Instance)
        {
            EventManager.Instance.RegisterEvent(m_EventBeingTracked, OnEventCallback);
        }
    }

    public virtual void Cleanup()
    {
        if (EventManager.Instance)
        {
            EventManager.Instance.DeRegisterEvent(m_EventBeingTracked, OnEventCallback);
        }
    }

    public abstract int GetRequiredValue();
    public virtual int GetAchievedValue()
    {
        return (m_CurrentValue);
    }

    public abstract void OnEventCallback(params object[] args);

    public override string ToString()
    {
        return "MissionTracker::Mission:" + m_TrackedMission + "  Val :" + m_CurrentValue +"  Event :"+m_EventBeingTracked;
    }

    public MissionTypes GetMissionType()
    {
        return m_TrackedMission.Type;
    }

    public abstract string[] Getparams();
}
