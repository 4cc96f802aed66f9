/*
 * Names the camera viewing directions, each pinned to an explicit integer value.
 */
namespace ArtControlLibrary.DisplayComponent.DXView
{
    public enum LookingDirection
    {
        /// <summary>
        /// The three non-directional entries take negative values, below WORLDPLAN at zero.
        /// </summary>
        EXTENTS = -3,
        WORKSHEET = -2,
        NOTDEFINED = -1,
        WORLDPLAN = 0,
        LEFT = 1,
        FRONT = 2,
        BOTTOM = 3,
        BACK = 4,
        RIGHT = 5,
        ISOMETRIC_SE = 6,
        ISOMETRIC_SW = 7,
        ISOMETRIC_NE = 8,
        ISOMETRIC_NW = 9,
        ISOMETRIC_NEGSE = 10,
        ISOMETRIC_NEGSW = 11,
        ISOMETRIC_NEGNE = 12,
        ISOMETRIC_NEGNW = 13
    }
}
