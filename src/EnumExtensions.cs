using UnityEngine;
using System;

public static class EnumExtensions
{
	//new method added to enum objects, which casts enum datatype to Int to be used anywhere in the application
	public static int ToInt(this Enum enumValue)
	{
		// Convert.ToInt32 throws OverflowException for enum values outside the int range, such as
		// a uint-backed value above int.MaxValue.
		return Convert.ToInt32(enumValue);
	}
}
