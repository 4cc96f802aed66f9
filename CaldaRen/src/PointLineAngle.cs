/*
 * Three enums of geometry result codes. Their members count up from zero, so each casts to its
 * position in the list.
 */
using ArtGeometry;

namespace CaldaRen {
    public enum EnPntPos {
        GM_LEFT = 0,
        GM_RIGHT,
        GM_BEYOND,
        GM_BEHIND,
        GM_BETWEEN,
        GM_ORIGIN,
        GM_DESTINATION,
    };

    public enum EnIntersec {
        GM_COLLINEAR = 0,
        GM_PARALLEL,
        GM_SKEW,
        GM_SKEW_CROSS,
        GM_SKEW_NO_CROSS,
    };
    public enum EnPlane {
        GM_PLANE_XY = 0,
        GM_PLANE_XZ,
        GM_PLANE_YZ,
    };
}
