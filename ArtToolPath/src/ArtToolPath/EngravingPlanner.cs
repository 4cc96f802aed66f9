/*
 * Turns a selection of shapes into engraving toolpaths and stores them in the ArtTSDataBase.
 * PlanEngraving walks the selection, opens complex shapes into their component shapes, and sends
 * each closed shape to EngraveShape. EngraveShape pulls inward offset passes lazily from
 * BuildEngraving and nests them with a ContourNester. PurgePath then adds rings for the areas the
 * passes leave uncut, and RingPath links each nested tree into one continuous path, cut from the
 * innermost rings outwards. The path gets plunge segment types and is saved as an Engraving, with
 * an optional cleanup pass. The shape counters are set at the start of PlanEngraving and feed the
 * progress sent to the BackgroundWorker.
 */
using System;
using System.Collections.Generic;
using ArtGeometry;
using ArtDataSet;
using SettingsData.Toolpathing;
using SettingsData.Engraving;
using SettingsData;
using CaldaRen;
using System.ComponentModel;

namespace ArtToolPath
{
    /// <summary>
    /// Offers the mechanisms for generating engraving trails and handles the 
    /// modification of the datasets.
    /// </summary>
    internal sealed class EngravingPlanner
    {
        #region Private Members
        
        #region Fields

        /// <summary>
        /// The ArtTSDataBase to update with the generation of new datasets.
        /// </summary>
        private ArtTSDataBase ArtDataDB;

        /// <summary>
        /// The worker process to report to.
        /// </summary>
        private BackgroundWorker Worker;

        /// <summary>
        /// The total number of closed shapes to engrave.
        /// </summary>
        private int MasterProgress;

        /// <summary>
        /// The number of the closed shape being engraved.
        /// </summary>
        private int ShapeProgress;
        #endregion

        #region Methods

        /// <summary>
        /// Calculates the master progress out of 100.
        /// </summary>
        private int CurrentProgress()
        {
            // Integer percentage of closed shapes finished. For example, shape 3 of 12 gives 3 *
            // 100 / 12 = 25; integer division truncates the result.
            return ((CurrentShapeIndex() * 100) / TotalShapeCount());
        }
        #endregion

        #endregion
        #region Public Members

        #region Constructors

        /// <summary>
        /// Initializes the EngravingPlanner with the ArtTSDataBase and
        /// worker objects.
        /// </summary>
        public EngravingPlanner(ArtTSDataBase ArtDataDB, BackgroundWorker Worker)
        {
            // Both references are kept for the planner's lifetime. Worker may be null, in which
            // case PlanEngraving skips progress reporting and cancellation checks.
            this.ArtDataDB = ArtDataDB;
            this.Worker = Worker;
        }
        #endregion

        #region Progress

        /// <summary>
        /// The total number of closed shapes to engrave.
        /// </summary>
        public int TotalShapeCount()
        {
            // Set by PlanEngraving through CountPaths before any shape is engraved.
            return MasterProgress;
        }

        /// <summary>
        /// The number of the closed shape being engraved.
        /// </summary>
        public int CurrentShapeIndex()
        {
            // One-based; it counts the shape just finished at each progress report.
            return ShapeProgress;
        }
        #endregion
        #region Methods

        /// <summary>
        /// Counts every ClosedShape in the list, opening IComplexShape entries breadth-first into
        /// their ComponentShapes. The check for ClosedShape comes first, so an entity that is both
        /// counts once and is not opened. Entities of any other kind are ignored, and holes inside
        /// a closed shape are not counted. For example, [closed A, complex G holding closed B and
        /// C] gives 3.
        /// </summary>
        internal static int CountPaths(List<Entity> All)
        {
            int i = 0;
            // The count runs on a copy, so the caller's list is left intact for PlanEngraving to
            // consume afterwards.
            List<Entity> Selected = new List<Entity>(All);
            while (Selected.Count > 0)
            {
                Entity E = Selected[0];
                Selected.RemoveAt(0);
                if (E is ClosedShape)
                {
                    i++;
                }
                else if (E is IComplexShape)
                {
                    IComplexShape E_ = E as IComplexShape;
                    foreach (Entity Child in E_.ComponentShapes)
                    {
                        Selected.Add(Child);
                    }
                }
            }
            return i;
        }

