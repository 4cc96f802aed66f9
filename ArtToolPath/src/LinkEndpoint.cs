/// <summary>
/// Describes a connection by its start and end toolpaths. LinkToEnd and LinkToStart fill in one end
/// by following links from the other.
/// </summary>
internal sealed class LinkEndpoint
{
    private ArtGeometry.DPoint3D startPoint;
    private ArtGeometry.DPoint3D endPoint;
    private double[] startCoordinates;
    private double[] endCoordinates;
    /// <summary>
    /// Gets/sets the root entity at the beginning of the connection.
    /// </summary>
    private ArtDataSet.ClosedShape startShape;
    /// <summary>
    /// Gets/sets the sheet number of the root entity at the beginning of the connection.
    /// </summary>
    private int startSheet;
    /// <summary>
    /// Gets/sets the index of the toolpath, of the root entity, at the beginning of the connection, to draw connections to.
    /// Also specifies the connections' direction since lead-ins are derived from rendered toolpath direction.
    /// </summary>
    private int startToolPathIndex;
    /// <summary>
    /// Gets/sets the root entity at the end of the connection.
    /// </summary>
    private ArtDataSet.ClosedShape endShape;
    /// <summary>
    /// Gets/sets the index of the toolpath, of the root entity, at the end of the connection, to draw connections to/from.
    /// Also specifies the connections' direction since lead-ins are derived from rendered toolpath direction.
    /// </summary>
    private int endToolPathIndex;
    private ArtDataSet.Entity startEntity;
    private ArtDataSet.Entity endEntity;

    public LinkEndpoint(ArtDataSet.ClosedShape shape, int toolPathIndex, ArtDataSet.Entity entity)
    {
        startShape = shape;
        // startShape and startToolPathIndex must be set before LinkToEnd, which starts from them.
        // endEntity is seeded with entity because LinkToEnd changes it only when it follows at
        // least one link.
        startToolPathIndex = toolPathIndex;
        startPoint = ((ArtDataSet.ToolPath)(shape.ToolPaths[startToolPathIndex])).StartPoint;
        startEntity = endEntity = entity;
        LinkToEnd();
        // The shape is cast to Entity for its sheet number, and the cast throws if it is not one.
        startSheet = ((ArtDataSet.Entity)shape).SheetNumber;
    }

    /// <summary>
    /// Gets/sets the terminal root entity at the beginning of the trace object.
    /// </summary>
    public ArtDataSet.Entity StartEntity()
    {
        return startEntity;
    }

    /// <summary>
    /// Gets/sets the terminal root entity at the beginning of the trace object.
    /// </summary>
    public void SetStartEntity(ArtDataSet.Entity value)
    {
        startEntity = value;
    }

    /// <summary>
    /// Gets/sets the terminal root entity at the end of the trace object.
    /// </summary>
    public ArtDataSet.Entity EndEntity()
    {
        return endEntity;
    }

    /// <summary>
    /// Gets/sets the terminal root entity at the end of the trace object.
    /// </summary>
    public void SetEndEntity(ArtDataSet.Entity value)
    {
        endEntity = value;
    }

    /// <summary>
    /// Gets/sets the index of the toolpath, of the root entity, at the end of the connection, to draw connections to/from.
    /// Also specifies the connections' direction since lead-ins are derived from rendered toolpath direction.
    /// </summary>
    public int EndToolPathIndex()
    {
        return endToolPathIndex;
    }

    /// <summary>
    /// Gets/sets the index of the toolpath, of the root entity, at the end of the connection, to draw connections to/from.
    /// Also specifies the connections' direction since lead-ins are derived from rendered toolpath direction.
    /// </summary>
    public void SetEndToolPathIndex(int value)
    {
        endToolPathIndex = value;
    }

    /// <summary>
    /// Gets/sets the root entity at the end of the connection.
    /// </summary>
    public ArtDataSet.ClosedShape EndShape()
    {
        return endShape;
    }

    /// <summary>
    /// Gets/sets the root entity at the end of the connection.
    /// </summary>
    public void SetEndShape(ArtDataSet.ClosedShape value)
    {
        endShape = value;
    }

    /// <summary>
    /// Gets the global sheet ending start point of this connection, i.e. the location on the sheet where this connection ultimately begins.
    /// </summary>
    public ArtGeometry.DPoint3D StartPoint()
    {
        return startPoint;
    }

    /// <summary>
    /// Gets the global sheet ending start point of this connection, i.e. the location on the sheet where this connection ultimately begins.
    /// </summary>
    public void SetStartPoint(ArtGeometry.DPoint3D value)
    {
        startPoint = value;
        startCoordinates = null;
    }

    /// <summary>
    /// Gets the global sheet ending end point of this connection, i.e. the location on the sheet where this connection ultimately ends.
    /// </summary>
    public ArtGeometry.DPoint3D EndPoint()
    {
        return endPoint;
    }

