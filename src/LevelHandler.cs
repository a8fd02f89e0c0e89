using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the 8 levels x 2 difficulties: which are unlocked, which of their three missions are
/// done, and their difficulty data. Flags are saved in PlayerPrefs by Save and loaded in Awake.
/// </summary>
public class LevelHandler : MonoBehaviour
{
    private const int LevelCount = 8;
    private const int DifficultyCount = 2;
    private const int MissionCount = 3;

    /// <summary>
    /// One entry per level, level 1 first.
    /// </summary>
    [SerializeField]
    private List<LevelData> m_LevelData = new List<LevelData>();

    private bool[] m_Unlocked = new bool[LevelCount * DifficultyCount];
    private bool[] m_Missions = new bool[LevelCount * DifficultyCount * MissionCount];

    void Awake()
    {
        Load();
    }

    private bool IsPlace(int a_level, int a_difficulty)
    {
        return a_level >= 1 && a_level <= LevelCount && a_difficulty >= 1 && a_difficulty <= DifficultyCount;
    }

    private int PlaceIndex(int a_level, int a_difficulty)
    {
        return (a_level - 1) * DifficultyCount + (a_difficulty - 1);
    }

    public bool IsLevelUnlocked(int a_level, int a_difficulty)
    {
        return IsPlace(a_level, a_difficulty) && m_Unlocked[PlaceIndex(a_level, a_difficulty)];
    }

    /// <summary>
    /// Places outside the 8 x 2 are ignored.
    /// </summary>
    public void SetLevelUnlocked(int a_level, int a_difficulty)
    {
        if (IsPlace(a_level, a_difficulty))
        {
            m_Unlocked[PlaceIndex(a_level, a_difficulty)] = true;
        }
    }

    /// <summary>
    /// The three mission flags of a place, as a new list.
    /// </summary>
    public List<bool> GetMissions(int a_level, int a_difficulty)
    {
        List<bool> missions = new List<bool>();
        for (int i = 0; i < MissionCount; i++)
        {
            missions.Add(m_Missions[PlaceIndex(a_level, a_difficulty) * MissionCount + i]);
        }
        return missions;
    }

    public void SetMissionCompleted(int a_level, int a_difficulty, int a_mission)
    {
        m_Missions[PlaceIndex(a_level, a_difficulty) * MissionCount + a_mission] = true;
    }

    /// <summary>
    /// The highest unlocked level at the current SubLevel, 1 when none is.
    /// </summary>
    public int GetLastUnlockedLevel()
    {
        int last = 1;
        for (int level = 1; level <= LevelCount; level++)
        {
            if (IsLevelUnlocked(level, GameVars.SubLevel))
            {
                last = level;
            }
        }
        return last;
    }

    public LevelDifficultyData GetLevelDataBasedOnDifficulty()
    {
        return GetLevelDataBasedOnDifficulty(GameVars.CurrentLevel, (GameConst.Difficulty)GameVars.SubLevel);
    }

    /// <summary>
    /// Any difficulty but Hard gets the Normal data.
    /// </summary>
    public LevelDifficultyData GetLevelDataBasedOnDifficulty(int a_level, GameConst.Difficulty a_difficulty)
    {
        LevelData data = m_LevelData[a_level - 1];
        return (a_difficulty == GameConst.Difficulty.Hard) ? data.Hard : data.Normal;
    }

    public void Save()
    {
        for (int level = 1; level <= LevelCount; level++)
        {
            for (int difficulty = 1; difficulty <= DifficultyCount; difficulty++)
            {
                int place = PlaceIndex(level, difficulty);
                PlayerPrefs.SetInt(PrefKey(level, difficulty) + "_Unlocked", m_Unlocked[place] ? 1 : 0);
                for (int i = 0; i < MissionCount; i++)
                {
                    PlayerPrefs.SetInt(PrefKey(level, difficulty) + "_Mission_" + i, m_Missions[place * MissionCount + i] ? 1 : 0);
                }
            }
        }
    }

    /// <summary>
    /// Level 1 Normal is unlocked when nothing is saved yet.
    /// </summary>
    private void Load()
    {
        for (int level = 1; level <= LevelCount; level++)
        {
            for (int difficulty = 1; difficulty <= DifficultyCount; difficulty++)
            {
                int place = PlaceIndex(level, difficulty);
                int unlockedByDefault = (level == 1 && difficulty == GameConst.Difficulty.Normal.ToInt()) ? 1 : 0;
                m_Unlocked[place] = PlayerPrefs.GetInt(PrefKey(level, difficulty) + "_Unlocked", unlockedByDefault) == 1;
                for (int i = 0; i < MissionCount; i++)
                {
                    m_Missions[place * MissionCount + i] = PlayerPrefs.GetInt(PrefKey(level, difficulty) + "_Mission_" + i, 0) == 1;
                }
            }
        }
    }

    private string PrefKey(int a_level, int a_difficulty)
    {
        return "Pref_Level_" + a_level + "_" + a_difficulty;
    }
}

/// <summary>
/// The Normal and Hard data of one level.
/// </summary>
[System.Serializable]
public class LevelData
{
    public LevelDifficultyData Normal;
    public LevelDifficultyData Hard;
}

/// <summary>
/// Per level and difficulty: how many pickups may spawn and the weights of their kinds, how many
/// enemy groups come before the boss and how many hostages may appear.
/// </summary>
[System.Serializable]
public class LevelDifficultyData
{
    public int NoOfCollectables;
    public float Health;
    public float RocketBarrage;
    public float Shield;
    public float MegaBomb;
    public int totalEnemiesPattern;
    public int totalHostages;
}
