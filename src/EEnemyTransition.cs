/// <summary>
/// Two modes for enemy transitions: AUTOMATIC is 0 and MANUAL is 1.
/// </summary>
public enum EEnemyTransition
{
	AUTOMATIC,
	MANUAL
}