        /// <summary>
        /// Copies the database selection, because PlanEngraving removes items from the list it is
        /// given.
        /// </summary>
        public IList<KeyValuePair<Entity, int>> PlanSelectionEngraving(SettingsData.Engraving.EngravingStrategy Strategy)
        {
            List<Entity> Selection = new List<Entity>(ArtDataDB.Selection);
            return PlanEngraving(Selection, Strategy);
        }
        /// <summary>
        /// Consumes Selection: entries are removed as they are handled, and each complex shape's
        /// children are put at the front. Components are therefore engraved depth-first, before the
        /// remaining siblings. Returns one entity/int pair per engraving that AddFill stores.
        /// </summary>
        public IList<KeyValuePair<Entity, int>> PlanEngraving(List<Entity> Selection, SettingsData.Engraving.EngravingStrategy Strategy)
        {
            // Starts at 1 so the first report, sent after the first shape is done, reads as one
            // shape finished.
            ShapeProgress = 1;
            // Must be set before the loop, because CurrentProgress divides by this total.
            MasterProgress = CountPaths(Selection);
            List<KeyValuePair<Entity, int>> toReturn = new List<KeyValuePair<Entity, int>>();
            while (Selection.Count > 0)
            {
                Entity E = Selection[0];
                Selection.RemoveAt(0);
                if (E is ClosedShape)
                {
                    ClosedShape CS = E as ClosedShape;
                    if (CS != null)
                    {
                        toReturn.AddRange(EngraveShape(CS, Strategy));
                        if (Worker != null)
                        {
                            // Progress is reported after the shape's toolpath is built, as the
                            // percentage plus a text of the finished index, a resource string and
                            // the total.
                            Worker.ReportProgress(CurrentProgress(), CurrentShapeIndex().ToString() + ArtToolPath.Properties.Resources.DoneOutOf + TotalShapeCount().ToString());
                            if (Worker.CancellationPending)
                            {
                                // Cancellation is checked only between shapes. The paths built so
                                // far are returned, and ShapeProgress is not advanced for the last
                                // shape.
                                return toReturn;
                            }
                        }
                        ShapeProgress++;
                    }
                }
                else if (E is IComplexShape)
                {
                    IComplexShape CS = E as IComplexShape;
                    // Inserting at index 0 makes the component shapes the next ones processed.
                    Selection.InsertRange(0,CS.ComponentShapes);
                }
                
            }
            return toReturn;
        }
        /// <summary>
        /// Generates the toolpath for the ClosedShape.
        /// </summary>
        private IList<KeyValuePair<Entity, int>> EngraveShape(ClosedShape Shape, SettingsData.Engraving.EngravingStrategy Strategy)
        {
            // A strategy without a tool cannot be planned, so this throws before anything is built
            // or stored.
            if (Strategy.Tool == null)
                throw new InvalidOperationException(StringLookup.wa(-147099906));
            List<KeyValuePair<Entity, int>> toReturn = new List<KeyValuePair<Entity, int>>();
            ClosedShape Hole;
            // On a hidden layer the shape itself is not engraved, but each of its holes is
            // engraved recursively. Each hole's own layer visibility is checked in turn.
            if(ArtDataDB.LayerSet[Shape.Layer].Visible == false)
            {
                foreach(ClosedShape HoleIterator in  Shape.Holes)
                {
                    Hole = HoleIterator;
                    toReturn.AddRange(EngraveShape(Hole, Strategy));
                }
                return toReturn;
            }
            
            // The material thickness comes from the shape's sheet. Strategy is shared by every
            // shape in the run, so its material depth is reset here, once per shape.
            double Material_Thickness = Globals.GetWorkSheetMaterial(Shape.SheetNumber).Thickness;
            Strategy.ResetMaterialDepth(Material_Thickness);
            // Cutting is reversed by default when the tool has no ReverseDirection value.
            bool Reverse = true;
            object ReverseDirection = ToolParameter.GetPropertyValue(Strategy.Tool, ToolParameter.ReverseDirection.Name, typeof(Boolean));
            if (ReverseDirection != null)
            {
                Reverse = (bool)ReverseDirection;
            }            
            bool SIZE_GTE_CUTTER = (bool)ToolParameter.GetPropertyValue(Strategy.Tool,ToolParameter.SharpCorners.Name,typeof(bool));
            double CutDiameter = (double)ToolParameter.GetPropertyValue(Strategy.Tool, ToolParameter.CutWidth.Name, typeof(double));
            
            // Without CleanupPassParameters there is no cleanup pass and no cleanup offset.
            bool hasCleanupPass = false;
            double CleanupPassOffset = 0d;
            if (Strategy.CleanupPassParameters != null)
            {
                hasCleanupPass = Strategy.CleanupPassParameters.HasCleanupPass;
                CleanupPassOffset = Strategy.CleanupPassParameters.CleanupOffset;
            }

            // BuildEngraving runs lazily: each MoveNext computes one more inward level. The first
            // level is the offset from the outline.
            IEnumerator<IList<IList<DSegment2D>>> Paths = BuildEngraving(Shape, Reverse, false, SIZE_GTE_CUTTER, CutDiameter, Strategy.HasInlay, Strategy.InlayOverlap, Strategy.InlayChamferRadius, hasCleanupPass, CleanupPassOffset, Strategy.Overlap);
            IList<IList<DSegment2D>> Loop = null;
            // If even the first offset yields nothing, the shape is too small for the cutter, and
            // nothing is stored.
            if(Paths.MoveNext())
                Loop = Paths.Current;
            else
                return toReturn;
            //None of the pathways satisfy engraving requirements.
            ContourNester pn = new ContourNester();
            // Level 0 is the outermost pass. Later passes are numbered 1, 2 and so on, in the
            // order they are produced.
            pn.AddLevel(Loop, 0);
            int i = 1;
            while (Paths.MoveNext())
            {
                IList<IList<DSegment2D>> Path = Paths.Current;
                // An empty level ends the pass collection early.
                if (Path.Count == 0)
                    break;
                pn.AddLevel(Path, i);
                i++;
            }            
            
            // NestAll builds the containment tree from the levels. Each top contour is then the
            // root of an independent region.
            pn.NestAll();
            List<DSegment2D> Master_Path = new List<DSegment2D>();
            // PurgePath must run before RingPath, because it adds the rings for uncut gaps that
            // RingPath then links into the path.
            foreach(ContourNester.OuterContour rg in pn.GetTopContours())
            {
                PurgePath(rg, CutDiameter, Strategy.Overlap, Reverse);
                Master_Path.AddRange(RingPath(rg, CutDiameter));
            }
            // Stays null when there is no cleanup pass. BuildEngravingShapes uses that null to
            // store a single engraving.
            List<DSegment2D> CleanupPath = null;
            if (Master_Path.Count > 0)
            {
                IList<SegmentType> SegTypes = null;
                if (Strategy.CleanupPassParameters != null && Strategy.CleanupPassParameters.HasCleanupPass)
                {
                    // FindCleanup builds the cleanup path with the cleanup offset left out, so it
                    // lies outside the main passes.
                    CleanupPath = FindCleanup(Shape, Reverse, Strategy, out SegTypes);
                }

                // Depths are negative, measured down from the surface. With a cleanup pass, its
                // thickness is given back so the main passes stop short: tool depth 2 and
                // thickness 0.25 give -2 + 0.25 = -1.75.
                double CutDepth = 0.0;
                // A single pass is used unless the tool states a NumberOfPasses.
                int CutNumber = 1;
                object CD = ToolParameter.GetPropertyValue(Strategy.Tool, ToolParameter.Depth.Name, typeof(double));
                if (CD != null)
                {
                    CutDepth = -(double)CD;
                    if (Strategy.CleanupPassParameters != null)
                    {
                        if (Strategy.CleanupPassParameters.HasCleanupPass)
                        {
                            CutDepth += Strategy.CleanupPassParameters.CleanupPassThickness;
                        }
                    }
                }

                CD = ToolParameter.GetPropertyValue(Strategy.Tool, ToolParameter.NumberOfPasses.Name, typeof(int));
                if (CD != null)
                {
                    CutNumber = (int)CD;
                }
                // Builds the plunge and cut types for every segment of Master_Path, down to
                // CutDepth over CutNumber passes. The start depth is the strategy's absolute
                // starting depth, negated.
                IList<SegmentType> PathTypes = EngravingTool.BuildPlungeSegments(Master_Path, CutDepth, CutNumber, Strategy.HasRamping, Strategy.RampingAngle, -Strategy.StartingDepthAbsolute, ToolPathingTool.ToolpathingTolerance);
                toReturn.AddRange(BuildEngravingShapes(Shape, Master_Path, CleanupPath, PathTypes, SegTypes, Strategy));
            }
            return toReturn;
        }

