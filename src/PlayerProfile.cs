using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's lasting progress: coins, score, lifetime kills and rescues, best score per level
/// and the upgrade level of each ship item. Kept in PlayerPrefs; loaded in Awake.
/// </summary>
public class PlayerProfile : MonoBehaviour
{
    public const int MaxUpgradeLevel = 5;

    /// <summary>
    /// The upgrade keys; each is also the PlayerPrefs key of its level.
    /// </summary>
    private static readonly string[] UpgradeKeys =
    {
        "HEALTH_LEVEL", "MAINCANNON_LEVEL", "SECCANNON_LEVEL", "MISSILES_LEVEL",
        "RESCUE_LEVEL", "MEGABOMB_LEVEL", "BARRAGE_LEVEL", "SHIELD_LEVEL"
    };

    private const int LevelCount = 8;

    private static PlayerProfile _instance = null;
    public static PlayerProfile Instance { get { return _instance; } }

    private int m_Coins;
    private int m_Score;
    private int m_EnemyDeaths;
    private int m_HostagesRescued;
    private int[] m_LevelScores = new int[LevelCount];
    private Dictionary<string, int> m_UpgradeLevels = new Dictionary<string, int>();

    void Awake()
    {
        _instance = this;
        LoadProgress();
    }

    public int AddCoins(int a_coins)
    {
        m_Coins += a_coins;
        return m_Coins;
    }

    public void UseCoins(int a_coins)
    {
        m_Coins -= a_coins;
    }

    public int GetTotalCoins()
    {
        return m_Coins;
    }

    public int AddScore(int a_score)
    {
        m_Score += a_score;
        return m_Score;
    }

    public int GetTotalScore()
    {
        return m_Score;
    }

    public int AddEnemyDeath(int a_count)
    {
        m_EnemyDeaths += a_count;
        return m_EnemyDeaths;
    }

    public int AddHostageRescue(int a_count)
    {
        m_HostagesRescued += a_count;
        return m_HostagesRescued;
    }

    /// <summary>
    /// Keeps the higher of the stored and the given score of a level (1 based).
    /// </summary>
    public void SetEasyLevelScore(int a_level, int a_score)
    {
        if (a_score > m_LevelScores[a_level - 1])
        {
            m_LevelScores[a_level - 1] = a_score;
        }
    }

    public int GetEasyLevelScore(int a_level)
    {
        return m_LevelScores[a_level - 1];
    }

    public int GetUpgradeLevel(string a_key)
    {
        int level;
        m_UpgradeLevels.TryGetValue(a_key, out level);
        return level;
    }

    /// <summary>
    /// Raises the item one level; false when it is already at the top level.
    /// </summary>
    public bool UpgradeOneLevel(string a_key)
    {
        int level = GetUpgradeLevel(a_key);
        if (level >= MaxUpgradeLevel)
        {
            return false;
        }
        m_UpgradeLevels[a_key] = level + 1;
        return true;
    }

    /// <summary>
    /// The profile a new player starts the real game with, whatever the tutorial gave.
    /// </summary>
    public void SetAfterTutorialDefaults()
    {
        m_Coins = 0;
        m_Score = 0;
        m_EnemyDeaths = 0;
        m_HostagesRescued = 0;
        m_LevelScores = new int[LevelCount];
        foreach (string key in UpgradeKeys)
        {
            m_UpgradeLevels[key] = 0;
        }
    }

    public void SaveProgress()
    {
        PlayerPrefs.SetInt("Pref_Coins", m_Coins);
        PlayerPrefs.SetInt("Pref_Score", m_Score);
        PlayerPrefs.SetInt("Pref_EnemyDeaths", m_EnemyDeaths);
        PlayerPrefs.SetInt("Pref_HostagesRescued", m_HostagesRescued);
        for (int i = 0; i < LevelCount; i++)
        {
            PlayerPrefs.SetInt("Pref_LevelScore_" + (i + 1), m_LevelScores[i]);
        }
        foreach (string key in UpgradeKeys)
        {
            PlayerPrefs.SetInt(key, GetUpgradeLevel(key));
        }
        Debug.Log(":: PlayerProfile :: SaveProgress :: Coins : " + m_Coins + " Score : " + m_Score);
    }

    public void LoadProgress()
    {
        m_Coins = PlayerPrefs.GetInt("Pref_Coins", 0);
        m_Score = PlayerPrefs.GetInt("Pref_Score", 0);
        m_EnemyDeaths = PlayerPrefs.GetInt("Pref_EnemyDeaths", 0);
        m_HostagesRescued = PlayerPrefs.GetInt("Pref_HostagesRescued", 0);
        for (int i = 0; i < LevelCount; i++)
        {
            m_LevelScores[i] = PlayerPrefs.GetInt("Pref_LevelScore_" + (i + 1), 0);
        }
        foreach (string key in UpgradeKeys)
        {
            m_UpgradeLevels[key] = PlayerPrefs.GetInt(key, 0);
        }
    }
}
