using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Asset holding the missions of each level and sub-level.
/// </summary>
public class MissionsTypeScriptableObject : ScriptableObject
{
    [SerializeField]
    private List<MissionInfo> m_Missions = new List<MissionInfo>();

    /// <summary>
    /// The missions of that level and sub-level, or null when there are none.
    /// </summary>
    public MissionInfo GetMission(int a_level, int a_subLevel)
    {
        for (int i = 0; i < m_Missions.Count; i++)
        {
            if (m_Missions[i].LevelNo == a_level && m_Missions[i].SubLevelNo == a_subLevel)
            {
                return m_Missions[i];
            }
        }
        return null;
    }
}