        /// <summary>
        /// Builds the cleanup pass segments for this shape.
        /// </summary>
        private List<DSegment2D> FindCleanup(ClosedShape Shape, bool Reverse, SettingsData.Engraving.EngravingStrategy Strategy, out IList<SegmentType> Types)
        {
            // Reads the same tool settings as EngraveShape.
            bool SIZE_GTE_CUTTER = (bool)ToolParameter.GetPropertyValue(Strategy.Tool, ToolParameter.SharpCorners.Name, typeof(bool));
            double CutDiameter = (double)ToolParameter.GetPropertyValue(Strategy.Tool, ToolParameter.CutWidth.Name, typeof(double));

            bool hasCleanupPass = false;
            double CleanupPassOffset = 0d;
            if (Strategy.CleanupPassParameters != null)
            {
                hasCleanupPass = Strategy.CleanupPassParameters.HasCleanupPass;
                CleanupPassOffset = Strategy.CleanupPassParameters.CleanupOffset;
            }

            // Runs the same pipeline as the main pass, but with isCleanupPass true. BuildEngraving
            // then leaves out the doubled cleanup offset, so this path follows the outline more
            // closely than the main passes do.
            IEnumerator<IList<IList<DSegment2D>>> Paths = BuildEngraving(Shape, Reverse, true, SIZE_GTE_CUTTER, CutDiameter, Strategy.HasInlay, Strategy.InlayOverlap, Strategy.InlayChamferRadius, hasCleanupPass, CleanupPassOffset, Strategy.Overlap);
            IList<IList<DSegment2D>> Loop = null;
            if (Paths.MoveNext())
                Loop = Paths.Current;
            else
            {
                // Types is null whenever the method returns null, so callers can check either one.
                Types = null;
                return null;
            }
            //None of the pathways satisfy engraving requirements.
            ContourNester pn = new ContourNester();
            pn.AddLevel(Loop, 0);
            int i = 1;
            while (Paths.MoveNext())
            {
                IList<IList<DSegment2D>> Path = Paths.Current;
                if (Path.Count == 0)
                    break;
                pn.AddLevel(Path, i);
                i++;
            }

            pn.NestAll();
            List<DSegment2D> Master_Path = new List<DSegment2D>();
            foreach (ContourNester.OuterContour rg in pn.GetTopContours())
            {
                PurgePath(rg, CutDiameter, Strategy.Overlap, Reverse);
                Master_Path.AddRange(RingPath(rg, CutDiameter));
            }
            if (Master_Path.Count > 0)
            {
                double CutDepth = 0.0;
                object CD = ToolParameter.GetPropertyValue(Strategy.Tool, ToolParameter.Depth.Name, typeof(double));
                if (CD != null)
                {
                    // The cleanup pass cuts to the full tool depth, without the cleanup thickness
                    // the main pass gives back.
                    CutDepth = -(double)CD;
                }
                // One pass from a starting depth of 0, unlike the main pass, which uses the tool's
                // pass count and the strategy's starting depth.
                Types = EngravingTool.BuildPlungeSegments(Master_Path, CutDepth, 1, Strategy.HasRamping, Strategy.RampingAngle, 0, ToolPathingTool.ToolpathingTolerance);
                return Master_Path;
            }
            Types = null;
            return null;
        }

        /// <summary>
        /// Forms the full current path for a ring structure.
        /// </summary>
        private IEnumerable<DSegment2D> RingPath(ContourNester.ContourBase Path, double CutterRadius)
        {
            //Perform a depth first search.
            Stack<ContourNester.ContourBase> toVisit = new Stack<ContourNester.ContourBase>();
            // Seven parallel stacks replace recursion in a depth-first walk of the ring tree. Each
            // ADVANCE pushes one frame onto every stack, and each RETURN pops one frame from every
            // stack, so the stacks stay the same height.
            Stack<ProximityNet<ContourNester.ContourBase>.Node> VisitWith = new Stack<ProximityNet<ContourNester.ContourBase>.Node>();
            Stack<List<ProximityNet<ContourNester.ContourBase>.Node>> Vvisit = new Stack<List<ProximityNet<ContourNester.ContourBase>.Node>>();
            Stack<List<ProximityNet<ContourNester.ContourBase>.Node>> Evisit = new Stack<List<ProximityNet<ContourNester.ContourBase>.Node>>();
            Stack<List<DSegment2D>> APath = new Stack<List<DSegment2D>>();
            Stack<List<ProximityNet<ContourNester.ContourBase>.Node>> AVisited = new Stack<List<ProximityNet<ContourNester.ContourBase>.Node>>();
            Stack<int> AIndex = new Stack<int>();

            ContourNester.ContourBase N = Path;
            ProximityNet<ContourNester.ContourBase>.Node Ext = null;
            List<ProximityNet<ContourNester.ContourBase>.Node> Vis = null;

            //Build this ring's pathway.
            List<ProximityNet<ContourNester.ContourBase>.Node> Visited = GroupRingInternal(N, CutterRadius);
            // Path_ collects the path of the current ring and of the subtree below it. Vit lists
            // the child nodes of this ring that are already finished.
            List<DSegment2D> Path_ = new List<DSegment2D>();
            List<ProximityNet<ContourNester.ContourBase>.Node> Vit = new List<ProximityNet<ContourNester.ContourBase>.Node>();
            int Index = 0;
            while (true)
            {
                // Visited is sorted by falling distance. Every entry except the last is descended
                // into; the last, with the smallest distance, is left for this ring's own
                // toolpath, which JoinRing adds.
                if (Index < (Visited.Count - 1))
                {
                    //ADVANCE
                    toVisit.Push(N);
                    VisitWith.Push(Ext);
                    Vvisit.Push(Vis);
                    Evisit.Push(Visited);
                    APath.Push(Path_);
                    AVisited.Push(Vit);
                    AIndex.Push(Index);

                    //Move to the inner ring.
                    N = Visited[Index].Value;
                    // Ext is the child's node in the parent's net, and Vis is the parent's list of
                    // finished children. JoinRing uses both to choose where to enter the child
                    // ring.
                    Ext = Visited[Index];
                    Vis = Vit;

                    //Build this ring's pathway.
                    Visited = GroupRingInternal(N, CutterRadius);
                    Path_ = new List<DSegment2D>();
                    Vit = new List<ProximityNet<ContourNester.ContourBase>.Node>();
                    Index = 0;
                    continue;
                }

                // The ring's own loop is appended after its children's paths, entered from where
                // those paths end. Cutting therefore runs from the innermost rings outwards.
                JoinRing(N, Ext, Vis, CutterRadius, Path_);
                if (toVisit.Count == 0)
                    return Path_;

                //RETURN
                List<DSegment2D> Moving_Path = Path_;
                N = toVisit.Pop();
                Ext = VisitWith.Pop();
                Vis = Vvisit.Pop();
                Visited = Evisit.Pop();
                Path_ = APath.Pop();
                Vit = AVisited.Pop();
                Index = AIndex.Pop();
                Path_.AddRange(Moving_Path);
                Vit.Add(Visited[Index]);
                Index++;
            }
        }

