/*
 * Enemy kinds with explicitly set values 0 to 16: planes first, ground units from 5 to 12, mini
 * bombers at 13 and 14, and ships at 15 and 16.
 */
using UnityEngine;

public enum EEnemyType
{
	NonFiringEnemyPlane = 0,
	PrimaryMachineGunPlane = 1,
	PrimaryMissilePlane = 2,
	SecondaryMachineGunPlane = 3,
	SecondaryMissilePlane = 4,
	GroundPrimaryGunTank = 5,
	GroundSecondaryGunTank = 6,
	GroundPrimaryMissileTank = 7,
	GroundSecondaryMissileTank = 8,
	GroundPrimaryArtillaryGun = 9,
	GroundSecondaryArtillaryGun = 10,
	GroundPrimaryMissilePad = 11,
	GroundSecondaryMissilePad = 12,
	MiniBomberPlane_1 = 13,
	MiniBomberPlane_2 = 14,
    Ship_Enemy_Big=15,
    Ship_Enemy_Small=16,
}
