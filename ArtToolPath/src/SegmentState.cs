/// <summary>
/// Mutable record with two polygon anchors, position and direction vectors, X and Y step counts,
/// two indices and four flags.
/// </summary>
internal sealed class SegmentState
{
    public Polygon FirstAnchor;
    public Polygon SecondAnchor;
    public ArtGeometry.Vector3D Position;
    public ArtGeometry.Vector3D Direction;
    public int StepCountX;
    public int StepCountY;
    public int IndexA;
    public int IndexB;
    public bool IsEnabled;
    public bool IsLocked;
    public bool IsVisible;
    public bool IsSelected;
}