        /// <summary>
        /// Appends the path of a ring to the pathway, entering the ring near the end of the pathway
        /// or, failing that, near its nearest outer ring.
        /// </summary>
        private void JoinRing(ContourNester.ContourBase RingObject, ProximityNet<ContourNester.ContourBase>.Node RingNode, List<ProximityNet<ContourNester.ContourBase>.Node> Exclude, double CutterRadius, List<DSegment2D> Outer)
        {
            // Pie is the closed toolpath of the ring being added. With an empty Outer it is
            // appended as it stands.
            IList<DSegment2D> Pie = RingObject.GetToolpath();
            if (Outer.Count > 0)
            {
                DPoint2D P1 = Outer[Outer.Count - 1].P2;
                int iALT;
                double Distance;
                // Distance is used as the length along segment iALT to the nearest point P2. The
                // ring is then rotated to start and end at P2.
                DPoint2D P2 = Methods.FindNearestPoint2D(Pie, P1, out iALT, out Distance);
                // A direct link is made only if the gap is within CutterRadius and P2 lies no
                // nearer to finished rings than to unfinished ones.
                bool Connect = P2.IsWithinDistance(P1, CutterRadius) && Check_Distance(RingNode, P2, Exclude);
                if (Connect)
                {
                    Outer.Add(new DLine2D(P1, P2));
                    double SegLength = Methods.Length2D(Pie[iALT]);
                    // When P2 is at the segment's end or start, the empty remainder or lead-in
                    // piece is skipped, so no zero-length segment is added.
                    if (Distance < SegLength)
                    {
                        Outer.Add(Methods.GetRemainderAfter2D(Pie[iALT], Distance));
                    }
                    for (int i = iALT + 1; i < Pie.Count; i++)
                    {
                        Outer.Add(Pie[i]);
                    }
                    for (int i = 0; i < iALT; i++)
                    {
                        Outer.Add(Pie[i]);
                    }
                    if (Distance > 0)
                    {
                        Outer.Add(Methods.GetUntil2D(Pie[iALT], Distance));
                    }
                }
                else
                {
                    // Without a short link, the ring is appended unchanged if its own start point
                    // passes the same finished-ring test.
                    Connect = Check_Distance(RingNode, Pie[0].P1, Exclude);
                    if (Connect)
                    {
                        Outer.AddRange(Pie);
                        return;
                    }
                    IList<DSegment2D> Exterior = null;
                    // Otherwise the first sibling with a smaller distance than this ring is taken
                    // as the exterior to start from.
                    foreach (ProximityNet<ContourNester.ContourBase>.Node Sibling in RingNode.Siblings)
                    {
                        if (Sibling.Distance < RingNode.Distance)
                        {
                            Exterior = Sibling.Value.GetToolpath();
                            break;
                        }
                    }
                    double Min_Dist = double.PositiveInfinity;
                    iALT = 0;
                    Distance = 0;
                    // Tests each segment's start and midpoint against the exterior path. For
                    // example, if segment 3's midpoint is nearest, iALT is 3 and Distance is half
                    // its length, so the ring starts mid-segment. No link line is added in this
                    // case.
                    for (int i = 0; i < Pie.Count; i++)
                    {
                        double Dist = Methods.MinDistance2D(Exterior, Pie[i].P1);
                        if (Dist < Min_Dist)
                        {
                            iALT = i;
                            Distance = 0;
                            Min_Dist = Dist;
                        }
                        Dist = Methods.MinDistance2D(Exterior, Pie[i].Midpoint);
                        if (Dist < Min_Dist)
                        {
                            iALT = i;
                            Distance = Methods.Length2D(Pie[i]) / 2;
                            Min_Dist = Dist;
                        }
                    }
                    double SegLength = Methods.Length2D(Pie[iALT]);
                    if (Distance < SegLength)
                    {
                        Outer.Add(Methods.GetRemainderAfter2D(Pie[iALT], Distance));
                    }
                    for (int i = iALT + 1; i < Pie.Count; i++)
                    {
                        Outer.Add(Pie[i]);
                    }
                    for (int i = 0; i < iALT; i++)
                    {
                        Outer.Add(Pie[i]);
                    }
                    if (Distance > 0)
                    {
                        Outer.Add(Methods.GetUntil2D(Pie[iALT], Distance));
                    }
                }
            }
            else
            {
                Outer.AddRange(Pie);
            }
        }

        /// <summary>
        /// Builds the proximity net of a ring and its inner rings and orders it from the furthest ring to the ring itself.
        /// </summary>
        private List<ProximityNet<ContourNester.ContourBase>.Node> GroupRingInternal(ContourNester.ContourBase RingObject, double CutterRadius)
        {
            // An outer contour contributes both its islands and its holes to the net. Any other
            // contour is treated as an inner contour, with sub-holes only.
            ContourNester.OuterContour Region = RingObject as ContourNester.OuterContour;
            ProximityNet<ContourNester.ContourBase> Net;
            if (Region != null)
            {
                Net = Routes(RingObject, Region.GetIslands(), Region.GetHoles(), CutterRadius);
            }
            else
            {
                Net = Routes(RingObject, null, ((ContourNester.InnerContour)RingObject).GetSubHoles(), CutterRadius);
            }
            // Distances must be calculated before LRecurseFromLast sorts on them.
            Net.CalculateDistances();
            return LRecurseFromLast(Net);
        }

