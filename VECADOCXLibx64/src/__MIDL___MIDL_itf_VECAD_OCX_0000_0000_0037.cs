/*
 * Four codes numbered consecutively from 0 to 3.
 */
namespace VECAD_OCXLibx64
{
    public enum __MIDL___MIDL_itf_VECAD_OCX_0000_0000_0037
    {
        /// <summary>
        /// Zero is also this enum's default value.
        /// </summary>
        CAD_CE_CLEARVERS = 0,
        CAD_CE_KEEPVERS = 1,
        /// <summary>Brush</summary>
        CAD_CE_BRUSH = 2,
        /// <summary>Color</summary>
        CAD_CE_COLOR = 3
    }
}
