/*
 * Which leaderboard collection to query; values start at 1, so a default 0 matches neither.
 */
namespace GooglePlayGames.BasicApi {
	public enum LeaderboardCollection
	{
		Public = 1,
		Social = 2,
	}
}