        /// <summary>
        /// Checks whether the point lies nearer to the rings not yet visited than to those already visited.
        /// </summary>
        private bool Check_Distance(ProximityNet<ContourNester.ContourBase>.Node CheckMe, DPoint2D P1, List<ProximityNet<ContourNester.ContourBase>.Node> Exclude)
        {
            // With no node or no finished rings, any entry point is accepted.
            if (CheckMe == null)
                return true;
            if (Exclude == null || Exclude.Count == 0)
                return true;
            double Min_In = double.PositiveInfinity;
            double Min_Ex = double.PositiveInfinity;
            // The enclosing ring is never in Exclude, so it counts with the unfinished rings. For
            // example, nearest finished at 3 and nearest unfinished at 1 gives true. If every
            // sibling is finished, Min_Ex stays infinite and the result is false, unless there are
            // no siblings at all.
            foreach (ProximityNet<ContourNester.ContourBase>.Node N in CheckMe.Siblings)
            {
                if (Exclude.Contains(N))
                {
                    Min_In = Math.Min(Min_In, Methods.MinDistance2D(N.Value.GetToolpath(), P1));
                }
                else
                {
                    Min_Ex = Math.Min(Min_Ex, Methods.MinDistance2D(N.Value.GetToolpath(), P1));
                }
            }
            return Min_In >= Min_Ex;
        }

        /// <summary>
        /// Orders the nodes of the net from the furthest to the centre.
        /// </summary>
        private List<ProximityNet<ContourNester.ContourBase>.Node> LRecurseFromLast(ProximityNet<ContourNester.ContourBase> Net)
        {
            // Sorts a copy of the node list in place and returns that copy.
            List<ProximityNet<ContourNester.ContourBase>.Node> AllList = new List<ProximityNet<ContourNester.ContourBase>.Node>(Net.GetAllNodes());
            List<ProximityNet<ContourNester.ContourBase>.Node> toReturn = AllList;
            toReturn.StableSort(delegate(ProximityNet<ContourNester.ContourBase>.Node A, ProximityNet<ContourNester.ContourBase>.Node B)
            {
                int Robj = A.Distance.Value;
                // Negating the comparison sorts in falling distance, for example [0, 2, 1] becomes
                // [2, 1, 0]. The stable sort keeps GetAllNodes order for equal distances.
                return -Robj.CompareTo(B.Distance.Value);
            });

            return AllList;
        }

        /// <summary>
        /// Builds the proximity net of a ring, linking every pair of rings that lie within the offset of each other.
        /// </summary>
        private ProximityNet<ContourNester.ContourBase> Routes(ContourNester.ContourBase Path, IList<ContourNester.OuterContour> Regions, IList<ContourNester.InnerContour> Holes, double InnerRingOffset)
        {
            //Make the node tree.
            ProximityNet<ContourNester.ContourBase> toReturn = new ProximityNet<ContourNester.ContourBase>();
            // The ring itself is the centre and the first node created, so every later node is
            // tested against it.
            toReturn.Centre = new ProximityNet<ContourNester.ContourBase>.Node();
            toReturn.Centre.Value = Path;
            List<ProximityNet<ContourNester.ContourBase>.Node> Created = new List<ProximityNet<ContourNester.ContourBase>.Node>();
            Created.Add(toReturn.Centre);
            // Holes are added before islands. Each new node is linked both ways to every earlier
            // node whose toolpath comes within the offset plus tolerance. This means every pair of
            // nodes is compared.
            if (Holes != null)
            {
                foreach (ContourNester.InnerContour Route in Holes)
                {
                    ProximityNet<ContourNester.ContourBase>.Node NextNode = new ProximityNet<ContourNester.ContourBase>.Node();
                    NextNode.Value = Route;
                    foreach (ProximityNet<ContourNester.ContourBase>.Node Past in Created)
                    {
                        if (Methods.MinDistance2D(Past.Value.GetToolpath(), NextNode.Value.GetToolpath()) < (InnerRingOffset + ToolPathingTool.ToolpathingTolerance))
                        {
                            Past.Siblings.Add(NextNode);
                            NextNode.Siblings.Add(Past);
                        }
                    }
                    Created.Add(NextNode);
                }
            }
            if (Regions != null)
            {
                foreach (ContourNester.OuterContour IR in Regions)
                {
                    ProximityNet<ContourNester.ContourBase>.Node NextNode = new ProximityNet<ContourNester.ContourBase>.Node();
                    NextNode.Value = IR;
                    foreach (ProximityNet<ContourNester.ContourBase>.Node Past in Created)
                    {
                        if (Methods.MinDistance2D(Past.Value.GetToolpath(), NextNode.Value.GetToolpath()) < (InnerRingOffset + ToolPathingTool.ToolpathingTolerance))
                        {
                            Past.Siblings.Add(NextNode);
                            NextNode.Siblings.Add(Past);
                        }
                    }
                    Created.Add(NextNode);
                }
            }
            return toReturn;
        }

        /// <summary>
        /// Walks the island tree of a region without recursion. Each contour's holes are purged
        /// when it is first reached, and PurgeLevel runs only after all its islands are done.
        /// </summary>
        private void PurgePath(ContourNester.OuterContour Path, double CutRadius, double Overlap, bool Reverse)
        {
            ContourNester.OuterContour Parent = Path;
            Stack<ContourNester.OuterContour> Ancestry = new Stack<ContourNester.OuterContour>();
            Stack<int> AncestralIndicies = new Stack<int>();
            PurgeHoles(Parent, CutRadius, Overlap, Reverse);
            int Index = 0;
            while (true)
            {
                if (Index < Parent.GetIslands().Count)
                {
                    Ancestry.Push(Parent);
                    AncestralIndicies.Push(Index);
                    Parent = Parent.GetIslands()[Index];
                    PurgeHoles(Parent, CutRadius, Overlap, Reverse);
                    Index = 0;
                    continue;
                }
                // PurgeLevel adds new islands to this contour only after its islands have been
                // walked. The walk then returns to the parent, so those new islands are not
                // descended into.
                PurgeLevel(Parent, CutRadius, Overlap, Reverse);
                if (Ancestry.Count == 0)
                    return;
                Index = AncestralIndicies.Pop();
                Parent = Ancestry.Pop();
                Index++;
            }
        }

        /// <summary>
        /// Purges each direct hole of the contour in turn.
        /// </summary>
        private void PurgeHoles(ContourNester.OuterContour Path, double CutRadius, double Overlap, bool Reverse)
        {
            foreach (ContourNester.InnerContour Hole in Path.GetHoles())
            {
                PurgeHole(Hole, CutRadius, Overlap, Reverse);
            }
        }

