using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Cost and values of each ship item at its upgrade levels 0..5. The values are, by item: Health
/// [max health]; Maincannon, Secondarycannon, MissileLauncher [damage per shot]; RescueEquipment
/// [hover seconds]; Shockwavebomb [count]; RocketBarrage and Shield [count, seconds].
/// </summary>
public class UpgradeHandler : MonoBehaviour
{
    private static UpgradeHandler _instance = null;
    public static UpgradeHandler Instance { get { return _instance; } }

    [SerializeField]
    private List<EquipmentUpgrades> m_Equipments = new List<EquipmentUpgrades>();

    void Awake()
    {
        _instance = this;
    }

    private EquipmentUpgrades GetEquipment(EShipEquipment a_equipment)
    {
        for (int i = 0; i < m_Equipments.Count; i++)
        {
            if (m_Equipments[i].equipment == a_equipment)
            {
                return m_Equipments[i];
            }
        }
        return null;
    }

    public float[] GetEquipmentData(EShipEquipment a_equipment, int a_level)
    {
        return GetEquipment(a_equipment).levels[a_level].values;
    }

    /// <summary>
    /// The cost of the level after a_level; 0 when a_level is the top level.
    /// </summary>
    public int GetEquipmentNextUpgradeCost(EShipEquipment a_equipment, int a_level)
    {
        List<UpgradeLevel> levels = GetEquipment(a_equipment).levels;
        if (a_level + 1 >= levels.Count)
        {
            return 0;
        }
        return levels[a_level + 1].cost;
    }
}

[System.Serializable]
public class EquipmentUpgrades
{
    public EShipEquipment equipment;
    /// <summary>
    /// Index is the upgrade level; level 0 is what the ship starts with.
    /// </summary>
    public List<UpgradeLevel> levels = new List<UpgradeLevel>();
}

[System.Serializable]
public class UpgradeLevel
{
    public int cost;
    public float[] values;
}
