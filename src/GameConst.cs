/// <summary>
/// Constants shared by the game's scripts.
/// </summary>
public static class GameConst
{
    public static class Tag
    {
        public const string CollectibleHandler = "CollectibleHandler";
        public const string Megabomb = "Megabomb";
    }

    /// <summary>
    /// The values are the SubLevel numbers of the difficulties.
    /// </summary>
    public enum Difficulty
    {
        Normal = 1,
        Hard = 2
    }

    /// <summary>
    /// Levels whose boss is an aircraft carrier (EnemyBosses.EBossType).
    /// </summary>
    public static readonly int[] WaterLevel = { 2, 4, 8 };
}
