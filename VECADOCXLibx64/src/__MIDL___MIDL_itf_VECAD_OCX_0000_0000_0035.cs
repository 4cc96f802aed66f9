namespace VECAD_OCXLibx64
{
    /// <summary>
    /// Corner of the view where the magnifier sits. Values 0 to 3 name the four corners.
    /// </summary>
    public enum __MIDL___MIDL_itf_VECAD_OCX_0000_0000_0035
    {
        /// <summary>Lower left corner.</summary>
        CAD_MAG_LEFBOT = 0,
        /// <summary>Upper left corner.</summary>
        CAD_MAG_LEFTOP = 1,
        /// <summary>Lower right corner.</summary>
        CAD_MAG_RIGBOT = 2,
        /// <summary>Upper right corner.</summary>
        CAD_MAG_RIGTOP = 3
    }
}
