/*
 * Declares no members; all firing behaviour is inherited from Weapon.
 */
using UnityEngine;

public class MachineGun : Weapon
{
	#region PROPERTIES
	#endregion

	#region FUNCTIONS

	#endregion
}
