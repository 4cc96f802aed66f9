/*
 * Holds one character's data: PolyPnt gives the point count of each polyline, Ver holds the
 * vertices, plus Width and a name. NumPoints sums the first nPline counts, so nPline must not
 * exceed PolyPnt.Length.
 */
using System;

namespace CaldaRen
{
    [CLSCompliant(false)]
    public class CShxChar
    {

        public CShxChar() { }

        public int NumPoints()
        {
            int num = 0;
            if (PolyPnt.Length > 0)
            {
                for (int i = 0; i < this.nPline; i++)
                {
                    num += PolyPnt[i];
                }
            }
            return num;
        }
        public char Code;
        public int nPline;
        public ushort[] PolyPnt = new ushort[0];
        public CHARVER[] Ver = new CHARVER[0];
        public short Width;
        public char[] szName;

        public void SetName(string szName0)
        {
            int m = szName0.Length;
            // An empty string leaves any earlier name in place.
            if (m > 0)
            {
                szName = szName0.ToCharArray();
            }
        }
    }
}