    /// <summary>
    /// Gets the global sheet ending end point of this connection, i.e. the location on the sheet where this connection ultimately ends.
    /// </summary>
    public void SetEndPoint(ArtGeometry.DPoint3D value)
    {
        endPoint = value;
        endCoordinates = null;
    }

    /// <summary>
    /// Gets the coordinates of the start point of this connection.
    /// </summary>
    public double[] StartCoordinates()
    {
        // Built once from startPoint and then cached; returns null while startPoint is null.
        // SetStartPoint and LinkToStart both clear it. Callers get the
        // cached array itself, so writes to it persist.
        if (startCoordinates == null && startPoint != null) {
            startCoordinates = new double[3];
            startCoordinates[0] = startPoint.X;
            startCoordinates[1] = startPoint.Y;
            startCoordinates[2] = startPoint.Z;
        }
        return startCoordinates;
    }

    /// <summary>
    /// Gets the coordinates of the end point of this connection.
    /// </summary>
    public double[] EndCoordinates()
    {
        // Cached the same way as StartCoordinates. SetEndPoint and LinkToEnd both
        // clear it.
        if (endCoordinates == null && endPoint != null) {
            endCoordinates = new double[3];
            endCoordinates[0] = endPoint.X;
            endCoordinates[1] = endPoint.Y;
            endCoordinates[2] = endPoint.Z;
        }
        return endCoordinates;
    }

    /// <summary>
    /// Gets/sets the root entity at the beginning of the connection.
    /// </summary>
    public ArtDataSet.ClosedShape StartShape()
    {
        return startShape;
    }

    /// <summary>
    /// Gets/sets the root entity at the beginning of the connection.
    /// </summary>
    public void SetStartShape(ArtDataSet.ClosedShape value)
    {
        startShape = value;
    }

    /// <summary>
    /// Gets/sets the sheet number of the root entity at the beginning of the connection.
    /// </summary>
    public int StartSheet()
    {
        return startSheet;
    }

    /// <summary>
    /// Gets/sets the sheet number of the root entity at the beginning of the connection.
    /// </summary>
    public void SetStartSheet(int value)
    {
        startSheet = value;
    }

    /// <summary>
    /// Gets/sets the index of the toolpath, of the root entity, at the beginning of the connection, to draw connections to.
    /// Also specifies the connections' direction since lead-ins are derived from rendered toolpath direction.
    /// </summary>
    public int StartToolPathIndex()
    {
        return startToolPathIndex;
    }

    /// <summary>
    /// Gets/sets the index of the toolpath, of the root entity, at the beginning of the connection, to draw connections to.
    /// Also specifies the connections' direction since lead-ins are derived from rendered toolpath direction.
    /// </summary>
    public void SetStartToolPathIndex(int value)
    {
        startToolPathIndex = value;
    }

    // Follows the chain of next links to the toolpath where this connection ends.
    internal void LinkToEnd()
    {
        // Restarts from the start toolpath, so any end set earlier is overwritten. The chain must
        // end in a null NextLink; a chain that leads back to an earlier toolpath keeps this loop
        // running.
        endShape = startShape;
        endToolPathIndex = startToolPathIndex;
        ArtDataSet.LinkData link = endShape.ToolPaths[endToolPathIndex].NextLink;
        ArtDataSet.LinkData lastLink = null;
        while (link != null) {
            lastLink = link;
            endShape = link.Destination;
            endToolPathIndex = link.DestinationToolpathIndex;
            link = endShape.ToolPaths[endToolPathIndex].NextLink;
        }
        endPoint = ((ArtDataSet.ToolPath)(endShape.ToolPaths[endToolPathIndex])).EndPoint;
        // Cleared so that EndCoordinates rebuilds from the new endPoint.
        endCoordinates = null;
        // If no link was followed, endEntity keeps its earlier value.
        if (lastLink != null)
            endEntity = lastLink.DestinationRootEntity;
    }

    // Follows the chain of previous links back to the toolpath where this connection starts.
    internal void LinkToStart()
    {
        // Starts from the end toolpath. startEntity is seeded from endEntity, so with no previous
        // link the start mirrors the end. startSheet is not updated here.
        startShape = endShape;
        startToolPathIndex = endToolPathIndex;
        startEntity = endEntity;
        ArtDataSet.LinkData link = startShape.ToolPaths[startToolPathIndex].PreviousLink;
        ArtDataSet.LinkData lastLink = null;
        while (link != null) {
            lastLink = link;
            startShape = link.Source;
            startToolPathIndex = link.SourceToolpathIndex;
            link = startShape.ToolPaths[startToolPathIndex].PreviousLink;
        }
        startPoint = ((ArtDataSet.ToolPath)(startShape.ToolPaths[startToolPathIndex])).StartPoint;
        startCoordinates = null;
        if (lastLink != null)
            startEntity = lastLink.SourceRootEntity;
    }
}
