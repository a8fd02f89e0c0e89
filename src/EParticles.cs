using UnityEngine;
using System;

/// <summary>
/// The index comments match the implicit values, so update them if the order changes.
/// </summary>
public enum EParticles
{
	// Index = 0
	Explosion_1,
	
	// Index = 1
	Explosion_2,
	
	// Index = 2
	Explosion_3,
	
	// Index = 3
	Explosion_4,
	
	// Index = 4
	Explosion_5,
	
} ;
