/*
 * Event visibility values start at 1, so a default 0 matches neither member.
 */
namespace GooglePlayGames.BasicApi.Events {
	public enum EventVisibility
	{
		Hidden = 1,
		Revealed = 2,
	}
}
