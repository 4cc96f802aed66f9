/*
 * One vertex: three float coordinates, then an integer color, kept in declaration order in memory.
 */
namespace ArtControlLibrary.DisplayComponent.DXDisplay
{
    using System.Runtime.InteropServices;

    // ================= Vertex Format
    [StructLayout(LayoutKind.Sequential)]
    internal class CVPOSITIONCOLORED
    {
        public float X,
                         Y, Z;
        public int Color;
    }
}
