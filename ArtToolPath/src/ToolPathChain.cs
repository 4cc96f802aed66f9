/*
 * Tracks one chain of closed toolpaths that are linked across ClosedShape objects through the
 * NextLink and PreviousLink data of each toolpath. It holds the first and last shape, toolpath
 * index, point and root entity of the chain, found by following the links to their ends. The
 * constructor walks forward from the given toolpath. LinkBackward walks back from the current end,
 * so calling it after LinkForward finds the head of the whole linked run.
 */
using ArtGeometry;
using ArtDataSet;

sealed class ToolPathChain
{
    private DPoint3D startPoint;
    private DPoint3D endPoint;
    private double[] start;
    private double[] end;
    private ClosedShape entityStart;
    private int sheetNumber;
    private int tpStart;
    private int tpEnd;
    private ClosedShape entityEnd;
    private Entity chainedEntityStart;
    private Entity chainedEntityEnd;
    
    /// <summary>
    /// The given entity serves as both first and last entity until a followed link replaces the
    /// last one; the sheet number comes from the starting shape.
    /// </summary>
    public ToolPathChain(ClosedShape cs, int index, Entity chainedEntity) {
        this.entityStart = cs;
        this.tpStart = index;
        startPoint = cs.GetClosedToolPath(tpStart).StartPoint;
        chainedEntityEnd = chainedEntityStart = chainedEntity;
        LinkForward();
        sheetNumber = cs.SheetNumber;
    }
    public Entity GetFirstEntity() {
        return chainedEntityStart;
    }
    public void SetFirstEntity(Entity value) {
        chainedEntityStart = value;
    }
    public Entity GetLastEntity() {
        return chainedEntityEnd;
    }
    public void SetLastEntity(Entity value) {
        chainedEntityEnd = value;
    }
    public int GetLastToolPathIndex() {
        return tpEnd;
    }
    public void SetLastToolPathIndex(int value) {
        tpEnd = value;
    }
    public ClosedShape GetLastShape() {
        return entityEnd;
    }
    public void SetLastShape(ClosedShape value) {
        entityEnd = value;
    }
    public DPoint3D GetStartPoint() {
        return startPoint;
    }
    public void SetStartPoint(DPoint3D value) {
        startPoint = value;
        start = null;
    }
    public DPoint3D GetEndPoint() {
        return endPoint;
    }
    public void SetEndPoint(DPoint3D value) {
        endPoint = value;
        end = null;
    }
    public double[] GetStartCoords() {
        // Built once from startPoint and cached until SetStartPoint or LinkBackward clears it. Callers share the
        // returned array.
        if (start == null && startPoint != null) {
            start = new double[3];
            start[0] = startPoint.X;
            start[1] = startPoint.Y;
            start[2] = startPoint.Z;
        }
        return start;
    }
    /// <summary>
    /// Same caching as GetStartCoords, cleared by SetEndPoint and LinkForward; it returns null
    /// while endPoint is null.
    /// </summary>
    public double[] GetEndCoords() {
        if (end == null && endPoint != null) {
            end = new double[3];
            end[0] = endPoint.X;
            end[1] = endPoint.Y;
            end[2] = endPoint.Z;
        }
        return end;
    }
    public ClosedShape GetFirstShape() {
        return entityStart;
    }
    public void SetFirstShape(ClosedShape value) {
        entityStart = value;
    }
    public int GetSheetNumber() {
        return sheetNumber;
    }
    public void SetSheetNumber(int value) {
        sheetNumber = value;
    }
    public int GetFirstToolPathIndex() {
        return tpStart;
    }
    public void SetFirstToolPathIndex(int value) {
        tpStart = value;
    }
    /// <summary>
    /// Follows NextLink until a toolpath has none, so the links must end rather than loop. The last
    /// entity changes only if at least one link was followed, becoming that last link's
    /// DestinationRootEntity.
    /// </summary>
    internal void LinkForward() {
        entityEnd = entityStart;
        tpEnd = tpStart;
        LinkData link = entityEnd.GetClosedToolPath(tpEnd).NextLink;
        // change to next shape
        LinkData revert = null;
        while (link != null) {
            revert = link;
            entityEnd = link.Destination;
            tpEnd = link.DestinationToolpathIndex;
            link = entityEnd.GetClosedToolPath(tpEnd).NextLink;
        }
        endPoint = entityEnd.GetClosedToolPath(tpEnd).EndPoint;
        end = null;
        if (revert != null) {
            chainedEntityEnd = revert.DestinationRootEntity;
        }
    }
    /// <summary>
    /// Starts from the current end, not the current start, and follows PreviousLink back. With no
    /// links, the first entity becomes the last one.
    /// </summary>
    internal void LinkBackward() {
        entityStart = entityEnd;
        tpStart = tpEnd;
        chainedEntityStart = chainedEntityEnd;
        LinkData link = entityStart.GetClosedToolPath(tpStart).PreviousLink;
        // change to previous shape
        LinkData revert = null;
        while (link != null) {
            revert = link;
            entityStart = link.Source;
            tpStart = link.SourceToolpathIndex;
            link = entityStart.GetClosedToolPath(tpStart).PreviousLink;
        }
        startPoint = entityStart.GetClosedToolPath(tpStart).StartPoint;
        start = null;
        if (revert != null) {
            chainedEntityStart = revert.SourceRootEntity;
        }
    }

}
