/*
 * Pairs a closed shape with a 2D point through plain getters and setters, with no checks on either
 * value.
 */
using ArtDataSet;
using ArtGeometry;

internal sealed class ShapeAnchor
{
    private ClosedShape m_Shape;
    private DPoint2D m_Point;

    public ClosedShape GetShape()
    {
        return this.m_Shape;
    }

    public void SetShape(ClosedShape shape)
    {
        this.m_Shape = shape;
    }

    public DPoint2D GetPoint()
    {
        return this.m_Point;
    }

    public void SetPoint(DPoint2D point)
    {
        this.m_Point = point;
    }
}
