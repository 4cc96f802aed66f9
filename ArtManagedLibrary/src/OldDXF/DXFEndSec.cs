/*
 * Marks the end of a section in DXF output. It carries only the ENDSEC header, does not override
 * getExtendedDXF, and reports a zero-size box at the origin as its bounds.
 */
using System;
using System.Windows;
using ArtGeometry;

namespace ArtManagedLibrary.OldDXF
{
    /**<summary>End of DXFSection Deliniator.</summary>
    */
    [CLSCompliant(false)]
    public class DXFEndSec : DXFEntity
    {
        public static string HEADERCODE = "ENDSEC";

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
        
        public DXFEndSec()
            : base(HEADERCODE)
        {
          
        }

    }
}
