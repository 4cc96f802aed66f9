/*
 * Codes 0 to 4 name a window's left, top, width, height and existence; three single-bit flags
 * follow.
 */
namespace VECAD_OCXLibx64
{
    public enum __MIDL___MIDL_itf_VECAD_OCX_0000_0000_0036
    {
        /// <summary>Left</summary>
        CAD_NAV_LEFT = 0,
        /// <summary>Top</summary>
        CAD_NAV_TOP = 1,
        /// <summary>Width</summary>
        CAD_NAV_WIDTH = 2,
        /// <summary>Height</summary>
        CAD_NAV_HEIGHT = 3,
        /// <summary>Existent</summary>
        CAD_NAV_EXIST = 4,
        /// <summary>Child</summary>
        CAD_NAV_CHILD = 256,
        /// <summary>Sunken</summary>
        CAD_NAV_SUNKEN = 512,
        CAD_NAV_CPANEL = 1024
    }
}
