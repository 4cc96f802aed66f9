/*
 * Builds and rebuilds toolpaths for entities of an ArtTSDataBase: profile paths with lead-ins,
 * bridges and cleanup passes, drill paths, single-line text paths and helical thread mills with
 * optional pre-fill engraving. Selection methods expand IComplexShape composites and pass each
 * entity to ToolPathEntity, DrillEntity, TextEntity or ThreadMillEntity, which add toolpaths
 * through the data set. Long runs report progress to an IProgressReporter and to main-window
 * methods that StaticSetup finds by reflection. Retoolpath methods first save bridges as
 * EntityBinding and lead-ins as ShapeAnchor objects, regenerate the paths, reattach each saved
 * item at the nearest point of the new paths, and report leftovers as warnings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using System.Text;
using System.Windows.Forms;

using ArtControlLibrary.DisplayComponent.DXDisplay;
using ArtDataSet;
using ArtGeometry;
using ArtGeometry.Optimizations;
using DataTools;
using SettingsData;
using SettingsData.Toolpathing;
using CaldaRen;
using System.Reflection;
using ArtMessageBox;
using SettingsData.Engraving;
using Methods = ArtGeometry.Methods;

namespace ArtToolPath
{
    /// <summary>
    /// Instance methods act on the data set passed to the constructor; the static methods take the
    /// data set as a parameter and create new instances when they need the instance helpers. The
    /// caller's ToolpathingStrategy is changed in place (material depth, default lead-in and
    /// lead-out), while the profile, drill, text and cleanup toolpaths built here each receive
    /// their own ToolpathingStrategy copy.
    /// </summary>
    public class ToolPathingTool
    {
        /// <summary>
        /// Reflection handles for three public instance methods of the main interface type, each
        /// invoked on Globals.MdiParent: this one with an int percentage (UpdateProgressBar), the
        /// maximum one with a bool that shows or hides the bar (ShowProgressBar), and the message
        /// one with a status string (ShowStatusText). They start null and are filled by
        /// StaticSetup.
        /// </summary>
        private static MethodInfo s_setTotalProgressValueMethodInfo;
        private static MethodInfo s_setTotalProgressMaximumMethodInfo;
        private static MethodInfo s_setProgressMessageMethodInfo;

        /// <summary>
        /// Looks up each handle only while it is still null, so repeated calls are cheap and a
        /// method that was not found is looked up again on the next call. Every method that invokes
        /// the handles calls this first; invoking a handle that is still null would throw
        /// NullReferenceException.
        /// </summary>
        private static void StaticSetup()
        {
            if (s_setTotalProgressValueMethodInfo == null)
                s_setTotalProgressValueMethodInfo = Globals.MainInterface.GetMethod("UpdateProgressBar", BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod);
            if (s_setProgressMessageMethodInfo == null)
                s_setProgressMessageMethodInfo = Globals.MainInterface.GetMethod("ShowStatusText", BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod);
            if (s_setTotalProgressMaximumMethodInfo == null)
                s_setTotalProgressMaximumMethodInfo = Globals.MainInterface.GetMethod("ShowProgressBar", BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod);
        }

        /// <summary>
        /// Read from Globals on every access, so a change to the global setting applies to the next
        /// path that is generated or fitted.
        /// </summary>
        public static double ToolpathingTolerance
        {
            get { return Globals.ToolpathingTolerance; }
        }

        public double Depth = 0.0;
        public int NumPasses = 0;

        /// <summary>
        /// The data set every instance method edits. ThreadMillEntity locks on it, and
        /// MoveLeadinHelper locks on the data set it is given, so the two exclude each other when
        /// they share one data set.
        /// </summary>
        private ArtTSDataBase m_pdataSet;

        public ToolPathingTool(ArtTSDataBase db)
        {
            m_pdataSet = db;
        }

        /// <summary>
        /// The loop works on a list copied from the selection rather than on the live selection.
        /// </summary>
        public void ToolPathSelection(ToolpathingStrategy strategy)
        {
            ToolPathSelection(new List<Entity>(m_pdataSet.Selection), strategy);
        }

        /// <summary>
        /// Toolpaths each entity in order, then places automatic bridges on everything just
        /// created. ToolPathEntity returns an (entity, toolpath index) pair for each toolpath it
        /// adds, including those on holes and open contours, and the whole list goes to
        /// MoveLeadInsForRapidsAndClosestLeadin once the loop ends. An empty list still shows and
        /// hides the progress displays but adds nothing.
        /// </summary>
        public void ToolPathSelection(List<Entity> entities, ToolpathingStrategy strategy)
        {
            int n;
            int max;

            StaticSetup();

            // The main-window bar is reset to zero before it is shown, so a previous run's value
            // is not displayed.
            s_setTotalProgressValueMethodInfo.Invoke(Globals.MdiParent, new object[] { 0 });
            s_setTotalProgressMaximumMethodInfo.Invoke(Globals.MdiParent, new object[] { true });
            List<KeyValuePair<Entity, int>> toupdate = new List<KeyValuePair<Entity, int>>();

            n = 0;
            max = entities.Count;

            // The reporter is fetched by key; MoveLeadInsForRapidsAndClosestLeadin asks for the
            // same key later and sets its own title and description.
            IProgressReporter p = ProgressReporter.GetProgressByKey(StringLookup.wa(-147098015), true);
            p.SetTitle(StringLookup.wa(-147098015));
            // One entity gets a singular lookup string; otherwise the count is placed before a
            // plural suffix.
            p.SetDescription(StringLookup.wa(-147103341) + ((entities.Count == 1) ? StringLookup.wa(-147103261) : entities.Count + StringLookup.wa(-147103245)));
            p.Show(500);

            string currentValue;

            foreach (Entity entity in entities)
            {
                n++;

                // Status text combines lookup strings with the 1-based position n and the total
                // max; it goes both to the reporter and to the main-window status line.
                currentValue = StringLookup.wa(-147103276) + n
                    + StringLookup.wa(-147117801) + max + StringLookup.wa(-147125797);

                p.SetProgressText(currentValue);
                s_setProgressMessageMethodInfo.Invoke(Globals.MdiParent, new object[] { currentValue });

                // Pairs from all entities are gathered before any bridge is placed.
                toupdate.AddRange(ToolPathEntity(entity, strategy));

                p.SetProgress(n, max);
                // Float division gives a whole percentage: entity 3 of 8 is 0.375 × 100 = 37.5,
                // truncated to 37 by the int cast. With integer division every step before the
                // last would give 0.
                s_setTotalProgressValueMethodInfo.Invoke(Globals.MdiParent, new object[] { (int)(((float)n / max) * 100.0f) });
                // Pumps the Windows message queue so the progress displays repaint during the
                // loop; any other queued input events are processed here as well.
                Application.DoEvents();
            }

            // Runs after the loop so bridge placement sees every new toolpath; it updates the
            // main-window bar with its own counts.
            MoveLeadInsForRapidsAndClosestLeadin(toupdate);

            // Hides the main-window bar and clears the status line before the reporter is closed.
            s_setTotalProgressMaximumMethodInfo.Invoke(Globals.MdiParent, new object[] { false });
            s_setProgressMessageMethodInfo.Invoke(Globals.MdiParent, new object[] { "" });

            p.Close();
        }

        /// <summary>
        /// Adds a thread mill to each circle; circleApproximations is read in parallel by index and
        /// must hold at least circles.Count entries. The pre-fill engraving strategy is built once
        /// and shared by every circle. notifications stays null when no circle reports a reason,
        /// otherwise it holds each distinct reason once, in the order first seen.
        /// </summary>
        public void ThreadMillSelection(IList<ClosedShape> circles, IList<DCircle2D> circleApproximations, ToolpathingStrategy strategy, out List<string> notifications)
        {
            EngravingStrategy engravingStrategy = CreateThreadMillEngravingStrategy(strategy);
            notifications = null;

            StaticSetup();

            s_setTotalProgressValueMethodInfo.Invoke(Globals.MdiParent, new object[] { 0 });
            s_setTotalProgressMaximumMethodInfo.Invoke(Globals.MdiParent, new object[] { true });

            int count = circles.Count;

            IProgressReporter p = ProgressReporter.GetProgressByKey(StringLookup.wa(-147128018), true);
            p.SetTitle(StringLookup.wa(-147128018));
            p.SetDescription(StringLookup.wa(-147103341) + ((circles.Count == 1) ? StringLookup.wa(-147103261) : circles.Count + StringLookup.wa(-147103245)));
            p.Show();

            for (int i = 0; i < circles.Count; i++)
            {
                ClosedShape circle = circles[i];
                DCircle2D circleApproximation = circleApproximations[i];

                int j = i + 1;

                string currentValue = StringLookup.wa(-147103683) + j + StringLookup.wa(-147117801) + count + StringLookup.wa(-147125797);

                p.SetProgressText(currentValue);
                s_setProgressMessageMethodInfo.Invoke(Globals.MdiParent, new object[] { currentValue });

                // Each call takes the data set lock and manages the undo mode on its own; reasons
                // come back per circle and are merged below without duplicates.
                ThreadMillEntity(circle, circleApproximation, strategy, engravingStrategy, out List<string> reasonsNotAdded);
                if (reasonsNotAdded != null && reasonsNotAdded.Count > 0)
                {
                    if (notifications == null)
                        notifications = new List<string>();
                    foreach (string notification in reasonsNotAdded)
                    {
                        if (!notifications.Contains(notification))
                            notifications.Add(notification);
                    }
                }

                p.SetProgress(j, count);
                // Same truncated percentage as in ToolPathSelection, using the 1-based j: circle 1
                // of 3 gives 33.
                s_setTotalProgressValueMethodInfo.Invoke(Globals.MdiParent, new object[] { (int)(((float)j / count) * 100.0f) });
                Application.DoEvents();
            }

            s_setTotalProgressMaximumMethodInfo.Invoke(Globals.MdiParent, new object[] { false });
            s_setProgressMessageMethodInfo.Invoke(Globals.MdiParent, new object[] { "" });

            p.Close();
        }

        /// <summary>
        /// Builds a fresh pre-fill engraving strategy from the given strategy on each call, then
        /// continues through the circle-fitting overload.
        /// </summary>
        private void ThreadMillEntity(ClosedShape shape, ToolpathingStrategy strategy, out List<string> reasonNotAdded)
        {
            ThreadMillEntity(shape, strategy, CreateThreadMillEngravingStrategy(strategy), out reasonNotAdded);
        }

        /// <summary>
        /// Fits a circle to the shape's raw segments within the global tolerance. When
        /// DCircle2D.CircleApproximation returns null nothing is added and reasonNotAdded stays
        /// null, so callers receive no message for that shape.
        /// </summary>
        private void ThreadMillEntity(ClosedShape shape, ToolpathingStrategy strategy, EngravingStrategy engravingStrategy, out List<string> reasonNotAdded)
        {
            DCircle2D circleApproximation = DCircle2D.CircleApproximation(shape.RawSegments, Globals.ToolpathingTolerance);
            if (circleApproximation == null)
            {
                reasonNotAdded = null;
                return;
            }
            ThreadMillEntity(shape, circleApproximation, strategy, engravingStrategy, out reasonNotAdded);
        }

        /// <summary>
        /// Adds one thread mill, plus a cleanup mill when the strategy asks for one, to the shape.
        /// The whole step holds the lock on the data set and runs with multiple-step undo enabled;
        /// the finally block turns that mode back off only if this call turned it on. A pre-fill
        /// planning failure is reported through reasonNotAdded while the mill is still generated.
        /// </summary>
        private void ThreadMillEntity(ClosedShape shape, DCircle2D circleApproximation, ToolpathingStrategy strategy, EngravingStrategy engravingStrategy, out List<string> reasonNotAdded)
        {
            reasonNotAdded = null;

            lock (m_pdataSet)
            {
                // Remembers the prior mode so a caller that already enabled multiple-step undo
                // finds it still enabled after this returns.
                bool m_bMultUndo = m_pdataSet.IsMultipleStepEnabled;

                if (!m_bMultUndo)
                {
                    m_pdataSet.EnableMutipleUndo();
                }
                try
                {
                    IList<KeyValuePair<Entity, int>> preFills = null;
                    if (engravingStrategy != null)
                    {
                        EngravingPlanner planner = new EngravingPlanner(m_pdataSet, null);
                        try
                        {
                            // Plans engraving for this shape alone; an InvalidOperationException
                            // from the planner becomes a reason string and preFills stays null, so
                            // the mill is then generated with no pierce indices.
                            preFills = planner.PlanEngraving(new List<Entity>() { shape }, engravingStrategy);
                        }
                        catch (System.InvalidOperationException ex)
                        {
                            if (reasonNotAdded == null)
                                reasonNotAdded = new List<string>();
                            reasonNotAdded.Add(ex.Message);
                        }
                    }

                    List<int> pierceIndicies = new List<int>();
                    if (preFills != null)
                    {
                        // Each pre-fill index has the shape's closed toolpath count, taken after
                        // planning, subtracted from it: with 2 closed toolpaths and pre-fill
                        // values 2 and 3, the mill receives 0 and 1.
                        int numToolpaths = shape.ClosedToolPathCount();
                        pierceIndicies = preFills.Select(x => x.Value - numToolpaths).ToList();
                    }

                    // false requests the main mill, tied to the pre-fills by the pierce indices. A
                    // null mill returns early, leaving any pre-fills just planned on the shape,
                    // while the finally block still restores the undo mode.
                    ThreadMill mill = ThreadMill.GenerateThreadMill(strategy, engravingStrategy, circleApproximation, false, pierceIndicies);
                    if (mill == null)
                        return;
                    m_pdataSet.AddThreadMill(shape, mill);
                    if (strategy.CleanupPassParameters.HasCleanupPass && mill != null)
                    {
                        // The cleanup mill is built with true and no pierce indices, registered as
                        // the cleanup pass of the main mill and then added as a thread mill
                        // itself; a null cleanup mill leaves the main mill in place without one.
                        ThreadMill cleanupMill = ThreadMill.GenerateThreadMill(strategy, engravingStrategy, circleApproximation, true, null);
                        if (cleanupMill == null)
                            return;
                        m_pdataSet.AddCleanupPassToolPath(shape, cleanupMill, mill);
                        m_pdataSet.AddThreadMill(shape, cleanupMill);
                    }
                }
                finally
                {
                    if (!m_bMultUndo)
                    {
                        m_pdataSet.DisableMutipleUndo();
                    }
                }
            }
        }

        /// <summary>
        /// Builds the helical passes for a thread mill from the main tool's parameters: one path
        /// per roughing pass and, if enabled, a final cleanup path at the full cut-in. Pass i of
        /// numPasses cuts i/numPasses of the cut-in reduced by the cleanup thickness: cut-in 1.0,
        /// cleanup thickness 0.2 and 4 passes give 0.2, 0.4, 0.6 and 0.8, then the cleanup path
        /// cuts 1.0. Without a taper the bottom cut-in equals the top one.
        /// </summary>
        private IList<IList<DSegment2D>> GenerateThreadMillPaths(ToolpathingStrategy strategy, DCircle2D circleParams)
        {
            Vector2D c = circleParams.Centre.ToVector2D();
            double r = circleParams.Radius;
            double cutWidth = (double)ToolParameter.GetPropertyValue(strategy.MainTool, ToolParameter.CutWidth.Name, typeof(double));
            double threadPitch = (double)ToolParameter.GetPropertyValue(strategy.MainTool, ToolParameter.ThreadPitch.Name, typeof(double));
            bool topToBottom = (bool)ToolParameter.GetPropertyValue(strategy.MainTool, ToolParameter.TopToBottom.Name, typeof(bool));
            // cutOutside holds the negation of the CutOutsideMill parameter; it is passed on as is
            // and picks the radius formulas in GenerateThreadMillRegularPath.
            bool cutOutside = !(bool)ToolParameter.GetPropertyValue(strategy.MainTool, ToolParameter.CutOutsideMill.Name, typeof(bool));
            bool handedRight = (bool)ToolParameter.GetPropertyValue(strategy.MainTool, ToolParameter.HasRightHandThread.Name, typeof(bool));
            double cutInTop = (double)ToolParameter.GetPropertyValue(strategy.MainTool, ToolParameter.ThreadCutInDepthAtTop.Name, typeof(double));
            double cutInBottom = (double)ToolParameter.GetPropertyValue(strategy.MainTool, ToolParameter.ThreadCutInDepthAtBottom.Name, typeof(double));
            if (!(bool)ToolParameter.GetPropertyValue(strategy.MainTool, ToolParameter.ThreadHasTaper.Name, typeof(bool)))
                cutInBottom = cutInTop;
            // Start and finish depths are negated, so a start of 0 and a finish of 10 give Z
            // values 0 and −10.
            double startDepth = -(double)ToolParameter.GetPropertyValue(strategy.MainTool, ToolParameter.StartDepth.Name, typeof(double));
            double endDepth = -(double)ToolParameter.GetPropertyValue(strategy.MainTool, ToolParameter.FinishDepth.Name, typeof(double));
            // numPasses is a double, so the loop below runs floor(numPasses) times; 0 passes leave
            // only the cleanup path, if any.
            double numPasses = (double)ToolParameter.GetPropertyValue(strategy.MainTool, ToolParameter.NumberOfPasses.Name, typeof(double));
            bool hasCleanupPass = strategy.CleanupPassParameters.HasCleanupPass;

            double cleanupPassThickness = strategy.CleanupPassParameters.CleanupPassThickness;
            // Without a cleanup pass the roughing passes share out the full cut-in.
            if (!hasCleanupPass)
                cleanupPassThickness = 0.0;

            List<IList<DSegment2D>> paths = new List<IList<DSegment2D>>();
            for (int i = 1; i <= numPasses; i++)
            {
                double passCutInTop = (cutInTop - cleanupPassThickness) / numPasses * i;
                double passCutInBottom = (cutInBottom - cleanupPassThickness) / numPasses * i;

                IList<DSegment2D> segments = GenerateThreadMillRegularPath(
                    strategy.Leadin, strategy.Leadout,
                    c, threadPitch, topToBottom, cutOutside,
                    handedRight, cutWidth, startDepth, endDepth, r,
                    passCutInTop, passCutInBottom);

                paths.Add(segments);
            }
            if (hasCleanupPass)
            {
                IList<DSegment2D> segments = GenerateThreadMillRegularPath(
                    strategy.Leadin, strategy.Leadout,
                    c, threadPitch, topToBottom, cutOutside,
                    handedRight, cutWidth, startDepth, endDepth, r,
                    cutInTop, cutInBottom);

                paths.Add(segments);
            }
            return paths;
        }

        /// <summary>
        /// Approximates a tapered helix with straight 3D lines, then adds the lead-in and lead-out.
        /// turns is the depth span over the pitch: from 0 to −10 with a 1.5 pitch gives 6.667
        /// turns, built as 6 whole turns and a 0.667 partial turn. The radius changes linearly from
        /// startRadius to endRadius over the depth. Each turn begins straight below the centre, at
        /// angle −π/2, and doReverse flips the direction of rotation.
        /// </summary>
        private static IList<DSegment2D> GenerateThreadMillRegularPath(
            LeadinParameters leadinParams, LeadoutParameters leadoutParams,
            Vector2D c, double hstep, bool topToBottom, bool cutOutside,
            bool handedRight, double cutWidth, double startDepth, double endDepth, double r,
            double cutInTop, double cutInBottom)
        {
            // Computed before the depths may be swapped, so turns is the same for both directions
            // and positive when startDepth lies above endDepth.
            double turns = (startDepth - endDepth) / hstep;
            int stepsPerTurn = GetAngleStepValue(r, cutInTop, cutInBottom, cutWidth, cutOutside, Globals.ToolpathingTolerance);
            double startRadius, endRadius;
            // Top-to-bottom makes the pitch negative so depth falls each turn. For cutOutside the
            // radius is r − cutWidth/2 plus the cut-in, otherwise r + cutWidth/2 minus the cut-in:
            // with r = 10, cutWidth = 4 and a cut-in of 0.5 these give 8.5 and 11.5.
            if (topToBottom)
            {
                hstep = -hstep;
                if (cutOutside)
                {
                    startRadius = r - cutWidth / 2 + cutInTop;
                    endRadius = r - cutWidth / 2 + cutInBottom;
                }
                else
                {
                    startRadius = r + cutWidth / 2 - cutInTop;
                    endRadius = r + cutWidth / 2 - cutInBottom;
                }
            }
            else
            {
                // Bottom-to-top keeps a positive pitch, swaps the depths so the path starts at the
                // bottom, and uses the bottom cut-in for the start radius and the top one for the
                // end.
                double swap = endDepth;
                endDepth = startDepth;
                startDepth = swap;
                if (cutOutside)
                {
                    startRadius = r - cutWidth / 2 + cutInBottom;
                    endRadius = r - cutWidth / 2 + cutInTop;
                }
                else
                {
                    startRadius = r + cutWidth / 2 - cutInBottom;
                    endRadius = r + cutWidth / 2 - cutInTop;
                }
            }

            int wholeTurns = (int)Math.Floor(turns);
            double angleStep = Math.PI * 2 / stepsPerTurn;
            // Rotation is reversed when handedRight equals topToBottom, so changing either one
            // alone flips the winding direction.
            bool doReverse = (handedRight == topToBottom);
            if (doReverse)
                angleStep = -angleStep;
            double dZ = endDepth - startDepth;
            double dR = endRadius - startRadius;
            // dR is spread evenly over the turns: dR = 1.2 over 6 turns changes the radius by 0.2
            // per turn.
            double radiusPerTurn = dR / turns;

            List<DSegment2D> ds = new List<DSegment2D>();
            DPoint3D pA = new DPoint3D(c.X, c.Y - startRadius, startDepth);
            double radius = startRadius;
            double depth = startDepth;
            for (int i = 0; i < wholeTurns; i++)
            {
                List<DSegment2D> dn = new List<DSegment2D>();
                // Adds stepsPerTurn − 1 lines inside the turn; the line that closes the turn is
                // added after the loop, to a recomputed point.
                for (int j = 1; j < stepsPerTurn; j++)
                {
                    DPoint3D pB = pA;
                    double sDelt = (double)j / stepsPerTurn;
                    double tr = radius + sDelt * radiusPerTurn;
                    double tz = depth + sDelt * hstep;
                    Vector2D pT = new Vector2D(j * angleStep - (Math.PI / 2)).Times(tr) + c;
                    pA = new DPoint3D(pT.X, pT.Y, tz);
                    dn.Add(new DLine3D(pB, pA));
                }
                // The turn's end depth and radius are recomputed from the turn count, not
                // accumulated from the steps: depth = (i + 1) × pitch + startDepth, and the radius
                // moves by the same fraction of dZ. With a pitch of −1.5 and dZ = −10, the first
                // turn ends 0.15 of the way from startRadius to endRadius, straight below the
                // centre.
                depth = (i + 1) * hstep;
                radius = depth / dZ * dR + startRadius;
                depth += startDepth;
                DPoint3D pB2 = pA;
                pA = new DPoint3D(c.X, c.Y - radius, depth);
                dn.Add(new DLine3D(pB2, pA));

                ds.AddRange(dn);
            }

            double partialTurn = turns - wholeTurns;
            // The leftover fraction of a turn gets a proportional number of points, rounded up: 40
            // steps per turn and 0.667 of a turn give 27 points, each covering 2π × 0.667 / 27
            // radians. When turns is a whole number, numPoints is 0, this loop is skipped and only
            // the closing line below is added.
            int numPoints = (int)Math.Ceiling(stepsPerTurn * partialTurn);
            angleStep = (2 * Math.PI) * partialTurn / numPoints;
            if (doReverse)
                angleStep = -angleStep;
            for (int k = 1; k < numPoints; k++)
            {
                DPoint3D pB3 = pA;
                double fraction = ((double)k / numPoints) * partialTurn;
                double rad = radius + fraction * radiusPerTurn;
                double tz = depth + fraction * hstep;
                Vector2D pTT = new Vector2D(k * angleStep - (Math.PI / 2)).Times(rad) + c;
                pA = new DPoint3D(pTT.X, pTT.Y, tz);
                ds.Add(new DLine3D(pB3, pA));
            }

            // The last line ends exactly at endRadius and endDepth, at the angle reached after the
            // partial turn, whatever point the stepped loop stopped at.
            DPoint3D pB4 = pA;
            if (doReverse)
            {
                Vector2D pEnd = new Vector2D(-(2 * Math.PI) * partialTurn - (Math.PI / 2)).Times(endRadius) + c;
                pA = new DPoint3D(pEnd.X, pEnd.Y, endDepth);
            }
            else
            {
                Vector2D pEnd = new Vector2D((2 * Math.PI) * partialTurn - (Math.PI / 2)).Times(endRadius) + c;
                pA = new DPoint3D(pEnd.X, pEnd.Y, endDepth);
            }
            ds.Add(new DLine3D(pB4, pA));

            AdjustThreadLeadsAndLeadouts(leadinParams, leadoutParams, c, cutOutside, startDepth, endDepth, doReverse, ds); // inserts the lead-in and appends the lead-out

            return ds;
        }

        /// <summary>
        /// Puts the lead-in in front of ds and the lead-out after it, both flat at the depth where
        /// they meet the helix. Straight adds nothing, Arc adds a DArc3D, and any other type adds a
        /// line of the given Length at the given Angle. cutOutside and doReverse choose the arc
        /// centre side, start angle and sweep sign. ds must hold at least one segment.
        /// </summary>
        private static void AdjustThreadLeadsAndLeadouts(LeadinParameters leadinParams, LeadoutParameters leadoutParams,
            Vector2D c, bool cutOutside, double startDepth, double endDepth, bool doReverse, List<DSegment2D> ds)
        {
            // The lead-in meets the helix at its first point, which lies straight below the thread
            // centre.
            Vector2D firstToolpathP1 = ds[0].P1.ToVector2D();

            switch (leadinParams.Type)
            {
                case LeadinType.Straight:
                    break;
                case LeadinType.Arc:
                    if (cutOutside)
                    {
                        if (doReverse)
                        {
                            // With the centre Radius above the start point and a start angle of
                            // −π/2, the arc begins exactly at the helix start; Swap then reverses
                            // it so it ends there. ArcAngle is in degrees and its sign sets the
                            // sweep direction.
                            Vector2D cenPt = firstToolpathP1 + (Vector2D.J * leadinParams.Radius);
                            DArc3D leadin = new DArc3D(new DPoint2D(cenPt), leadinParams.Radius, -Math.PI / 2, (Math.PI / 180) * leadinParams.ArcAngle, startDepth);
                            leadin.Swap();
                            ds.Insert(0, leadin);
                        }
                        else
                        {
                            Vector2D cenPt = firstToolpathP1 + (Vector2D.J * leadinParams.Radius);
                            DArc3D leadin = new DArc3D(new DPoint2D(cenPt), leadinParams.Radius, -Math.PI / 2, (Math.PI / 180) * -leadinParams.ArcAngle, startDepth);
                            leadin.Swap();
                            ds.Insert(0, leadin);
                        }
                    }
                    else
                    {
                        if (doReverse)
                        {
                            // Mirror of the cutOutside case: the centre lies Radius below the
                            // start point and the start angle is π/2, which again puts the arc's
                            // first point on the helix start before Swap.
                            Vector2D cenPt = firstToolpathP1 - (Vector2D.J * leadinParams.Radius);
                            DArc3D leadin = new DArc3D(new DPoint2D(cenPt), leadinParams.Radius, Math.PI / 2, (Math.PI / 180) * -leadinParams.ArcAngle, startDepth);
                            leadin.Swap();
                            ds.Insert(0, leadin);
                        }
                        else
                        {
                            Vector2D cenPt = firstToolpathP1 - (Vector2D.J * leadinParams.Radius);
                            DArc3D leadin = new DArc3D(new DPoint2D(cenPt), leadinParams.Radius, Math.PI / 2, (Math.PI / 180) * leadinParams.ArcAngle, startDepth);
                            leadin.Swap();
                            ds.Insert(0, leadin);
                        }
                    }
                    break;
                default:
                    if (cutOutside)
                    {
                        if (doReverse)
                        {
                            // The lead-in line runs from a point Length away along the direction
                            // Angle (degrees) into the helix start. For cutOutside with doReverse,
                            // Angle 45 and Length 2 it starts at the helix start plus about
                            // (1.414, 1.414); the other branches use π − Angle or the negated
                            // angles.
                            Vector2D cenPt = firstToolpathP1 + new Vector2D(Math.PI * leadinParams.Angle / 180) * leadinParams.Length;
                            DLine3D upLine = new DLine3D(cenPt.X, cenPt.Y, startDepth, firstToolpathP1.X, firstToolpathP1.Y, startDepth);
                            ds.Insert(0, upLine);
                        }
                        else
                        {
                            Vector2D cenPt = firstToolpathP1 + new Vector2D(Math.PI * (1 - (leadinParams.Angle / 180))) * leadinParams.Length;
                            DLine3D upLine = new DLine3D(cenPt.X, cenPt.Y, startDepth, firstToolpathP1.X, firstToolpathP1.Y, startDepth);
                            ds.Insert(0, upLine);
                        }
                    }
                    else
                    {
                        if (doReverse)
                        {
                            Vector2D cenPt = firstToolpathP1 + new Vector2D(-Math.PI * leadinParams.Angle / 180) * leadinParams.Length;
                            DLine3D upLine = new DLine3D(cenPt.X, cenPt.Y, startDepth, firstToolpathP1.X, firstToolpathP1.Y, startDepth);
                            ds.Insert(0, upLine);
                        }
                        else
                        {
                            Vector2D cenPt = firstToolpathP1 + new Vector2D(-Math.PI * (1 - (leadinParams.Angle / 180))) * leadinParams.Length;
                            DLine3D upLine = new DLine3D(cenPt.X, cenPt.Y, startDepth, firstToolpathP1.X, firstToolpathP1.Y, startDepth);
                            ds.Insert(0, upLine);
                        }
                    }
                    break;
            }

            // The lead-out starts at the last helix point; centerVec is the unit vector from there
            // toward the thread centre and centerDirection its angle.
            Vector2D lastOffsetP2 = ds[ds.Count - 1].P2.ToVector2D();
            Vector2D toCenter = c - lastOffsetP2;
            Vector2D centerVec = toCenter.Normalized();
            double centerDirection = centerVec.Direction;
            switch (leadoutParams.Type)
            {
                case LeadinType.Straight:
                    break;
                case LeadinType.Arc:
                    if (cutOutside)
                    {
                        if (doReverse)
                        {
                            // The arc centre lies Radius along centerVec and the start angle π +
                            // centerDirection points from that centre back to the last point, so
                            // the arc starts where the helix ends and is appended without a Swap.
                            Vector2D cenPt = lastOffsetP2 + centerVec * leadoutParams.Radius;
                            DArc3D arc = new DArc3D(new DPoint2D(cenPt), leadoutParams.Radius, Math.PI + centerDirection, (Math.PI / 180) * -leadoutParams.ArcAngle, endDepth);
                            ds.Add(arc);
                        }
                        else
                        {
                            Vector2D cenPt = lastOffsetP2 + centerVec * leadoutParams.Radius;
                            DArc3D arc = new DArc3D(new DPoint2D(cenPt), leadoutParams.Radius, Math.PI + centerDirection, (Math.PI / 180) * leadoutParams.ArcAngle, endDepth);
                            ds.Add(arc);
                        }
                    }
                    else
                    {
                        if (doReverse)
                        {
                            // Here the centre lies Radius on the far side, away from the thread
                            // centre, and the start angle is centerDirection itself, which again
                            // places the arc's first point on the last helix point.
                            Vector2D cenPt = lastOffsetP2 - centerVec * leadoutParams.Radius;
                            DArc3D arc = new DArc3D(new DPoint2D(cenPt), leadoutParams.Radius, centerDirection, (Math.PI / 180) * leadoutParams.ArcAngle, endDepth);
                            ds.Add(arc);
                        }
                        else
                        {
                            Vector2D cenPt = lastOffsetP2 - centerVec * leadoutParams.Radius;
                            DArc3D arc = new DArc3D(new DPoint2D(cenPt), leadoutParams.Radius, centerDirection, (Math.PI / 180) * -leadoutParams.ArcAngle, endDepth);
                            ds.Add(arc);
                        }
                    }
                    break;
                default:
                    if (cutOutside)
                    {
                        if (doReverse)
                        {
                            // Lead-out lines start at the last point and run Length along
                            // centerVec turned by ±90° and then by ±Angle degrees; cutOutside and
                            // doReverse pick the signs.
                            Vector2D cenPt = lastOffsetP2 + centerVec.Rotate90().Rotate(-(leadoutParams.Angle / 180) * Math.PI) * leadoutParams.Length;
                            DLine3D upLine = new DLine3D(lastOffsetP2.X, lastOffsetP2.Y, endDepth, cenPt.X, cenPt.Y, endDepth);
                            ds.Add(upLine);
                        }
                        else
                        {
                            Vector2D cenPt = lastOffsetP2 + centerVec.RotateNeg90().Rotate((leadoutParams.Angle / 180) * Math.PI) * leadoutParams.Length;
                            DLine3D upLine = new DLine3D(lastOffsetP2.X, lastOffsetP2.Y, endDepth, cenPt.X, cenPt.Y, endDepth);
                            ds.Add(upLine);
                        }
                    }
                    else
                    {
                        if (doReverse)
                        {
                            Vector2D cenPt = lastOffsetP2 + centerVec.Rotate90().Rotate((leadoutParams.Angle / 180) * Math.PI) * leadoutParams.Length;
                            DLine3D upLine = new DLine3D(lastOffsetP2.X, lastOffsetP2.Y, endDepth, cenPt.X, cenPt.Y, endDepth);
                            ds.Add(upLine);
                        }
                        else
                        {
                            Vector2D cenPt = lastOffsetP2 + centerVec.RotateNeg90().Rotate(-(leadoutParams.Angle / 180) * Math.PI) * leadoutParams.Length;
                            DLine3D upLine = new DLine3D(lastOffsetP2.X, lastOffsetP2.Y, endDepth, cenPt.X, cenPt.Y, endDepth);
                            ds.Add(upLine);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Returns how many straight steps per full turn keep the chord error within maxErr on the
        /// largest radius a traced. A chord spanning 2π/n radians deviates a(1 − cos(π/n)) from the
        /// circle; setting that to maxErr gives n = π / acos(1 − maxErr/a), rounded up. With a = 10
        /// and maxErr = 0.01: acos(0.999) ≈ 0.04472 and π / 0.04472 ≈ 70.25, so 71 steps.
        /// </summary>
        private static int GetAngleStepValue(double r, double cutInTop, double cutInBottom, double thickness, bool oSide, double maxErr)
        {
            double a;
            // The larger cut-in gives the larger radius on the cutOutside side and the smaller
            // cut-in does on the other, so both branches use the largest radius the helix reaches.
            if (oSide)
            {
                a = r - thickness / 2 + Math.Max(cutInBottom, cutInTop);
            }
            else
            {
                a = r + thickness / 2 - Math.Min(cutInBottom, cutInTop);
            }
            return (int)Math.Ceiling(Math.PI / Math.Acos(1 - (maxErr / a)));
        }

        // Places the automatic bridges on the newly created toolpaths
        private void MoveLeadInsForRapidsAndClosestLeadin(IList<KeyValuePair<Entity, int>> toMove)
        {
            IList<KeyValuePair<Entity, int>> list = toMove;

            // Delegates to the static overload with this instance's data set.
            MoveLeadInsForRapidsAndClosestLeadin(list, m_pdataSet);
        }

        /// <summary>
        /// For each (entity, toolpath index) pair whose strategy has AutoPlaceBridges, adds bridges
        /// along that toolpath. A BridgesInterval of 0 places one bridge at the start; otherwise a
        /// new bridge is placed every interval along the path length. Paths flagged
        /// IsVCutReversePath shift the positions so the bridges line up with the end of the path.
        /// Each bridge goes through AddBridge, which may also copy it onto cleanup passes.
        /// </summary>
        private static void MoveLeadInsForRapidsAndClosestLeadin(IList<KeyValuePair<Entity, int>> list, ArtTSDataBase dataSet)
        {
            IProgressReporter p = ProgressReporter.GetProgressByKey(StringLookup.wa(-147098015), true);
            p.SetTitle(StringLookup.wa(-147126318));
            p.SetDescription(StringLookup.wa(-147103709) + list.Count + StringLookup.wa(-147103734));
            p.Show(200);

            // Needed because this static method can run without an instance method having filled
            // the handles first.
            StaticSetup();

            int n = 0;
            int max = list.Count;

            foreach (KeyValuePair<Entity, int> pair in list)
            {
                n++;

                p.SetProgress(n, max);
                p.SetProgressText(StringLookup.wa(-147103626) + n + StringLookup.wa(-147117801) + max + StringLookup.wa(-147125797));
                s_setProgressMessageMethodInfo.Invoke(Globals.MdiParent, new object[] { StringLookup.wa(-147103645) + n + StringLookup.wa(-147117801) + max + StringLookup.wa(-147125797) });
                // This step only sets the bar value; it does not call ShowProgressBar with true.
                s_setTotalProgressValueMethodInfo.Invoke(Globals.MdiParent, new object[] { (int)(((float)n / max) * 100.0f) });

                // The index refers to the entity's full toolpath list; closed toolpaths are
                // handled through the LinearToolPath type here and told apart by the
                // ClosedToolPath checks below.
                LinearToolPath toolpath = (LinearToolPath)pair.Key.GetToolPath(pair.Value);
                if (!toolpath.Strategy.AutoPlaceBridges)
                    continue;

                if (toolpath is ClosedToolPath)
                {
                    PropertyInfo leadinProp = toolpath.Strategy.MainTool.GetType().GetProperty(ToolParameter.ReverseDirection.Name);

                    if (leadinProp != null)
                        _ = (bool)leadinProp.GetValue(toolpath.Strategy.MainTool, null);
                }

                // In the single-bridge case the strategy's own Bridge settings object gets Segment
                // and StartPosition set and is passed on; the interval case builds a new Bridge
                // from it for each position.
                Bridge bridgesSettings = toolpath.Strategy.BridgesSettings;
                double interval = toolpath.Strategy.BridgesInterval;
                if (interval == 0)
                {
                    if (toolpath is ClosedToolPath closedToolpath)
                    {
                        if (toolpath.IsVCutReversePath)
                        {
                            // A closed V-cut reverse path places its bridge so it ends at the
                            // start point: on a path 100 long a bridge 3 long begins 97 along from
                            // the start position.
                            double targetShapeLength = Methods.Length2D(closedToolpath) - bridgesSettings.Length;
                            ToolPath.GetNextPoint(toolpath, closedToolpath.StartSegmentNumber, closedToolpath.StartPositionOnSegment, targetShapeLength, out int newSegment, out double newStartPosition);
                            bridgesSettings.Segment = newSegment;
                            bridgesSettings.StartPosition = newStartPosition;
                        }
                        else
                        {
                            // Other closed paths begin their bridge exactly at the toolpath's
                            // start point.
                            bridgesSettings.StartPosition = closedToolpath.StartPositionOnSegment;
                            bridgesSettings.Segment = closedToolpath.StartSegmentNumber;
                        }
                    }
                    else if (toolpath.IsVCutReversePath)
                    {
                        // An open V-cut reverse path measures from its first segment, so the
                        // bridge covers the last Length of the path.
                        double targetShapeLength = Methods.Length2D(toolpath) - bridgesSettings.Length;
                        ToolPath.GetNextPoint(toolpath, 0, 0, targetShapeLength, out int newSegment, out double newStartPosition);
                        bridgesSettings.Segment = newSegment;
                        bridgesSettings.StartPosition = newStartPosition;
                    }
                    else
                    {
                        // Other open paths begin the bridge at the very start of the path.
                        bridgesSettings.StartPosition = 0;
                        bridgesSettings.Segment = 0;
                    }

                    // Goes through the static AddBridge so the bridge is also mirrored onto
                    // cleanup passes when their settings keep bridges.
                    AddBridge(dataSet, pair.Key, pair.Value, bridgesSettings);
                }
                else
                {
                    ClosedToolPath closedToolpath = toolpath as ClosedToolPath;
                    double length = Methods.Length2D(toolpath);
                    double offset = 0;
                    // Open V-cut reverse paths shift every position so the last bridge ends at the
                    // path end: length 100, interval 30 and bridge length 2 give floor(100/30) =
                    // 3, offset 100 − 90 − 2 = 8, and bridges at 8, 38, 68 and 98. Closed paths
                    // keep an offset of 0.
                    if (closedToolpath == null && toolpath.IsVCutReversePath)
                    {
                        double intervals = Math.Floor(length / interval);
                        offset = length - (intervals) * interval - bridgesSettings.Length;
                    }

                    // Positions start at 0 and stop below length: length 100 and interval 30 give
                    // 0, 30, 60 and 90.
                    for (double position = 0; position < length; position += interval)
                    {
                        // Each position gets a new Bridge built from the strategy's settings with
                        // the copy constructor.
                        SettingsData.Bridge bridge = new SettingsData.Bridge(bridgesSettings);
                        if (closedToolpath != null)
                        {
                            if (toolpath.IsVCutReversePath)
                            {
                                // offset is 0 for closed paths, so a closed V-cut reverse path
                                // measures from segment 0 rather than from its start point.
                                ToolPath.GetNextPoint(toolpath, 0, 0.0, position + offset, out int newSeg, out double startPos);
                                bridge.Segment = newSeg;
                                bridge.StartPosition = startPos;
                            }
                            else
                            {
                                ToolPath.GetNextPoint(toolpath, closedToolpath.StartSegmentNumber, closedToolpath.StartPositionOnSegment, position, out int newSeg, out double startPos);
                                bridge.Segment = newSeg;
                                bridge.StartPosition = startPos;
                            }
                        }
                        else
                        {
                            if (toolpath.IsVCutReversePath)
                            {
                                // Shifted positions can fall before the path start. A bridge lying
                                // wholly before 0 is skipped and one straddling 0 is shortened:
                                // length 91, interval 30 and bridge 2 give offset −1, so the first
                                // bridge starts at 0 with length 1. With length 90 the offset is
                                // −2 and the first bridge is skipped.
                                if (position + offset <= -bridgesSettings.Length)
                                {
                                    // this bridge wouldn't be on the Vcut path
                                    continue;
                                }
                                else if (position + offset < 0)
                                {
                                    bridge.Segment = 0;
                                    bridge.StartPosition = 0;
                                    bridge.Length = bridgesSettings.Length + position + offset;
                                }
                                else
                                {
                                    ToolPath.GetNextPoint(toolpath, 0, 0.0, position + offset, out int newSeg, out double startPos);
                                    bridge.Segment = newSeg;
                                    bridge.StartPosition = startPos;
                                }
                            }
                            else
                            {
                                // Plain open paths measure from the start; distanceToTheEnd sums
                                // the segments after the bridge's segment plus what remains of
                                // that segment past the start position.
                                ToolPath.GetNextPoint(toolpath, 0, 0.0, position, out int newSeg, out double startPos);
                                bridge.Segment = newSeg;
                                bridge.StartPosition = startPos;

                                double distanceToTheEnd = Methods.Length2D(toolpath.GetRange(bridge.Segment + 1, toolpath.Count - bridge.Segment - 1));
                                distanceToTheEnd += Methods.Length2D(Methods.GetRemainderAfter2D(toolpath[bridge.Segment], bridge.StartPosition));
                                if (distanceToTheEnd < bridge.Length) // if there will be a bridge going off the end, cut it off at the end instead
                                {
                                    bridge.Length = distanceToTheEnd;
                                    // A bridge starting exactly at the path end has no length left
                                    // and is skipped.
                                    if (bridge.Length <= 0)
                                        continue;
                                }
                            }
                        }

                        AddBridge(dataSet, pair.Key, pair.Value, bridge);
                    }
                }
            }

            // Hides the main-window bar and clears the status line; the reporter is closed last.
            s_setTotalProgressMaximumMethodInfo.Invoke(Globals.MdiParent, new object[] { false });
            s_setProgressMessageMethodInfo.Invoke(Globals.MdiParent, new object[] { "" });
            p.Close();
        }

        /// <summary>
        /// Drills a list copied from the current selection.
        /// </summary>
        public void DrillToolPathSelection(ToolpathingStrategy strategy)
        {
            DrillToolPathSelection(new List<Entity>(m_pdataSet.Selection), strategy);
        }

        /// <summary>
        /// Drills each entity with no progress reporting; composites, hidden layers, holes and
        /// contours are handled inside DrillEntity.
        /// </summary>
        public void DrillToolPathSelection(List<Entity> entities, ToolpathingStrategy strategy)
        {
            foreach (Entity entity in entities)
            {
                DrillEntity(entity, strategy);
            }
        }

        public void ToolpathSelectedText(ToolpathingStrategy strategy)
        {
            ToolpathSelectedText(new List<Entity>(m_pdataSet.Selection), strategy);
        }

        /// <summary>
        /// Only SimpleText entities get toolpaths; other entity types are ignored here. The first
        /// InvalidOperationException from TextEntity, raised for example when the tool type lacks a
        /// needed property, is shown in a message box and stops the remaining texts; texts already
        /// processed keep their new toolpaths.
        /// </summary>
        public void ToolpathSelectedText(List<Entity> entities, ToolpathingStrategy strategy)
        {
            List<SimpleText> simpleTexts = new List<SimpleText>();//our list of text elements to create

            foreach (Entity entity in entities)
            {
                SimpleText text = entity as SimpleText;//cast entity into text type

                if (text == null)
                {
                    continue;//if not a text element continue
                }
                simpleTexts.Add(text);//add text element to list
            }

            foreach (SimpleText text in simpleTexts)
            {
                try
                {
                    TextEntity(text, strategy);
                }
                catch (System.InvalidOperationException ex)
                {
                    ArtMessageBox.MessageBoxEx.Show(ex.Message, StringLookup.wa(-147103671));
                    break;
                }
            }
        }

        private void TextEntity(SimpleText text, ToolpathingStrategy strategy)
        {
            // Check that the selected text's layer is visible

            if (!m_pdataSet.LayerSet[text.Layer].Visible)
                return;

            // Resets the material depth on the caller's strategy for this text's sheet before the
            // toolpath takes its copy.
            SetStrategyMaterialThickness(text, strategy);

            // A text toolpath is one straight line from the text's base location along its angle,
            // with the text itself stored in the PrinterText property of the copied strategy's
            // tool.
            LinearToolPath toolBrush = new LinearToolPath();
            toolBrush.Strategy = new ToolpathingStrategy(strategy);

            // Properties are found on the runtime type of the main tool; a tool type without
            // PrinterText, CutWidth or TextWidthRatio makes this method throw
            // InvalidOperationException, which the callers show in a message box. ExtraSpaces is
            // optional.
            PropertyInfo text_pi = strategy.MainTool.GetType().GetProperty(ToolParameter.PrinterText.Name);

            if (text_pi == null)
                throw new InvalidOperationException(StringLookup.wa(-147103578));

            // The text is wrapped between two copies of the same lookup string and written into
            // the MainTool of toolBrush's strategy.
            text_pi.SetValue(toolBrush.Strategy.MainTool, StringLookup.wa(-147121012) + text.Text + StringLookup.wa(-147121012), null);

            text_pi = strategy.MainTool.GetType().GetProperty(ToolParameter.ExtraSpaces.Name);
            double scale = 1.0;
            if (text_pi != null)
            {
                // scale stretches the line for extra spaces: 4 characters and 2 extra spaces give
                // (4 + 2) / 4 = 1.5. Empty text gives 0/0 = NaN or n/0 = infinity, and both fall
                // back to 1.0. The property value must be a double for the cast.
                scale = (text.Text.Length + (double)text_pi.GetValue(strategy.MainTool, null)) / text.Text.Length;

                if (double.IsNaN(scale) || double.IsInfinity(scale))
                    scale = 1.0;
            }

            PropertyInfo cutWidth_pi = strategy.MainTool.GetType().GetProperty(ToolParameter.CutWidth.Name);

            if (cutWidth_pi == null)
                throw new InvalidOperationException(StringLookup.wa(-147101917));

            double laserCutWidth = (double)cutWidth_pi.GetValue(strategy.MainTool, null);

            text_pi = strategy.MainTool.GetType().GetProperty(ToolParameter.TextWidthRatio.Name);

            if (text_pi == null)
                throw new InvalidOperationException(StringLookup.wa(-147101792));

            double textWidthRatio = (double)text_pi.GetValue(strategy.MainTool, null);

            // Line length is characters × cut width × width ratio, later times scale: 4
            // characters, width 0.5, ratio 2 and scale 1.5 give 4 × 0.5 × 2 × 1.5 = 6.
            double textLength = text.Text.Length * laserCutWidth * textWidthRatio;

            DPoint2D baseLocation = text.BaseLocation;
            // text.Angle is in degrees; the vector built from the angle in radians gives the
            // line's direction.
            Vector2D direction = new Vector2D(text.Angle * Math.PI / 180.0);
            Vector2D baseVector = baseLocation.ToVector2D();

            DPoint2D point = new DPoint2D(baseVector.Plus(direction.Times(textLength).Times(scale)));
            toolBrush.Add(new DLine2D(baseLocation, point));

            m_pdataSet.AddTextToolpath(toolBrush, text);
        }

        /// <summary>
        /// Sets the strategy's depth from the thickness of the material on the entity's sheet. The
        /// same strategy object is reused across a selection, so each entity resets it for its own
        /// sheet just before its toolpaths take their copies.
        /// </summary>
        private void SetStrategyMaterialThickness(Entity entity, ToolpathingStrategy strategy)
        {
            double materialThickness = Globals.GetWorkSheetMaterial(entity.SheetNumber).Thickness;
            strategy.ResetMaterialDepth(materialThickness);
        }

        /// <summary>
        /// Regenerates profile toolpaths for entities that already have them. After flattening,
        /// each closed shape with closed toolpaths has the normal toolpaths on itself, its open
        /// contours and its holes removed, and ToolPathEntity rebuilds all of them; open contours
        /// with linear toolpaths are rebuilt the same way. Entities with no such toolpaths are
        /// skipped, and toolpaths that are not IsNormalToolpath stay. Returns the pairs for the new
        /// toolpaths.
        /// </summary>
        public IList<KeyValuePair<Entity, int>> ReToolPathSelectionHelper(IList<Entity> list, ToolpathingStrategy strategy)
        {
            List<KeyValuePair<Entity, int>> toupdate = new List<KeyValuePair<Entity, int>>();
            List<Entity> explodedList = new List<Entity>(list);
            List<Entity> flatList = new List<Entity>();

            // Flattens depth-first while keeping order: components replace their composite at the
            // front, so [A(B, C), D] becomes [B, C, D], and nested composites are opened the same
            // way.
            while (explodedList.Count > 0)
            {
                if (!(explodedList[0] is IComplexShape exploded_shape))
                {
                    flatList.Add(explodedList[0]);
                    explodedList.RemoveAt(0);
                    continue;
                }
                explodedList.RemoveAt(0);
                explodedList.InsertRange(0, exploded_shape.ComponentShapes);
            }

            foreach (Entity entity in flatList)
            {
                ClosedShape shape = entity as ClosedShape;
                if (shape != null && shape.ClosedToolPathCount() > 0)
                {
                    lock (shape.ToolPathLockObject)
                    {
                        // Indices go downward so a removal does not shift the indices still to be
                        // checked.
                        for (int i = shape.ClosedToolPathCount() - 1; i >= 0; i--)
                        {
                            if (shape.GetClosedToolPath(i).IsNormalToolpath)
                                m_pdataSet.RemoveToolPath(shape, i);
                        }
                    }
                    foreach (OpenContour contour in shape.OpenContours)
                    {
                        lock (contour.ToolPathLockObject)
                        {
                            for (int i = contour.LinearToolPathCount() - 1; i >= 0; i--)
                            {
                                if (contour.GetLinearToolPath(i).IsNormalToolpath)
                                    m_pdataSet.RemoveToolPath(contour, i);
                            }
                        }
                    }
                    foreach (ClosedShape hole in shape.Holes)
                    {
                        lock (hole.ToolPathLockObject)
                        {
                            for (int i = hole.ClosedToolPathCount() - 1; i >= 0; i--)
                            {
                                if (hole.GetClosedToolPath(i).IsNormalToolpath)
                                    m_pdataSet.RemoveToolPath(hole, i);
                            }
                        }
                    }
                    // ToolPathEntity runs with toReturn true, so it also rebuilds the holes and
                    // open contours cleared above.
                    toupdate.AddRange(ToolPathEntity(entity, strategy));
                    continue;
                }
                OpenContour openContour = entity as OpenContour;
                if (openContour != null && openContour.LinearToolPathCount() > 0)
                {
                    lock (openContour.ToolPathLockObject)
                    {
                        for (int i = openContour.LinearToolPathCount() - 1; i >= 0; i--)
                        {
                            if (openContour.GetLinearToolPath(i).IsNormalToolpath)
                                m_pdataSet.RemoveToolPath(openContour, i);
                        }
                    }
                    toupdate.AddRange(ToolPathEntity(entity, strategy));
                }
            }
            return toupdate;
        }

        /// <summary>
        /// Same removal as ReToolPathSelectionHelper but for toolpaths flagged IsDrillToolpath,
        /// after which DrillEntity runs on every entity of the original list, including ones that
        /// had no drill toolpaths. DrillEntity expands composites itself. Nothing is added to
        /// toupdate, so the returned list is empty.
        /// </summary>
        public IList<KeyValuePair<Entity, int>> ReDrillToolPathSelectionHelper(IList<Entity> list, ToolpathingStrategy strategy)
        {
            List<KeyValuePair<Entity, int>> toupdate = new List<KeyValuePair<Entity, int>>();
            List<Entity> explodedList = new List<Entity>(list);
            List<Entity> flatList = new List<Entity>();

            while (explodedList.Count > 0)
            {
                if (!(explodedList[0] is IComplexShape exploded_shape))
                {
                    flatList.Add(explodedList[0]);
                    explodedList.RemoveAt(0);
                    continue;
                }
                explodedList.RemoveAt(0);
                explodedList.InsertRange(0, exploded_shape.ComponentShapes);
            }

            foreach (Entity entity in flatList)
            {
                ClosedShape shape = entity as ClosedShape;
                if (shape != null && shape.ClosedToolPathCount() > 0)
                {
                    lock (shape.ToolPathLockObject)
                    {
                        for (int i = shape.ClosedToolPathCount() - 1; i >= 0; i--)
                        {
                            if (shape.GetClosedToolPath(i).IsDrillToolpath)
                                m_pdataSet.RemoveToolPath(shape, i);
                        }
                    }
                    foreach (OpenContour contour in shape.OpenContours)
                    {
                        lock (contour.ToolPathLockObject)
                        {
                            for (int i = contour.LinearToolPathCount() - 1; i >= 0; i--)
                            {
                                if (contour.GetLinearToolPath(i).IsDrillToolpath)
                                    m_pdataSet.RemoveToolPath(contour, i);
                            }
                        }
                    }
                    foreach (ClosedShape hole in shape.Holes)
                    {
                        lock (hole.ToolPathLockObject)
                        {
                            for (int i = hole.ClosedToolPathCount() - 1; i >= 0; i--)
                            {
                                if (hole.GetClosedToolPath(i).IsDrillToolpath)
                                    m_pdataSet.RemoveToolPath(hole, i);
                            }
                        }
                    }
                    continue;
                }
                OpenContour openContour = entity as OpenContour;
                if (openContour != null && openContour.LinearToolPathCount() > 0)
                {
                    lock (openContour.ToolPathLockObject)
                    {
                        for (int i = openContour.LinearToolPathCount() - 1; i >= 0; i--)
                        {
                            if (openContour.GetLinearToolPath(i).IsDrillToolpath)
                                m_pdataSet.RemoveToolPath(openContour, i);
                        }
                    }
                }
            }

            foreach (Entity entity in list)
            {
                DrillEntity(entity, strategy);
            }
            return toupdate;
        }

        public void ReTextToolPathSelection(ToolpathingStrategy strategy)
        {
            ReTextToolPathSelection(new List<Entity>(m_pdataSet.Selection), strategy);
        }

        /// <summary>
        /// Rebuilds toolpaths only for SimpleText entities that already have text toolpaths,
        /// expanding composites in place as it goes. All text toolpaths of a text are removed
        /// before TextEntity runs, so if it throws, that text is left without toolpaths; the error
        /// is shown once and the remaining texts are not processed.
        /// </summary>
        public void ReTextToolPathSelection(List<Entity> entities, ToolpathingStrategy strategy)
        {
            List<Entity> explodedList = new List<Entity>(entities);

            while (explodedList.Count > 0)
            {
                Entity exploded_entity = explodedList[0];
                explodedList.RemoveAt(0);

                if (!(exploded_entity is SimpleText text))
                {
                    if (exploded_entity is IComplexShape exploded_shape)
                        explodedList.InsertRange(0, exploded_shape.ComponentShapes);
                    continue;
                }
                if (text.TextToolPaths.Count <= 0)
                    continue;

                // Removing index 0 count times clears the list, because each removal shifts the
                // rest down by one.
                int count = text.TextToolPaths.Count;
                for (int i = 0; i < count; i++)
                {
                    m_pdataSet.RemoveToolPath(text, 0);
                }
                try
                {
                    TextEntity(text, strategy);
                }
                catch (System.InvalidOperationException ex)
                {
                    ArtMessageBox.MessageBoxEx.Show(ex.Message, StringLookup.wa(-147103671));
                    break;
                }
            }
        }

        private IList<KeyValuePair<Entity, int>> ToolPathEntity(Entity entity, ToolpathingStrategy strategy)
        {
            return ToolPathEntity(entity, strategy, true);
        }

        /// <summary>
        /// Adds profile toolpaths for one entity and returns an (entity, toolpath index) pair for
        /// each one added. Composites recurse into their components. Entities on a hidden layer get
        /// no toolpaths, though with toReturn true their holes and open contours are still
        /// processed. Paths come straight from the entity's own segments in the flip-handling case
        /// or from SegmentPathHandler.CreatePath2 otherwise. The first route becomes the main
        /// toolpath, later routes are chained to it as cleanup-pass toolpaths, and AddCleanupPass
        /// appends the strategy's cleanup pass.
        /// </summary>
        private IList<KeyValuePair<Entity, int>> ToolPathEntity(Entity entity, ToolpathingStrategy strategy, bool toReturn)
        {
            if (entity is IComplexShape composite)
            {
                List<KeyValuePair<Entity, int>> up = new List<KeyValuePair<Entity, int>>();
                foreach (Entity e in composite.ComponentShapes)
                {
                    up.AddRange(ToolPathEntity(e, strategy, toReturn));
                }
                return up;
            }

            List<KeyValuePair<Entity, int>> holeUp = new List<KeyValuePair<Entity, int>>();
            // A layer missing from LayerSet counts as visible; only a layer that is present and
            // hidden skips the entity.
            if (m_pdataSet.LayerSet.ContainsKey(entity.Layer) && !m_pdataSet.LayerSet[entity.Layer].Visible)
            {
                if (toReturn)
                {
                    if (entity is ClosedShape entityClosedShape)
                    {
                        foreach (ClosedShape hole in entityClosedShape.Holes)
                        {
                            holeUp.AddRange(ToolPathEntity(hole, strategy));
                        }
                        foreach (OpenContour contour in entityClosedShape.OpenContours)
                        {
                            holeUp.AddRange(ToolPathEntity(contour, strategy));
                        }
                    }
                }
                return holeUp;
            }

            SetStrategyMaterialThickness(entity, strategy);

            bool useFlipHandling = false;
            // Centre-line engraving follows the shape directly unless a cleanup pass with a
            // non-zero offset is set. Otherwise the cut width plus any cleanup offset is compared
            // with the tolerance: width 0.1, no cleanup and tolerance 0.01 go through CreatePath2,
            // while width 0 follows the shape. A missing or non-double cut width counts as 0.
            if (strategy.CentreLineEngraving && (strategy.CleanupPassParameters == null || !strategy.CleanupPassParameters.HasCleanupPass || strategy.CleanupPassParameters.CleanupOffset == 0))
                useFlipHandling = true;
            if (!strategy.CentreLineEngraving)
            {
                double distance = 0;
                if (strategy.MainTool != null)
                {
                    object cutWidthValue = SettingsData.Toolpathing.ToolParameter.GetPropertyValue(strategy.MainTool, SettingsData.Toolpathing.ToolParameter.CutWidth.Name, typeof(double));
                    if (cutWidthValue is double)
                        distance = (double)cutWidthValue;
                }
                if (strategy.CleanupPassParameters != null && strategy.CleanupPassParameters.HasCleanupPass)
                {
                    distance += strategy.CleanupPassParameters.CleanupOffset;
                }
                if (distance <= Globals.ToolpathingTolerance)
                    useFlipHandling = true;
            }

            bool VCutMultipleSteps = false;

            SegmentPath path;
            IList<IList<Bridge>> bridges;
            if (useFlipHandling)
            {
                path = new SegmentPath();
                path.Routes = new List<IList<DSegment2D>>();
                // Closed shapes are reversed when their counter-clockwise state equals
                // IsOutsideShape, so outside shapes run clockwise and holes counter-clockwise;
                // open contours keep their drawn direction.
                IList<DSegment2D> p = DSegment2D.Duplicate(entity.RawSegments);
                if (entity is ClosedShape && DSegment2D.IsCounterClockwise(p) == entity.IsOutsideShape)
                    DSegment2D.Swap(p);
                // The route gets its own duplicate, so p stays as it is for the reversed V-cut
                // route built below.
                path.Routes.Add(DSegment2D.Duplicate(p));

                bool reverse = false;
                // Each tool setting read here falls back to a default when the tool type lacks the
                // property or yields no usable value: no reverse, zero leading and trailing
                // offsets and a minimum corner angle of 0.5.
                object reverseValue = SettingsData.Toolpathing.ToolParameter.GetPropertyValue(strategy.MainTool, SettingsData.Toolpathing.ToolParameter.ReverseDirection.Name, typeof(bool));
                if (reverseValue != null)
                    reverse = (bool)reverseValue;

                double offsetLead = 0.0;
                PropertyInfo prop = strategy.MainTool.GetType().GetProperty(ToolParameter.LeadingOffset.Name);
                if (prop != null)
                {
                    object propertyValue = prop.GetValue(strategy.MainTool, null);
                    if (propertyValue is double)
                        offsetLead = (double)propertyValue;
                }
                double offsetTrail = 0.0;
                prop = strategy.MainTool.GetType().GetProperty(ToolParameter.TrailingOffset.Name);
                if (prop != null)
                {
                    object propertyValue = prop.GetValue(strategy.MainTool, null);
                    if (propertyValue is double)
                        offsetTrail = (double)propertyValue;
                }
                double minCornerAngle = 0.5;
                prop = strategy.MainTool.GetType().GetProperty(ToolParameter.MinimumCornerAngle.Name);
                if (prop != null)
                {
                    object propertyValue = prop.GetValue(strategy.MainTool, null);
                    if (propertyValue is double)
                        minCornerAngle = (double)propertyValue;
                }

                // VCutMultipleSteps stays false unless the tool type has a VCut property that
                // yields a value.
                if (strategy.MainTool.GetType().GetProperty(ToolParameter.VCut.Name) != null)
                {
                    object vCutObject = SettingsData.Toolpathing.ToolParameter.GetPropertyValue(strategy.MainTool, SettingsData.Toolpathing.ToolParameter.VCut.Name, typeof(bool));
                    if (vCutObject != null)
                        VCutMultipleSteps = (bool)vCutObject;
                }

                IList<Bridge> mangledReportedLocations;
                // AddSharpKnifeInsideCorners adjusts route 0 against the raw segments and reports
                // bridge locations, which SegmentPathHandler.Convert turns into the bridge list
                // for route 0.
                SegmentPath.AddSharpKnifeInsideCorners(path.Routes[0], entity.RawSegments, entity.IsOutsideShape, entity is OpenContour, offsetLead, offsetTrail, minCornerAngle, ToolpathingTolerance, reverse, false, true, out mangledReportedLocations);
                bridges = new List<IList<Bridge>>();
                bridges.Add(SegmentPathHandler.Convert(mangledReportedLocations));
                // A multi-step V-cut adds a second route: a reversed copy of the segments,
                // processed with the reverse flag inverted and with its own bridge list.
                // path.Reverse marks route 0 as forward and route 1 as the reverse pass.
                if (VCutMultipleSteps)
                {
                    IList<DSegment2D> reversedRoute = DSegment2D.Duplicate(p);
                    DSegment2D.Swap(reversedRoute);
                    path.Routes.Add(reversedRoute);
                    SegmentPath.AddSharpKnifeInsideCorners(path.Routes[1], entity.RawSegments, entity.IsOutsideShape, entity is OpenContour, offsetLead, offsetTrail, minCornerAngle, ToolpathingTolerance, !reverse, true, false, out mangledReportedLocations);
                    bridges.Add(SegmentPathHandler.Convert(mangledReportedLocations));

                    path.Reverse = new List<bool>();
                    path.Reverse.Add(false);
                    path.Reverse.Add(true);
                }
            }
            else
            {
                path = SegmentPathHandler.CreatePath2(strategy, ToolpathingTolerance, entity, out bridges);
            }

            // This return comes before the closed-shape branch below visits holes and open
            // contours, so in that case they get no toolpaths from this call.
            if (path == null || path.Routes == null)
                return holeUp;
            // Empty routes are removed from the back so the indices still to be checked stay
            // valid.
            for (int i = path.Routes.Count - 1; i >= 0; i--)
            {
                if (path.Routes[i].Count == 0)
                    path.Routes.RemoveAt(i);
            }
            if (path == null || path.Routes == null || path.Routes.Count == 0)
                return holeUp;

            // Missing lead-in or lead-out settings are filled with Straight on the caller's
            // strategy, so later entities sharing that strategy see them too.
            if (strategy.Leadin == null)
            {
                strategy.Leadin = new LeadinParameters();
                strategy.Leadin.Type = LeadinType.Straight;
            }
            if (strategy.Leadout == null)
            {
                strategy.Leadout = new LeadoutParameters();
                strategy.Leadout.Type = LeadinType.Straight;
            }

            if (entity is OpenContour)
            {
                OpenContour contour = (OpenContour)entity;
                // When the strategy excludes open contours, a new empty list is returned and
                // nothing is added.
                if (!strategy.ToolpathOpenContours)
                    return new List<KeyValuePair<Entity, int>>();
                // A single route becomes one linear toolpath; its index is taken as
                // LinearToolPathCount() − 1 right after AddToolPath, both for the returned pair
                // and for the bridges.
                if (path.Routes.Count == 1)
                {
                    LinearToolPath toolpath = new LinearToolPath();
                    toolpath.AddRange(path.Routes[0]);
                    toolpath.Strategy = new ToolpathingStrategy(strategy);
                    if (path.Reverse != null && path.Reverse.Count > 0)
                        toolpath.IsVCutReversePath = path.Reverse[0];
                    m_pdataSet.AddToolPath(toolpath, contour);

                    holeUp.Add(new KeyValuePair<Entity, int>(contour, contour.LinearToolPathCount() - 1));

                    if (bridges != null && bridges.Count >= 1)
                    {
                        foreach (Bridge bridge in bridges[0])
                            m_pdataSet.AddBridge(contour, contour.LinearToolPathCount() - 1, bridge);
                    }

                    AddCleanupPass(strategy, contour, toolpath);
                }
                else if (path.Routes.Count == 2 && VCutMultipleSteps != false)
                {
                    // Two routes of a multi-step V-cut: route 1 is registered as the cleanup pass
                    // of route 0, each gets its own bridge list, and the strategy's cleanup pass
                    // follows route 1.
                    LinearToolPath toolpath = new LinearToolPath();
                    toolpath.AddRange(path.Routes[0]);
                    toolpath.Strategy = new ToolpathingStrategy(strategy);
                    if (path.Reverse != null)
                        toolpath.IsVCutReversePath = path.Reverse[0];
                    m_pdataSet.AddToolPath(toolpath, contour);

                    holeUp.Add(new KeyValuePair<Entity, int>(contour, contour.LinearToolPathCount() - 1));

                    if (bridges != null && bridges.Count > 0)
                    {
                        foreach (Bridge bridge in bridges[0])
                            m_pdataSet.AddBridge(contour, contour.LinearToolPathCount() - 1, bridge);
                    }

                    LinearToolPath toolBrush = new LinearToolPath();
                    toolBrush.AddRange(path.Routes[1]);
                    toolBrush.Strategy = new ToolpathingStrategy(strategy);
                    if (path.Reverse != null)
                        toolBrush.IsVCutReversePath = path.Reverse[1];
                    m_pdataSet.AddCleanupPassToolPath(contour, toolBrush, toolpath);

                    holeUp.Add(new KeyValuePair<Entity, int>(contour, contour.LinearToolPathCount() - 1));

                    if (bridges != null && bridges.Count >= 2)
                    {
                        foreach (Bridge bridge in bridges[1])
                            m_pdataSet.AddBridge(contour, contour.LinearToolPathCount() - 1, bridge);
                    }

                    AddCleanupPass(strategy, contour, toolBrush);
                }
                else
                {
                    // Several routes: unless this is a multi-step V-cut, the longest route moves
                    // to the front together with its bridge list and reverse flag, so it becomes
                    // the main toolpath. Each later route is added as the cleanup pass of the one
                    // before it, and bridge lists are consumed from the front, one per route.
                    if (!VCutMultipleSteps)
                    {
                        int longRouteIndex = 0;
                        double longestLength = double.NegativeInfinity;
                        for (int i = 0; i < path.Routes.Count; i++)
                        {
                            double length = Methods.Length2D(path.Routes[i]);
                            if (length > longestLength)
                            {
                                longestLength = length;
                                longRouteIndex = i;
                            }
                        }
                        IList<DSegment2D> longRoute = path.Routes[longRouteIndex];
                        path.Routes.RemoveAt(longRouteIndex);
                        path.Routes.Insert(0, longRoute);
                        // When there are fewer bridge lists than that index, an empty list is put
                        // in front so list 0 stays matched with the moved route.
                        if (bridges != null && bridges.Count > 0)
                        {
                            if (bridges.Count > longRouteIndex)
                            {
                                IList<Bridge> bridgeR = bridges[longRouteIndex];
                                bridges.RemoveAt(longRouteIndex);
                                bridges.Insert(0, bridgeR);
                            }
                            else
                                bridges.Insert(0, new List<Bridge>());
                        }
                        if (path.Reverse != null && path.Reverse.Count > 0)
                        {
                            if (bridges.Count > longRouteIndex)
                            {
                                bool reverseR = path.Reverse[longRouteIndex];
                                path.Reverse.RemoveAt(longRouteIndex);
                                path.Reverse.Insert(0, reverseR);
                            }
                            else
                                path.Reverse.Insert(0, false);
                        }
                    }

                    LinearToolPath toolpath = new LinearToolPath();
                    toolpath.AddRange(path.Routes[0]);
                    path.Routes.RemoveAt(0);
                    toolpath.Strategy = new ToolpathingStrategy(strategy);
                    if (path.Reverse != null && path.Reverse.Count > 0)
                    {
                        toolpath.IsVCutReversePath = path.Reverse[0];
                        path.Reverse.RemoveAt(0);
                    }
                    m_pdataSet.AddToolPath(toolpath, contour);

                    holeUp.Add(new KeyValuePair<Entity, int>(contour, contour.LinearToolPathCount() - 1));

                    if (bridges != null && bridges.Count > 0)
                    {
                        foreach (Bridge bridge in bridges[0])
                            m_pdataSet.AddBridge(contour, contour.LinearToolPathCount() - 1, bridge);
                        bridges.RemoveAt(0);
                    }

                    while (path.Routes.Count > 0)
                    {
                        IList<DSegment2D> route = path.Routes[0];
                        path.Routes.RemoveAt(0);
                        LinearToolPath toolBrush = new LinearToolPath();
                        toolBrush.AddRange(route);
                        toolBrush.Strategy = new ToolpathingStrategy(strategy);
                        if (path.Reverse != null && path.Reverse.Count > 0)
                        {
                            toolBrush.IsVCutReversePath = path.Reverse[0];
                            path.Reverse.RemoveAt(0);
                        }
                        m_pdataSet.AddCleanupPassToolPath(contour, toolBrush, toolpath);

                        holeUp.Add(new KeyValuePair<Entity, int>(contour, contour.LinearToolPathCount() - 1));

                        if (bridges != null && bridges.Count > 0)
                        {
                            foreach (Bridge bridge in bridges[0])
                                m_pdataSet.AddBridge(contour, contour.LinearToolPathCount() - 1, bridge);
                            bridges.RemoveAt(0);
                        }
                        // The chain advances, so the next route, and finally AddCleanupPass,
                        // attach to this newest pass.
                        toolpath = toolBrush;
                    }
                    AddCleanupPass(strategy, contour, toolpath);
                }
                return holeUp;
            }
            else // ClosedShape
            {
                // With toReturn true, holes and open contours are toolpathed first, so their pairs
                // precede the shape's own in the result. RetoolpathForDepth and ReToolpathEntity
                // pass false to rebuild only the shape itself.
                ClosedShape shape = (ClosedShape)entity;
                if (toReturn)
                {
                    foreach (ClosedShape child in shape.Holes)
                    {
                        holeUp.AddRange(ToolPathEntity(child, strategy));
                    }
                    foreach (OpenContour contour in shape.OpenContours)
                    {
                        holeUp.AddRange(ToolPathEntity(contour, strategy));
                    }
                }
                // The shape's toolpath list is locked while its passes are added and their indices
                // read as ClosedToolPathCount() − 1.
                lock (shape.ToolPathLockObject)
                {
                    ClosedToolPath toolpath;
                    // Multi-step V-cut on a closed shape: route 0 becomes the main pass with
                    // IsVCutReversePath false and route 1 its cleanup pass with the flag true.
                    // Each starts in the segment with the smallest coordinate sum, half that
                    // segment's length along it.
                    if (VCutMultipleSteps && path.Routes.Count > 1)
                    {
                        IList<DSegment2D> firstRoute = path.Routes[0];
                        int closestSegmentIndex = 0;
                        // Without bridges the route itself is rotated so that segment comes first
                        // and the index stays 0. With bridges the segment order is kept, because
                        // bridge positions are given by segment index, and only the start index
                        // moves.
                        if (bridges == null || bridges.Count == 0)
                            MoveRouteToShortest(firstRoute);
                        else
                        {
                            DSegment2D segment = firstRoute[0];
                            // Summing both endpoints' and the midpoint's X and Y favours segments
                            // toward negative X and Y: a segment from (0, 0) to (2, 0) scores 0 +
                            // 0 + 2 + 0 + 1 + 0 = 3.
                            double min = segment.P1.X + segment.P1.Y + segment.P2.X + segment.P2.Y + segment.Midpoint.X + segment.Midpoint.Y;
                            for (int i = 1; i < firstRoute.Count; i++)
                            {
                                segment = firstRoute[i];
                                double value = segment.P1.X + segment.P1.Y + segment.P2.X + segment.P2.Y + segment.Midpoint.X + segment.Midpoint.Y;
                                if (value < min)
                                {
                                    min = value;
                                    closestSegmentIndex = i;
                                }
                            }
                        }
                        // Half the start segment's length puts the start at its midpoint by
                        // length: a segment 4 long gives an offset of 2. The lead-in and lead-out
                        // settings are copied for each toolpath.
                        double offset = Methods.Length2D(firstRoute[closestSegmentIndex]) / 2;
                        toolpath = new ClosedToolPath(firstRoute, shape, (strategy.Leadin == null) ? null : new LeadinParameters(strategy.Leadin), (strategy.Leadout == null) ? null : new LeadoutParameters(strategy.Leadout), closestSegmentIndex, offset, !shape.IsOutsideShape);
                        toolpath.Strategy = new ToolpathingStrategy(strategy);
                        toolpath.IsVCutReversePath = false;
                        m_pdataSet.AddToolPath(toolpath, shape);
                        if (bridges != null && bridges.Count >= 1)
                        {
                            foreach (Bridge bridge in bridges[0])
                                m_pdataSet.AddBridge(shape, shape.ClosedToolPathCount() - 1, bridge);
                        }
                        holeUp.Add(new KeyValuePair<Entity, int>(shape, shape.ClosedToolPathCount() - 1));

                        IList<DSegment2D> route = path.Routes[1];
                        closestSegmentIndex = 0;
                        // Route 1 is rotated unless a second bridge list exists.
                        if (bridges == null || bridges.Count < 2)
                            MoveRouteToShortest(route);
                        else
                        {
                            DSegment2D segment = route[0];
                            double min = segment.P1.X + segment.P1.Y + segment.P2.X + segment.P2.Y + segment.Midpoint.X + segment.Midpoint.Y;
                            for (int i = 1; i < route.Count; i++)
                            {
                                segment = route[i];
                                double value = segment.P1.X + segment.P1.Y + segment.P2.X + segment.P2.Y + segment.Midpoint.X + segment.Midpoint.Y;
                                if (value < min)
                                {
                                    min = value;
                                    closestSegmentIndex = i;
                                }
                            }
                        }
                        offset = Methods.Length2D(route[closestSegmentIndex]) / 2;
                        ClosedToolPath mainPass = toolpath;
                        toolpath = new ClosedToolPath(route, shape, (strategy.Leadin == null) ? null : new LeadinParameters(strategy.Leadin), (strategy.Leadout == null) ? null : new LeadoutParameters(strategy.Leadout), closestSegmentIndex, offset, !shape.IsOutsideShape);
                        toolpath.Strategy = new ToolpathingStrategy(strategy);
                        toolpath.IsVCutReversePath = true;
                        m_pdataSet.AddCleanupPassToolPath(shape, toolpath, mainPass);
                        if (bridges != null && bridges.Count >= 2)
                        {
                            foreach (Bridge bridge in bridges[1])
                                m_pdataSet.AddBridge(shape, shape.ClosedToolPathCount() - 1, bridge);
                        }
                        holeUp.Add(new KeyValuePair<Entity, int>(shape, shape.ClosedToolPathCount() - 1));

                        AddCleanupPass(strategy, shape, toolpath);
                    }
                    else
                    {
                        if (path.Routes.Count > 1) // move the route enclosing the largest area to the front
                        {
                            int longRouteIndex = 0;
                            double longestLength = double.NegativeInfinity;
                            for (int i = 0; i < path.Routes.Count; i++)
                            {
                                // Area is taken as an absolute value so clockwise and
                                // counter-clockwise routes compare by size alone.
                                double length = Math.Abs(Methods.Area(path.Routes[i]));
                                if (length > longestLength)
                                {
                                    longestLength = length;
                                    longRouteIndex = i;
                                }
                            }
                            IList<DSegment2D> longRoute = path.Routes[longRouteIndex];
                            path.Routes.RemoveAt(longRouteIndex);
                            path.Routes.Insert(0, longRoute);
                            if (bridges != null && bridges.Count > 0)
                            {
                                if (bridges.Count > longRouteIndex)
                                {
                                    IList<Bridge> bridgeR = bridges[longRouteIndex];
                                    bridges.RemoveAt(longRouteIndex);
                                    bridges.Insert(0, bridgeR);
                                }
                                else
                                    bridges.Insert(0, new List<Bridge>());
                            }
                            if (path.Reverse != null && path.Reverse.Count > 0)
                            {
                                if (bridges.Count > longRouteIndex)
                                {
                                    bool reverseR = path.Reverse[longRouteIndex];
                                    path.Reverse.RemoveAt(longRouteIndex);
                                    path.Reverse.Insert(0, reverseR);
                                }
                                else
                                    path.Reverse.Insert(0, false);
                            }
                        }
                        IList<DSegment2D> firstRoute = path.Routes[0];
                        path.Routes.RemoveAt(0);
                        bool doBridges = bridges != null && bridges.Count > 0;
                        toolpath = CreateClosedToolpath(strategy, shape, firstRoute, doBridges);
                        toolpath.Strategy = new ToolpathingStrategy(strategy);
                        m_pdataSet.AddToolPath(toolpath, shape);
                        if (bridges != null && bridges.Count > 0)
                        {
                            foreach (Bridge bridge in bridges[0])
                                m_pdataSet.AddBridge(shape, shape.ClosedToolPathCount() - 1, bridge);
                            bridges.RemoveAt(0);
                        }

                        holeUp.Add(new KeyValuePair<Entity, int>(shape, shape.ClosedToolPathCount() - 1));

                        while (path.Routes.Count > 0)
                        {
                            IList<DSegment2D> route = path.Routes[0];
                            path.Routes.RemoveAt(0);
                            // A later route picks its start the same way as the first, rotating
                            // only when no bridge lists remain.
                            bool hasBridges = bridges.Count > 0;
                            ClosedToolPath next = CreateClosedToolpath(strategy, shape, route, hasBridges);
                            next.Strategy = new ToolpathingStrategy(strategy);
                            // Each later route is registered as the cleanup pass of the one before
                            // it.
                            m_pdataSet.AddCleanupPassToolPath(shape, next, toolpath);
                            if (bridges != null && bridges.Count > 0)
                            {
                                foreach (Bridge bridge in bridges[0])
                                    m_pdataSet.AddBridge(shape, shape.ClosedToolPathCount() - 1, bridge);
                                bridges.RemoveAt(0);
                            }

                            holeUp.Add(new KeyValuePair<Entity, int>(shape, shape.ClosedToolPathCount() - 1));

                            toolpath = next;
                        }
                        AddCleanupPass(strategy, shape, toolpath);
                    }
                }

                return holeUp;
            }
        }

        /// <summary>
        /// Builds a closed toolpath that starts in the segment with the smallest coordinate sum,
        /// half that segment's length along it. Without bridges the route is rotated so that
        /// segment is first; with bridges the order is kept and only the start index changes, so
        /// bridge segment indices still match. Lead-in and lead-out settings are copied from the
        /// strategy, or null when it has none.
        /// </summary>
        private static ClosedToolPath CreateClosedToolpath(ToolpathingStrategy strategy, ClosedShape parent, IList<DSegment2D> route, bool hasBridges)
        {
            int closestSegmentIndex = 0;
            if (hasBridges)
            {
                // find the segment with the smallest coordinate sum to start from
                DSegment2D segment = route[0];
                double min = segment.P1.X + segment.P1.Y + segment.P2.X + segment.P2.Y + segment.Midpoint.X + segment.Midpoint.Y;
                for (int j = 1; j < route.Count; j++)
                {
                    segment = route[j];
                    double value = segment.P1.X + segment.P1.Y + segment.P2.X + segment.P2.Y + segment.Midpoint.X + segment.Midpoint.Y;
                    if (value < min)
                    {
                        min = value;
                        closestSegmentIndex = j;
                    }
                }
            }
            else
                MoveRouteToShortest(route);
            double offset = Methods.Length2D(route[closestSegmentIndex]) / 2;
            return new ClosedToolPath(route, parent, (strategy.Leadin == null) ? null : new LeadinParameters(strategy.Leadin), (strategy.Leadout == null) ? null : new LeadoutParameters(strategy.Leadout), closestSegmentIndex, offset, !parent.IsOutsideShape);
        }

        /// <summary>
        ///     Rotates the route so that it starts with the segment whose coordinate sum is smallest.
        /// </summary>
        private static void MoveRouteToShortest(IList<DSegment2D> route)
        {
            // Rotates by moving the front segment to the back k times, keeping a closed route
            // continuous: [s0, s1, s2, s3] with the minimum at s2 becomes [s2, s3, s0, s1]. Ties
            // keep the earliest segment because the comparison is strict, and the route must not
            // be empty.
            DSegment2D segment = route[0];
            double min = segment.P1.X + segment.P1.Y + segment.P2.X + segment.P2.Y + segment.Midpoint.X + segment.Midpoint.Y;
            int secondClosestSegmentIndex = 0;
            for (int j = 1; j < route.Count; j++)
            {
                segment = route[j];
                double value = segment.P1.X + segment.P1.Y + segment.P2.X + segment.P2.Y + segment.Midpoint.X + segment.Midpoint.Y;
                if (value < min)
                {
                    min = value;
                    secondClosestSegmentIndex = j;
                }
            }
            for (int j = 0; j < secondClosestSegmentIndex; j++)
            {
                segment = route[0];
                route.RemoveAt(0);
                route.Add(segment);
            }
        }

        /// <summary>
        /// Adds drill toolpaths for one entity. Composites recurse; a hidden layer skips the entity
        /// but still drills a closed shape's holes and open contours. Open contours get one linear
        /// toolpath per route from CreateDrillPath; closed shapes drill their holes and contours
        /// first, then get one ClosedToolPath per route with no lead-in and start index and
        /// position 0. No pairs are returned and no cleanup pass is added.
        /// </summary>
        private void DrillEntity(Entity entity, ToolpathingStrategy strategy)
        {
            if (entity is IComplexShape composite)
            {
                foreach (Entity e in composite.ComponentShapes)
                {
                    DrillEntity(e, strategy);
                }
                return;
            }
            if (!m_pdataSet.LayerSet[entity.Layer].Visible)
            {
                if (entity is ClosedShape entityClosedShape)
                {
                    foreach (ClosedShape hole in entityClosedShape.Holes)
                    {
                        DrillEntity(hole, strategy);
                    }
                    foreach (OpenContour contour in entityClosedShape.OpenContours)
                    {
                        DrillEntity(contour, strategy);
                    }
                }
                return;
            }
            // With the circular-only setting, entities whose segment start points and arc
            // midpoints give no circle from Enclosures.CircleApproximation with 0.5 are skipped;
            // for a closed shape this return also skips its holes and contours, which are drilled
            // only further down.
            if (Globals.DrillCircularShapesOnly)
            {
                List<Vector2D> points = new List<Vector2D>();
                foreach (DSegment2D segment in entity.Segments)
                {
                    points.Add(segment.P1.ToVector2D());
                    DArc2D arc = segment as DArc2D;
                    if (arc != null)
                        points.Add(arc.Midpoint.ToVector2D());
                }
                DCircle2D circleApproximation = Enclosures.CircleApproximation(points, 0.5);
                if (circleApproximation == null)
                    return;
            }

            SetStrategyMaterialThickness(entity, strategy);

            SegmentPath path = SegmentPathHandler.CreateDrillPath(entity);
            if (path == null || path.Routes == null || path.Routes.Count == 0)
                return;

            if (entity is OpenContour)
            {
                foreach (List<DSegment2D> route in path.Routes)
                {
                    LinearToolPath toolpath = new LinearToolPath();
                    toolpath.AddRange(route);
                    toolpath.Strategy = new ToolpathingStrategy(strategy);
                    m_pdataSet.AddToolPath(toolpath, (OpenContour)entity);
                }
            }
            else
            {
                foreach (ClosedShape hole in ((ClosedShape)entity).Holes)
                {
                    DrillEntity(hole, strategy);
                }
                foreach (OpenContour contour in ((ClosedShape)entity).OpenContours)
                {
                    DrillEntity(contour, strategy);
                }
                foreach (List<DSegment2D> route in path.Routes)
                {
                    ClosedToolPath toolpath = new ClosedToolPath(route, (ClosedShape)entity, null, 0, 0, true);
                    toolpath.Strategy = new ToolpathingStrategy(strategy);
                    m_pdataSet.AddToolPath(toolpath, (ClosedShape)entity);
                }
            }
        }

        /// <summary>
        /// Appends the strategy's cleanup pass after previousPass. CreateCleanupPath returns the
        /// routes and a bridge list per route; each route becomes a toolpath flagged IsCleanupPass,
        /// added as the cleanup pass of the one before so the passes form a chain, and its strategy
        /// copy has NumberOfPasses set to 1 when the tool has that property. Closed routes start at
        /// the point nearest to where the previous pass connects.
        /// </summary>
        private void AddCleanupPass(ToolpathingStrategy strategy, Entity entity, LinearToolPath previousPass)
        {
            if (strategy.CleanupPassParameters == null || !strategy.CleanupPassParameters.HasCleanupPass)
                return;
            IList<IList<Bridge>> bridgeListList;
            SegmentPath path = SegmentPathHandler.CreateCleanupPath(strategy, ToolpathingTolerance, entity, out bridgeListList);
            if (path == null || path.Routes == null || path.Routes.Count == 0)
                return;

            if (entity is OpenContour contour)
            {
                // r is 1-based; a route beyond the end of bridgeListList gets no bridges.
                int r = 0;//route index
                foreach (IList<DSegment2D> route in path.Routes)
                {
                    r++;

                    LinearToolPath toolpath = new LinearToolPath(route);
                    toolpath.IsCleanupPass = true;
                    toolpath.Strategy = new ToolpathingStrategy(strategy);
                    PropertyInfo prop = toolpath.Strategy.MainTool.GetType().GetProperty(ToolParameter.NumberOfPasses.Name);
                    if (prop != null)
                        prop.SetValue(toolpath.Strategy.MainTool, 1, null);
                    m_pdataSet.AddCleanupPassToolPath(contour, toolpath, previousPass);

                    previousPass = toolpath;

                    if (bridgeListList.Count < r)
                        continue;

                    foreach (Bridge bridge in bridgeListList[r - 1])
                        m_pdataSet.AddBridge(contour, contour.LinearToolPathCount() - 1, bridge);
                }
            }
            else
            {
                ClosedShape shape = (ClosedShape)entity;
                lock (shape.ToolPathLockObject)
                {
                    bool multipassVCut = false;

                    // A closed cleanup with exactly two routes and a true VCut tool setting is
                    // handled as a multi-step V-cut: the first route keeps the strategy's lead-in
                    // and lead-out, the second gets none.
                    if (path.Routes.Count == 2 && strategy.MainTool.GetType().GetProperty(ToolParameter.VCut.Name) != null)
                    {
                        object vCutObject = SettingsData.Toolpathing.ToolParameter.GetPropertyValue(strategy.MainTool, SettingsData.Toolpathing.ToolParameter.VCut.Name, typeof(bool));
                        if (vCutObject != null)
                            multipassVCut = (bool)vCutObject;
                    }

                    if (multipassVCut)
                    {
                        IList<DSegment2D> first = path.Routes[0];
                        // Starts from where the previous pass connects, or from its last segment's
                        // end point when ConnectionPoint is null; previousPass must be a
                        // ClosedToolPath here.
                        DPoint3D connectionPoint = ((ClosedToolPath)previousPass).ConnectionPoint;
                        if (connectionPoint == null)
                            connectionPoint = previousPass.Last().P23D;
                        // The nearest point on the route gives the start segment and position of
                        // the cleanup toolpath.
                        Methods.FindNearestPoint2D(first, new DPoint2D(connectionPoint.X, connectionPoint.Y), out int index, out double position);

                        ClosedToolPath toolpath = new ClosedToolPath(first, shape, (strategy.Leadin == null) ? null : new LeadinParameters(strategy.Leadin), (strategy.Leadout == null) ? null : new LeadoutParameters(strategy.Leadout), index, position, !entity.IsOutsideShape);
                        toolpath.IsCleanupPass = true;
                        toolpath.Strategy = new ToolpathingStrategy(strategy);
                        PropertyInfo prop = toolpath.Strategy.MainTool.GetType().GetProperty(ToolParameter.NumberOfPasses.Name);
                        if (prop != null)
                            prop.SetValue(toolpath.Strategy.MainTool, 1, null);
                        m_pdataSet.AddCleanupPassToolPath(entity, toolpath, previousPass);
                        if (bridgeListList.Count >= 1)
                        {
                            foreach (Bridge bridge in bridgeListList[0])
                                m_pdataSet.AddBridge(entity, shape.ClosedToolPathCount() - 1, bridge);
                        }
                        previousPass = toolpath;

                        IList<DSegment2D> second = path.Routes[1];
                        connectionPoint = ((ClosedToolPath)previousPass).ConnectionPoint;
                        if (connectionPoint == null)
                            connectionPoint = previousPass.Last().P23D;
                        Methods.FindNearestPoint2D(second, new DPoint2D(connectionPoint.X, connectionPoint.Y), out index, out position);
                        // The second V-cut cleanup route has no lead-in or lead-out, both on the
                        // toolpath and in its strategy copy.
                        toolpath = new ClosedToolPath(second, shape, LeadinParameters.None(), LeadoutParameters.None(), index, position, !entity.IsOutsideShape);
                        toolpath.IsCleanupPass = true;
                        toolpath.Strategy = new ToolpathingStrategy(strategy);
                        toolpath.Strategy.Leadin = LeadinParameters.None();
                        toolpath.Strategy.Leadout = LeadoutParameters.None();
                        prop = toolpath.Strategy.MainTool.GetType().GetProperty(ToolParameter.NumberOfPasses.Name);
                        if (prop != null)
                            prop.SetValue(toolpath.Strategy.MainTool, 1, null);
                        m_pdataSet.AddCleanupPassToolPath(entity, toolpath, previousPass);
                        if (bridgeListList.Count >= 2)
                        {
                            foreach (Bridge bridge in bridgeListList[1])
                                m_pdataSet.AddBridge(entity, shape.ClosedToolPathCount() - 1, bridge);
                        }
                        previousPass = toolpath;
                    }
                    else
                    {
                        int routeNumber = 0;
                        foreach (IList<DSegment2D> route in path.Routes)
                        {
                            routeNumber++;
                            DPoint3D connectionPoint = ((ClosedToolPath)previousPass).ConnectionPoint;
                            if (connectionPoint == null)
                                connectionPoint = previousPass.Last().P23D;
                            Methods.FindNearestPoint2D(route, new DPoint2D(connectionPoint.X, connectionPoint.Y), out int index, out double position);
                            ClosedToolPath toolpath = new ClosedToolPath(route, shape, (strategy.Leadin == null) ? null : new LeadinParameters(strategy.Leadin), (strategy.Leadout == null) ? null : new LeadoutParameters(strategy.Leadout), index, position, !entity.IsOutsideShape);
                            toolpath.IsCleanupPass = true;
                            toolpath.Strategy = new ToolpathingStrategy(strategy);
                            PropertyInfo prop = toolpath.Strategy.MainTool.GetType().GetProperty(ToolParameter.NumberOfPasses.Name);
                            if (prop != null)
                                prop.SetValue(toolpath.Strategy.MainTool, 1, null);
                            m_pdataSet.AddCleanupPassToolPath(entity, toolpath, previousPass);
                            if (bridgeListList.Count >= routeNumber)
                            {
                                foreach (Bridge bridge in bridgeListList[routeNumber - 1])
                                    m_pdataSet.AddBridge(entity, shape.ClosedToolPathCount() - 1, bridge);
                            }
                            previousPass = toolpath;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Direction at the start of a segment. Lines use Atan2 of P2 − P1. For an arc the angle
        /// from P1 to the centre is turned by +π/2: centre (0, 0) and P1 (1, 0) give π + π/2 =
        /// 3π/2, pointing along −Y. Any segment that is not a DLine2D is cast to DArc2D, and any
        /// other type throws InvalidCastException.
        /// </summary>
        private static double GetAngle(DSegment2D seg)
        {
            if (seg is DLine2D)
                return Math.Atan2(seg.P2.Y - seg.P1.Y, seg.P2.X - seg.P1.X);
            DArc2D arc = (DArc2D)seg;
            DPoint2D centre = arc.Centre;
            double theta = Math.Atan2(centre.Y - seg.P1.Y, centre.X - seg.P1.X);
            return theta + (Math.PI / 2);
        }

        /// <summary>
        /// Direction at the end of a segment, pointing back along it: for lines Atan2 of P1 − P2,
        /// for arcs the angle from P2 to the centre turned by −π/2.
        /// </summary>
        private static double GetOtherAngle(DSegment2D seg)
        {
            if (seg is DLine2D)
                return Math.Atan2(seg.P1.Y - seg.P2.Y, seg.P1.X - seg.P2.X);
            DArc2D arc = (DArc2D)seg;
            DPoint2D ct = arc.Centre;
            double theta = Math.Atan2(ct.Y - seg.P2.Y, ct.X - seg.P2.X);
            return theta - (Math.PI / 2);
        }

        /// <summary>
        /// Adds a bridge and, for a main pass whose cleanup passes keep bridges, mirrors it onto
        /// every pass in the cleanup chain. The mirrored bridge is taken as the last entry of the
        /// toolpath's Bridges list. Returns the index the data set gave the new bridge.
        /// </summary>
        public static int AddBridge(ArtTSDataBase dataSet, Entity entity, int toolPathIndex, Bridge bridge)
        {
            int bridgeIndex = dataSet.AddBridge(entity, toolPathIndex, bridge);
            LinearToolPath toolpath = (LinearToolPath)entity.GetToolPath(toolPathIndex);
            if (!toolpath.IsCleanupPass)
            {
                if (toolpath.CleanupPass != null && toolpath.Strategy.CleanupPassParameters != null && !toolpath.Strategy.CleanupPassParameters.RemoveBridges)
                    AddCleanupBridge(dataSet, entity, toolPathIndex, toolpath.Bridges.Count - 1);
            }
            return bridgeIndex;
        }

        /// <summary>
        /// Copies one bridge of a main pass onto each pass of its cleanup chain and links each copy
        /// to the original with AddBridgeLink. The bridge's start and end are projected onto each
        /// pass; a projection farther than maxDistance counts as far. Both far: no copy. Only the
        /// start near: a copy starting at its projection. Only the end near: a copy ending at its
        /// projection. Both near: one copy spanning them, or one at each end when they lie more
        /// than twice the bridge length apart.
        /// </summary>
        public static void AddCleanupBridge(ArtTSDataBase dataSet, Entity entity, int toolPathIndex, int bridgeIndex)
        {
            LinearToolPath toolpath = (LinearToolPath)entity.GetToolPath(toolPathIndex);
            Bridge bridge = toolpath.Bridges[bridgeIndex];
            List<LinearToolPath> cleanupPasses = new List<LinearToolPath>();
            for (LinearToolPath pass = (LinearToolPath)toolpath.CleanupPass; pass != null; pass = (LinearToolPath)pass.CleanupPass)
            {
                cleanupPasses.Add(pass);
            }
            if (cleanupPasses.Count == 0)
                return;

            double maxDistance = toolpath.Strategy.CleanupPassParameters.CleanupOffset;
            double cutWidth = (double)ToolParameter.GetPropertyValue(toolpath.Strategy.MainTool, ToolParameter.CutWidth.Name, typeof(double));
            double? maxCornerLength = (double?)ToolParameter.GetPropertyValue(toolpath.Strategy.MainTool, ToolParameter.MaxCornerLength.Name, typeof(double?));
            // Allowed distance is the cleanup offset plus the cut width times 1 plus the optional
            // corner length factor: offset 0.5, width 2 and factor 0.25 give 0.5 + 2 × 1.25 = 3.0.
            maxDistance = maxDistance + cutWidth * (1.0 + (maxCornerLength.HasValue ? maxCornerLength.Value : 0.0));

            foreach (LinearToolPath pass in cleanupPasses)
            {
                DPoint2D start = DataTools.Methods.GetPointOnToolPath(toolpath, bridge.Segment, bridge.StartPosition);
                DPoint2D end = DataTools.Methods.GetNextPoint(toolpath, bridge.Segment, bridge.StartPosition, bridge.Length, out int endSegment, out double endPosition);
                DPoint2D nearestStart = Methods.FindNearestPoint2D(pass, start, out int startSegmentOnPass, out double startPositionOnPass);
                DPoint2D nearestEnd = Methods.FindNearestPoint2D(pass, end, out int endSegmentOnPass, out double endPositionOnPass);
                double startDistance = DPoint2D.Distance(start, nearestStart);
                double endDistance = DPoint2D.Distance(end, nearestEnd);
                List<Bridge> newBridges = new List<Bridge>();
                if (startDistance > maxDistance)
                {
                    if (!(endDistance > maxDistance))
                    {
                        // Stepping back by the bridge length from the projected end makes the copy
                        // end there.
                        DataTools.Methods.GetNextPoint(pass, endSegmentOnPass, endPositionOnPass, -bridge.Length, out int segment, out double position);
                        newBridges.Add(new Bridge { Height = bridge.Height, Is2D = bridge.Is2D, Length = bridge.Length, Segment = segment, Slope = bridge.Slope, StartPosition = position });
                    }
                }
                else if (endDistance > maxDistance)
                {
                    newBridges.Add(new Bridge { Height = bridge.Height, Is2D = bridge.Is2D, Length = bridge.Length, Segment = startSegmentOnPass, Slope = bridge.Slope, StartPosition = startPositionOnPass });
                }
                else
                {
                    double distanceBetween = DataTools.Methods.DistanceBetween(startSegmentOnPass, startPositionOnPass, endSegmentOnPass, endPositionOnPass, pass);
                    // With a bridge length of 2, projections 5 apart along the pass give two
                    // copies of length 2; 3 apart gives one copy 3 long covering the whole span.
                    if (distanceBetween > 2.0 * bridge.Length)
                    {
                        newBridges.Add(new Bridge { Height = bridge.Height, Is2D = bridge.Is2D, Length = bridge.Length, Segment = startSegmentOnPass, Slope = bridge.Slope, StartPosition = startPositionOnPass });
                        DataTools.Methods.GetNextPoint(pass, endSegmentOnPass, endPositionOnPass, -bridge.Length, out int segment, out double position);
                        newBridges.Add(new Bridge { Height = bridge.Height, Is2D = bridge.Is2D, Length = bridge.Length, Segment = segment, Slope = bridge.Slope, StartPosition = position });
                    }
                    else
                    {
                        newBridges.Add(new Bridge { Height = bridge.Height, Is2D = bridge.Is2D, Length = distanceBetween, Segment = startSegmentOnPass, Slope = bridge.Slope, StartPosition = startPositionOnPass });
                    }
                }

                // Each new bridge is linked by the count pass.Bridges had before the adds, plus i;
                // a pass the entity cannot find (index below 0) gets no copies.
                int firstNewBridge = pass.Bridges.Count;
                int passIndex = entity.GetIndexOf(pass);
                if (passIndex >= 0)
                {
                    for (int i = 0; i < newBridges.Count; i++)
                    {
                        dataSet.AddBridge(entity, passIndex, newBridges[i]);
                        dataSet.AddBridgeLink(entity, toolPathIndex, bridgeIndex, passIndex, firstNewBridge + i);
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds an entity's toolpaths after its material thickness changes. Cleanup passes and
        /// strategies measured FromBottom keep their toolpaths; the others are removed, grouped by
        /// equal strategy, and regenerated with toReturn false so holes and contours stay
        /// untouched. Saved bridges and lead-in anchors move to the new toolpath index by position
        /// within each group; those whose old toolpath has no counterpart are dropped and counted
        /// in the out parameters.
        /// </summary>
        public static void RetoolpathForDepth(Entity entity, ArtTSDataBase database, double prevMaterialThickness, double currentMaterialThickness, out int numBridgesDiscarded, out int numLeadinsDiscarded)
        {
            numBridgesDiscarded = 0;
            numLeadinsDiscarded = 0;
            List<EntityBinding> bridgeBindings = GetBridgeBindings(entity);
            List<ShapeAnchor> leadinAnchors = GetLeadinAnchors(entity);
            // GetLeadinAnchors also collects anchors for holes; only the entity's own are kept,
            // since only its toolpaths are rebuilt here.
            for (int i = leadinAnchors.Count - 1; i >= 0; i--)
            {
                if (!ReferenceEquals(leadinAnchors[i].Outline, entity))
                    leadinAnchors.RemoveAt(i);
            }

            List<ToolpathingStrategy> strategies;
            Dictionary<ToolpathingStrategy, List<int>> indices;
            OpenContour contour = entity as OpenContour;
            if (contour != null)
            {
                strategies = RemoveToolPathsByStrategy(contour, database, out indices);
            }
            else
            {
                ClosedShape shape = entity as ClosedShape;
                // Entities that are neither open contours nor closed shapes throw
                // ArgumentException.
                if (shape == null)
                    throw new ArgumentException(StringLookup.wa(-147102184), StringLookup.wa(-147103436));
                strategies = RemoveToolPathsByStrategy(shape, database, out indices);
            }

            bool removed;
            // Removing an item would break the foreach, so the loop breaks after a removal and
            // starts over until a round removes nothing. For [S1, S2 without main tool, S3], the
            // first round resets S1 and drops S2, the second resets S1 again and then S3. Each
            // kept strategy ends with LastMaterialThickness equal to prevMaterialThickness and its
            // depth reset for the current thickness.
            do
            {
                removed = false;
                foreach (ToolpathingStrategy strategy in strategies)
                {
                    if (strategy.MainTool == null)
                    {
                        strategies.Remove(strategy);
                        removed = true;
                        break;
                    }
                    if (strategy.LastMaterialThickness != prevMaterialThickness)
                        strategy.LastMaterialThickness = prevMaterialThickness;
                    strategy.ResetMaterialDepth(currentMaterialThickness);
                }
            }
            while (removed);

            foreach (ToolpathingStrategy strategy in strategies)
            {
                ToolPathingTool tool = new ToolPathingTool(database);
                // Regenerated without recursing into holes or contours; created lists the new
                // toolpaths in the order they were added.
                IList<KeyValuePair<Entity, int>> created = tool.ToolPathEntity(entity, strategy, false);
                List<int> oldIndices = indices[strategy];
                // Old indices beyond the number created lose their bindings and anchors: old [1,
                // 3, 4] with 2 new toolpaths drop those of index 4 and count them as discarded.
                if (oldIndices.Count > created.Count)
                {
                    for (int i = oldIndices.Count - 1; i >= created.Count; i--)
                    {
                        for (int j = bridgeBindings.Count - 1; j >= 0; j--)
                        {
                            if (bridgeBindings[j].Id == oldIndices[i])
                            {
                                bridgeBindings.RemoveAt(j);
                                numBridgesDiscarded = numBridgesDiscarded + 1;
                            }
                        }
                        for (int j = leadinAnchors.Count - 1; j >= 0; j--)
                        {
                            if (leadinAnchors[j].Index == oldIndices[i])
                            {
                                leadinAnchors.RemoveAt(j);
                                numLeadinsDiscarded = numLeadinsDiscarded + 1;
                            }
                        }
                        oldIndices.RemoveAt(i);
                    }
                }

                // The i-th old index maps to the i-th new one; its bindings and anchors are
                // re-pointed to the new index and restored at once. Walking backwards while
                // inserting at the front keeps them in their original order.
                for (int i = 0; i < oldIndices.Count; i++)
                {
                    List<EntityBinding> movedBindings = new List<EntityBinding>();
                    List<ShapeAnchor> movedAnchors = new List<ShapeAnchor>();
                    int newIndex = created[i].Value;
                    int oldIndex = oldIndices[i];
                    for (int j = bridgeBindings.Count - 1; j >= 0; j--)
                    {
                        if (bridgeBindings[j].Id == oldIndex)
                        {
                            movedBindings.Insert(0, bridgeBindings[j]);
                            bridgeBindings.RemoveAt(j);
                            movedBindings[0].Id = newIndex;
                        }
                    }
                    for (int j = leadinAnchors.Count - 1; j >= 0; j--)
                    {
                        if (leadinAnchors[j].Index == oldIndex)
                        {
                            movedAnchors.Insert(0, leadinAnchors[j]);
                            leadinAnchors.RemoveAt(j);
                            movedAnchors[0].Index = newIndex;
                        }
                    }
                    RestoreBridges(movedBindings, database);
                    RestoreLeadins(movedAnchors, database);
                }
            }
        }

        /// <summary>
        /// Removes each non-cleanup toolpath of the contour whose strategy is not measured
        /// FromBottom and groups them by ToolpathingStrategy.EqualStrategies. The first strategy
        /// seen, from the highest index, is the group key, and indices are inserted at the front so
        /// each list is ascending. Toolpaths 0 (A), 1 (cleanup), 2 (A', equal to A) and 3 (B) give
        /// [B, A'] with B: [3] and A': [0, 2]. Removal runs from the end, so recorded indices are
        /// positions before any removal.
        /// </summary>
        private static List<ToolpathingStrategy> RemoveToolPathsByStrategy(OpenContour contour, ArtTSDataBase dataSet, out Dictionary<ToolpathingStrategy, List<int>> indices)
        {
            indices = new Dictionary<ToolpathingStrategy, List<int>>();
            List<ToolpathingStrategy> strategies = new List<ToolpathingStrategy>();
            lock (contour.ToolPathLockObject)
            {
                for (int i = contour.LinearToolPathCount() - 1; i >= 0; i--)
                {
                    LinearToolPath toolpath = contour.GetLinearToolPath(i);
                    if (toolpath.IsCleanupPass)
                        continue;
                    ToolpathingStrategy strategy = toolpath.Strategy;
                    if (strategy.DepthReference == ToolpathingStrategy.DepthRelativeLocation.FromBottom)
                        continue;
                    dataSet.RemoveToolPath(contour, i);
                    bool isNew = true;
                    foreach (ToolpathingStrategy existing in strategies)
                    {
                        if (ToolpathingStrategy.EqualStrategies(strategy, existing))
                        {
                            isNew = false;
                            indices[existing].Insert(0, i);
                            break;
                        }
                    }
                    if (isNew)
                    {
                        strategies.Add(strategy);
                        indices.Add(strategy, new List<int>());
                        indices[strategy].Insert(0, i);
                    }
                }
            }
            return strategies;
        }

        /// <summary>
        /// Same grouping and removal as the OpenContour overload, applied to the shape's closed
        /// toolpaths.
        /// </summary>
        private static List<ToolpathingStrategy> RemoveToolPathsByStrategy(ClosedShape shape, ArtTSDataBase dataSet, out Dictionary<ToolpathingStrategy, List<int>> indices)
        {
            indices = new Dictionary<ToolpathingStrategy, List<int>>();
            List<ToolpathingStrategy> strategies = new List<ToolpathingStrategy>();
            lock (shape.ToolPathLockObject)
            {
                for (int i = shape.ClosedToolPathCount() - 1; i >= 0; i--)
                {
                    ClosedToolPath toolpath = shape.GetClosedToolPath(i);
                    if (toolpath.IsCleanupPass)
                        continue;
                    ToolpathingStrategy strategy = toolpath.Strategy;
                    if (strategy.DepthReference == ToolpathingStrategy.DepthRelativeLocation.FromBottom)
                        continue;
                    dataSet.RemoveToolPath(shape, i);
                    bool isNew = true;
                    foreach (ToolpathingStrategy existing in strategies)
                    {
                        if (ToolpathingStrategy.EqualStrategies(strategy, existing))
                        {
                            isNew = false;
                            indices[existing].Insert(0, i);
                            break;
                        }
                    }
                    if (isNew)
                    {
                        strategies.Add(strategy);
                        indices.Add(strategy, new List<int>());
                        indices[strategy].Insert(0, i);
                    }
                }
            }
            return strategies;
        }

        /// <summary>
        /// Rebuilds profile toolpaths for a selection with workingStrategy and reattaches saved
        /// bridges and lead-ins. When the auto-bridge check in GetBridgeBindings trips, no bridges
        /// are saved and none are reported as unplaced. RestoreBridges and RestoreLeadins remove
        /// each item they place from their lists, so the counts left afterwards are the unplaced
        /// items passed to BridgesAndLeadinsWarnings.
        /// </summary>
        public static List<string> RetoolpathSelection(List<Entity> inputList, ToolpathingStrategy workingStrategy, ArtTSDataBase m_pdataSet)
        {
            List<Entity> explodedList = new List<Entity>(inputList);
            List<Entity> flatList = new List<Entity>();

            while (explodedList.Count > 0)
            {
                if (!(explodedList[0] is IComplexShape exploded_shape))
                {
                    flatList.Add(explodedList[0]);
                    explodedList.RemoveAt(0);
                    continue;
                }
                explodedList.RemoveAt(0);
                explodedList.InsertRange(0, exploded_shape.ComponentShapes);
            }

            // Bindings and anchors are captured from the flattened list before
            // ReToolPathSelectionHelper removes the old toolpaths.
            List<EntityBinding> bridgeBindings = GetBridgeBindings(flatList, workingStrategy, out bool autoBridges);
            List<ShapeAnchor> leadinAnchors = GetLeadinAnchors(flatList);
            ToolPathingTool tool = new ToolPathingTool(m_pdataSet);
            tool.ReToolPathSelectionHelper(inputList, workingStrategy);
            if (bridgeBindings.Count > 0)
                RestoreBridges(bridgeBindings, m_pdataSet);
            if (leadinAnchors.Count > 0)
                RestoreLeadins(leadinAnchors, m_pdataSet);
            int numUnplacedBridges = autoBridges ? 0 : bridgeBindings.Count;
            int numUnplacedLeadins = leadinAnchors.Count;
            return BridgesAndLeadinsWarnings(numUnplacedBridges, numUnplacedLeadins);
        }

        /// <summary>
        /// Regenerates each existing toolpath of one entity with the strategy it had. For a closed
        /// shape the profile toolpaths, fills and thread mills are read first, everything is
        /// removed, and each non-cleanup entry is rebuilt through ToolPathEntity,
        /// EngravingTool.CleanEntities or ThreadMillEntity; cleanup entries are not rebuilt from
        /// their own strategies. With retoolpathChildren, holes and open contours are rebuilt by
        /// recursive calls. Saved bridges and lead-ins are then restored, and only unplaced
        /// lead-ins are reported.
        /// </summary>
        public static List<string> ReToolpathEntity(Entity entity, ArtTSDataBase m_pdataSet, bool retoolpathChildren)
        {
            List<KeyValuePair<Entity, int>> toupdate = new List<KeyValuePair<Entity, int>>();
            List<Entity> toRetoolpath = new List<Entity>();
            toRetoolpath.Add(entity);
            List<Entity> flatList = new List<Entity>();

            while (toRetoolpath.Count > 0)
            {
                if (!(toRetoolpath[0] is IComplexShape exploded))
                {
                    flatList.Add(toRetoolpath[0]);
                    toRetoolpath.RemoveAt(0);
                    continue;
                }
                toRetoolpath.RemoveAt(0);
                toRetoolpath.InsertRange(0, exploded.ComponentShapes);
            }

            List<EntityBinding> bridgeBindings = GetBridgeBindings(flatList);
            List<ShapeAnchor> leadinAnchors = GetLeadinAnchors(flatList);

            ClosedShape cs = entity as ClosedShape;
            if (cs != null)
            {
                lock (cs.ToolPathLockObject)
                {
                    // The toolpath, fill and mill lists are read before RemoveToolPaths so their
                    // strategies are still available for the rebuild.
                    IList<ClosedToolPath> toolpaths = cs.GetClosedToolPaths();
                    IList<ArtDataSet.Engraving> fills = cs.GetFills();
                    IList<ThreadMill> mills = cs.GetThreadMills();
                    m_pdataSet.RemoveToolPaths(entity, false);
                    foreach (ClosedToolPath tp in toolpaths)
                    {
                        if (!tp.IsCleanupPass)
                        {
                            ToolPathingTool tool = new ToolPathingTool(m_pdataSet);
                            // Each non-cleanup toolpath is rebuilt with its own strategy, so a
                            // shape with two profile strategies gets both back.
                            toupdate.AddRange(tool.ToolPathEntity(entity, tp.Strategy, false));
                        }
                    }

                    // fills that serve as pre-piercing for thread mills are rebuilt with the thread mills
                    List<int> fillsToSkip = mills.SelectMany(x => x.PrefillToolpathIndicies).ToList();
                    // Every other non-cleanup fill is recreated with its own strategy through a
                    // new EngravingTool.
                    for (int i = 0; i < fills.Count; i++)
                    {
                        ArtDataSet.Engraving fill = fills[i];
                        if (!fill.IsCleanupPass && !fillsToSkip.Contains(i))
                        {
                            EngravingTool pTool = new EngravingTool(m_pdataSet, null);
                            pTool.CleanEntities(new List<Entity>(new Entity[] { entity }), fill.Strategy);
                        }
                    }

                    foreach (ThreadMill mill in mills)
                    {
                        if (!mill.IsCleanupPass)
                        {
                            ToolPathingTool tool = new ToolPathingTool(m_pdataSet);
                            // The mill is rebuilt with its stored strategy; ThreadMillEntity
                            // derives a new pre-fill engraving strategy from it.
                            tool.ThreadMillEntity(cs, mill.Strategy, out List<string> reasonNotAdded);
                        }
                    }
                }

                if (retoolpathChildren)
                {
                    foreach (ClosedShape hole in cs.Holes)
                    {
                        ReToolpathEntity(hole, m_pdataSet, retoolpathChildren);
                    }
                    foreach (OpenContour contour in cs.OpenContours)
                    {
                        ReToolpathEntity(contour, m_pdataSet, retoolpathChildren);
                    }
                }
            }

            OpenContour oc = entity as OpenContour;
            if (oc != null)
            {
                lock (oc.ToolPathLockObject)
                {
                    IList<ToolPath> toolpaths = oc.GetToolPaths();
                    // The open contour's toolpaths are each handled as LinearToolPath in the loop
                    // below.
                    m_pdataSet.RemoveToolPaths(entity, true);
                    foreach (LinearToolPath tp in toolpaths)
                    {
                        if (tp.IsCleanupPass)
                            continue;
                        ToolPathingTool tool = new ToolPathingTool(m_pdataSet);
                        toupdate.AddRange(tool.ToolPathEntity(entity, tp.Strategy, false));
                    }
                }
            }

            if (bridgeBindings.Count > 0)
                RestoreBridges(bridgeBindings, m_pdataSet);
            if (leadinAnchors.Count > 0)
                RestoreLeadins(leadinAnchors, m_pdataSet);
            // Bridges are passed as 0 unplaced, so only leftover lead-ins produce a warning.
            return BridgesAndLeadinsWarnings(0, leadinAnchors.Count);
        }

        /// <summary>
        /// Rebuilds drill toolpaths for the list and returns an empty warning list.
        /// </summary>
        public static List<string> ReDrillToolpathSelection(List<Entity> inputList, ToolpathingStrategy workingStrategy, ArtTSDataBase m_pdataSet)
        {
            ToolPathingTool tool = new ToolPathingTool(m_pdataSet);
            tool.ReDrillToolPathSelectionHelper(inputList, workingStrategy);
            return new List<string>();
        }

        /// <summary>
        /// Re-mills each individual closed shape that has thread mills, gathering distinct reasons
        /// and the total number of mills that could not be recreated; a final message with that
        /// total is appended when it is above zero.
        /// </summary>
        public static List<string> ReThreadMillSelection(List<Entity> inputList, ToolpathingStrategy workingStrategy, ArtTSDataBase m_pdataSet)
        {
            ToolPathingTool tool = new ToolPathingTool(m_pdataSet);
            int numDiscarded = 0;
            List<string> notifications = new List<string>();
            foreach (Entity entity in ExtentionMethods.AllIndividualEntities(inputList))
            {
                ClosedShape shape = entity as ClosedShape;
                if (shape == null)
                    continue;
                lock (shape.ToolPathLockObject)
                {
                    if (shape.ThreadMillCount() > 0)
                    {
                        tool.ReThreadMillEntity(shape, workingStrategy, out int discarded, out List<string> reasonsNotAdded);
                        if (reasonsNotAdded != null)
                        {
                            foreach (string reason in reasonsNotAdded)
                            {
                                if (!notifications.Contains(reason))
                                    notifications.Add(reason);
                            }
                        }
                        if (discarded > 0)
                            numDiscarded += discarded;
                    }
                }
            }
            if (numDiscarded > 0)
                notifications.Add(numDiscarded + StringLookup.wa(-147102105));
            return notifications;
        }

        /// <summary>
        /// Removes the shape's non-cleanup thread mills from the highest index down, builds a new
        /// mill with the given strategy, and reports how many fewer non-cleanup mills exist
        /// afterwards. Cleanup mills are not removed. Two removed and none added, as when the
        /// circle fit returns null, gives numDiscarded 2.
        /// </summary>
        private void ReThreadMillEntity(ClosedShape shape, ToolpathingStrategy strategy, out int numDiscarded, out List<string> reasonsNotAdded)
        {
            lock (shape.ToolPathLockObject)
            {
                numDiscarded = 0;
                int removed = 0;
                for (int i = shape.ThreadMillCount() - 1; i >= 0; i--)
                {
                    if (!shape.GetThreadMill(i).IsCleanupPass)
                    {
                        removed++;
                        m_pdataSet.RemoveThreadMill(shape, i);
                    }
                }
                EngravingStrategy engravingStrategy = CreateThreadMillEngravingStrategy(strategy);
                ThreadMillEntity(shape, strategy, engravingStrategy, out reasonsNotAdded);
                int added = shape.GetThreadMills().Count(x => !x.IsCleanupPass);
                if (added < removed)
                    numDiscarded = removed - added;
            }
        }

        /// <summary>
        /// Returns the pre-fill engraving strategy for a thread mill, or null when none applies.
        /// Pre-fill is used only for inside milling, where CutOutsideMill is false or unreadable,
        /// and only with HasPrePiercing set. An empty PrefillStrategy name, or one equal to a
        /// particular lookup string, uses the current fills template; a name found among the fills
        /// templates uses that template; an unknown name gives null.
        /// </summary>
        private static EngravingStrategy CreateThreadMillEngravingStrategy(ToolpathingStrategy strategy)
        {
            bool cutInside = true;
            if (strategy.MainTool != null)
            {
                PropertyInfo prop = strategy.MainTool.GetType().GetProperty(ToolParameter.CutOutsideMill.Name);
                if (prop != null)
                {
                    object value = prop.GetValue(strategy.MainTool, null);
                    if (value is bool)
                        cutInside = !(bool)value;
                }
            }
            if (cutInside && strategy.HasPrePiercing)
            {
                if (string.IsNullOrEmpty(strategy.PrefillStrategy) || strategy.PrefillStrategy == StringLookup.wa(-147124521))
                    return new EngravingStrategy(AllTemplates.LoadFillsTemplates().CurrentStrategy);
                EngravingStrategyMap map = AllTemplates.LoadFillsTemplates();
                if (map.Templates.ContainsKey(strategy.PrefillStrategy))
                    return new EngravingStrategy(map.Templates[strategy.PrefillStrategy]);
            }
            return null;
        }

        /// <summary>
        /// Builds at most one warning: a bridge-only message, a lead-in-only message, or one
        /// combining both counts; zero for both returns an empty list.
        /// </summary>
        public static List<string> BridgesAndLeadinsWarnings(int numUnplacedBridges, int numUnplacedLeadins)
        {
            List<string> warnings = new List<string>();
            if (numUnplacedBridges > 0 || numUnplacedLeadins > 0)
            {
                if (numUnplacedLeadins == 0)
                    warnings.Add(numUnplacedBridges + StringLookup.wa(-147102022));
                else if (numUnplacedBridges == 0)
                    warnings.Add(numUnplacedLeadins + StringLookup.wa(-147102062));
                else
                    warnings.Add(numUnplacedLeadins + StringLookup.wa(-147101972) + numUnplacedBridges + StringLookup.wa(-147101992));
            }
            return warnings;
        }

        /// <summary>
        /// Reattaches saved lead-in positions. An anchor whose toolpath index no longer exists or
        /// now names a cleanup pass stays in the list; every other anchor is removed from it and
        /// its lead-in moved to the nearest lead-in position found near the saved point, avoiding
        /// other shapes on the same sheet. Walking backwards keeps RemoveAt from shifting anchors
        /// still to be visited.
        /// </summary>
        private static void RestoreLeadins(List<ShapeAnchor> anchors, ArtTSDataBase dataSet)
        {
            for (int i = anchors.Count - 1; i >= 0; i--)
            {
                ShapeAnchor anchor = anchors[i];
                lock (anchor.Outline.ToolPathLockObject)
                {
                    if (anchor.Outline.ClosedToolPathCount() <= anchor.Index || anchor.Outline.GetClosedToolPath(anchor.Index).IsCleanupPass)
                        continue;
                    anchors.RemoveAt(i);
                    // The nearest point on the new toolpath to the saved connection point seeds
                    // FindNearestLeadin, which overwrites segment and position with the start it
                    // chooses.
                    DPoint2D nearest = Methods.FindNearestPoint2D(anchor.Outline.GetClosedToolPath(anchor.Index), anchor.Anchor.ToDPoint2D(), out int segment, out double position);
                    IList<Entity> shapesToAvoid = GetShapesToAvoid(anchor.Outline, dataSet);
                    DataTools.Methods.FindNearestLeadin(anchor.Outline.GetClosedToolPath(anchor.Index), nearest.X, nearest.Y, true, Globals.AutoMoveLeadins, shapesToAvoid, out LeadinParameters leadin, out LeadoutParameters leadout, out segment, out position, out IList<DSegment2D> leadinSegments, out IList<DSegment2D> leadoutSegments, Globals.ToolpathingTolerance);
                    MoveLeadin(anchor.Outline, anchor.Index, segment, position, leadin, leadout, dataSet);
                }
            }
        }

        private static List<ShapeAnchor> GetLeadinAnchors(List<Entity> entities)
        {
            List<ShapeAnchor> anchors = new List<ShapeAnchor>();
            foreach (Entity entity in entities)
            {
                anchors.AddRange(GetLeadinAnchors(entity));
            }
            return anchors;
        }

        /// <summary>
        /// Collects the connection point and index of each non-cleanup closed toolpath of the shape
        /// and of its holes. For the shape itself, a toolpath made of one segment whose start
        /// equals its end is skipped; holes have no such check. Entities that are not closed shapes
        /// give an empty list.
        /// </summary>
        private static List<ShapeAnchor> GetLeadinAnchors(Entity entity)
        {
            List<ShapeAnchor> anchors = new List<ShapeAnchor>();
            ClosedShape shape = entity as ClosedShape;
            if (shape == null)
                return anchors;

            lock (shape.ToolPathLockObject)
            {
                for (int i = 0; i < shape.ClosedToolPathCount(); i++)
                {
                    ClosedToolPath toolpath = shape.GetClosedToolPath(i);
                    if (toolpath.IsCleanupPass)
                        continue;
                    if (toolpath.Count != 1 || !(toolpath[0].P1 == toolpath[0].P2))
                    {
                        ShapeAnchor anchor = new ShapeAnchor();
                        anchor.Outline = shape;
                        anchor.Index = i;
                        anchor.Anchor = toolpath.ConnectionPoint;
                        anchors.Add(anchor);
                    }
                }
            }
            foreach (ClosedShape hole in shape.Holes)
            {
                lock (hole.ToolPathLockObject)
                {
                    for (int i = 0; i < hole.ClosedToolPathCount(); i++)
                    {
                        ClosedToolPath toolpath = hole.GetClosedToolPath(i);
                        if (!toolpath.IsCleanupPass)
                        {
                            ShapeAnchor anchor = new ShapeAnchor();
                            anchor.Outline = hole;
                            anchor.Index = i;
                            anchor.Anchor = toolpath.ConnectionPoint;
                            anchors.Add(anchor);
                        }
                    }
                }
            }
            return anchors;
        }

        /// <summary>
        /// Reattaches saved bridges; each placed binding is removed from the list, so what remains
        /// counts as unplaced. Bindings from cleanup passes (IsActive) go to the nearest cleanup
        /// pass of the source unless that pass's settings remove bridges. Bindings from main passes
        /// go back to the same toolpath index if it still exists and is not a cleanup pass, and are
        /// then mirrored onto its cleanup chain. Lengths are capped at the toolpath length and each
        /// start is the nearest point to the saved position.
        /// </summary>
        private static void RestoreBridges(List<EntityBinding> bindings, ArtTSDataBase dataSet)
        {
            for (int i = bindings.Count - 1; i >= 0; i--)
            {
                EntityBinding binding = bindings[i];
                if (binding.IsActive)
                {
                    // cleanupPasses starts as all toolpaths of the source, with passIndices
                    // holding their positions, and is then filtered to cleanup passes: [main 0,
                    // cleanup 1, main 2, cleanup 3] leaves passes 1 and 3 with indices [1, 3].
                    List<LinearToolPath> cleanupPasses = new List<LinearToolPath>();
                    List<int> passIndices = new List<int>();
                    ClosedShape shape = binding.Source as ClosedShape;
                    if (shape != null)
                    {
                        foreach (ClosedToolPath tp in shape.GetClosedToolPaths())
                            cleanupPasses.Add(tp);
                    }
                    else
                    {
                        cleanupPasses.AddRange(((OpenContour)binding.Source).GetLinearToolPaths());
                    }
                    for (int j = 0; j < cleanupPasses.Count; j++)
                        passIndices.Add(j);
                    for (int j = cleanupPasses.Count - 1; j >= 0; j--)
                    {
                        if (!cleanupPasses[j].IsCleanupPass)
                        {
                            cleanupPasses.RemoveAt(j);
                            passIndices.RemoveAt(j);
                        }
                    }
                    if (cleanupPasses.Count == 0)
                        continue;

                    LinearToolPath target;
                    int targetIndex;
                    if (cleanupPasses.Count == 1)
                    {
                        target = cleanupPasses[0];
                        targetIndex = passIndices[0];
                    }
                    else
                    {
                        int nearestIndex = -1;
                        double nearestDistance = double.PositiveInfinity;
                        for (int j = 0; j < cleanupPasses.Count; j++)
                        {
                            // With several cleanup passes, the one closest to the saved position
                            // is chosen.
                            double distance = Methods.MinDistance2D(cleanupPasses[j], binding.Position);
                            if (distance < nearestDistance)
                            {
                                nearestDistance = distance;
                                nearestIndex = j;
                            }
                        }
                        target = cleanupPasses[nearestIndex];
                        targetIndex = passIndices[nearestIndex];
                    }
                    if (target.Strategy.CleanupPassParameters.RemoveBridges)
                        continue;

                    bindings.RemoveAt(i);
                    // A bridge longer than the whole toolpath is shortened to it: 8 on a path 5
                    // long becomes 5.
                    double maxLength = MaxBridgeLength(binding.Source, targetIndex);
                    if (maxLength < binding.Connection.Length)
                        binding.Connection.Length = maxLength;
                    Methods.FindNearestPoint2D(target, binding.Position, out int segment, out double position);
                    binding.Connection.Segment = segment;
                    binding.Connection.StartPosition = position;
                    dataSet.AddBridge(binding.Source, targetIndex, binding.Connection);
                }
                else
                {
                    ClosedShape shape = binding.Source as ClosedShape;
                    if (shape != null)
                    {
                        if (shape.ClosedToolPathCount() <= binding.Id || shape.GetClosedToolPath(binding.Id).IsCleanupPass)
                            continue;
                    }
                    else
                    {
                        OpenContour contour = (OpenContour)binding.Source;
                        if (contour.LinearToolPathCount() <= binding.Id || contour.GetLinearToolPath(binding.Id).IsCleanupPass)
                            continue;
                    }

                    bindings.RemoveAt(i);
                    double maxLength = MaxBridgeLength(binding.Source, binding.Id);
                    if (maxLength < binding.Connection.Length)
                        binding.Connection.Length = maxLength;
                    Methods.FindNearestPoint2D(binding.Source.GetToolPath(binding.Id), binding.Position, out int segment, out double position);
                    binding.Connection.Segment = segment;
                    binding.Connection.StartPosition = position;
                    int bridgeIndex = dataSet.AddBridge(binding.Source, binding.Id, binding.Connection);
                    LinearToolPath toolpath = (LinearToolPath)binding.Source.GetToolPath(binding.Id);
                    if (toolpath.CleanupPass != null && toolpath.Strategy.CleanupPassParameters != null && !toolpath.Strategy.CleanupPassParameters.RemoveBridges)
                        AddCleanupBridge(dataSet, binding.Source, binding.Id, bridgeIndex);
                }
            }
        }

        /// <summary>
        /// Saves bridges of each entity, visiting a closed shape's holes and open contours first,
        /// without any auto-bridge check.
        /// </summary>
        private static List<EntityBinding> GetBridgeBindings(List<Entity> entities)
        {
            List<EntityBinding> bindings = new List<EntityBinding>();
            foreach (Entity entity in entities)
            {
                ClosedShape shape = entity as ClosedShape;
                if (shape != null)
                {
                    foreach (ClosedShape hole in shape.Holes)
                        bindings.AddRange(GetBridgeBindings(hole));
                    foreach (OpenContour contour in shape.OpenContours)
                        bindings.AddRange(GetBridgeBindings(contour));
                }
                bindings.AddRange(GetBridgeBindings(entity));
            }
            return bindings;
        }

        /// <summary>
        /// Like the overload above, but returns an empty list with autoBridges true as soon as any
        /// scanned toolpath meets UsesAutoBridges; since that also holds whenever
        /// strategy.AutoPlaceBridges is set, any existing toolpath then trips it.
        /// </summary>
        private static List<EntityBinding> GetBridgeBindings(List<Entity> entities, ToolpathingStrategy strategy, out bool autoBridges)
        {
            autoBridges = false;
            List<EntityBinding> bindings = new List<EntityBinding>();
            foreach (Entity entity in entities)
            {
                ClosedShape shape = entity as ClosedShape;
                if (shape != null)
                {
                    foreach (ClosedShape hole in shape.Holes)
                    {
                        bindings.AddRange(GetBridgeBindings(hole, strategy, out autoBridges));
                        if (autoBridges)
                            return new List<EntityBinding>();
                    }
                    foreach (OpenContour contour in shape.OpenContours)
                    {
                        bindings.AddRange(GetBridgeBindings(contour, strategy, out autoBridges));
                        if (autoBridges)
                            return new List<EntityBinding>();
                    }
                }
                bindings.AddRange(GetBridgeBindings(entity, strategy, out autoBridges));
                if (autoBridges)
                    return new List<EntityBinding>();
            }
            return bindings;
        }

        private static List<EntityBinding> GetBridgeBindings(Entity entity)
        {
            return GetBridgeBindings(entity, false, null, out _);
        }

        private static List<EntityBinding> GetBridgeBindings(Entity entity, ToolpathingStrategy strategy, out bool autoBridges)
        {
            return GetBridgeBindings(entity, true, strategy, out autoBridges);
        }

        /// <summary>
        /// Turns each bridge on the entity's toolpaths into an EntityBinding holding a copy of the
        /// bridge with its cleanup links cleared, the point where it starts, the toolpath index and
        /// whether it came from a cleanup pass. Forced lift bridges are skipped. A cleanup-pass
        /// bridge that a main bridge links to is skipped too, since restoring that main bridge
        /// recreates it through AddCleanupBridge; only main bridges on lower toolpath indices are
        /// checked. An entity that is not a ClosedShape is cast to OpenContour.
        /// </summary>
        private static List<EntityBinding> GetBridgeBindings(Entity entity, bool checkStrategy, ToolpathingStrategy strategy, out bool autoBridges)
        {
            autoBridges = false;
            List<EntityBinding> bindings = new List<EntityBinding>();
            ClosedShape shape = entity as ClosedShape;
            if (shape != null)
            {
                lock (shape.ToolPathLockObject)
                {
                    List<Bridge> mainBridges = new List<Bridge>();
                    for (int i = 0; i < shape.ClosedToolPathCount(); i++)
                    {
                        ClosedToolPath toolpath = shape.GetClosedToolPath(i);
                        if (checkStrategy && UsesAutoBridges(strategy, toolpath.Strategy))
                        {
                            autoBridges = true;
                            return new List<EntityBinding>();
                        }
                        for (int j = 0; j < toolpath.Bridges.Count; j++)
                        {
                            Bridge bridge = toolpath.Bridges[j];
                            if (bridge.IsForcedLiftBridge)
                                continue;
                            if (toolpath.IsCleanupPass)
                            {
                                bool linked = false;
                                foreach (Bridge mainBridge in mainBridges)
                                {
                                    if (!mainBridge.HasCleanupBridges)
                                        continue;
                                    for (int k = 0; k < mainBridge.CleanupBridgeIndicies.Count; k++)
                                    {
                                        // A link matches on both the cleanup toolpath index and
                                        // the bridge index within that toolpath.
                                        if (mainBridge.CleanupToolpathIndicies[k] == i && mainBridge.CleanupBridgeIndicies[k] == j)
                                        {
                                            linked = true;
                                            break;
                                        }
                                    }
                                    if (linked)
                                        break;
                                }
                                if (linked)
                                    continue;
                            }
                            else
                                mainBridges.Add(bridge);

                            EntityBinding binding = new EntityBinding();
                            binding.Source = entity;
                            binding.IsActive = toolpath.IsCleanupPass;
                            // Links are cleared on the copy because the old toolpath and bridge
                            // indices may not match after the rebuild.
                            binding.Connection = new Bridge(bridge);
                            binding.Connection.CleanupBridgeIndicies.Clear();
                            binding.Connection.CleanupToolpathIndicies.Clear();
                            binding.Position = DataTools.Methods.GetPointOnToolPath(toolpath, bridge.Segment, bridge.StartPosition);
                            binding.Id = i;
                            bindings.Add(binding);
                        }
                    }
                }
                return bindings;
            }

            OpenContour contour = (OpenContour)entity;
            lock (contour.ToolPathLockObject)
            {
                List<Bridge> mainBridges = new List<Bridge>();
                for (int i = 0; i < contour.LinearToolPathCount(); i++)
                {
                    LinearToolPath toolpath = contour.GetLinearToolPath(i);
                    if (checkStrategy && UsesAutoBridges(strategy, toolpath.Strategy))
                    {
                        autoBridges = true;
                        return new List<EntityBinding>();
                    }
                    for (int j = 0; j < toolpath.Bridges.Count; j++)
                    {
                        Bridge bridge = toolpath.Bridges[j];
                        if (bridge.IsForcedLiftBridge)
                            continue;
                        if (toolpath.IsCleanupPass)
                        {
                            bool linked = false;
                            foreach (Bridge mainBridge in mainBridges)
                            {
                                if (!mainBridge.HasCleanupBridges)
                                    continue;
                                for (int k = 0; k < mainBridge.CleanupBridgeIndicies.Count; k++)
                                {
                                    if (mainBridge.CleanupToolpathIndicies[k] == i && mainBridge.CleanupBridgeIndicies[k] == j)
                                    {
                                        linked = true;
                                        break;
                                    }
                                }
                                if (linked)
                                    break;
                            }
                            if (linked)
                                continue;
                        }
                        else
                            mainBridges.Add(bridge);

                        EntityBinding binding = new EntityBinding();
                        binding.Source = entity;
                        binding.IsActive = toolpath.IsCleanupPass;
                        binding.Connection = new Bridge(bridge);
                        binding.Connection.CleanupBridgeIndicies.Clear();
                        binding.Connection.CleanupToolpathIndicies.Clear();
                        binding.Position = DataTools.Methods.GetPointOnToolPath(toolpath, bridge.Segment, bridge.StartPosition);
                        binding.Id = i;
                        bindings.Add(binding);
                    }
                }
            }
            return bindings;
        }

        /// <summary>
        /// True when either the working strategy or the toolpath's own strategy places bridges
        /// automatically.
        /// </summary>
        private static bool UsesAutoBridges(ToolpathingStrategy strategy, ToolpathingStrategy toolpathStrategy)
        {
            if (strategy.AutoPlaceBridges)
                return true;
            return toolpathStrategy.AutoPlaceBridges;
        }

        /// <summary>
        /// Delegates to MoveLeadinHelper with the same arguments.
        /// </summary>
        public static void MoveLeadin(ClosedShape currentShape, int toolpathIndex, int leadinIndex, double leadinPosition, LeadinParameters leadin, LeadoutParameters leadout, ArtTSDataBase m_pdataSet)
        {
            MoveLeadinHelper(currentShape, toolpathIndex, leadinIndex, leadinPosition, leadin, leadout, m_pdataSet);
        }

        /// <summary>
        /// Moves a closed toolpath's lead-in to the given segment and position, then rebuilds the
        /// rapid links into and out of it, because moving the lead-in moves where the toolpath
        /// starts and ends. For a main pass with a cleanup chain, each cleanup pass also gets its
        /// lead-in moved, by a recursive call, to the point nearest the connection point of the
        /// sibling toolpaths sharing that chain. The data set is locked before the shape; C# locks
        /// are re-entrant, so the recursion on the same thread does not block.
        /// </summary>
        public static void MoveLeadinHelper(ClosedShape currentShape, int toolpathIndex, int leadinIndex, double leadinPosition, LeadinParameters leadin, LeadoutParameters leadout, ArtTSDataBase m_pdataSet)
        {
            lock (m_pdataSet)
            {
                lock (currentShape.ToolPathLockObject)
                {
                    m_pdataSet.ReplaceLeadin(currentShape, toolpathIndex, leadinIndex, leadinPosition, leadin, leadout);
                    ClosedToolPath toolpath = currentShape.GetClosedToolPath(toolpathIndex);

                    LinkData previousLink = toolpath.PreviousLink;
                    if (previousLink != null)
                    {
                        StartPointData linkStart = new StartPointData();
                        linkStart.Shape = previousLink.Source;
                        linkStart.ToolpathingIndex = previousLink.SourceToolpathIndex;
                        StartPointData linkEnd = new StartPointData();
                        linkEnd.Shape = currentShape;
                        linkEnd.ToolpathingIndex = toolpathIndex;
                        ReplaceLink(m_pdataSet, linkStart, linkEnd);
                    }

                    LinkData nextLink = toolpath.NextLink;
                    if (nextLink != null)
                    {
                        StartPointData linkStart = new StartPointData();
                        linkStart.Shape = currentShape;
                        linkStart.ToolpathingIndex = toolpathIndex;
                        StartPointData linkEnd = new StartPointData();
                        linkEnd.Shape = nextLink.Destination;
                        linkEnd.ToolpathingIndex = nextLink.DestinationToolpathIndex;
                        ReplaceLink(m_pdataSet, linkStart, linkEnd);
                    }

                    // Cleanup passes and passes without a cleanup chain stop here, which also ends
                    // the recursion.
                    if (toolpath.CleanupPass == null || toolpath.IsCleanupPass)
                        return;

                    List<ToolPath> cleanupPasses = new List<ToolPath>();
                    List<ClosedToolPath> siblings = new List<ClosedToolPath>();
                    for (int i = 0; i < currentShape.ClosedToolPathCount(); i++)
                    {
                        // Siblings are the toolpaths whose CleanupPass is the same object as this
                        // one's, this toolpath included.
                        if (ReferenceEquals(currentShape.GetClosedToolPath(i).CleanupPass, toolpath.CleanupPass))
                            siblings.Add(currentShape.GetClosedToolPath(i));
                    }
                    for (ToolPath pass = toolpath.CleanupPass; pass != null; pass = pass.CleanupPass)
                    {
                        cleanupPasses.Add(pass);
                    }
                    int[] passIndices = new int[cleanupPasses.Count];
                    for (int i = 0; i < passIndices.Length; i++)
                    {
                        passIndices[i] = currentShape.GetClosedToolPathIndexOf((ClosedToolPath)cleanupPasses[i]);
                    }

                    for (int i = 0; i < cleanupPasses.Count; i++)
                    {
                        ClosedToolPath pass = (ClosedToolPath)cleanupPasses[i];
                        double bestDistance = double.PositiveInfinity;
                        int bestSegment = 0;
                        double bestPosition = 0.0;
                        ClosedToolPath bestSibling = null;
                        foreach (ClosedToolPath sibling in siblings)
                        {
                            DPoint3D connection = sibling.ConnectionPoint;
                            DPoint2D connectionPoint = new DPoint2D(connection.X, connection.Y);
                            DPoint2D nearest = Methods.FindNearestPoint2D(pass, connectionPoint, out int segment, out double position);
                            double distance = DPoint2D.Distance(connectionPoint, nearest);
                            if (distance < bestDistance)
                            {
                                bestSegment = segment;
                                bestPosition = position;
                                bestDistance = distance;
                                bestSibling = sibling;
                            }
                        }
                        if (bestSibling == null)
                            continue;

                        // New lead-in and lead-out objects are built from the current ones with
                        // IgnoreRestrictions set, so the objects the caller passed are not
                        // changed.
                        leadin = new LeadinParameters(leadin);
                        leadout = new LeadoutParameters(leadout);
                        leadin.IgnoreRestrictions = true;
                        leadout.IgnoreRestrictions = true;
                        List<KeyValuePair<int, double>> alternatives = null;
                        // When the best point sits exactly at a segment boundary, the same point
                        // taken on the neighbouring segment is also tried, wrapping around the
                        // closed path: segment 0 at position 0 is tried as the last segment at its
                        // full length. Whichever lead-in starts closer to the moved toolpath's
                        // start point is used.
                        if (bestPosition == 0.0)
                        {
                            alternatives = new List<KeyValuePair<int, double>>();
                            int previousSegment = bestSegment - 1;
                            if (previousSegment < 0)
                                previousSegment = pass.Count - 1;
                            alternatives.Add(new KeyValuePair<int, double>(previousSegment, Methods.Length2D(pass[previousSegment])));
                        }
                        else if (bestPosition == Methods.Length2D(pass[bestSegment]))
                        {
                            alternatives = new List<KeyValuePair<int, double>>();
                            int nextSegment = bestSegment + 1;
                            if (nextSegment == pass.Count)
                                nextSegment = 0;
                            alternatives.Add(new KeyValuePair<int, double>(nextSegment, 0.0));
                        }
                        if (alternatives != null)
                        {
                            DPoint2D startPoint = toolpath.StartPoint.ToDPoint2D();
                            IList<DSegment2D> currentLeadin = pass.CalculateLeadin(bestSegment, bestPosition);
                            DPoint2D currentStart;
                            if (currentLeadin == null || currentLeadin.Count == 0)
                                currentStart = DataTools.Methods.GetPointOnToolPath(pass, bestSegment, bestPosition);
                            else
                                currentStart = currentLeadin[0].P1;
                            IList<DSegment2D> alternativeLeadin = pass.CalculateLeadin(alternatives[0].Key, alternatives[0].Value);
                            DPoint2D alternativeStart;
                            if (alternativeLeadin == null || alternativeLeadin.Count == 0)
                                alternativeStart = DataTools.Methods.GetPointOnToolPath(pass, alternatives[0].Key, alternatives[0].Value);
                            else
                                alternativeStart = alternativeLeadin[0].P1;
                            if (DPoint2D.Distance(startPoint, currentStart) > DPoint2D.Distance(startPoint, alternativeStart))
                            {
                                bestSegment = alternatives[0].Key;
                                bestPosition = alternatives[0].Value;
                            }
                        }
                        MoveLeadinHelper(currentShape, passIndices[i], bestSegment, bestPosition, leadin, leadout, m_pdataSet);
                    }
                }
            }
        }

        /// <summary>
        /// Other entities in the cut order on the same sheet, compared by EntityID to exclude this
        /// one and listed once each.
        /// </summary>
        public static List<Entity> GetShapesToAvoid(ClosedShape entity, ArtTSDataBase m_pdataSet)
        {
            List<Entity> shapesToAvoid = new List<Entity>();
            foreach (KeyValuePair<Entity, int> pair in m_pdataSet.CutOrder)
            {
                if (pair.Key.EntityID == entity.EntityID)
                    continue;
                if (pair.Key.SheetNumber == entity.SheetNumber && !shapesToAvoid.Contains(pair.Key))
                    shapesToAvoid.Add(pair.Key);
            }
            return shapesToAvoid;
        }

        /// <summary>
        /// Replaces the rapid link from the end of the start toolpath to the start of the end
        /// toolpath. The old link is removed first, then PathFinder2D searches a route within the
        /// sheet material's width and height using the start toolpath's cut width and a grid
        /// interval of 20.0, and the last solution is used. With no solution the method returns
        /// with the old link already removed. Link segments are shifted by the start shape's
        /// negated DX, DY and DZ and rotated by its negated DTheta before linking.
        /// </summary>
        public static void ReplaceLink(ArtTSDataBase m_pdataSet, StartPointData potentialStartPoint, StartPointData potentialEndPoint)
        {
            ClosedShape startShape = potentialStartPoint.Shape;
            ClosedShape endShape = potentialEndPoint.Shape;
            lock (startShape.ToolPathLockObject)
            {
                lock (endShape.ToolPathLockObject)
                {
                    int startIndex = potentialStartPoint.ToolpathingIndex;
                    int endIndex = potentialEndPoint.ToolpathingIndex;
                    m_pdataSet.DeLink(startShape, startIndex);
                    DPoint3D endPoint = startShape.GetClosedToolPath(startIndex).EndPoint;
                    Material material = Globals.GetWorkSheetMaterial(startShape.SheetNumber);
                    PathFinder2D pathFinder = new PathFinder2D(new DPoint2D(endPoint.X, endPoint.Y), startShape.GetClosedToolPath(startIndex).Strategy.GetCutWidth(), m_pdataSet, material.Width, material.Height);
                    pathFinder.GridInterval = 20.0;
                    DPoint3D startPoint = endShape.GetClosedToolPath(endIndex).StartPoint;
                    pathFinder.SetNewEnd(new DPoint2D(startPoint.X, startPoint.Y));
                    pathFinder.FindPath2(null);
                    if (pathFinder.SolutionsAvailable.Count == 0)
                        return;
                    IList<DPoint2D> solution = pathFinder.SolutionsAvailable[pathFinder.SolutionsAvailable.Count - 1];
                    if (solution == null)
                        return;

                    IList<DSegment2D> linkSegments = Methods.ConvertPointsToSegments(solution);
                    foreach (DSegment2D segment in linkSegments)
                    {
                        segment.Move(-potentialStartPoint.Shape.DX, -potentialStartPoint.Shape.DY, -potentialStartPoint.Shape.DZ);
                        segment.Rotate(-potentialStartPoint.Shape.DTheta);
                    }
                    ToolPathRegistry registry = new ToolPathRegistry(m_pdataSet);
                    ToolPathChain startChain = registry.FindNode(potentialStartPoint.Shape, potentialStartPoint.ToolpathingIndex);
                    ToolPathChain endChain = registry.FindNode(potentialEndPoint.Shape, potentialEndPoint.ToolpathingIndex);
                    m_pdataSet.Link(potentialStartPoint.Shape, potentialStartPoint.ToolpathingIndex, startChain.GetLastEntity(), potentialEndPoint.Shape, potentialEndPoint.ToolpathingIndex, endChain.GetLastEntity(), linkSegments);
                }
            }
        }

        /// <summary>
        /// Returns the total 2D length of the indexed toolpath, the cap used when restoring a
        /// bridge. Closed shapes, open contours and the AdditionalToolpaths of complex shapes are
        /// handled; any other entity throws InvalidCastException.
        /// </summary>
        public static double MaxBridgeLength(Entity entity, int toolPathIndex)
        {
            ToolPath toolPath;
            ClosedShape shape = entity as ClosedShape;
            if (shape != null)
            {
                toolPath = shape.GetClosedToolPath(toolPathIndex);
            }
            else
            {
                OpenContour contour = entity as OpenContour;
                if (contour != null)
                {
                    toolPath = contour.GetLinearToolPath(toolPathIndex);
                }
                else
                {
                    IComplexShape complexShape = entity as IComplexShape;
                    if (complexShape == null)
                        throw new InvalidCastException(StringLookup.wa(-147102414));
                    toolPath = complexShape.AdditionalToolpaths[toolPathIndex];
                }
            }
            return MaxBridgeLength(toolPath);
        }

        /// <summary>
        /// Sums the segment lengths: segments 3, 4 and 5 long give 12. The toolpath is cast to
        /// List&lt;DSegment2D&gt;, so it must be one.
        /// </summary>
        public static double MaxBridgeLength(ToolPath toolPath)
        {
            double length = 0.0;
            foreach (DSegment2D segment in (List<DSegment2D>)toolPath)
            {
                length += Methods.Length2D(segment);
            }
            return length;
        }
    }
}
