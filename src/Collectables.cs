/*
 * Names the collectable item kinds, valued 0 to 4 with Coin first.
 */
using UnityEngine;

public enum Collectables {
	Coin,
	Health,
	RocketBarrage,
	MegaBomb,
	Shield
}