        /// <summary>
        /// Uncut areas are found against the ring's current holes and islands, then either joined
        /// to those neighbours or returned as new closed rings.
        /// </summary>
        private void PurgeLevel(ContourNester.OuterContour Path, double CutRadius, double Overlap, bool Reverse)
        {
            IList<IList<DSegment2D>> CircumventedPaths = RemainingAreas(Path, CutRadius, Overlap, Reverse);
            IList<IList<DSegment2D>> NewRings = new List<IList<DSegment2D>>();
            foreach (ContourNester.OuterContour Inner in Path.GetIslands())
            {
                NewRings.Add(Inner.GetToolpath());
            }
            foreach (ContourNester.InnerContour Outer in Path.GetHoles())
            {
                NewRings.Add(Outer.GetToolpath());
            }
            // Each area that could not be cut by a line or spur becomes a new island of this ring.
            foreach (IList<DSegment2D> Circumvented in ConnectRemainingAreas(Path.GetToolpath(), NewRings, CircumventedPaths, CutRadius))
            {
                ContourNester.OuterContour NewRing = new ContourNester.OuterContour();
                NewRing.SetToolpath(Circumvented);
                Path.GetIslands().Add(NewRing);
            }
        }

        /// <summary>
        /// Walks the sub-hole tree depth-first. PurgeHoleLevel runs only on holes that have at
        /// least one sub-hole, after their deeper sub-holes are done.
        /// </summary>
        private void PurgeHole(ContourNester.InnerContour Hole, double CutRadius, double Overlap, bool Reverse)
        {
            ContourNester.InnerContour Parent = Hole;
            Stack<ContourNester.InnerContour> Ancestry = new Stack<ContourNester.InnerContour>();
            Stack<int> AncestralIndicies = new Stack<int>();
            // A hole with no sub-holes is left as it is.
            if (Parent.GetSubHoles().Count == 0)
                return;
            int Index = 0;
            while (true)
            {
                if (Index < Parent.GetSubHoles().Count)
                {
                    ContourNester.InnerContour Child = Parent.GetSubHoles()[Index];
                    if (Child.GetSubHoles().Count > 0)
                    {
                        Ancestry.Push(Parent);
                        AncestralIndicies.Push(Index);
                        Parent = Child;
                        Index = 0;
                    }
                    else
                    {
                        Index++;
                    }
                    continue;
                }
                PurgeHoleLevel(Parent, CutRadius, Overlap, Reverse);
                if (Ancestry.Count == 0)
                    return;
                Index = AncestralIndicies.Pop();
                Parent = Ancestry.Pop();
                Index++;
            }
        }

        /// <summary>
        /// The hole-side counterpart of PurgeLevel. Only sub-holes act as neighbours here, and the
        /// new rings become sub-holes.
        /// </summary>
        private void PurgeHoleLevel(ContourNester.InnerContour Path, double CutRadius, double Overlap, bool Reverse)
        {
            IList<IList<DSegment2D>> CircumventedPaths = RemainingAreas(Path, CutRadius, Overlap, Reverse);
            IList<IList<DSegment2D>> NewRings = new List<IList<DSegment2D>>();
            foreach (ContourNester.InnerContour Inner in Path.GetSubHoles())
            {
                NewRings.Add(Inner.GetToolpath());
            }
            foreach (IList<DSegment2D> Circumvented in ConnectRemainingAreas(Path.GetToolpath(), NewRings, CircumventedPaths, CutRadius))
            {
                ContourNester.InnerContour NewRing = new ContourNester.InnerContour();
                NewRing.SetToolpath(Circumvented);
                Path.GetSubHoles().Add(NewRing);
            }
        }

