/*
 * Marks the end of a block definition in DXF output. It carries only the ENDBLK header, does not
 * override getExtendedDXF, and reports a zero-size box at the origin as its bounds.
 */
using System;
using System.Windows;
using ArtGeometry;

namespace ArtManagedLibrary.OldDXF
{
    /**<summary>End of DXFBlock Deliniator.</summary>
    */
    [CLSCompliant(false)]
    public class DXFEndBlock : DXFEntity
    {
        public static string HEADERCODE = "ENDBLK";

        /**<summary>Gets the bounds.</summary>
		 * <returns>Bounds.</returns>
		 */
        public override Bounds Bounds
        {
            get
            {
                return new Bounds(0, 0, 0, 0, 0, 0);
            }
        }

        public DXFEndBlock() : base(HEADERCODE)
        {
            
        }
        
    }
}
