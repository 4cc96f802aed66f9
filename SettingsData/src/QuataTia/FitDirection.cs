/*
 * Lists eight fit directions, going round from bottom-left, numbered 0 to 7.
 */
namespace QuataTia
{
	#region Enums
	public enum FitDirection
	{
		FitBottomLeft,FitBottom,FitBottomRight,FitRight,FitTopRight,FitTop,FitTopLeft,FitLeft
	}
	#endregion
}
