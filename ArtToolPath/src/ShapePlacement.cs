/// <summary>
/// Mutable record pairing a closed shape with a sequence number and a 3D anchor point.
/// </summary>
internal sealed class ShapePlacement
{
    public ArtDataSet.ClosedShape Shape;
    public int Sequence;
    public ArtGeometry.DPoint3D Anchor;
}
