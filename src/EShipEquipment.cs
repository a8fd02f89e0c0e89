/// <summary>
/// Ship equipment kinds, from Health at 0 through Shield at 7.
/// </summary>
public enum EShipEquipment
{
	Health,
	Maincannon,
	Secondarycannon,
	MissileLauncher,
	RescueEquipment,
	Shockwavebomb,
	RocketBarrage,
	Shield
}
