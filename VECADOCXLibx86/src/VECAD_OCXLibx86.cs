/*
 * Declares four enums of integer constants; unvalued members count up by one from zero or from the
 * previous explicit value.
 */
namespace VECAD_OCXLibx86
{

    public enum __MIDL___MIDL_itf_VECAD_OCX_0000_0000_0035
    {
        CAD_MAG_LEFBOT,
        CAD_MAG_LEFTOP,
        CAD_MAG_RIGBOT,
        CAD_MAG_RIGTOP
    }

    public enum __MIDL___MIDL_itf_VECAD_OCX_0000_0000_0036
    {
        CAD_NAV_LEFT,
        CAD_NAV_TOP,
        CAD_NAV_WIDTH,
        CAD_NAV_HEIGHT,
        CAD_NAV_EXIST,
        /// <summary>
        /// 256, 512 and 1024 are single bits above the 0–4 range of earlier members.
        /// </summary>
        CAD_NAV_CHILD = 256,
        CAD_NAV_SUNKEN = 512,
        CAD_NAV_CPANEL = 1024
    }

    public enum __MIDL___MIDL_itf_VECAD_OCX_0000_0000_0037
    {
        CAD_CE_CLEARVERS,
        CAD_CE_KEEPVERS,
        CAD_CE_BRUSH,
        CAD_CE_COLOR
    }

    public enum __MIDL___MIDL_itf_VECAD_OCX_0000_0000_0038
    {
        /// <summary>
        /// Values run 1 to 4, and 256 sits above them as a separate bit.
        /// </summary>
        CAD_PROP_VALUE = 1,
        CAD_PROP_YESNO,
        CAD_PROP_LIST,
        CAD_PROP_SEPARATOR,
        CAD_PROP_READONLY = 256
    }
}