        /// <summary>
        /// Joins the remaining uncut areas to the neighbouring paths or forms them into new closed paths.
        /// </summary>
        /// <param name="Boundary">The path that encloses the areas.</param>
        /// <param name="Neighbours">The paths already within the boundary.</param>
        /// <param name="Remaining">The uncut areas.</param>
        /// <param name="CutWidth">The width of the cut.</param>
        private IList<IList<DSegment2D>> ConnectRemainingAreas(IList<DSegment2D> Boundary, IList<IList<DSegment2D>> Neighbours, IList<IList<DSegment2D>> Remaining, double CutWidth)
        {
            // Bounding boxes are computed once, so that far-away neighbours and segments are
            // rejected cheaply before exact distances are measured.
            Bounds[] NeighbourBounds = new Bounds[Neighbours.Count];
            for (int i = 0; i < Neighbours.Count; i++)
            {
                NeighbourBounds[i] = Bounds.GetBounds(Neighbours[i]);
            }
            Bounds[] RemainingBounds = new Bounds[Remaining.Count];
            for (int i = 0; i < Remaining.Count; i++)
            {
                RemainingBounds[i] = Bounds.GetBounds(Remaining[i]);
            }
            // An area is within reach of a path when the gap is no more than half the cut width
            // plus the tolerance.
            double HalfWidth = CutWidth / 2;
            double Tolerance = ToolPathingTool.ToolpathingTolerance;
            List<IList<DSegment2D>> toReturn = new List<IList<DSegment2D>>();
            for (int r = 0; r < Remaining.Count; r++)
            {
                IList<DSegment2D> Area = Remaining[r];
                // Areas of one segment or fewer are emptied in place and dropped.
                if (Area.Count <= 1)
                {
                    Area.Clear();
                    continue;
                }

                //Find the neighbouring paths that start within reach of this area.
                List<int> TouchingPaths = new List<int>();
                // Records at most one segment per neighbour: the first whose start point lies
                // within reach of the area.
                List<int> TouchingSegments = new List<int>();
                for (int n = 0; n < Neighbours.Count; n++)
                {
                    if (Methods.MinDistance2D(RemainingBounds[r], NeighbourBounds[n]) > HalfWidth + Tolerance)
                        continue;
                    IList<DSegment2D> Neighbour = Neighbours[n];
                    for (int s = 0; s < Neighbour.Count; s++)
                    {
                        DSegment2D Seg = Neighbour[s];
                        if (Methods.MinDistance2D(Seg.Bounds, RemainingBounds[r]) > HalfWidth + Tolerance)
                            continue;
                        if (Methods.MinDistance2D(Area, Seg.P1) <= HalfWidth + Tolerance)
                        {
                            TouchingPaths.Add(n);
                            TouchingSegments.Add(s);
                            break;
                        }
                    }
                }

                // Three or more touching neighbours, or a failed test in either case, fall through
                // to the circumvented path below.
                switch (TouchingPaths.Count)
                {
                    case 0:
                        //A narrow area is cut by a single line.
                        Pair<DPoint2D, DPoint2D> Extremities = Methods.GetExtremities(Area);
                        // The spine is accepted only if the whole area lies within half a width of
                        // it and it keeps clear of the boundary by more than the tolerance.
                        DLine2D Spine = new DLine2D(Extremities.Value1, Extremities.Value2);
                        if (Methods.MaxDistanceFrom2D(Spine, Area) <= HalfWidth + Tolerance && Methods.MinDistance2D(Boundary, Spine) > Tolerance)
                        {
                            List<DSegment2D> Single = new List<DSegment2D>();
                            Single.Add(Spine);
                            toReturn.Add(Single);
                            continue;
                        }
                        break;
                    case 1:
                    case 2:
                        //A narrow area is cut by a spur out of the neighbouring path and back.
                        DPoint2D Start = Neighbours[TouchingPaths[0]][TouchingSegments[0]].P1;
                        DPoint2D Furthest = null;
                        double FurthestDistance = 0;
                        foreach (DSegment2D Seg in Area)
                        {
                            double Dist = DPoint2D.Distance(Start, Seg.P1);
                            if (Furthest == null || Dist > FurthestDistance)
                            {
                                Furthest = Seg.P1;
                                FurthestDistance = Dist;
                            }
                        }
                        DLine2D Spur = new DLine2D(Start, Furthest);
                        if (Methods.MaxDistanceFrom2D(Spur, Area) <= HalfWidth + Tolerance && Methods.MinDistance2D(Boundary, Spur) > Tolerance)
                        {
                            // The return line is inserted first and the spur second at the same
                            // index. For example, neighbour [a, b, c] with s = 1 becomes [a, spur,
                            // return, b, c], an out-and-back before segment b.
                            Neighbours[TouchingPaths[0]].Insert(TouchingSegments[0], new DLine2D(Spur.P2, Spur.P1));
                            Neighbours[TouchingPaths[0]].Insert(TouchingSegments[0], Spur);
                            continue;
                        }
                        break;
                }

                //Create the circumvented path, starting next to the boundary.
                List<DSegment2D> Circumvented = new List<DSegment2D>();
                // Prefers the longest non-zero segment whose midpoint lies within reach of the
                // boundary, so the closed path starts at that segment's midpoint. For example, a
                // length-4 segment is split 2 along it.
                int? MaxSeg = null;
                double MaxSegLength = 0;
                for (int k = 0; k < Area.Count; k++)
                {
                    DSegment2D Seg = Area[k];
                    if (Methods.Length2D(Seg) != 0 && Methods.MinDistance2D(Boundary, Seg.Midpoint) < HalfWidth + Tolerance)
                    {
                        double Length = Methods.Length2D(Seg);
                        if (!MaxSeg.HasValue || Length > MaxSegLength)
                        {
                            MaxSeg = k;
                            MaxSegLength = Length;
                        }
                    }
                }
                if (MaxSeg.HasValue)
                {
                    DSegment2D Split = Area[MaxSeg.Value];
                    double MaxSegDistance = Methods.Length2D(Split) / 2;
                    Circumvented.Add(Methods.GetRemainderAfter2D(Split, MaxSegDistance));
                    for (int k = MaxSeg.Value + 1; k < Area.Count; k++)
                    {
                        Circumvented.Add(Area[k]);
                    }
                    for (int k = 0; k < MaxSeg.Value; k++)
                    {
                        Circumvented.Add(Area[k]);
                    }
                    Circumvented.Add(Methods.GetUntil2D(Split, MaxSegDistance));
                }
                else
                {
                    // Otherwise the path starts at the first vertex within reach of the boundary,
                    // or else at the vertex nearest to it. An index is always found, because the
                    // area has at least two segments here.
                    int? AlternateIndex = null;
                    double Min_Dist_Alternate = double.PositiveInfinity;
                    for (int k = 0; k < Area.Count; k++)
                    {
                        double Dist = Methods.MinDistance2D(Boundary, Area[k].P1);
                        if (Dist < HalfWidth + Tolerance)
                        {
                            AlternateIndex = k;
                            break;
                        }
                        if (!AlternateIndex.HasValue || Dist < Min_Dist_Alternate)
                        {
                            AlternateIndex = k;
                            Min_Dist_Alternate = Dist;
                        }
                    }
                    for (int k = AlternateIndex.Value; k < Area.Count; k++)
                    {
                        Circumvented.Add(Area[k]);
                    }
                    for (int k = 0; k < AlternateIndex.Value; k++)
                    {
                        Circumvented.Add(Area[k]);
                    }
                }
                toReturn.Add(Circumvented);
            }
            return toReturn;
        }

        /// <summary>
        /// Finds the areas within a ring that its holes and inner rings leave uncut.
        /// </summary>
        private IList<IList<DSegment2D>> RemainingAreas(ContourNester.OuterContour RingMe, double CutWidth, double Overlap, bool Reverse)
        {
            List<IList<DSegment2D>> Structure = new List<IList<DSegment2D>>();
            foreach (ContourNester.InnerContour R in RingMe.GetHoles())
            {
                Structure.Add(R.GetToolpath());
            }
            foreach (ContourNester.OuterContour R in RingMe.GetIslands())
            {
                Structure.Add(R.GetToolpath());
            }
            // Shrinks the cut by half the overlap: width 2 with overlap 50 gives 2 * (1 - 50 /
            // 200) = 1.5.
            double CutRadius = CutWidth * (1 - (Overlap / 200));
            return SegmentPath.RemainingAreas(RingMe.GetToolpath(), Structure, CutRadius, ToolPathingTool.ToolpathingTolerance, Reverse);
        }

        /// <summary>
        /// Finds the areas within a hole that its inner holes leave uncut.
        /// </summary>
        private IList<IList<DSegment2D>> RemainingAreas(ContourNester.InnerContour RingMe, double CutWidth, double Overlap, bool Reverse)
        {
            List<IList<DSegment2D>> Structure = new List<IList<DSegment2D>>();
            foreach (ContourNester.InnerContour R in RingMe.GetSubHoles())
            {
                Structure.Add(R.GetToolpath());
            }
            // Same shrink as the outer-contour version above.
            double CutRadius = CutWidth * (1 - (Overlap / 200));
            return SegmentPath.RemainingAreas(RingMe.GetToolpath(), Structure, CutRadius, ToolPathingTool.ToolpathingTolerance, Reverse);
        }

