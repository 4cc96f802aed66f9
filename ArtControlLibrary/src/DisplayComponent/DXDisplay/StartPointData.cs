namespace ArtControlLibrary.DisplayComponent.DXDisplay
{
    /// <summary>
    /// A toolpath start point shown as a marker: where it is, on which sheet and layer, and the
    /// shape and toolpath it starts (Shape stays null for points that are not on a closed shape).
    /// </summary>
    public class StartPointData
    {
        public double X;
        public double Y;
        public double Z;
        public int WorkSheet;
        public string Layer;
        public ArtDataSet.ClosedShape Shape;
        public int ToolpathingIndex;
    }
}
