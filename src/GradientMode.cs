using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Global is 0, so an unset mode colours relative to the canvas owner.
/// </summary>
public enum GradientMode	// Indicate how color are calculated
{
	Global,	// Color will be calculated according to the root GameObject (owner of the Canvas)
	Local   // Color will be recalculate for every child
}
