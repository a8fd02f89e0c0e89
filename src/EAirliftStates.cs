/// <summary>
/// Game flow states, Intro through LoadGame, valued 0 to 6 in declaration order.
/// </summary>
public enum EAirliftStates
{
	Intro,
	Idle,
	Gameplay,
	LevelEnd,
	Pause,
	PlayerDied,
	LoadGame
}
