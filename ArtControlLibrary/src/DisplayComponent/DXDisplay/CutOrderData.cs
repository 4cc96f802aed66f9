using System.Drawing;

namespace ArtControlLibrary.DisplayComponent.DXDisplay
{
    /// <summary>
    /// The cut order number drawn at a toolpath start point.
    /// </summary>
    public class CutOrderData
    {
        public double X;
        public double Y;
        public double Z;
        public int CutOrderIndex;
        public Color TextColour;
        public int WorkSheet;
        public string Layer;
    }
}
