using UnityEngine;

/// <summary>
/// Adds up the points of the AddPoints events (the int in the first argument) for the current run.
/// </summary>
public class PointsHandler : MonoBehaviour
{
    private int m_Points;

    public int Points
    {
        get
        {
            return m_Points;
        }
    }

    void Start()
    {
        if (EventManager.Instance)
        {
            EventManager.Instance.RegisterEvent(EventManager.eGameEvents.AddPoints, OnAddPoints);
        }
    }

    void OnDestroy()
    {
        if (EventManager.Instance)
        {
            EventManager.Instance.DeRegisterEvent(EventManager.eGameEvents.AddPoints, OnAddPoints);
        }
    }

    void OnAddPoints(params object[] args)
    {
        m_Points += (int)args[0];
    }

    public void ResetPoints()
    {
        m_Points = 0;
    }
}
