/*
 * Declares eight movement patterns: left-right, up-down, and clockwise or counterclockwise circles
 * in the XY, XZ and YZ planes.
 */
using UnityEngine;

public enum eMoveMethod
{
	LeftRight, UpDown, CircularXY_Clockwise, CircularXY_CounterClockwise
	, CircularXZ_Clockwise, CircularXZ_CounterClockwise, CircularYZ_Clockwise, CircularYZ_CounterClockwise
}