        /// <summary>
        /// Enumerates the offset passes of the engraving from the outline inwards.
        /// </summary>
        private IEnumerator<IList<IList<DSegment2D>>> BuildEngraving(ClosedShape shape, bool reverse, bool isCleanupPass, bool sharpCorners, double cutWidth, bool hasInlay, double inlayOverlap, double inlayChamferRadius, bool hasCleanup, double cleanupOffset, double overlap)
        {
            //Create the first pathway. 
            List<IList<DSegment2D>> holeSegments = new List<IList<DSegment2D>>();
            // Holes are taken relative to the shape's offset and rotation, so they share the
            // boundary's coordinate frame.
            foreach (ClosedShape InterferenceIterator in shape.Holes)
            {
                ClosedShape Interference = InterferenceIterator;
                holeSegments.Add(Interference.GetRelativeRawSegments(shape.DX, shape.DY, shape.DZ, shape.DTheta));
            }
            // The first pass is offset by one cut width from the outline and holes.
            double offsetDistance = cutWidth;
            List<Pair<IList<DSegment2D>, IList<IList<DSegment2D>>>> allPaths = new List<Pair<IList<DSegment2D>, IList<IList<DSegment2D>>>>();

            IList<DSegment2D> boundarySegments = shape.RawSegments;
            if (hasInlay)
            {
                // Inlay overlap reduces the first offset only when the offset stays positive:
                // width 1 and overlap 0.3 give 0.7, while overlap 1.2 leaves 1.
                if (offsetDistance > inlayOverlap)
                    offsetDistance -= inlayOverlap;
                // Corners are chamfered with at least half the cut width. Each hole is replaced at
                // the same index, so the hole order is kept.
                double Radius = Math.Max(cutWidth / 2, inlayChamferRadius);
                boundarySegments = ArtGeometry.Chamfer.ChamferPath(boundarySegments, Radius, ToolPathingTool.ToolpathingTolerance / 2);
                for (int i = 0; i < holeSegments.Count; i++)
                {
                    IList<DSegment2D> Interference = holeSegments[i];
                    Interference = ArtGeometry.Chamfer.ChamferPath(Interference, Radius, ToolPathingTool.ToolpathingTolerance / 2);
                    holeSegments.RemoveAt(i);
                    holeSegments.Insert(i, Interference);
                }
            }
            // The main pass moves inward by twice the cleanup offset, leaving room for the cleanup
            // pass: 0.7 with offset 0.1 gives 0.9. The cleanup pass itself skips this.
            if (isCleanupPass == false && hasCleanup)
                offsetDistance += cleanupOffset * 2;
            IList<IList<DSegment2D>> offsetPaths = SegmentPath.InnerOuterToolpaths(boundarySegments, holeSegments, offsetDistance, ToolPathingTool.ToolpathingTolerance, sharpCorners);
            if (offsetPaths.Count == 0)
                yield break;

            // Each offset path's direction is swapped in place when cutting is reversed.
            if (reverse)
            {
                foreach (IList<DSegment2D> Path in offsetPaths)
                {
                    //Reverse path.
                    DSegment2D.Swap(Path);
                }
            }
            //Construct its levels.
            allPaths.AddRange(TreeCalculations.HierarchySortRoutes(offsetPaths));
            // HierarchySortRoutes pairs each outer path with its holes before the first level is
            // yielded, ready to offset the next level.
            yield return offsetPaths;

            //Base Paths.
            List<Pair<IList<DSegment2D>, IList<IList<DSegment2D>>>> outerPaths = allPaths;

            // Later levels step inward by twice the width, less the overlap: width 1 and overlap
            // 20 give 2 * 1 * 0.8 = 1.6.
            offsetDistance = 2 * cutWidth * (1 - (overlap / 100));
            while (true)
            {
                List<Pair<IList<DSegment2D>, IList<IList<DSegment2D>>>> nextPairs = new List<Pair<IList<DSegment2D>, IList<IList<DSegment2D>>>>();
                List<IList<DSegment2D>> nextPaths = new List<IList<DSegment2D>>();
                foreach (Pair<IList<DSegment2D>, IList<IList<DSegment2D>>> Level in outerPaths)
                {
                    // Each outer path with its holes is offset again, and the results of all pairs
                    // make up one flat level.
                    IList<IList<DSegment2D>> Encouraged = SegmentPath.InnerOuterToolpaths(Level.Value1, Level.Value2, offsetDistance, ToolPathingTool.ToolpathingTolerance, sharpCorners, 2);
                    if (reverse)
                    {
                        foreach (IList<DSegment2D> Path in Encouraged)
                        {
                            //Reverse path.
                            DSegment2D.Swap(Path);
                        }
                    }
                    nextPaths.AddRange(Encouraged);
                    nextPairs.AddRange(TreeCalculations.HierarchySortRoutes(Encouraged));
                }
                //If there are no further levels then the engraving is complete.
                if (nextPairs.Count == 0)
                    yield break;
                // The level is yielded only when pairs remain. Paths whose offsets pair up with
                // nothing end the enumeration without being yielded.
                yield return nextPaths;
                outerPaths = nextPairs;
            }
        }

        /// <summary>
        /// Builds the EngravingShape for the given path segments and adds it to the ClosedShape.
        /// </summary>
        private IList<KeyValuePair<Entity, int>> BuildEngravingShapes(ClosedShape Shape, IList<DSegment2D> Path, IList<DSegment2D> CleanupPath, IList<SegmentType> SegType, IList<SegmentType> CleanupType, SettingsData.Engraving.EngravingStrategy Strategy)
        {
            List<KeyValuePair<Entity, int>> toReturn = new List<KeyValuePair<Entity, int>>();
            // The shape's lock covers every database addition for this shape.
            lock (Shape.ToolPathLockObject)
            {
                // Without a cleanup path, one engraving is stored. Each engraving gets its own
                // EngravingStrategy built from the shared one, which later shapes reset.
                if (CleanupPath == null)
                {
                    Engraving EG = new Engraving(Path, SegType);
                    EG.Strategy = new SettingsData.Engraving.EngravingStrategy(Strategy);
                    toReturn.Add(ArtDataDB.AddFill(Shape, EG));
                }
                else
                {
                    Engraving EG = new Engraving(Path, SegType);
                    Engraving CleanupPass = new Engraving(CleanupPath, CleanupType);
                    EG.Strategy = new SettingsData.Engraving.EngravingStrategy(Strategy);
                    CleanupPass.Strategy = new SettingsData.Engraving.EngravingStrategy(Strategy);
                    // The cleanup engraving is attached to the main one and flagged, then
                    // registered through AddCleanupPassToolPath. Only the main engraving's AddFill
                    // pair is returned.
                    EG.CleanupPass = CleanupPass;
                    CleanupPass.IsCleanupPass = true;
                    toReturn.Add(ArtDataDB.AddFill(Shape, EG));
                    ArtDataDB.AddCleanupPassToolPath(Shape, CleanupPass, EG);
                }
            }
            return toReturn;
        }

        #endregion
        #endregion
    }
}
