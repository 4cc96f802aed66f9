/*
 * Codes 1 to 4 name value, yes/no, list and separator; 256 is a read-only bit clear of them.
 */
namespace VECAD_OCXLibx64
{
    /// <summary>
    /// No member is 0, so the default value matches none.
    /// </summary>
    public enum __MIDL___MIDL_itf_VECAD_OCX_0000_0000_0038
    {
        /// <summary>Value</summary>
        CAD_PROP_VALUE = 1,
        /// <summary>Yes/No</summary>
        CAD_PROP_YESNO = 2,
        /// <summary>List</summary>
        CAD_PROP_LIST = 3,
        /// <summary>Separator</summary>
        CAD_PROP_SEPARATOR = 4,
        /// <summary>Read access only </summary>
        CAD_PROP_READONLY = 256
    }
}
