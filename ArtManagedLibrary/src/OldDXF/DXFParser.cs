using System;

namespace ArtManagedLibrary.OldDXF
{
    /// <summary>
    /// Section markers of the DXF file layout, each written on its own line after a group code.
    /// </summary>
    [CLSCompliant(false)]
    public class DXFParser
    {
        public static string _SECTION = "SECTION";
        public static string _SECTIONCODE = "  2";
        public static string _ENTITIES = "ENTITIES";
        public static string _EOF = "EOF";
    }
}
