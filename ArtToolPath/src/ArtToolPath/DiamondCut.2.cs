/*
 * Builds diamond-cut engraving toolpaths for the closed shapes in the database selection and
 * stores them back as Engraving objects. EngraveSelection and ResetAndEngrave walk the selection
 * depth first, opening complex shapes into their components. They pass each closed shape to
 * AddDiamondCut, which reads the tool settings in GetFaces and calls fourthPass. fourthPass turns
 * the outline and its holes into face polygons and tidies them, and RecursiveFourthPass then cuts
 * those faces into depth bands. Each band's contour graph becomes a set of paths, and each flat
 * region becomes an offset outline. The path search in assemblePaths and longestBranchPath shares
 * one pool of segment pairs that shrinks as paths use them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ArtCollections;
using ArtDataSet;
using ArtGeometry;
using SettingsData.Engraving;
using SettingsData.Toolpathing;
using SettingsData;
using System.ComponentModel;
using SegmentPair = System.Collections.Generic.KeyValuePair<System.Collections.Generic.IList<ArtGeometry.DSegment2D>, System.Collections.Generic.IList<ArtGeometry.DSegment2D>>;

namespace ArtToolPath
{
    /// <summary>
    /// Holds the database and an optional worker for one run. EngraveSelection, ResetAndEngrave,
    /// AddDiamondCut and GetFaces are the instance entry points, and every geometry helper from
    /// fourthPass down is static.
    /// </summary>
    public class DiamondCut
    {
        /// <summary>
        /// Database that supplies the selection and receives every engraving and cleanup toolpath
        /// added or removed here.
        /// </summary>
        private ArtTSDataBase m_db = null;
        /// <summary>
        /// Optional worker; when it is null, EngraveSelection processes shapes without reporting
        /// progress.
        /// </summary>
        private BackgroundWorker m_bgw = null;


        public DiamondCut(ArtTSDataBase db, BackgroundWorker bgw)
        {
            m_bgw = bgw;
            m_db = db;
        }

        #region Progress

        /// <summary>
        /// Counters for the current EngraveSelection run. The total is counted before any shape is
        /// cut, and the processed count starts at 1 and is incremented only after reporting, so
        /// each report names the shape just finished, e.g. "2 / 5".
        /// </summary>
        private int m_iTotalProcessed, m_iTotalClosedShapes;

        public int TotalProcessed
        {
            get
            {
                return m_iTotalProcessed;
            }
        }

        /// <summary>
        /// Integer percentage of shapes done: with 4 closed shapes the reports give 100/4 = 25,
        /// then 50, 75 and 100.
        /// </summary>
        private int getProgress()
        {
            return (this.TotalProcessed * 100) / this.TotalClosedShapes;
        }

        public int TotalClosedShapes
        {
            get
            {
                return m_iTotalClosedShapes;
            }
        }

        #endregion Progress

        #region Fix Existing & Engrave New

        /// <summary>
        /// Cuts every closed shape reachable from the selection, in depth-first order. Entities
        /// that are neither closed nor complex shapes are dropped. New engravings are added
        /// alongside any a shape already has; ResetAndEngrave clears those first.
        /// </summary>
        public void EngraveSelection(EngravingStrategy strategy)
        {
            // The total is taken before the walk so that progress can be reported as a fraction
            // from the first shape on.
            m_iTotalClosedShapes = countClosedShapes();
            m_iTotalProcessed = 1;

            // The walk removes and inserts entries in this new list, not in the database's
            // selection.
            List<Entity> selectionList =
                new List<Entity>(m_db.Selection);

            while (selectionList.Count > 0)
            {
                // Gets the first Entity of the list
                Entity ent = selectionList[0];

                // Remove the first element of the list
                selectionList.RemoveAt(0);

                if (ent is ClosedShape)
                {
                    ClosedShape shape = ent as ClosedShape;
                    if (shape != null)
                    {
                        this.AddDiamondCut(shape, strategy);

                        if (m_bgw != null)
                        {
                            string str = this.TotalProcessed.ToString() + " / " + this.TotalClosedShapes;
                            m_bgw.ReportProgress(this.getProgress(), str);
                        }
                        m_iTotalProcessed++;
                    }
                }
                else if (ent is IComplexShape)
                {
                    // Checks if it has any ClosedShapes within
                    IComplexShape shape = ent as IComplexShape;
                    // Inserting at index 0 rather than appending keeps the walk depth first.
                    // countClosedShapes appends instead, which changes the order but not the
                    // count.
                    selectionList.InsertRange(0, shape.ComponentShapes);
                }
            }
        }

        /// <summary>
        /// Clears earlier engravings from the selection and cuts them again with the given
        /// strategy. Complex shapes lose only those AdditionalToolpaths entries that are Engraving
        /// objects; closed shapes lose all their Engravings. The clearing walk must finish before
        /// EngraveSelection starts, because EngraveSelection rebuilds its own list from the
        /// selection.
        /// </summary>
        internal void ResetAndEngrave(EngravingStrategy strat)
        {
            IComplexShape cshape = null;

            List<Entity> selectionList = new List<Entity>(m_db.Selection);

            while (selectionList.Count > 0)
            {
                // Gets the first Entity of the list
                Entity ent = selectionList[0];

                // Remove the first element of the list
                selectionList.RemoveAt(0);
                cshape = ent as IComplexShape;
                // IComplexShapes get checked for Engravings as well
                if (cshape != null)
                {
                    // Indices are visited from the last down, so if removing entry i shortens the
                    // list, the indices still to be visited stay unchanged.
                    for (int i = cshape.AdditionalToolpaths.Count - 1; i >= 0; i--)
                    {
                        ToolPath p = cshape.AdditionalToolpaths[i];
                        if ((p as Engraving) != null)
                        {
                            m_db.RemoveToolPath(ent, i);
                        }
                    }

                    // Complex shapes skip the closed-shape branch below; their components are
                    // queued at the front so nested shapes are cleared too.
                    selectionList.InsertRange(0, cshape.ComponentShapes);
                    continue;
                }

                ClosedShape shape = ent as ClosedShape;
                if (shape != null)
                {
                    // Removed from the last index down for the same reason as the complex-shape
                    // loop above.
                    for (int i = shape.Engravings.Count - 1; i >= 0; i--)
                    {
                        m_db.RemoveEngraving(shape, i);
                    }
                }

            }

            // Reapplies the engravings
            this.EngraveSelection(strat);
        }

        #endregion

        /// <summary>
        /// Counts closed shapes reachable from the selection, opening complex shapes into their
        /// components as EngraveSelection does; entities of other kinds add nothing and an empty
        /// selection gives 0.
        /// </summary>
        int countClosedShapes()
        {
            int cnt = 0;

            List<Entity> lst = new List<Entity>(m_db.Selection);

            while (lst.Count > 0)
            {
                // Gets the first Entity of the list
                Entity ent = lst[0];

                // Remove the first element of the list
                lst.RemoveAt(0);

                if (ent is ClosedShape)
                {
                    cnt++;
                }
                else if (ent is IComplexShape)
                {
                    // Checks if it has any ClosedShapes within
                    IComplexShape shape = ent as IComplexShape;
                    lst.AddRange(shape.ComponentShapes);
                }
            }
            return cnt;
        }

        /// <summary>
        /// Cuts one closed shape. The main engraving is built and stored first. When the strategy
        /// has a cleanup pass, a second engraving is stored as a cleanup toolpath together with the
        /// main one. A shape whose main pass yields no segments gets neither engraving.
        /// </summary>
        public void AddDiamondCut(ClosedShape entity, EngravingStrategy strategy)
        {
            double material_thickness = Globals.GetWorkSheetMaterial(entity.SheetNumber).Thickness;
            // Called on the caller's own strategy object, before any faces are built for this
            // shape.
            strategy.ResetMaterialDepth(material_thickness);

            try
            {
                Engraving engrave, cleanupEngrave;
                engrave = new Engraving(GetFaces(entity, false, strategy));
                if (engrave.Count == 0)
                    return;

                // Each stored engraving gets its own EngravingStrategy constructed from the given
                // one, not the caller's object itself.
                engrave.Strategy = new EngravingStrategy(strategy);
                engrave.IsCleanupPass = false;
                m_db.AddEngraving(entity, engrave);

                if (strategy.CleanupPassParameters != null && strategy.CleanupPassParameters.HasCleanupPass)
                {
                    cleanupEngrave = new Engraving(GetFaces(entity, true, strategy));
                    cleanupEngrave.Strategy = new EngravingStrategy(strategy);
                    cleanupEngrave.IsCleanupPass = true;

                    List<ToolPath> subEngrave = new List<ToolPath>();
                    subEngrave.Add(engrave);
                    // Only reached after the main engraving was added, so the main engraving is in
                    // the database before its cleanup pass is stored with it.
                    m_db.AddCleanupPassToolPath(entity, cleanupEngrave, subEngrave);
                }
            }
            catch (Exception ex)
            {
                // The shape keeps what was added before the failure; the user is told, and the
                // remaining shapes are still cut.
                ArtMessageBox.MessageBoxEx.Show(ex.Message, StringLookup.fl(1654182241));
            }
        }

        /// <summary>
        /// Reads the tool's cut width, depth and pass count and turns them into fourthPass
        /// arguments. The main pass splits the depth evenly, e.g. depth 3 over 3 passes gives -1
        /// per pass. With a cleanup pass of thickness 0.5 and offset 0.05, the same tool gives (-3
        /// - 0.5) / 3 ≈ -1.17 per pass and a cut width 0.1 wider. The cleanup pass uses negative
        /// infinity and one pass.
        /// </summary>
        public IList<DSegment2D> GetFaces(ClosedShape entity, bool isCleanupPass, EngravingStrategy strategy)
        {
            double cw = (double)SettingsData.Toolpathing.ToolParameter.GetPropertyValue(strategy.Tool,
                SettingsData.Toolpathing.ToolParameter.CutWidth.Name, typeof(double));
            // Degrees to radians: an engraving angle of 45 gives π/4. The shape's DTheta is then
            // subtracted to get the angle used for the offset outlines.
            double az = (strategy.EngravingAngle / 180d) * Math.PI;
            double cleanupAngle = az - entity.DTheta;

            double matDepthPerPass;
            int numPasses;
            if (isCleanupPass)
            {
                // Negative infinity passes the negative-depth check in fourthPass and gives a
                // single band reaching from height 0 downward without limit.
                matDepthPerPass = double.NegativeInfinity;
                numPasses = 1;
            }
            else
            {
                // Negated so that a positive tool depth becomes the negative increment that
                // fourthPass requires.
                double depth = -(double)SettingsData.Toolpathing.ToolParameter.GetPropertyValue(strategy.Tool,
                    SettingsData.Toolpathing.ToolParameter.Depth.Name, typeof(double));

                object numberOfPasses = SettingsData.Toolpathing.ToolParameter.GetPropertyValue(strategy.Tool,
                    SettingsData.Toolpathing.ToolParameter.NumberOfPasses.Name, typeof(int));
                // A tool without a pass count is treated as a single pass.
                numPasses = numberOfPasses == null ? 1 : (int)numberOfPasses;

                if (strategy.CleanupPassParameters != null && strategy.CleanupPassParameters.HasCleanupPass)
                {
                    depth -= strategy.CleanupPassParameters.CleanupPassThickness;
                    cw += strategy.CleanupPassParameters.CleanupOffset * 2;
                }
                matDepthPerPass = depth / numPasses;
            }

            // π·90/360 is π/4, i.e. 45 degrees in radians; this value, not EngravingAngle, is what
            // fourthPass receives as diamondAngle.
            double angle = (Math.PI * 90) / 360;
            return DiamondCut.fourthPass(entity, matDepthPerPass, angle, cleanupAngle, cw, strategy.CornerType, numPasses, ToolPathingTool.ToolpathingTolerance);
        }

        /// <summary>
        /// Builds the face polygons for a shape and its holes and hands them to
        /// RecursiveFourthPass. It returns an empty list when no faces are left, or when an indexed
        /// face with more than one point remains after clean-up. A depth increment that is zero or
        /// positive throws before any work starts.
        /// </summary>
        static IList<DSegment2D> fourthPass(Entity shape, double primaryMaterialDepthIncrement,
            double diamondAngle, double entityCleanupAngle, double cutWidth,
            CornerType cornerType, int numPasses, double toolpathingTolerance)
        {
            if (primaryMaterialDepthIncrement >= 0)
                throw new ArgumentOutOfRangeException("matDepthPerPass",
                    "This mat depth should always be a negative number");

            IList<DSegment2D> mainFaces = getFaceSegments(shape);
            double maxLengthOfDiamondEdge = double.PositiveInfinity;

            // For round corners the diamond edge length is capped at half the smaller side of the
            // outline's bounding box, e.g. a 40 by 10 outline gives 5. Other corner types leave
            // the length unbounded.
            if (cornerType == CornerType.Round)
            {
                Bounds bounds = null;
                foreach (DSegment2D segment in mainFaces)
                {
                    if (bounds == null)
                        bounds = segment.Bounds;
                    else bounds = bounds.Combine(segment.Bounds);
                }
                maxLengthOfDiamondEdge = Math.Min(bounds.Height, bounds.Width) / 2;
            }
            IList<Polygon> allFaces = Polygon.BuildPaths(mainFaces, diamondAngle, true, cornerType, maxLengthOfDiamondEdge);
            // Faces are cleaned right after building, before any hole is connected, and again
            // after each hole below.
            removeClosePoints(allFaces, toolpathingTolerance);

            // Only outside shapes with holes merge hole faces into the outline's faces.
            if (shape is ClosedShape && (shape as ClosedShape).IsOutsideShape && (shape as ClosedShape).Holes.Count > 0)
            {
                List<IList<Polygon>> holeFaceses = new List<IList<Polygon>>();
                List<IList<DSegment2D>> readdedHolesSegments = new List<IList<DSegment2D>>();
                foreach (ClosedShape hole in (shape as ClosedShape).Holes)
                {
                    IList<DSegment2D> holeFaceSegments = getFaceSegments(hole);
                    // A hole whose outline matches one already used, in either direction, is
                    // skipped so the same hole is not connected twice. Holes whose segments all
                    // vanish in getFaceSegments are skipped too.
                    if (holeFaceSegments != null && holeFaceSegments.Count > 0 && !shareEdges(readdedHolesSegments, holeFaceSegments))
                    {
                        readdedHolesSegments.Add(DSegment2D.Duplicate(holeFaceSegments));
                        holeFaceses.Add(Polygon.BuildPaths(holeFaceSegments, diamondAngle, false, cornerType, maxLengthOfDiamondEdge));
                    }
                }

                foreach (IList<Polygon> holeFaces in holeFaceses)
                {
                    List<Pair<Vector3D, Vector3D>> pairs;
                    // Holes are merged into allFaces one at a time, and the result is tidied and
                    // has its parallel edges joined before the next hole is connected.
                    Polygon.ConnectPatches(allFaces, holeFaces, out pairs);
                    removeClosePoints(allFaces, toolpathingTolerance);
                    fixForParallelEdges(allFaces);
                }
            }

            // Scanning from the end, indexed faces with at most one point are dropped. The first
            // indexed face with more points stops the scan and makes the shape produce no cut.
            // Faces without an index are left as they are.
            bool processRemainingFaces = allFaces.Count > 0;
            if (processRemainingFaces)
            {
                for (int i = allFaces.Count - 1; i >= 0; i--)
                {
                    Polygon face = allFaces[i];
                    if (face.HasIndex())
                    {
                        if (face.GetPoints().Count <= 1)
                            allFaces.RemoveAt(i);
                        else
                        {
                            processRemainingFaces = false;
                            break;
                        }
                    }
                }
            }

            if (processRemainingFaces)
                return RecursiveFourthPass(allFaces, 0, primaryMaterialDepthIncrement, diamondAngle,
                    entityCleanupAngle, cutWidth, numPasses, toolpathingTolerance);
            else return new List<DSegment2D>();

        }

        /// <summary>
        /// Emits the moves for one depth band and recurses for deeper ones. The faces are copied
        /// before clipping, and the copy builds the rings at the band's lower height that seed the
        /// next level. Moves come in order: graph paths at this height, offset outlines of each
        /// flat region, then every deeper result. With increment -1 and 3 passes the bands are 0 to
        /// -1, -1 to -2 and -2 to -3.
        /// </summary>
        static IList<DSegment2D> RecursiveFourthPass(IList<Polygon> faces, double height,
            double primaryMaterialDepthIncrement, double diamondAngle,
            double entityCleanupAngle, double cutWidth, int numPasses, double toolpathingTolerance)
        {
            List<DSegment2D> movements = new List<DSegment2D>();

            IList<Polygon> facesCopy = Polygon.CopyContours(faces);
            IList<Pair<Polygon, IList<Polygon>>> flatLayers;
            // flatLayers pairs each flat region's outline polygon with its hole polygons, between
            // height and height plus the increment.
            Polygon.ClipPolygons(faces, height, height + primaryMaterialDepthIncrement, toolpathingTolerance, out flatLayers);
            IList<IList<Polygon>> lowerLayers = Polygon.BuildRings(facesCopy, height + primaryMaterialDepthIncrement);

            // The graph is built from the faces after ClipPolygons has run on them, at the current
            // height.
            ContourGraph graph = new ContourGraph(faces, height);
            graph.Simplify(diamondAngle, ToolPathingTool.ToolpathingTolerance);
            graph.BuildSegmentPairs();

            IList<IList<DSegment2D>> paths = assemblePaths(graph);
            foreach (IList<DSegment2D> path in paths)
                movements.AddRange(path);

            foreach (Pair<Polygon, IList<Polygon>> layer in flatLayers)
            {
                List<Vector3D> outlinePoints = layer.Value1.GetPoints();
                List<DSegment2D> outline = new List<DSegment2D>();
                // Points are joined in order and the last point back to the first, so every
                // outline and hole is a closed ring of lines.
                for (int i = 0; i < outlinePoints.Count - 1; i++)
                    outline.Add(new DLine3D(new DPoint3D(outlinePoints[i]), new DPoint3D(outlinePoints[i + 1])));
                outline.Add(new DLine3D(new DPoint3D(outlinePoints[outlinePoints.Count - 1]), new DPoint3D(outlinePoints[0])));

                List<IList<DSegment2D>> holes = new List<IList<DSegment2D>>();
                foreach (Polygon hole in layer.Value2)
                {
                    List<Vector3D> holePoints = hole.GetPoints();
                    List<DSegment2D> holeSegments = new List<DSegment2D>();
                    for (int i = 0; i < holePoints.Count - 1; i++)
                        holeSegments.Add(new DLine3D(new DPoint3D(holePoints[i]), new DPoint3D(holePoints[i + 1])));
                    holeSegments.Add(new DLine3D(new DPoint3D(holePoints[holePoints.Count - 1]), new DPoint3D(holePoints[0])));
                    holes.Add(holeSegments);
                }

                // The layer takes its height from the first outline point, and set3DHeight then
                // places every offset segment at that height.
                double layerHeight = outline[0].Z1;
                IList<DSegment2D> offset = ToolpathPlanner.OffsetOutline(outline, holes, entityCleanupAngle, cutWidth, 80, toolpathingTolerance);
                set3DHeight(offset, layerHeight);
                movements.AddRange(offset);
            }

            // Each level lowers the height by one increment and passes one fewer pass, so the
            // recursion stops after numPasses levels. Every lower ring recurses on its own.
            if (numPasses > 1)
            {
                height += primaryMaterialDepthIncrement;
                foreach (IList<Polygon> layerFaces in lowerLayers)
                    movements.AddRange(RecursiveFourthPass(layerFaces, height,
                        primaryMaterialDepthIncrement, diamondAngle,
                        entityCleanupAngle, cutWidth, (numPasses - 1), toolpathingTolerance));
            }
            return movements;
        }

        /// <summary>
        /// Turns the contour graph into an ordered list of paths. Nodes are grouped by neighbour
        /// count: 0 is isolated, 1 is an end, 2 is a loop and 3 or more is a branch. The first
        /// start is the lowest X + Y among ends and isolated nodes, else among branches, else among
        /// loops. After each path, the next start is the node nearest to where that path ended. An
        /// empty graph gives no paths.
        /// </summary>
        private static IList<IList<DSegment2D>> assemblePaths(ContourGraph graph)
        {
            List<ContourGraph.GraphNode> isolatedNodes = new List<ContourGraph.GraphNode>();
            List<ContourGraph.GraphNode> endNodes = new List<ContourGraph.GraphNode>();
            List<ContourGraph.GraphNode> branchNodes = new List<ContourGraph.GraphNode>();
            List<ContourGraph.GraphNode> loopNodes = new List<ContourGraph.GraphNode>();

            foreach (ContourGraph.GraphNode node in graph.GetNodesByPoint().Values)
            {
                switch (node.Neighbours.Count)
                {
                    case 0:
                        isolatedNodes.Add(node);
                        break;
                    case 1:
                        endNodes.Add(node);
                        break;
                    case 2:
                        loopNodes.Add(node);
                        break;
                    default:
                        branchNodes.Add(node);
                        break;
                }
            }

            // Start at the node with the lowest X + Y, preferring ends and single points
            ContourGraph.GraphNode current = null;
            foreach (ContourGraph.GraphNode node in endNodes)
            {
                if (current == null || current.Position.X + current.Position.Y > node.Position.X + node.Position.Y)
                    current = node;
            }
            // Isolated nodes replace the chosen end only when strictly lower, e.g. an end at (2,
            // 5) with sum 7 loses to an isolated node at (1, 1) with sum 2.
            foreach (ContourGraph.GraphNode node in isolatedNodes)
            {
                if (current == null || current.Position.X + current.Position.Y > node.Position.X + node.Position.Y)
                    current = node;
            }
            if (current == null)
            {
                foreach (ContourGraph.GraphNode node in branchNodes)
                {
                    if (current == null || current.Position.X + current.Position.Y > node.Position.X + node.Position.Y)
                        current = node;
                }
                if (current == null)
                {
                    foreach (ContourGraph.GraphNode node in loopNodes)
                    {
                        if (current == null || current.Position.X + current.Position.Y > node.Position.X + node.Position.Y)
                            current = node;
                    }
                    if (current == null)
                        return new List<IList<DSegment2D>>();
                }
            }

            // Isolated and loop nodes are removed from these copies as they are used. End and
            // branch nodes stay in their lists and are limited by the pair pool instead.
            List<ContourGraph.GraphNode> remainingIsolated = new List<ContourGraph.GraphNode>(isolatedNodes);
            List<ContourGraph.GraphNode> remainingLoops = new List<ContourGraph.GraphNode>(loopNodes);

            // One flat pool of every segment pair in the graph. followBranches removes pairs from
            // it as they are used, and nearestStartNode consults it.
            List<SegmentPair> pairs = new List<SegmentPair>();
            foreach (Dictionary<ContourGraph.GraphNode, IList<SegmentPair>> pairsByNeighbour in graph.GetSegmentPairs().Values)
            {
                foreach (IList<SegmentPair> nodePairs in pairsByNeighbour.Values)
                    pairs.AddRange(nodePairs);
            }

            List<IList<DSegment2D>> paths = new List<IList<DSegment2D>>();
            do
            {
                if (isolatedNodes.Contains(current))
                {
                    // A single point is cut by plunging straight down
                    remainingIsolated.Remove(current);
                    List<DSegment2D> plunge = new List<DSegment2D>();
                    plunge.Add(new DLine3D(current.Position.ToVector2D().ToVector3D(), current.Position));
                    paths.Add(plunge);
                }
                else if (loopNodes.Contains(current))
                {
                    // Follow the closed loop back to where it started
                    List<ContourGraph.GraphNode> ring = new List<ContourGraph.GraphNode>();
                    ring.Add(current);
                    remainingLoops.Remove(current);
                    ContourGraph.GraphNode node = current;
                    // The walk steps to whichever of the first two neighbours is not yet in the
                    // ring and stops when both are. A ring of four nodes A, B, C, D therefore adds
                    // B, C and D after A before stopping.
                    while (true)
                    {
                        if (ring.Contains(node.Neighbours[0]))
                        {
                            if (ring.Contains(node.Neighbours[1]))
                                break;
                            node = node.Neighbours[1];
                        }
                        else node = node.Neighbours[0];

                        ring.Add(node);
                        remainingLoops.Remove(node);
                    }
                    // The first node is appended again and then used as the start point, so the
                    // lines run A→B, B→C, C→D and D→A.
                    ring.Add(ring[0]);

                    Vector3D start = ring[0].Position;
                    ring.RemoveAt(0);
                    List<DSegment2D> loopPath = new List<DSegment2D>();
                    foreach (ContourGraph.GraphNode ringNode in ring)
                    {
                        Vector3D end = ringNode.Position;
                        loopPath.Add(new DLine3D(start, end));
                        start = end;
                    }
                    paths.Add(loopPath);
                }
                else
                {
                    paths.Add(followBranches(graph, current, pairs));
                }

                // The next search starts from the end of the last segment produced, or from the
                // current node when that path is empty.
                Vector3D lastPoint;
                if (paths.Count > 0 && paths[paths.Count - 1].Count > 0)
                {
                    IList<DSegment2D> lastPath = paths[paths.Count - 1];
                    lastPoint = lastPath[lastPath.Count - 1].P23D.ToVector3D();
                }
                else lastPoint = current.Position;

                // The loop ends once no loop or isolated node remains and no remaining pair starts
                // at an end or branch node.
                current = nearestStartNode(graph, lastPoint, remainingLoops, remainingIsolated, endNodes, branchNodes, pairs);
            }
            while (current != null);

            return paths;
        }

        /// <summary>
        /// Starts a fresh search with an empty path and no used keys or values. The shared pool is
        /// passed as the same list object, so on return it holds only the pairs the chosen path
        /// left unused.
        /// </summary>
        private static IList<DSegment2D> followBranches(ContourGraph graph, ContourGraph.GraphNode start, List<SegmentPair> pairs)
        {
            IList<DSegment2D> path = longestBranchPath(graph, pairs, new List<DSegment2D>(),
                new List<IList<DSegment2D>>(), new List<IList<DSegment2D>>(), start);
            return path;
        }

        /// <summary>
        /// Depth-first search for the best path from node. A candidate is a pair stored for node
        /// towards a neighbour whose key list is still in the pool and not yet used as a key or a
        /// value. Each candidate is followed on its own copies of the state, and the best result by
        /// comparePaths is kept. The winner's pool and used lists are then written back into the
        /// caller's lists. Every choice point is tried, so the work grows with the number of
        /// branches.
        /// </summary>
        private static IList<DSegment2D> longestBranchPath(ContourGraph graph, List<SegmentPair> pairs,
            List<DSegment2D> path, List<IList<DSegment2D>> usedKeys, List<IList<DSegment2D>> usedValues,
            ContourGraph.GraphNode node)
        {
            List<KeyValuePair<ContourGraph.GraphNode, SegmentPair>> candidates = new List<KeyValuePair<ContourGraph.GraphNode, SegmentPair>>();
            foreach (ContourGraph.GraphNode neighbour in graph.GetSegmentPairs()[node].Keys)
            {
                foreach (SegmentPair pair in graph.GetSegmentPairs()[node][neighbour])
                {
                    if (usedKeys.Contains(pair.Key))
                        continue;

                    if (!usedValues.Contains(pair.Key) && pairs.Contains(pair))
                        candidates.Add(new KeyValuePair<ContourGraph.GraphNode, SegmentPair>(neighbour, pair));
                }
            }

            // With no candidate left, the path ends here and the segments gathered so far are
            // returned.
            if (candidates.Count == 0)
                return path;

            IList<DSegment2D> bestPath = null;
            List<SegmentPair> bestPairs = null;
            List<IList<DSegment2D>> bestKeys = null, bestValues = null;

            foreach (KeyValuePair<ContourGraph.GraphNode, SegmentPair> candidate in candidates)
            {
                SegmentPair edge = candidate.Value;
                List<SegmentPair> remainingPairs = new List<SegmentPair>(pairs);
                // The partner is the pair whose value is this edge's key list, compared by
                // reference; removing both stops either pair from being offered again further down
                // this branch.
                SegmentPair partner = remainingPairs.Find(pair => pair.Value == edge.Key);
                remainingPairs.Remove(edge);
                remainingPairs.Remove(partner);

                List<DSegment2D> extendedPath = new List<DSegment2D>(path);
                extendedPath.AddRange(edge.Key);

                List<IList<DSegment2D>> keys = new List<IList<DSegment2D>>(usedKeys);
                keys.Add(edge.Key);

                List<IList<DSegment2D>> values = new List<IList<DSegment2D>>(usedValues);
                values.Add(edge.Value);

                IList<DSegment2D> result = longestBranchPath(graph, remainingPairs, extendedPath, keys, values, candidate.Key);
                // Only a strictly better result replaces the best, so equal paths keep the earlier
                // candidate's result.
                if (bestPath == null || comparePaths(bestPath, result) < 0)
                {
                    bestPath = result;
                    bestPairs = remainingPairs;
                    bestKeys = keys;
                    bestValues = values;
                }
            }

            pairs.Clear();
            pairs.AddRange(bestPairs);
            usedKeys.Clear();
            usedKeys.AddRange(bestKeys);
            usedValues.Clear();
            usedValues.AddRange(bestValues);
            return bestPath;
        }

        /// <summary>
        /// Orders paths by 2D length, the longer one being greater. Equal lengths fall back on the
        /// gap between the first segment's start and the last segment's end, with the smaller gap
        /// being greater. Two length-10 paths with gaps 0 and 4 compare as 1 when the closed one is
        /// passed first.
        /// </summary>
        private static int comparePaths(IList<DSegment2D> path1, IList<DSegment2D> path2)
        {
            int result = Methods.Length2D(path1).CompareTo(Methods.Length2D(path2));
            if (result != 0)
                return result;

            // Equal lengths: the path that ends closer to its start wins
            return DPoint2D.Distance(path2[0].P1, path2[path2.Count - 1].P2).CompareTo(
                DPoint2D.Distance(path1[0].P1, path1[path1.Count - 1].P2));
        }

        /// <summary>
        /// Finds the node nearest to point in 3D among the remaining loop and isolated nodes. End
        /// and branch nodes count only while some pool pair's first segment starts at their
        /// position. Groups are checked in that order and only a strictly smaller distance replaces
        /// the choice, so ties go to the earlier group. Returns null when nothing qualifies.
        /// </summary>
        private static ContourGraph.GraphNode nearestStartNode(ContourGraph graph, Vector3D point,
            List<ContourGraph.GraphNode> loopNodes, List<ContourGraph.GraphNode> isolatedNodes,
            List<ContourGraph.GraphNode> endNodes, List<ContourGraph.GraphNode> branchNodes,
            List<SegmentPair> pairs)
        {
            ContourGraph.GraphNode nearest = null;
            double nearestDistance = double.PositiveInfinity;

            foreach (ContourGraph.GraphNode node in loopNodes)
            {
                double distance = node.Position.Minus(point).Length;
                if (nearest == null || distance < nearestDistance)
                {
                    nearest = node;
                    nearestDistance = distance;
                }
            }

            foreach (ContourGraph.GraphNode node in isolatedNodes)
            {
                double distance = node.Position.Minus(point).Length;
                if (nearest == null || distance < nearestDistance)
                {
                    nearest = node;
                    nearestDistance = distance;
                }
            }

            // Ends and branches only count while a remaining pair starts there
            foreach (ContourGraph.GraphNode node in endNodes)
            {
                double distance = node.Position.Minus(point).Length;
                if (nearest == null || distance < nearestDistance)
                {
                    foreach (SegmentPair pair in pairs)
                    {
                        if (pair.Key.Count > 0 && pair.Key[0].P13D.ToVector3D() == node.Position)
                        {
                            nearest = node;
                            nearestDistance = distance;
                        }
                    }
                }
            }

            foreach (ContourGraph.GraphNode node in branchNodes)
            {
                double distance = node.Position.Minus(point).Length;
                if (nearest == null || distance < nearestDistance)
                {
                    foreach (SegmentPair pair in pairs)
                    {
                        if (pair.Key.Count > 0 && pair.Key[0].P13D.ToVector3D() == node.Position)
                        {
                            nearest = node;
                            nearestDistance = distance;
                        }
                    }
                }
            }

            return nearest;
        }

        /// <summary>
        /// Joins a point on an edge that no other face shares to the nearest point of a
        /// neighbouring face. An index from point to faces is built first and kept up to date as
        /// points merge. Each edge of a face without an index is checked unless both ends lie at Z
        /// = 0. Candidates are points with non-zero Z, in faces touching either end, that sit next
        /// to v1 or v2.
        /// </summary>
        private static void fixForParallelEdges(IList<Polygon> faces)
        {
            Dictionary<Vector3D, List<Polygon>> facesByPoint = new Dictionary<Vector3D, List<Polygon>>();

            foreach (Polygon face in faces)
            {
                foreach (Vector3D point in face.GetPoints())
                {
                    if (!facesByPoint.ContainsKey(point))
                        facesByPoint.Add(point, new List<Polygon>());
                    if (!facesByPoint[point].Contains(face))
                        facesByPoint[point].Add(face);
                }
            }

            foreach (Polygon workingPlane in faces)
            {
                if (workingPlane.HasIndex())
                    continue;

                bool restart = true;
                while (restart)
                {
                    restart = false;
                    // The first edge runs from the last point to the first, so every edge of the
                    // closed ring is checked.
                    Vector3D v1 = workingPlane.GetPoints()[workingPlane.GetPoints().Count - 1];
                    foreach (Vector3D v2 in workingPlane.GetPoints())
                    {
                        if (v1.Z == 0 && v2.Z == 0)
                        {
                            v1 = v2;
                            continue; //At the bottom of the diamond, there is no Z
                        }

                        HashSet<Polygon> sharingFaces = new HashSet<Polygon>(facesByPoint[v1]);
                        sharingFaces.IntersectWith(facesByPoint[v2]);
                        sharingFaces.Remove(workingPlane);

                        if (sharingFaces.Count == 0) // No other face shares this edge
                        {
                            HashSet<Polygon> adjacentFaces = new HashSet<Polygon>(facesByPoint[v1]);
                            adjacentFaces.UnionWith(facesByPoint[v2]);
                            adjacentFaces.Remove(workingPlane);

                            double shortest = double.PositiveInfinity;
                            Vector3D from = default(Vector3D);
                            Vector3D to = default(Vector3D);
                            foreach (Polygon face in adjacentFaces)
                            {
                                List<Vector3D> points = face.GetPoints();
                                for (int i = 0; i < points.Count; i++)
                                {
                                    Vector3D point = points[i];
                                    if (point.Z == 0 || point == v1 || point == v2)
                                        continue;

                                    int next = i + 1 == points.Count ? 0 : i + 1;
                                    int previous = i - 1 < 0 ? points.Count - 1 : i - 1;
                                    if (points[next] != v1 && points[next] != v2 &&
                                        points[previous] != v1 && points[previous] != v2)
                                        continue;

                                    if (v1.Z != 0)
                                    {
                                        double distance = (point - v1).Length;
                                        if (distance < shortest)
                                        {
                                            shortest = distance;
                                            from = v1;
                                            to = point;
                                        }
                                    }
                                    if (v2.Z != 0)
                                    {
                                        double distance = (point - v2).Length;
                                        if (distance < shortest)
                                        {
                                            shortest = distance;
                                            from = v2;
                                            to = point;
                                        }
                                    }
                                }
                            }

                            if (!double.IsPositiveInfinity(shortest))
                            {
                                // The point used by fewer faces is merged into the other
                                if (facesByPoint[to].Count < facesByPoint[from].Count)
                                {
                                    Vector3D swap = from;
                                    from = to;
                                    to = swap;
                                }

                                // Every occurrence in each face is replaced, each face is recorded
                                // under the kept point, and the merged point's entry is removed
                                // from the index.
                                foreach (Polygon face in facesByPoint[from])
                                {
                                    List<Vector3D> points = face.GetPoints();
                                    int index = points.IndexOf(from);
                                    while (index >= 0)
                                    {
                                        points[index] = to;
                                        index = points.IndexOf(from);
                                    }
                                    if (!facesByPoint[to].Contains(face))
                                        facesByPoint[to].Add(face);
                                }
                                facesByPoint.Remove(from);

                                // After any merge, the scan of this face starts over from its
                                // first edge, because its points have changed.
                                restart = true;
                                break;
                            }
                        }
                        v1 = v2;
                    }
                }
            }
        }

        /// <summary>
        /// Tells whether inList matches any list in readdedSegments, either as given or after
        /// DSegment2D.Swap is applied to a duplicate of it, so inList itself is never passed to
        /// Swap. An empty readdedSegments gives false.
        /// </summary>
        private static bool shareEdges(List<IList<DSegment2D>> readdedSegments, IList<DSegment2D> inList)
        {
            IList<DSegment2D> segments = null;
            bool shares = false;

            foreach (IList<DSegment2D> list in readdedSegments)
            {
                segments = list;
                if (compareLists(segments, inList))
                {
                    shares = true;
                    break;
                }

                IList<DSegment2D> flipped = DSegment2D.Duplicate(inList);
                DSegment2D.Swap(flipped);

                if (compareLists(segments, flipped))
                {
                    shares = true;
                    break;
                }
            }

            return shares;
        }

        /// <summary>
        /// True when both lists have the same count and each segment of l1 has a TwoDEquals match
        /// somewhere in l2. Order does not matter, matches are not paired one to one, and two empty
        /// lists compare equal.
        /// </summary>
        private static bool compareLists(IList<DSegment2D> l1, IList<DSegment2D> l2)
        {
            if (l1.Count != l2.Count)
                return false; //They canNOT be the same

            bool match;
            foreach (DSegment2D s1 in l1)
            {
                match = false;
                foreach (DSegment2D s2 in l2)
                {
                    if (DSegment2D.TwoDEquals(s1, s2))
                    {
                        match = true;
                        break;
                    }
                }
                if (!match)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Prepares a shape's outline for face building. Orientation is set from IsOutsideShape,
        /// every arc becomes lines within a tenth of the toolpathing tolerance, zero-length
        /// segments are dropped, and the segments are snapped into a closed chain. Returns null
        /// when nothing remains.
        /// </summary>
        private static IList<DSegment2D> getFaceSegments(Entity shape)
        {
            IList<DSegment2D> segments = DSegment2D.Duplicate(shape.RawSegments);

            // Shape segments should be clockwise if they are the main body, and counter-clockwise if they are holes
            if (DSegment2D.IsClockwise(segments) != shape.IsOutsideShape)
            {
                DSegment2D.Swap(segments);
            }

            removeShortArcs(segments, ToolPathingTool.ToolpathingTolerance / 10);

            // remove any 0-length lines
            for (int i = segments.Count - 1; i >= 0; i--)
            {
                if (segments[i].P1 == segments[i].P2)
                    segments.RemoveAt(i);
            }

            // if no remaining lines; return null
            if (segments.Count == 0)
                return null;

            // fix connectivity
            for (int i = segments.Count - 2; i >= 0; i--)
            {
                if (segments[i].P2 != segments[i + 1].P1)
                    segments[i + 1].P1 = segments[i].P2;
            }

            if (segments[0].P1 != segments[segments.Count - 1].P2)
                segments[0].P1 = segments[segments.Count - 1].P2;

            return segments;
        }

        /// <summary>
        /// Replaces every arc in lst with straight lines. An arc becomes a single line when chord
        /// length times the absolute bulge is below tolerance; otherwise it is split into chords of
        /// angle 2·acos((r − t)/r). For r = 10 and t = 0.01 that angle is about 0.0894 rad, so a
        /// quarter circle of 1.5708 rad gets 17 full steps, a remainder of 0.050 and 18 lines.
        /// </summary>
        private static void removeShortArcs(IList<DSegment2D> lst, double tolerance)
        {
            for (int i = lst.Count - 1; i >= 0; i--)
            {
                DArc2D arc = lst[i] as DArc2D;
                if (arc == null)
                    continue;

                // Walking backwards lets the new lines be inserted at i without being visited
                // again.
                lst.RemoveAt(i);

                // arcs that are nearly flat become a single straight line
                if (Math.Abs(DPoint2D.Distance(arc.P2, arc.P1) * arc.Bulge) < tolerance)
                {
                    lst.Insert(i, new DLine2D(arc.P1, arc.P2));
                    continue;
                }
                
                List<DSegment2D> newArcSegments = new List<DSegment2D>();

                Vector2D centre = arc.Centre.ToVector2D();
                double radius = arc.Radius;

                // Work out the angle whose chord stays within the tolerance of the arc
                double actualArcAngle = 2 * Math.Acos((radius - tolerance) / radius);
                double actualIncludedAngle = arc.IncludedAngleInRadians;
                double actualArcAngleAbs = Math.Abs(actualIncludedAngle);

                // We'll need to draw (incAng / actArcAng) + remainder jump lines over the entire arc
                int numLineSections = (int)(actualArcAngleAbs / actualArcAngle);
                double remainderArcAngle = actualArcAngleAbs - (numLineSections * actualArcAngle);

                double firstLineAngle;
                // When the remainder is under a quarter step, the first line spans (step +
                // remainder)/2 and the final line then spans the same angle, so no very short
                // chord is left at the end.
                if (remainderArcAngle < actualArcAngle / 4)
                    firstLineAngle = (actualArcAngle + remainderArcAngle) / 2;
                else firstLineAngle = actualArcAngle;


                double startAngle;
                DPoint2D prevPt = arc.P1;
                // A positive included angle steps the angle upward from the start angle, a
                // negative one downward.
                if (actualIncludedAngle > 0)
                {
                    startAngle = arc.StartAngleInRadians + firstLineAngle;
                    for (int i1 = 0; i1 < numLineSections; i1++)
                    {
                        double angle = startAngle + (i1 * actualArcAngle);
                        DPoint2D nextPt = new DPoint2D(centre.Plus(new Vector2D(angle).Times(radius)));

                        newArcSegments.Add(new DLine2D(prevPt, nextPt));
                        prevPt = nextPt;
                    }
                }
                else
                {
                    startAngle = arc.StartAngleInRadians - firstLineAngle;
                    for (int i1 = 0; i1 < numLineSections; i1++)
                    {
                        double angle = startAngle - (i1 * actualArcAngle);
                        DPoint2D nextPt = new DPoint2D(centre.Plus(new Vector2D(angle).Times(radius)));

                        newArcSegments.Add(new DLine2D(prevPt, nextPt));
                        prevPt = nextPt;
                    }
                }

                // The last line ends exactly at arc.P2, covering whatever angle is left after the
                // full steps.
                newArcSegments.Add(new DLine2D(prevPt, arc.P2));

                // Inserting from the last new line down at the same index leaves the lines in
                // their drawing order.
                for (int j = newArcSegments.Count - 1; j >= 0; j--)
                    lst.Insert(i, newArcSegments[j]);

            }
        }

        #region CommonCode
        /// <summary>
        /// Replaces each segment of list in place with a 3D version at the given height. Arcs
        /// become DArc3D, and any other segment is cast to DLine2D and becomes a DLine3D with both
        /// ends at that height.
        /// </summary>
        private static void set3DHeight(IList<DSegment2D> list, double height)
        {
            DArc2D lastArc = null;
            for (int i = list.Count - 1; i >= 0; i--)
            {
                if (list[i] is DArc2D)
                {
                    lastArc = (DArc2D)list[i]; // Cast it to it's correct type
                    lastArc = new DArc3D(lastArc, height); // Create a new 3D arc from the 2DArc
                    list.RemoveAt(i); // Remove the old DArc2D from the list
                    list.Insert(i, lastArc); // Insert the new DArc3D into the list in the same location
                    continue; // Continue
                }

                DLine2D temp = (DLine2D)list[i];
                temp = new DLine3D(temp, height, height); // Set the entire 2D Geometry in height units
                list.RemoveAt(i);
                list.Insert(i, temp);
            }
        }

        #region ComplexList

        /// <summary>
        /// Removes near-duplicate and nearly collinear points from every face without an index;
        /// points at Z = 0 are left as they are. A point closer than tolerance in XY to a neighbour
        /// absorbs that neighbour in all faces through replaceReferences. A point whose neighbours
        /// are almost in line with it is dropped, and the other faces holding it are patched. Only
        /// a dropped point sets changed, so the face is rescanned until a full pass drops nothing.
        /// </summary>
        static void removeClosePoints(IList<Polygon> faces, double tolerance)
        {
            foreach (Polygon face in faces)
            {
                if (face.HasIndex())
                    continue;

                List<Vector3D> points = face.GetPoints();
                bool changed;
                do
                {
                    changed = false;
                    for (int i = points.Count - 1; i >= 0; i--)
                    {
                        Vector3D point = points[i];
                        if (point.Z == 0)
                            continue; //At the bottom of the diamond, there is no Z

                        Vector3D next = points[i + 1 == points.Count ? 0 : i + 1];
                        // Here point is kept and its neighbour is rewritten to point in every
                        // face.
                        if (point.Minus(next).ToVector2D().Length < tolerance)
                        {
                            replaceReferences(faces, point, next);
                            continue;
                        }

                        Vector3D previous = points[i == 0 ? points.Count - 1 : i - 1];
                        if (point.Minus(previous).ToVector2D().Length < tolerance)
                        {
                            replaceReferences(faces, point, previous);
                            continue;
                        }

                        // Drop points whose neighbours are almost in line with them
                        bool nextOnEdge;
                        // nextOnEdge is false when previous lies within tolerance of the segment
                        // from point to next, and true when next lies within tolerance of the
                        // segment from point to previous. If neither holds, the point stays.
                        if (tolerance > Methods.MinDistance2D(new DLine2D(point.ToVector2D(), next.ToVector2D()), new DPoint2D(previous.ToVector2D())))
                            nextOnEdge = false;
                        else if (tolerance > Methods.MinDistance2D(new DLine2D(point.ToVector2D(), previous.ToVector2D()), new DPoint2D(next.ToVector2D())))
                            nextOnEdge = true;
                        else
                            continue;

                        changed = true;
                        points.RemoveAt(i);

                        List<Polygon> referencingFaces = new List<Polygon>();
                        Polygon previousPlane = null, nextPlane = null;
                        // Other faces holding the point are sorted into one that also holds
                        // previous, one that also holds next, and the rest. When several faces
                        // match a role, the last one found is used.
                        foreach (Polygon other in faces)
                        {
                            if (other != face && other.GetPoints().Contains(point))
                            {
                                if (other.GetPoints().Contains(previous))
                                    previousPlane = other;
                                else if (other.GetPoints().Contains(next))
                                    nextPlane = other;
                                else referencingFaces.Add(other);
                            }
                        }

                        points.Remove(point);

                        // If no other face uses the point, previousPlane gets next in the point's
                        // place and nextPlane drops the point. If other faces use it, next is
                        // inserted just after the point in previousPlane. The branch below mirrors
                        // this with previous, inserting it just before the point in nextPlane.
                        if (nextOnEdge)
                        {
                            if (referencingFaces.Count == 0)
                            {
                                if (previousPlane != null)
                                    previousPlane.GetPoints()[previousPlane.GetPoints().IndexOf(point)] = next;
                                if (nextPlane != null)
                                    nextPlane.GetPoints().Remove(point);
                            }
                            else if (previousPlane != null)
                                previousPlane.GetPoints().Insert(1 + previousPlane.GetPoints().IndexOf(point), next);
                        }
                        else if (referencingFaces.Count == 0)
                        {
                            if (nextPlane != null)
                                nextPlane.GetPoints()[nextPlane.GetPoints().IndexOf(point)] = previous;
                            if (previousPlane != null)
                                previousPlane.GetPoints().Remove(point);
                        }
                        else if (nextPlane != null)
                            nextPlane.GetPoints().Insert(nextPlane.GetPoints().IndexOf(point), previous);
                    }
                }
                while (changed);
            }
        }

        /// <summary>
        /// After the swap, runs of equal neighbouring points collapse to one, and a last point
        /// equal to the first removes the first. For example, [B, C, A] with B replaced by A
        /// becomes [A, C, A] and then [C, A].
        /// </summary>
        static void replaceReferences(IList<Polygon> fps, Vector3D kept, Vector3D replaced)
        { // Every face that used the replaced point uses the kept point instead

            foreach (Polygon face in fps)
            {
                List<Vector3D> points = face.GetPoints();
                if (!points.Contains(replaced))
                    continue;

                for (int i = points.Count - 1; i >= 0; i--)
                {
                    if (points[i] == replaced)
                        points[i] = kept;
                }

                for (int i = points.Count - 2; i >= 0; i--)
                {
                    if (points[i] == points[i + 1])
                        points.RemoveAt(i);
                }

                if (points.Count > 1 && points[0] == points[points.Count - 1])
                    points.RemoveAt(0);
            }
        }
        #endregion
        #endregion CommonCode
    }

}
