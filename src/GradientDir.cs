using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Vertical is 0 and is the default direction.
/// </summary>
public enum GradientDir	// Indicate the direction of the gradient
{
	Vertical,	// Color start from the top and end up at the bottom
	Horizontal,	// Color start from the left and end up at the right
	DiagonalLeftToRight, // Colors move from top-left to bottom-right
	DiagonalRightToLeft  // Colors move from top-right to bottom-left
}
