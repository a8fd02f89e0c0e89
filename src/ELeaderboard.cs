/// <summary>
/// Leaderboard selector: LEADERBOARDS_1 has the value 0 and NONE has the value 1.
/// </summary>
public enum ELeaderboard
{
    LEADERBOARDS_1,
    NONE
}
