    /// <summary>
    /// Static game data shared across scenes: a level number and difficulty here, and run counters
    /// and flags in GameVars.
    /// </summary>
    public class GameSettings
    {
        public static int LevelNo;
        public static int Difficulty;
    }

/// <summary>
/// ResetData in GameManager clears only the totals, spawn counts and flags; the level, sub-level
/// and the other counters keep their values.
/// </summary>
public class GameVars
{
    public static int TotalEnemies = 0;
    public static int TotalHostages = 0;
    public static int TotalCoins = 0;
	internal static int CurrentLevel        = 1;
	internal static bool BossSpawned        = false;
	internal static int EnemiesSpawned      = 0;
    public static int CollectablesSpawned = 0;
    internal static int SubLevel = 0;
    internal static bool PlayerDied = false;
    public static bool TestingLevel = false;
    public static int EnemiesKilled = 0;
    public static int HostagesRescued = 0;
    public static int CoinsCollected = 0;
    public static int MegabombDestroyedEnemies = 0;
	public static int TotalScore = 0;
}
