/*
 * Eight fit directions, ordered counterclockwise from bottom-left around a rectangle.
 */
#region Using Directives

using System;

#endregion

namespace QuataTia
{
	[Obsolete("not currently usable")]
	public enum FitDirection
	{
		FitBottomLeft,
		FitBottom,
		FitBottomRight,
		FitRight,
		FitTopRight,
		FitTop,
		FitTopLeft,
		FitLeft
	}
}
