/*
 * Generates, regenerates and adjusts machining toolpaths for shapes held in an ArtTSDataBase. Each
 * entity is flattened through IComplexShape.ComponentShapes down to leaf shapes, a SegmentPath of
 * routes is built for each leaf from a ToolpathingStrategy, and each route becomes a
 * LinearToolPath or ClosedToolPath that is added to the database with its bridges and any cleanup
 * passes. Toolpath builders return (entity, toolpath index) pairs, which mergeChildOperations
 * later walks to place bridges when a strategy auto-places them. Retoolpathing methods record
 * existing bridges and leadins as locations, rebuild the paths, snap those locations back onto the
 * new paths and report what could not be placed again. Progress goes both to an IProgressReporter
 * and to three methods fetched by reflection, so initializeProgress must run before any of them is
 * invoked.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using ArtDataSet;
using SettingsData;
using ArtGeometry;
using CaldaRen;
using ArtMessageBox;
using DataTools;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Data;
using SettingsData.Toolpathing;
using ArtControlLibrary.DisplayComponent;

namespace ArtToolPath
{
    public class ToolPathingTool
    {
        /// <summary>
        /// Cached MethodInfo handles shared by all instances and static methods. They stay null
        /// until initializeProgress fills them, so every method that invokes them calls
        /// initializeProgress first.
        /// </summary>
        private static System.Reflection.MethodInfo setCreatingProgram = null,
            setTotalToolpathProgress = null, setLocalToolpathProgress = null;
        public double Depth;
        public int NumPasses;
        /// <summary>
        /// Database that receives every toolpath, bridge and removal made by the instance methods;
        /// the static methods take the database as a parameter instead.
        /// </summary>
        ArtTSDataBase m_dataSet;

        public ToolPathingTool(ArtTSDataBase db)
        {
			m_dataSet = db;
		}
        
        /// <summary>
        /// Looks up each public instance method by name on the Globals.MainInterface type, but only
        /// while its field is still null, so repeated calls do no work after the first successful
        /// lookup. If a lookup finds nothing the field stays null and the later Invoke on it throws
        /// NullReferenceException.
        /// </summary>
        private static void initializeProgress()
        {
            if (setLocalToolpathProgress == null)
                setLocalToolpathProgress = Globals.MainInterface.GetMethod("pj", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.Instance);
            if (setTotalToolpathProgress == null)
                setTotalToolpathProgress = Globals.MainInterface.GetMethod("pk", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.Instance);
            if (setCreatingProgram == null)
                setCreatingProgram = Globals.MainInterface.GetMethod("pl", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.Instance);
        }

		/// <summary>
		/// Reads the global value on every access, so a change to Globals.ToolpathingTolerance
		/// applies to the next path built; every geometry call here that takes a tolerance uses it.
		/// </summary>
		public static double ToolpathingTolerance
		{
			get
			{
				return Globals.ToolpathingTolerance;
			}
		}

        #region Main Functions

        /// <summary>
        /// gets a list of entities already selected and toolpaths each one
        /// </summary>
        /// <param name="strategy"></param>
        public void ToolPathSelection(ToolpathingStrategy strategy)
        {
			// Copies the live selection into a new list, so the loop in the overload iterates the
			// copy while toolpaths are being added to the database.
			this.ToolPathSelection(new List<Entity>(m_dataSet.Selection), strategy);
		}

        /// <summary>
        /// Toolpaths the list of entities given it.
        /// </summary>
        /// <param name="entities">The entities to toolpath.</param>
        /// <param name="strategy"></param>
        public void ToolPathSelection(List<Entity> entities, ToolpathingStrategy strategy)
        {
			// Invoke takes its arguments as an object array, so these arrays carry 0 for the
			// method held in setTotalToolpathProgress and true for the one held in
			// setLocalToolpathProgress.
			object[] setCutting = new object[] { 0 };
            object[] setCreating = new object[] { true };
            object[] setProgress;

            // Must come before the first Invoke below, since the three MethodInfo fields start out
            // null.
            initializeProgress();
            setTotalToolpathProgress.Invoke(Globals.MdiParent, setCutting);
            setLocalToolpathProgress.Invoke(Globals.MdiParent, setCreating);

            // Collects the (entity, toolpath index) pairs from every entity, so bridge placement
            // runs once after all toolpaths exist rather than per shape.
            List<KeyValuePair<Entity, int>> operationsSinceLastMerge = new List<KeyValuePair<Entity, int>>();

			int progressIndex = 0;
			int numEntities = entities.Count;
			// mergeChildOperations requests a reporter with the same key and then sets its own
			// title and description, so this reporter's text is set before any merging starts.
			IProgressReporter progress = ProgressReporter.GetProgressByKey("Toolpathing", true);
			progress.SetTitle("Toolpathing");
			progress.SetDescription("Toolpathing " + (entities.Count == 1 ? "1 shape" : entities.Count + " shapes"));
			progress.Show();
			foreach (Entity e in entities)
			{
				// progressIndex is 1-based, so the first shape is reported as "1 of N" and the
				// last as "N of N".
				progressIndex++;
				string message = "Toolpathing shape " + progressIndex + " of " + numEntities + StringLookup.fl(1654174349);
				progress.SetProgressText(message);

				setProgress = new object[] { message };
				setCreatingProgram.Invoke(Globals.MdiParent, setProgress);

				// toolpathEntity recurses into complex shapes and into a closed shape's holes and
				// open contours, returning one pair per toolpath it adds.
				operationsSinceLastMerge.AddRange(toolpathEntity(e, strategy));

				progress.SetProgress(progressIndex, numEntities);
				// The percentage is computed in float and truncated: shape 1 of 3 gives 1 / 3 *
				// 100 = 33.33, sent as 33, and the last shape always gives 100. With an empty list
				// the loop body never runs, so there is no division by zero.
				setTotalToolpathProgress.Invoke(Globals.MdiParent, new object[] { (int)((float)progressIndex / (float)numEntities * 100f) });

                // Lets pending window messages, including repaints of the progress displays, be
                // processed between shapes while this loop runs.
                Application.DoEvents();
			}

            // Runs after the loop so every pair refers to a toolpath already in the database; with
            // an empty list it still shows and closes its own progress display.
            mergeChildOperations(operationsSinceLastMerge);

            // Undoes the earlier settings: false goes to the method that received true, and an
            // empty string to the one that received the per-shape messages.
            setLocalToolpathProgress.Invoke(Globals.MdiParent, new object[] { false });
            setCreatingProgram.Invoke(Globals.MdiParent, new object[] { string.Empty });
			progress.Close();
        }

        /// <summary>
        /// Instance form that supplies this tool's database to the static merge.
        /// </summary>
        private void mergeChildOperations(IList<KeyValuePair<Entity, int>> entries)
        {
            mergeChildOperations(entries, m_dataSet);
        }

        /// <summary>
        /// For each (entity, toolpath index) pair whose toolpath strategy has AutoPlaceBridges set,
        /// places bridges along that toolpath: one bridge at the cut start when BridgesInterval is
        /// zero, otherwise one every BridgesInterval units of 2D length. Pairs whose strategy does
        /// not auto-place are skipped after their progress update. Bridges go through AddBridge, so
        /// matching bridges are also projected onto the toolpath's cleanup passes.
        /// </summary>
        private static void mergeChildOperations(IList<KeyValuePair<Entity, int>> entries, ArtTSDataBase db)
        {
			IProgressReporter progress = ProgressReporter.GetProgressByKey("Toolpathing", true);
			progress.SetTitle("Merging Child Toolpaths");
			progress.SetDescription("Merging child toolpaths into parent shapes for " + entries.Count + " children");
			progress.Show(200);
			// Needed because this static method is also entered from RetoolpathSelection, which
			// does not go through ToolPathSelection.
			initializeProgress();

            int index = 0;
            int count = entries.Count;
            LinearToolPath parms;

			foreach ( KeyValuePair<Entity, int> e in entries )
			{
                // index is 1-based like progressIndex in ToolPathSelection, giving 100 percent on
                // the last entry.
                index++;
                progress.SetProgress(index, count);
                progress.SetProgressText("Adding merged toolpaths " + index + " of " + count + StringLookup.fl(1654174349));

                string msg = StringLookup.fl(1654180275) + index + " of " + count + StringLookup.fl(1654174349);

                object[] setValues = new object[] { msg };
                setCreatingProgram.Invoke(Globals.MdiParent, setValues);
                setTotalToolpathProgress.Invoke(Globals.MdiParent, new object[] { (int)((float)index / (float)count * 100f) });

				// The cast requires the stored toolpath to be a LinearToolPath; the closed-path
				// cases below are told apart with is and as tests on ClosedToolPath.
				parms = (LinearToolPath)e.Key.GetToolPath(e.Value);
				if (parms.Strategy.AutoPlaceBridges == false)
					continue;

                if (parms is ClosedToolPath)
                {
                    System.Reflection.PropertyInfo rev = (parms.Strategy.MainTool).GetType().GetProperty(ToolParameter.ReverseDirection.Name);
                    if (rev != null)
                    {
                        bool reverse = (bool)rev.GetValue(parms.Strategy.MainTool, null);
                    }
                }

                // bridge is the strategy's own Bridge settings object: the zero-interval branch
                // sets its position in place and passes it directly, while the interval branch
                // copies it for each bridge with new Bridge(bridge).
                Bridge bridge = parms.Strategy.BridgesSettings;
                double step = parms.Strategy.BridgesInterval;
                // An interval of exactly zero means a single bridge, placed where cutting starts
                // or, for a V-cut reverse path, so that it finishes at the end of the path.
                if (step == 0d)
                {
                    ClosedToolPath ctp = parms as ClosedToolPath;
                    if (ctp != null)
                    {
                        // A V-cut reverse path gets its bridge ending at the path's end: it starts
                        // bridge.Length before the end, measured from the closed path's start
                        // point. For a 100-unit path and a 5-unit bridge, GetNextPoint walks 95
                        // units from the start segment and position.
                        if (parms.IsVCutReversePath)
                        {
                            double end = ArtGeometry.Methods.Length2D(parms) - bridge.Length;
                            int segment;
                            double position;
                            ToolPath.GetNextPoint(parms, ctp.StartSegmentNumber, ctp.StartPositionOnSegment, end, out segment, out position);
                            bridge.Segment = segment;
                            bridge.StartPosition = position;
                        }
                        else
                        {
                            // Forward closed path: the bridge starts exactly at the closed path's
                            // start segment and position.
                            bridge.StartPosition = ctp.StartPositionOnSegment;
                            bridge.Segment = ctp.StartSegmentNumber;
                        }
                    }
                    else if (parms.IsVCutReversePath)
                    {
                        // Open path in reverse: the same end-aligned placement, but measured from
                        // segment 0, position 0, because only closed paths carry a separate start
                        // point here.
                        double end = ArtGeometry.Methods.Length2D(parms) - bridge.Length;
                        int segment;
                        double position;
                        ToolPath.GetNextPoint(parms, 0, 0d, end, out segment, out position);
                        bridge.Segment = segment;
                        bridge.StartPosition = position;
                    }
                    else
                    {
                        // Open forward path: the bridge begins at the very start of segment 0.
                        bridge.StartPosition = 0d;
                        bridge.Segment = 0;
                    }
                    // Goes through AddBridge rather than the database directly, so the bridge is
                    // also mirrored onto any cleanup pass that keeps bridges.
                    AddBridge(db, e.Key, e.Value, bridge);
                }
                else
                {
                    ClosedToolPath ctp = parms as ClosedToolPath;
                    // Total 2D length of the toolpath; bridges are laid at offsets 0, step, 2*step
                    // and so on while the offset stays below it.
                    double length = ArtGeometry.Methods.Length2D(parms);
                    double additionalSpace = 0d;

                    // For an open reverse path the bridge pattern is shifted so that it lines up
                    // with the far end. With length 23, step 10 and bridge length 2, wholeSteps =
                    // 2 and additionalSpace = 23 - 20 - 2 = 1, so bridges start at 1, 11 and 21
                    // and the last one ends exactly at 23. The shift can be negative, which the
                    // open reverse branch below handles.
                    if (ctp == null && parms.IsVCutReversePath)
                    {
                        double wholeSteps = Math.Floor(length / step);
                        additionalSpace = length - (wholeSteps * step) - bridge.Length;
                    }

                    // With length 23 and step 10 the loop runs for d = 0, 10 and 20, giving three
                    // bridges before any clipping.
                    for (double d = 0; d < length; d += step)
                    {
                        // Each bridge is a copy of the strategy's settings, so later changes to
                        // one bridge's position or length leave the template unchanged.
                        Bridge newBridge = new Bridge(bridge);
                        // Closed reverse path: offsets are mirrored, so the bridge for offset d
                        // starts at length - bridge.Length - d from the start point and the first
                        // bridge ends exactly at the path's end. For length 50, bridge length 4
                        // and d = 10 the start is 36 units along.
                        if (ctp != null && parms.IsVCutReversePath)
                        {
                            double start = length - bridge.Length - d;
                            int segment;
                            double position;
                            ToolPath.GetNextPoint(parms, ctp.StartSegmentNumber, ctp.StartPositionOnSegment, start, out segment, out position);
                            newBridge.Segment = segment;
                            newBridge.StartPosition = position;
                        }
                        else if (ctp != null)
                        {
                            if (parms.IsVCutReversePath)
                            {
                                int segment;
                                double position;
                                ToolPath.GetNextPoint(parms, 0, 0d, d + additionalSpace, out segment, out position);
                                newBridge.Segment = segment;
                                newBridge.StartPosition = position;
                            }
                            else
                            {
                                int segment;
                                double position;
                                // Closed forward path: offsets are measured from the closed path's
                                // start segment and position rather than from segment 0.
                                ToolPath.GetNextPoint(parms, ctp.StartSegmentNumber, ctp.StartPositionOnSegment, d, out segment, out position);
                                newBridge.Segment = segment;
                                newBridge.StartPosition = position;
                            }
                        }
                        else if (parms.IsVCutReversePath)
                        {
                            // A negative shift can push the first bridge before the path's start;
                            // if the bridge would also end at or before 0 it is skipped. For
                            // example a shift of -1.5 with bridge length 1 gives -1.5 <= -1, so
                            // nothing is added for d = 0.
                            if (d + additionalSpace <= -bridge.Length)
                                continue;

                            // A bridge that straddles the start is clipped to begin at 0 with only
                            // its remaining length: shift -1 and bridge length 3 give a bridge of
                            // 3 + 0 - 1 = 2 units at segment 0, position 0.
                            if (d + additionalSpace < 0)
                            {
                                newBridge.Segment = 0;
                                newBridge.StartPosition = 0d;
                                newBridge.Length = bridge.Length + d + additionalSpace;
                            }
                            else
                            {
                                int segment;
                                double position;
                                ToolPath.GetNextPoint(parms, 0, 0d, d + additionalSpace, out segment, out position);
                                newBridge.Segment = segment;
                                newBridge.StartPosition = position;
                            }
                        }
                        else
                        {
                            int segment;
                            double position;
                            // Open forward path: the bridge starts d units from the beginning of
                            // segment 0.
                            ToolPath.GetNextPoint(parms, 0, 0d, d, out segment, out position);
                            newBridge.Segment = segment;
                            newBridge.StartPosition = position;

                            // remainingLength is the length of path left after the bridge start:
                            // every segment after newBridge.Segment in full, plus the part of that
                            // segment beyond StartPosition. The casts require the toolpath to be a
                            // List<DSegment2D>.
                            double remainingLength = ArtGeometry.Methods.Length2D(((List<DSegment2D>)parms).GetRange(newBridge.Segment + 1, ((List<DSegment2D>)parms).Count - newBridge.Segment - 1));
                            remainingLength += ArtGeometry.Methods.Length2D(ArtGeometry.Methods.GetRemainderAfter2D(((List<DSegment2D>)parms)[newBridge.Segment], newBridge.StartPosition));

                            // A bridge that would run past the end of an open path is shortened to
                            // fit and dropped when nothing remains; 3 units left for a 5-unit
                            // bridge give a 3-unit bridge.
                            if (remainingLength < newBridge.Length)
                            {
                                newBridge.Length = remainingLength;
                                if (newBridge.Length <= 0d)
                                    continue;
                            }
                        }
                        AddBridge(db, e.Key, e.Value, newBridge);
                    }
                }
			}

            // Same reset as at the end of ToolPathSelection; when called from there the reset is
            // simply sent twice with the same values.
            setLocalToolpathProgress.Invoke(Globals.MdiParent, new object[] { false });
            setCreatingProgram.Invoke(Globals.MdiParent, new object[] { string.Empty });
			progress.Close();
        }

        /// <summary>
        /// gets a list of entities already selected and drill toolpaths each one
        /// </summary>
        /// <param name="strategy"></param>
        public void DrillToolPathSelection(ToolpathingStrategy strategy)
        {
            // Copies the selection like ToolPathSelection; unlike it, drill toolpathing here
            // reports no progress and does no bridge merging.
            this.DrillToolPathSelection(new List<Entity>(m_dataSet.Selection), strategy);
        }

        /// <summary>
        /// Drill Toolpaths the list of entities given it.
        /// </summary>
        /// <param name="entities">The entities to toolpath.</param>
        /// <param name="strategy"></param>
        public void DrillToolPathSelection(List<Entity> entities, ToolpathingStrategy strategy)
        {
            // Each entity is drilled independently; drillToolpathEntity handles complex shapes,
            // holes and open contours itself.
            foreach (Entity e in entities)
                drillToolpathEntity(e, strategy);
        }

        /// <summary>
        /// gets a list of selected text entities and toolpaths each one
        /// </summary>
        public void ToolpathSelectedText(ToolpathingStrategy strategy)
        {
            // Works on a copy of the current selection, so the live selection is not iterated
            // directly.
            ToolpathSelectedText(new List<Entity>(m_dataSet.Selection), strategy);
        }

        /// <summary>
        /// Toolpaths the list of entities given it.
        /// </summary>
        /// <param name="entities">The entities to toolpath.</param>
        /// <param name="strategy"></param>
        public void ToolpathSelectedText(List<Entity> entities, ToolpathingStrategy strategy)
        {
            Entity e;
            // Only SimpleText entities are gathered; every other type is ignored, including
            // complex shapes, whose children are not searched for text.
            List<SimpleText> texts = new List<SimpleText>();
            foreach (Entity ent in entities)
            {
                e = ent;
                SimpleText text = e as SimpleText;
                if (text == null)
                    continue;
                texts.Add(text);
            }

            foreach (SimpleText t in texts)
            {
                // The first InvalidOperationException, thrown when the tool lacks a required
                // parameter, is shown to the user and ends the loop, so later texts get no
                // toolpath while texts already done keep theirs.
                try
                {
                    ToolpathTextEntity(t, strategy);
                }
                catch (InvalidOperationException ex)
                {
                    MessageBoxEx.Show(ex.Message, "Text Toolpathing Error");
                    break;
                }
            }
        }

        /// <summary>
        /// Builds a text toolpath as one straight line from the text's base location along its
        /// angle, with a length estimated from character count, cut width and the tool's text width
        /// ratio. The text itself is written, quoted, into the PrinterText property of the
        /// toolpath's strategy tool. The tool must expose PrinterText, CutWidth and TextWidthRatio
        /// properties, otherwise an InvalidOperationException is thrown before anything is added to
        /// the database.
        /// </summary>
        private void ToolpathTextEntity(SimpleText entity, ToolpathingStrategy workingStrategy)
        {
            // Resets the caller's strategy depth against this text's sheet material before it is
            // copied, so the copy carries the updated depth.
            setDepthMaterialThickness(entity, workingStrategy);

            LinearToolPath linearToolPath = new LinearToolPath();
            linearToolPath.Strategy = new ToolpathingStrategy(workingStrategy);

            // Properties are looked up on the type of the working strategy's tool, but the text
            // value below is set on the tool of the new toolpath's strategy.
            System.Reflection.PropertyInfo mainPrinterTextProp = ((ToolpathingStrategy)workingStrategy).MainTool.GetType().GetProperty(ToolParameter.PrinterText.Name);
            if (mainPrinterTextProp == null)
                throw new InvalidOperationException(StringLookup.fl(1654180214));

            // The value is wrapped in double quotes, so the text abc is stored as "abc".
            mainPrinterTextProp.SetValue(linearToolPath.Strategy.MainTool, "\"" + entity.Text + "\"", null);

            System.Reflection.PropertyInfo extraSpacesProperty = ((ToolpathingStrategy)workingStrategy).MainTool.GetType().GetProperty(ToolParameter.ExtraSpaces.Name);
            double extraSpacesMultiple = 1;
            if (extraSpacesProperty != null)
            {
                extraSpacesMultiple = ((double)extraSpacesProperty.GetValue(((ToolpathingStrategy)workingStrategy).MainTool, null) + entity.Text.Length) / entity.Text.Length;
                if (double.IsNaN(extraSpacesMultiple) || double.IsInfinity(extraSpacesMultiple))
                    extraSpacesMultiple = 1;
            }

            System.Reflection.PropertyInfo cutWidthProperty = ((ToolpathingStrategy)workingStrategy).MainTool.GetType().GetProperty(ToolParameter.CutWidth.Name);
            if (cutWidthProperty == null)
                throw new InvalidOperationException(StringLookup.fl(1654180083));
            // The cast requires CutWidth to hold a double; any other type throws
            // InvalidCastException.
            double cutWidth = (double)cutWidthProperty.GetValue(((ToolpathingStrategy)workingStrategy).MainTool, null);

            System.Reflection.PropertyInfo textWidthRatioProperty = ((ToolpathingStrategy)workingStrategy).MainTool.GetType().GetProperty(ToolParameter.TextWidthRatio.Name);
            if (textWidthRatioProperty == null)
                throw new InvalidOperationException(StringLookup.fl(1654179852));
            double textWidthRatio = (double)textWidthRatioProperty.GetValue(((ToolpathingStrategy)workingStrategy).MainTool, null);

            // Estimated text length: 5 characters with cut width 2 and ratio 0.6 give a 6-unit
            // line before the extra-spaces multiple is applied.
            double textLength = entity.Text.Length * cutWidth * textWidthRatio;
            DPoint2D startPosition = entity.BaseLocation;
            // The angle is stored in degrees and converted to radians for the direction vector, so
            // an Angle of 90 becomes π/2.
            Vector2D toolpathingVector = new Vector2D((Math.PI * entity.Angle) / 180);
            // End point = start + direction * textLength * extraSpacesMultiple, giving a single
            // line segment for the whole text.
            DPoint2D endPosition = new DPoint2D(startPosition.ToVector2D().Plus(toolpathingVector.Times(textLength).Times(extraSpacesMultiple)));
            ((List<DSegment2D>)linearToolPath).Add(new DLine2D(startPosition, endPosition));

            m_dataSet.AddTextToolpath(linearToolPath, entity);
        }

        /// <summary>
        /// Resets the given strategy's depth to the thickness of the material on the entity's
        /// sheet. It changes the strategy object itself, which is why each entity resets it before
        /// the strategy is used or copied.
        /// </summary>
        private void setDepthMaterialThickness(Entity entity, ToolpathingStrategy strategy)
        {
            double oldThickness = Globals.GetWorkSheetMaterial(entity.SheetNumber).Thickness;
            strategy.ResetMaterialDepth(oldThickness);
        }

        #endregion

        #region Private Functions

        /// <summary>
        /// Flattens the list to leaf shapes, removes every non-drill toolpath from each leaf that
        /// already has toolpaths (for a closed shape also from its open contours and holes), and
        /// rebuilds it with the given strategy. Leaves with no toolpaths are left untoolpathed, and
        /// leaves that are neither closed shapes nor open contours are ignored. Returns the new
        /// (entity, index) pairs for later bridge merging.
        /// </summary>
        public IList<KeyValuePair<Entity, int>> ReToolPathSelectionHelper(IList<Entity> list, ToolpathingStrategy strategy)
        {
            IComplexShape entity;
            Entity e;

            List<KeyValuePair<Entity, int>> operationsSinceLastMerge = new List<KeyValuePair<Entity, int>>();

            List<Entity> newList = new List<Entity>(list);
            List<Entity> combinedList = new List<Entity>();

            // Depth-first flattening: a complex shape at the front is replaced by its components
            // inserted at the front, so [A(B, C), D] becomes [B, C, D] and the leaf order follows
            // the original nesting.
            while (newList.Count > 0)
            {
                entity = newList[0] as IComplexShape;
                if (entity == null)
                {
                    combinedList.Add(newList[0]);
                    newList.RemoveAt(0);
                    continue;
                }
                newList.RemoveAt(0);
                newList.InsertRange(0, entity.ComponentShapes);
            }

            foreach (Entity leafEntity in combinedList)
            {
                e = leafEntity;

                ClosedShape closedParent = e as ClosedShape;
                if (closedParent != null && closedParent.ToolPaths.Count > 0)
                {
                    // Indices run downwards so that removing index i does not shift the indices
                    // still to be visited.
                    for (int i = closedParent.ToolPaths.Count - 1; i >= 0; i--)
                    {
                        if (!((ClosedToolPath)closedParent.ToolPaths[i]).IsDrillToolpath)
                            m_dataSet.RemoveToolPath(closedParent, i);
                    }

                    foreach (OpenContour oc in closedParent.OpenContours)
                    {
                        for (int i = oc.ToolPaths.Count - 1; i >= 0; i--)
                        {
                            if (!oc.ToolPaths[i].IsDrillToolpath)
                                m_dataSet.RemoveToolPath(oc, i);
                        }
                    }

                    foreach (ClosedShape hole in closedParent.Holes)
                    {
                        for (int i = hole.ToolPaths.Count - 1; i >= 0; i--)
                        {
                            if (!((LinearToolPath)hole.ToolPaths[i]).IsDrillToolpath)
                                m_dataSet.RemoveToolPath(hole, i);
                        }
                    }

                    // The two-argument toolpathEntity passes true for holes and open contours, so
                    // their paths, removed above, are rebuilt along with the outline.
                    operationsSinceLastMerge.AddRange(toolpathEntity(e, strategy));
                    continue;
                }

                // An open contour reaching here is rebuilt only if it already had toolpaths,
                // keeping its drill toolpaths.
                OpenContour openShape = e as OpenContour;
                if (openShape != null && openShape.ToolPaths.Count > 0)
                {
                    for (int i = openShape.ToolPaths.Count - 1; i >= 0; i--)
                    {
                        if (!openShape.ToolPaths[i].IsDrillToolpath)
                            m_dataSet.RemoveToolPath(openShape, i);
                    }
                    operationsSinceLastMerge.AddRange(toolpathEntity(e, strategy));
                }
            }
            return operationsSinceLastMerge;
        }

        /// <summary>
        /// Counterpart of ReToolPathSelectionHelper that removes only drill toolpaths from leaves
        /// that have toolpaths, then drill-toolpaths every entity in the original list, including
        /// those that had none. The returned list is always empty, since drilling produces no merge
        /// operations.
        /// </summary>
        public IList<KeyValuePair<Entity, int>> ReDrillToolPathSelectionHelper(IList<Entity> list, ToolpathingStrategy strategy)
        {
            IComplexShape entity;
            Entity e;

            List<KeyValuePair<Entity, int>> operationsSinceLastMerge = new List<KeyValuePair<Entity, int>>();

            List<Entity> newList = new List<Entity>(list);
            List<Entity> combinedList = new List<Entity>();

            while (newList.Count > 0)
            {
                entity = newList[0] as IComplexShape;
                if (entity == null)
                {
                    combinedList.Add(newList[0]);
                    newList.RemoveAt(0);
                    continue;
                }
                newList.RemoveAt(0);
                newList.InsertRange(0, entity.ComponentShapes);
            }

            foreach (Entity leafEntity in combinedList)
            {
                e = leafEntity;
                ClosedShape closedParent = e as ClosedShape;
                if (closedParent != null && closedParent.ToolPaths.Count > 0)
                {
                    for (int i = closedParent.ToolPaths.Count - 1; i >= 0; i--)
                    {
                        // The test here keeps non-drill toolpaths and removes drill ones, the
                        // reverse of ReToolPathSelectionHelper.
                        if (((ClosedToolPath)closedParent.ToolPaths[i]).IsDrillToolpath)
                            m_dataSet.RemoveToolPath(closedParent, i);
                    }

                    foreach (OpenContour oc in closedParent.OpenContours)
                    {
                        for (int i = oc.ToolPaths.Count - 1; i >= 0; i--)
                        {
                            if (oc.ToolPaths[i].IsDrillToolpath)
                                m_dataSet.RemoveToolPath(oc, i);
                        }
                    }

                    foreach (ClosedShape hole in closedParent.Holes)
                    {
                        for (int i = hole.ToolPaths.Count - 1; i >= 0; i--)
                        {
                            if (((LinearToolPath)hole.ToolPaths[i]).IsDrillToolpath)
                                m_dataSet.RemoveToolPath(hole, i);
                        }
                    }
                    continue;
                }

                OpenContour openShape = e as OpenContour;
                if (openShape != null && openShape.ToolPaths.Count > 0)
                {
                    for (int i = openShape.ToolPaths.Count - 1; i >= 0; i--)
                    {
                        if (openShape.ToolPaths[i].IsDrillToolpath)
                            m_dataSet.RemoveToolPath(openShape, i);
                    }
                }
            }

            // Uses the original list rather than the flattened leaves, since drillToolpathEntity
            // does its own recursion into complex shapes.
            foreach (Entity selectedEntity in list)
            {
                drillToolpathEntity(selectedEntity, strategy);
            }
            return operationsSinceLastMerge;
        }

        public void ReTextToolPathSelection(ToolpathingStrategy strategy)
        {
            this.ReTextToolPathSelection(new List<Entity>(m_dataSet.Selection), strategy);
        }

        /// <summary>
        /// Walks the entities depth-first, expanding complex shapes in place, and regenerates text
        /// toolpaths only for SimpleText entities that already have at least one.
        /// </summary>
        public void ReTextToolPathSelection(List<Entity> entities, ToolpathingStrategy strategy)
        {
            List<Entity> newList = new List<Entity>(entities);
            while (newList.Count > 0)
            {
                Entity e = newList[0];
                newList.RemoveAt(0);
                SimpleText text = e as SimpleText;
                if (text != null)
                {
                    if (text.TextToolPaths.Count > 0)
                    {
                        // The count is taken first and index 0 removed that many times, because
                        // the collection shrinks with each removal.
                        int count = text.TextToolPaths.Count;
                        for (int i = 0; i < count; i++)
                        {
                            m_dataSet.RemoveToolPath(text, 0);
                        }

                        try
                        {
                            ToolpathTextEntity(text, strategy);
                        }
                        catch (InvalidOperationException ex)
                        {
                            MessageBoxEx.Show(ex.Message, "Text Toolpathing Error");
                            // break leaves the whole while loop, so any remaining entities are not
                            // processed.
                            break;
                        }
                    }
                    // Text entities are never expanded further, whether or not they had toolpaths.
                    continue;
                }
                IComplexShape complex = e as IComplexShape;
                if (complex != null)
                    newList.InsertRange(0, complex.ComponentShapes);
            }
        }

        private IList<KeyValuePair<Entity, int>> toolpathEntity(Entity entity, ToolpathingStrategy strategy)
        {
            // Defaults to also toolpathing a closed shape's holes and open contours.
            return toolpathEntity(entity, strategy, true);
        }

        /// <summary>
        /// Builds the toolpaths for one entity with the strategy and adds them to the database,
        /// recursing into complex shapes' components and, when toolpathHolesAndOpenContours is
        /// true, into a closed shape's holes and open contours before its outline. Geometry comes
        /// from a centre-line copy of the raw segments (centre-line engraving without an effective
        /// cleanup offset) or from SegmentPathHandler.CreatePath2. Each route becomes one toolpath
        /// returned as an (entity, index) pair, bridges for route n come from bridgesPerRoute[n-1]
        /// when present, and cleanup passes are added last.
        /// </summary>
        private IList<KeyValuePair<Entity, int>> toolpathEntity(Entity entity, ToolpathingStrategy strategy, bool toolpathHolesAndOpenContours)
        {
            IComplexShape parent = entity as IComplexShape;
            if (parent != null)
            {
                List<KeyValuePair<Entity, int>> complexEntities = new List<KeyValuePair<Entity, int>>();
                Entity child;
                foreach (Entity ent in parent.ComponentShapes)
                {
                    child = ent;
                    complexEntities.AddRange(toolpathEntity(child, strategy, toolpathHolesAndOpenContours));
                }
                return complexEntities;
            }

            // Changes the strategy's depth before any copy of it is stored in a toolpath.
            setDepthMaterialThickness(entity, strategy);

            SegmentPath generatedPath;
            IList<IList<Bridge>> bridgesPerRoute;
            // Centre-line engraving follows the shape's own segments unless a cleanup pass with a
            // non-zero offset is requested; then the general path builder is used instead.
            if (strategy.CentreLineEngraving && (strategy.CleanupPassParameters == null || !strategy.CleanupPassParameters.HasCleanupPass || strategy.CleanupPassParameters.CleanupOffset == 0d))
            {
                generatedPath = new SegmentPath();
                generatedPath.Routes = new List<IList<DSegment2D>>();
                IList<DSegment2D> centreLine = DSegment2D.Duplicate(entity.RawSegments);
                // For a closed shape the copy is passed through DSegment2D.Swap whenever
                // IsCounterClockwise equals IsOutsideShape, so outside and inside shapes end up
                // with opposite winding.
                if (entity is ClosedShape && DSegment2D.IsCounterClockwise(centreLine) == entity.IsOutsideShape)
                    DSegment2D.Swap(centreLine);
                // Routes[0] is a further duplicate, so the corner processing below can change it
                // while centreLine stays as it was for building the reverse route.
                generatedPath.Routes.Add(DSegment2D.Duplicate(centreLine));

                bool reverseDirection = false;
                // Each optional tool parameter falls back to a default when the tool type lacks it
                // or holds another type: reverse direction false, leading and trailing offsets 0,
                // minimum corner angle 0.5 and V-cut false.
                object value = ToolParameter.GetPropertyValue(strategy.MainTool, ToolParameter.ReverseDirection.Name, typeof(bool));
                if (value != null)
                    reverseDirection = (bool)value;

                double leadingOffset = 0d;
                System.Reflection.PropertyInfo leadingOffsetProperty = strategy.MainTool.GetType().GetProperty(ToolParameter.LeadingOffset.Name);
                if (leadingOffsetProperty != null)
                {
                    object offset = leadingOffsetProperty.GetValue(strategy.MainTool, null);
                    if (offset is double)
                        leadingOffset = (double)offset;
                }

                double trailingOffset = 0d;
                System.Reflection.PropertyInfo trailingOffsetProperty = strategy.MainTool.GetType().GetProperty(ToolParameter.TrailingOffset.Name);
                if (trailingOffsetProperty != null)
                {
                    object offset = trailingOffsetProperty.GetValue(strategy.MainTool, null);
                    if (offset is double)
                        trailingOffset = (double)offset;
                }

                double minimumCornerAngle = 0.5;
                System.Reflection.PropertyInfo cornerAngleProperty = strategy.MainTool.GetType().GetProperty(ToolParameter.MinimumCornerAngle.Name);
                if (cornerAngleProperty != null)
                {
                    object angle = cornerAngleProperty.GetValue(strategy.MainTool, null);
                    if (angle is double)
                        minimumCornerAngle = (double)angle;
                }

                bool centreLineVCut = false;
                if (strategy.MainTool.GetType().GetProperty(ToolParameter.VCut.Name) != null)
                {
                    value = ToolParameter.GetPropertyValue(strategy.MainTool, ToolParameter.VCut.Name, typeof(bool));
                    if (value != null)
                        centreLineVCut = (bool)value;
                }

                IList<SegmentPath.SegmentLiftRange> liftRanges;
                // Processes the route's inside corners and returns lift ranges, which
                // SegmentPathHandler.Convert turns into the bridge list for route 0.
                SegmentPath.AddSharpKnifeInsideCorners(generatedPath.Routes[0], entity.RawSegments, entity.IsOutsideShape, entity is OpenContour, leadingOffset, trailingOffset, minimumCornerAngle, ToolpathingTolerance, reverseDirection, centreLineVCut, true, out liftRanges);
                bridgesPerRoute = new List<IList<Bridge>>();
                bridgesPerRoute.Add(SegmentPathHandler.Convert(liftRanges));
                // A centre-line V-cut adds a second route over the same line in the other
                // direction, processed with the opposite reverse flag and marked true in Reverse
                // so it becomes the V-cut reverse path.
                if (centreLineVCut)
                {
                    IList<DSegment2D> reversedLine = DSegment2D.Duplicate(centreLine);
                    DSegment2D.Swap(reversedLine);
                    generatedPath.Routes.Add(reversedLine);
                    SegmentPath.AddSharpKnifeInsideCorners(generatedPath.Routes[1], entity.RawSegments, entity.IsOutsideShape, entity is OpenContour, leadingOffset, trailingOffset, minimumCornerAngle, ToolpathingTolerance, !reverseDirection, centreLineVCut, false, out liftRanges);
                    bridgesPerRoute.Add(SegmentPathHandler.Convert(liftRanges));
                    generatedPath.Reverse = new List<bool>();
                    generatedPath.Reverse.Add(false);
                    generatedPath.Reverse.Add(true);
                }
            }
            else
            {
                generatedPath = SegmentPathHandler.CreatePath2(strategy, ToolpathingTolerance, entity, out bridgesPerRoute);
            }

            // Empty routes are removed from the end backwards so the indices still to be checked
            // stay valid.
            for (int r = generatedPath.Routes.Count - 1; r >= 0; r--)
            {
                if (generatedPath.Routes[r].Count == 0)
                    generatedPath.Routes.RemoveAt(r);
            }

            List<KeyValuePair<Entity, int>> results = new List<KeyValuePair<Entity, int>>();

            // No usable route means no toolpaths and an empty result.
            if (generatedPath == null || generatedPath.Routes == null || generatedPath.Routes.Count == 0)
                return results;

            // Missing leadin or leadout settings are filled with type None on the strategy itself,
            // so later toolpaths and copies see non-null values.
            if (strategy.Leadin == null)
            {
                strategy.Leadin = new LeadinParameters();
                strategy.Leadin.Type = LeadinType.None;
            }

            if (strategy.Leadout == null)
            {
                strategy.Leadout = new LeadoutParameters();
                strategy.Leadout.Type = LeadinType.None;
            }

            if ((entity as OpenContour) != null)
            {
                // Open contours are skipped entirely when the strategy disables them.
                if (!strategy.ToolpathOpenContours)
                    return new List<KeyValuePair<Entity, int>>();

                List<LinearToolPath> addedToolpaths = new List<LinearToolPath>();
                // baseCount is the contour's toolpath count before adding, so the returned indices
                // are baseCount, baseCount + 1 and so on, one per route in order.
                int baseCount = ((OpenContour)entity).RawToolPaths.Count;
                int index = 0;
                int reverseIndex = 0;
                foreach (List<DSegment2D> route in generatedPath.Routes)
                {
                    index++;
                    LinearToolPath tp = new LinearToolPath();
                    tp.AddRange(route);
                    tp.Strategy = new ToolpathingStrategy(strategy);

                    // Reverse is only set by the centre-line V-cut branch above, with one flag per
                    // route in route order.
                    if (generatedPath.Reverse != null)
                        tp.IsVCutReversePath = generatedPath.Reverse[reverseIndex];
                    m_dataSet.AddToolPath(tp, (OpenContour)entity);
                    addedToolpaths.Add(tp);

                    results.Add(new KeyValuePair<Entity, int>(entity, baseCount++));
                    reverseIndex++;

                    // Bridges attach to the last raw toolpath, which is the one just added for
                    // this route.
                    if (bridgesPerRoute.Count >= index)
                    {
                        foreach (Bridge bridge in bridgesPerRoute[index - 1])
                            m_dataSet.AddBridge(entity, ((OpenContour)entity).RawToolPaths.Count - 1, bridge);
                    }
                }
                // Open contours get their cleanup passes here and return before the closed-shape
                // code.
                AddCleanupPass(strategy, entity, addedToolpaths);
                return results;
            }

            // Children are toolpathed before the outline, so their pairs come first in results;
            // retoolpathing callers pass false to leave the children's paths as they are.
            if (toolpathHolesAndOpenContours)
            {
                foreach (ClosedShape hole in ((ClosedShape)entity).Holes)
                    results.AddRange(toolpathEntity(hole, strategy, toolpathHolesAndOpenContours));

                foreach (OpenContour openShape in ((ClosedShape)entity).OpenContours)
                    results.AddRange(toolpathEntity(openShape, strategy, toolpathHolesAndOpenContours));
            }

            List<LinearToolPath> addedClosedToolpaths = new List<LinearToolPath>();
            // Toolpath count before adding, giving the returned indices closedBaseCount,
            // closedBaseCount + 1 and so on.
            int closedBaseCount = ((ClosedShape)entity).ToolPaths.Count;
            bool VCutVariant = false;
            // The VCut flag is read when there are exactly two routes or the tool declares a VCut
            // property; a null value from GetPropertyValue leaves it false.
            if (generatedPath.Routes.Count == 2 || (strategy.MainTool.GetType().GetProperty(ToolParameter.VCut.Name) != null))
            {
                object vCutValue = ToolParameter.GetPropertyValue(strategy.MainTool, ToolParameter.VCut.Name, typeof(bool));
                if (vCutValue != null)
                    VCutVariant = (bool)vCutValue;
            }
            // V-cut on a closed shape makes two toolpaths: route 0 is the forward cut with copies
            // of the strategy's leadin and leadout, and route 1 is the reverse cut with leadin and
            // leadout of type None.
            if (VCutVariant && generatedPath.Routes.Count > 1)
            {
                IList<DSegment2D> outersegs = generatedPath.Routes[0];
                int minIndex = 0;

                // Without bridge data the route is rotated by removeLeadins so its lowest segment
                // comes first and index 0 is used. With bridges the order is kept, since rotation
                // would change the segment numbers the bridges refer to, and minIndex points to
                // that segment instead.
                if (bridgesPerRoute.Count == 0)
                {
                    removeLeadins(outersegs);
                }
                else
                {
                    DSegment2D temp = outersegs[0];
                    // The score sums X and Y of both endpoints and the midpoint, favouring
                    // segments toward the lower left; ties keep the earlier segment because the
                    // comparison is strict.
                    double min = temp.P1.X + temp.P1.Y + temp.P2.X + temp.P2.Y + temp.Midpoint.X + temp.Midpoint.Y;
                    int i = 0;
                    for (int j = 1; j < outersegs.Count; j++)
                    {
                        temp = outersegs[j];
                        double other = temp.P1.X + temp.P1.Y + temp.P2.X + temp.P2.Y + temp.Midpoint.X + temp.Midpoint.Y;
                        if (other < min)
                        {
                            min = other;
                            i = j;
                        }
                    }
                    minIndex = i;
                }

                // Half the start segment's length; AddCleanupPass passes a position on the segment
                // in this same argument, so here the path starts halfway along segment minIndex.
                double maxTravel = ArtGeometry.Methods.Length2D(outersegs[minIndex]) / 2;
                // Leadin and leadout are copied, so each toolpath gets its own parameter objects
                // rather than the strategy's.
                ClosedToolPath ctp = new ClosedToolPath(outersegs, (ClosedShape)entity, strategy.Leadin == null ? null
                    : new LeadinParameters(strategy.Leadin), strategy.Leadout == null ? null
                    : new LeadoutParameters(strategy.Leadout), minIndex, maxTravel, !entity.IsOutsideShape);
                ctp.Strategy = new ToolpathingStrategy(strategy);
                ctp.IsVCutReversePath = false;
                m_dataSet.AddToolPath(ctp, (ClosedShape)entity);
                // bridgesPerRoute[0] belongs to this first route; ToolPaths.Count - 1 is the
                // toolpath just added.
                if (bridgesPerRoute.Count >= 1)
                {
                    foreach (Bridge bridge in bridgesPerRoute[0])
                        m_dataSet.AddBridge(entity, ((ClosedShape)entity).ToolPaths.Count - 1, bridge);
                }

                addedClosedToolpaths.Add(ctp);
                results.Add(new KeyValuePair<Entity, int>(entity, closedBaseCount++));

                // The second route is handled the same way, with its bridges taken from
                // bridgesPerRoute[1].
                outersegs = generatedPath.Routes[1];
                minIndex = 0;

                if (bridgesPerRoute.Count < 2)
                {
                    removeLeadins(outersegs);
                }
                else
                {
                    DSegment2D temp = outersegs[0];
                    double min = temp.P1.X + temp.P1.Y + temp.P2.X + temp.P2.Y + temp.Midpoint.X + temp.Midpoint.Y;
                    int i = 0;
                    for (int j = 1; j < outersegs.Count; j++)
                    {
                        temp = outersegs[j];
                        double other = temp.P1.X + temp.P1.Y + temp.P2.X + temp.P2.Y + temp.Midpoint.X + temp.Midpoint.Y;
                        if (other < min)
                        {
                            min = other;
                            i = j;
                        }
                    }
                    minIndex = i;
                }

                maxTravel = ArtGeometry.Methods.Length2D(outersegs[minIndex]) / 2;
                // The reverse cut gets leadin and leadout of type None, set both in the
                // constructor and on its strategy copy.
                LeadinParameters lip = new LeadinParameters();
                lip.Type = LeadinType.None;
                LeadoutParameters lop = new LeadoutParameters();
                lop.Type = LeadinType.None;
                ctp = new ClosedToolPath(outersegs, (ClosedShape)entity, lip, lop, minIndex, maxTravel, !entity.IsOutsideShape);
                ctp.Strategy = new ToolpathingStrategy(strategy);
                ctp.IsVCutReversePath = true;
                ctp.Strategy.Leadin = lip;
                ctp.Strategy.Leadout = lop;
                m_dataSet.AddToolPath(ctp, (ClosedShape)entity);
                if (bridgesPerRoute.Count >= 2)
                {
                    foreach (Bridge bridge in bridgesPerRoute[1])
                        m_dataSet.AddBridge(entity, ((ClosedShape)entity).ToolPaths.Count - 1, bridge);
                }
                addedClosedToolpaths.Add(ctp);
                results.Add(new KeyValuePair<Entity, int>(entity, closedBaseCount++));
            }
            else
            {
                // General case: one ClosedToolPath per route, each with copies of the strategy's
                // leadin and leadout.
                int index = 0;
                foreach (List<DSegment2D> seg3d in generatedPath.Routes)
                {
                    index++;
                    int minIndex = 0;

                    // A route with no bridge list is rotated to start at its lowest segment; a
                    // route with bridges keeps its order and starts at that segment's midpoint
                    // instead.
                    if (bridgesPerRoute.Count < index)
                    {
                        removeLeadins(seg3d);
                    }
                    else
                    {
                        DSegment2D temp = seg3d[0];
                        double min = temp.P1.X + temp.P1.Y + temp.P2.X + temp.P2.Y + temp.Midpoint.X + temp.Midpoint.Y;
                        int i = 0;
                        for (int j = 1; j < seg3d.Count; j++)
                        {
                            temp = seg3d[j];
                            double other = temp.P1.X + temp.P1.Y + temp.P2.X + temp.P2.Y + temp.Midpoint.X + temp.Midpoint.Y;
                            if (other < min)
                            {
                                min = other;
                                i = j;
                            }
                        }
                        minIndex = i;
                    }

                    double maxTravel = ArtGeometry.Methods.Length2D(seg3d[minIndex]) / 2;
                    ClosedToolPath ctp = new ClosedToolPath(seg3d, (ClosedShape)entity, strategy.Leadin == null ? null
                            : new LeadinParameters(strategy.Leadin), strategy.Leadout == null ? null
                            : new LeadoutParameters(strategy.Leadout), minIndex, maxTravel, !entity.IsOutsideShape);
                    ctp.Strategy = new ToolpathingStrategy(strategy);
                    m_dataSet.AddToolPath(ctp, (ClosedShape)entity);

                    if (bridgesPerRoute.Count >= index)
                    {
                        foreach (Bridge bridge in bridgesPerRoute[index - 1])
                            m_dataSet.AddBridge(entity, ((ClosedShape)entity).ToolPaths.Count - 1, bridge);
                    }

                    addedClosedToolpaths.Add(ctp);
                    results.Add(new KeyValuePair<Entity, int>(entity, closedBaseCount++));
                }
            }
            // Cleanup passes are chained after the toolpaths just added for this closed shape.
            AddCleanupPass(strategy, entity, addedClosedToolpaths);
            return results;
        }

        /// <summary>
        /// Rotates the list in place so the segment with the smallest summed coordinates comes
        /// first, moving the i leading segments one by one to the end; the cyclic order of the loop
        /// is kept. Segments scoring [5, 2, 7] give i = 1 and end up in score order [2, 7, 5]. An
        /// empty list throws at outersegs[0].
        /// </summary>
        private static void removeLeadins(IList<DSegment2D> outersegs)
        {
            //sort the perimeter so that the leadin/out will start on the lowest segment, with the least left x and maybe bottom y.
            DSegment2D temp = outersegs[0];
            double min = temp.P1.X + temp.P1.Y + temp.P2.X + temp.P2.Y + temp.Midpoint.X + temp.Midpoint.Y;
            int i = 0;
            for (int j = 1; j < outersegs.Count; j++)
            {
                temp = outersegs[j];
                double other = temp.P1.X + temp.P1.Y + temp.P2.X + temp.P2.Y + temp.Midpoint.X + temp.Midpoint.Y;
                if (other < min)
                {
                    min = other;
                    i = j;
                }
            }

            for (int j = 0; j < i; j++)
            {
                DSegment2D last = outersegs[0];
                outersegs.RemoveAt(0);
                outersegs.Add(last);
            }
        }

        /// <summary>
        /// Recursively creates drill toolpaths: complex shapes recurse into their components, open
        /// contours get one LinearToolPath per route, and closed shapes recurse into their holes
        /// and open contours and then get one ClosedToolPath per route. The empty-route return
        /// comes before that recursion, so a closed shape with no drill route of its own leaves its
        /// holes and open contours undrilled.
        /// </summary>
        private void drillToolpathEntity(Entity entity, ToolpathingStrategy strategy)
        {
            IComplexShape parent = entity as IComplexShape;
            if (parent != null)
            {
                Entity child;
                foreach (Entity ent in parent.ComponentShapes)
                {
                    child = ent;
                    drillToolpathEntity(child, strategy);
                }
                return;
            }

            // Resets the strategy's depth for this entity's sheet before it is copied into the
            // drill toolpaths.
            setDepthMaterialThickness(entity, strategy);

            SegmentPath generatedPath = SegmentPathHandler.CreateDrillPath(entity);

            if (generatedPath == null || generatedPath.Routes == null || generatedPath.Routes.Count == 0)
                return;

            if ((entity as OpenContour) != null)
            {
                foreach (List<DSegment2D> route in generatedPath.Routes)
                {
                    LinearToolPath tp = new LinearToolPath();
                    tp.AddRange(route);
                    tp.Strategy = new ToolpathingStrategy(strategy);
                    m_dataSet.AddToolPath(tp, (OpenContour)entity);
                }
                return;
            }

            foreach (ClosedShape hole in ((ClosedShape)entity).Holes)
            {
                drillToolpathEntity(hole, strategy);
            }

            foreach (OpenContour openShape in ((ClosedShape)entity).OpenContours)
            {
                drillToolpathEntity(openShape, strategy);
            }

            foreach (List<DSegment2D> route in generatedPath.Routes)
            {
                // Each drill route is added with a null leadin, start segment 0 and start position
                // 0.
                ClosedToolPath ctp = new ClosedToolPath(route, (ClosedShape)entity, (LeadinParameters)null, 0, 0d, true);
                ctp.Strategy = new ToolpathingStrategy(strategy);
                m_dataSet.AddToolPath(ctp, (ClosedShape)entity);
            }
        }

        /// <summary>
        /// Builds cleanup-pass toolpaths from SegmentPathHandler.CreateCleanupPath and chains them
        /// with AddCleanupPassToolPath: the first route is linked to the toolpaths just added by
        /// toolpathEntity, and each later route to the cleanup pass before it. Each cleanup copy of
        /// the strategy is set to one pass when the tool has a NumberOfPasses property. Closed
        /// routes start at the point nearest the previous toolpath's connection point, or the end
        /// of its last segment when that is null.
        /// </summary>
        private void AddCleanupPass(ToolpathingStrategy strategy, Entity entity, IList<LinearToolPath> addedToolpaths)
        {
            if (strategy.CleanupPassParameters == null || !strategy.CleanupPassParameters.HasCleanupPass)
                return;

            object vCutValue = null;
            System.Reflection.PropertyInfo passesProperty;
            IList<IList<Bridge>> bridgesPerRoute;
            SegmentPath generatedPath = SegmentPathHandler.CreateCleanupPath(strategy, ToolpathingTolerance, entity, out bridgesPerRoute);
            if (generatedPath == null || generatedPath.Routes == null || generatedPath.Routes.Count == 0)
                return;
            // Starts as the main toolpaths just added; after each cleanup pass it is replaced by
            // that pass alone, building a chain.
            List<ToolPath> prevToolpaths = new List<ToolPath>();

            foreach (LinearToolPath tp in addedToolpaths)
                prevToolpaths.Add(tp);

            if ((entity as OpenContour) != null)
            {
                int index = 0;
                foreach (IList<DSegment2D> route in generatedPath.Routes)
                {
                    index++;
                    // Open contour cleanup routes are chained the same way but keep their route's
                    // own start.
                    LinearToolPath tp = new LinearToolPath(route);
                    tp.IsCleanupPass = true;
                    tp.Strategy = new ToolpathingStrategy(strategy);

                    passesProperty = ((tp.Strategy).MainTool).GetType().GetProperty(ToolParameter.NumberOfPasses.Name);
                    if (passesProperty != null)
                    {
                        // Cleanup passes always run as a single pass, whatever the main tool was
                        // set to.
                        passesProperty.SetValue(tp.Strategy.MainTool, 1, null);
                    }
                    m_dataSet.AddCleanupPassToolPath(entity, tp, prevToolpaths);

                    prevToolpaths = new List<ToolPath>();
                    prevToolpaths.Add(tp);

                    if (bridgesPerRoute.Count >= index)
                    {
                        foreach (Bridge bridge in bridgesPerRoute[index - 1])
                            m_dataSet.AddBridge(entity, ((OpenContour)entity).RawToolPaths.Count - 1, bridge);
                    }
                }
                return;
            }

            bool VCutVariant = false;
            // Both conditions are required here, unlike the either-or test in toolpathEntity, so a
            // V-cut pair is recognised only with exactly two cleanup routes and a tool that
            // declares VCut.
            if (generatedPath.Routes.Count == 2 && (strategy.MainTool.GetType().GetProperty(ToolParameter.VCut.Name) != null))
            {
                vCutValue = ToolParameter.GetPropertyValue(strategy.MainTool, ToolParameter.VCut.Name, typeof(bool));
                if (vCutValue != null)
                    VCutVariant = (bool)vCutValue;
            }

            if (VCutVariant)
            {
                IList<DSegment2D> outersegs = generatedPath.Routes[0];

                // The start of the cleanup pass is the point on it nearest the previous toolpath's
                // connection point; with no connection point, the end of the previous toolpath's
                // last segment is used.
                DPoint3D connectionPoint = ((prevToolpaths[prevToolpaths.Count - 1] as ClosedToolPath).ConnectionPoint);
                if (connectionPoint == null)
                    connectionPoint = ((List<DSegment2D>)prevToolpaths[prevToolpaths.Count - 1])[((List<DSegment2D>)prevToolpaths[prevToolpaths.Count - 1]).Count - 1].P23D;
                int minIndex;
                double minPosition;
                // FindNearestPoint2D gives the segment index and position on the route nearest
                // that point, which become the cleanup pass's start.
                ArtGeometry.Methods.FindNearestPoint2D(outersegs, connectionPoint.ToDPoint2D(), out minIndex, out minPosition);

                ClosedToolPath ctp = new ClosedToolPath(outersegs, (ClosedShape)entity, strategy.Leadin == null ? null
                             : new LeadinParameters(strategy.Leadin), strategy.Leadout == null ? null
                             : new LeadoutParameters(strategy.Leadout), minIndex, minPosition, !entity.IsOutsideShape);
                ctp.IsCleanupPass = true;
                ctp.Strategy = new ToolpathingStrategy(strategy);

                passesProperty = ((ctp.Strategy).MainTool).GetType().GetProperty(ToolParameter.NumberOfPasses.Name);
                if (passesProperty != null)
                {
                    passesProperty.SetValue(ctp.Strategy.MainTool, 1, null);
                }

                m_dataSet.AddCleanupPassToolPath(entity, ctp, prevToolpaths);

                if (bridgesPerRoute.Count >= 1)
                {
                    foreach (Bridge bridge in bridgesPerRoute[0])
                        m_dataSet.AddBridge(entity, ((ClosedShape)entity).ToolPaths.Count - 1, bridge);
                }

                prevToolpaths = new List<ToolPath>();
                prevToolpaths.Add(ctp);

                outersegs = generatedPath.Routes[1];

                // For the reverse cleanup route, the previous toolpath is the forward cleanup pass
                // just added.
                connectionPoint = ((prevToolpaths[prevToolpaths.Count - 1] as ClosedToolPath).ConnectionPoint);
                if (connectionPoint == null)
                    connectionPoint = ((List<DSegment2D>)prevToolpaths[prevToolpaths.Count - 1])[((List<DSegment2D>)prevToolpaths[prevToolpaths.Count - 1]).Count - 1].P23D;
                ArtGeometry.Methods.FindNearestPoint2D(outersegs, connectionPoint.ToDPoint2D(), out minIndex, out minPosition);

                // The reverse cleanup pass, like the reverse main cut, has leadin and leadout of
                // type None in both the constructor and its strategy copy.
                ctp = new ClosedToolPath(outersegs, (ClosedShape)entity, SettingsData.Toolpathing.LeadinParameters.None(),
                    LeadoutParameters.None(), minIndex, minPosition, !entity.IsOutsideShape);
                ctp.IsCleanupPass = true;
                ctp.Strategy = new ToolpathingStrategy(strategy);
                ctp.Strategy.Leadin = SettingsData.Toolpathing.LeadinParameters.None();
                ctp.Strategy.Leadout = SettingsData.Toolpathing.LeadoutParameters.None();

                passesProperty = ((ctp.Strategy).MainTool).GetType().GetProperty(ToolParameter.NumberOfPasses.Name);
                if (passesProperty != null)
                {
                    passesProperty.SetValue(ctp.Strategy.MainTool, 1, null);
                }
                m_dataSet.AddCleanupPassToolPath(entity, ctp, prevToolpaths);

                if (bridgesPerRoute.Count >= 2)
                {
                    foreach (Bridge bridge in bridgesPerRoute[1])
                        m_dataSet.AddBridge(entity, ((ClosedShape)entity).ToolPaths.Count - 1, bridge);
                }
                prevToolpaths = new List<ToolPath>();
                prevToolpaths.Add(ctp);
            }
            else
            {
                int index = 0;
                foreach (IList<DSegment2D> seg3d in generatedPath.Routes)
                {
                    index++;

                    // Each route starts nearest to where the previous toolpath in the chain
                    // connects.
                    DPoint3D connectionPoint = ((prevToolpaths[prevToolpaths.Count - 1] as ClosedToolPath).ConnectionPoint);
                    if (connectionPoint == null)
                        connectionPoint = ((List<DSegment2D>)prevToolpaths[prevToolpaths.Count - 1])[((List<DSegment2D>)prevToolpaths[prevToolpaths.Count - 1]).Count - 1].P23D;
                    int minIndex;
                    double minPosition;
                    ArtGeometry.Methods.FindNearestPoint2D(seg3d, connectionPoint.ToDPoint2D(), out minIndex, out minPosition);

                    ClosedToolPath ctp = new ClosedToolPath(seg3d, (ClosedShape)entity,
                        strategy.Leadin == null ? null : new LeadinParameters(strategy.Leadin),
                        strategy.Leadout == null ? null : new LeadoutParameters(strategy.Leadout),
                        minIndex, minPosition, !entity.IsOutsideShape);
                    ctp.IsCleanupPass = true;
                    ctp.Strategy = new ToolpathingStrategy(strategy);

                    passesProperty = ((ctp.Strategy).MainTool).GetType().GetProperty(ToolParameter.NumberOfPasses.Name);
                    if (passesProperty != null)
                    {
                        passesProperty.SetValue(ctp.Strategy.MainTool, 1, null);
                    }
                    m_dataSet.AddCleanupPassToolPath(entity, ctp, prevToolpaths);

                    if (bridgesPerRoute.Count >= index)
                    {
                        foreach (Bridge bridge in bridgesPerRoute[index - 1])
                            m_dataSet.AddBridge(entity, ((ClosedShape)entity).ToolPaths.Count - 1, bridge);
                    }

                    prevToolpaths = new List<ToolPath>();
                    prevToolpaths.Add(ctp);
                }
            }
        }

        /// <summary>
        /// Angle in radians: for a line, the direction from P1 to P2, so (0,0) to (1,1) gives
        /// atan2(1, 1) = π/4. For an arc, the angle from P1 toward the centre plus π/2, a direction
        /// perpendicular to the radius at P1. Segments that are neither DLine2D nor DArc2D throw at
        /// the cast.
        /// </summary>
        static double tangentTowardEnd(DSegment2D seg)
        {
            DLine2D line = seg as DLine2D;
            if (line != null)
                return Math.Atan2(line.P2.Y - line.P1.Y, line.P2.X - line.P1.X);

            DPoint2D centre = ((DArc2D)seg).Centre;
            return Math.Atan2(centre.Y - seg.P1.Y, centre.X - seg.P1.X) + Math.PI / 2;
        }

        /// <summary>
        /// For a line, the direction from P2 back to P1, so (0,0) to (1,0) gives atan2(0, -1) = π.
        /// For an arc, the angle from P2 toward the centre minus π/2. Other segment types throw at
        /// the cast.
        /// </summary>
        static double tangentAwayFromStart(DSegment2D seg)
        {
            DLine2D line = seg as DLine2D;
            if (line != null)
                return Math.Atan2(line.P1.Y - line.P2.Y, line.P1.X - line.P2.X);

            DPoint2D centre = ((DArc2D)seg).Centre;
            return Math.Atan2(centre.Y - seg.P2.Y, centre.X - seg.P2.X) - Math.PI / 2;
        }

        #endregion

        #region Bridges and Leadins

        /// <summary>
        /// Adds the bridge through the database and, for a main toolpath whose cleanup pass exists
        /// and whose cleanup settings keep bridges, projects it onto the cleanup chain with
        /// AddCleanupBridge, passing Bridges.Count - 1 as the index of the bridge just added.
        /// Bridges added to a cleanup pass itself are not projected further. Returns the index the
        /// database gave.
        /// </summary>
        public static int AddBridge(ArtTSDataBase dataSet, Entity entity, int toolPathIndex, Bridge bridge)
        {
            int bridgeIndex = dataSet.AddBridge(entity, toolPathIndex, bridge);
            LinearToolPath linearTP = (LinearToolPath)entity.GetToolPath(toolPathIndex);

            if (!linearTP.IsCleanupPass)
            {
                if (linearTP.CleanupPass != null && linearTP.Strategy.CleanupPassParameters != null
                    && !linearTP.Strategy.CleanupPassParameters.RemoveBridges)
                    AddCleanupBridge(dataSet, entity, toolPathIndex, linearTP.Bridges.Count - 1);
            }

            return bridgeIndex;
        }

        /// <summary>
        /// Projects one bridge of a main toolpath onto each pass in its cleanup chain (its
        /// CleanupPass, that pass's CleanupPass and so on). Each end of the bridge is projected to
        /// the nearest point on the pass and counts only if within allowableOffset; depending on
        /// which ends qualify, zero, one or two bridges are added to the pass and each is linked
        /// back to the original with AddBridgeLink.
        /// </summary>
        public static void AddCleanupBridge(ArtTSDataBase dataSet, Entity entity, int toolPathIndex, int bridgeIndex)
        {
            LinearToolPath linearTP = (LinearToolPath)entity.GetToolPath(toolPathIndex);
            Bridge bridge = linearTP.Bridges[bridgeIndex];

            List<LinearToolPath> cleanupPasses = new List<LinearToolPath>();
            LinearToolPath currentCleanupPass = (LinearToolPath)linearTP.CleanupPass;

            while (currentCleanupPass != null)
            {
                cleanupPasses.Add(currentCleanupPass);
                currentCleanupPass = (LinearToolPath)currentCleanupPass.CleanupPass;
            }

            // A toolpath with no cleanup pass gets nothing.
            if (cleanupPasses.Count == 0)
                return;

            // Cleanup offset 0.5, cut width 2 and MaxCornerLength 0.25 give 0.5 + 2 * (1 + 0.25) =
            // 3; a missing MaxCornerLength counts as 0.
            double allowableOffset = linearTP.Strategy.CleanupPassParameters.CleanupOffset;
            double cutWidth = (double)SettingsData.Toolpathing.ToolParameter.GetPropertyValue(linearTP.Strategy.MainTool, ToolParameter.CutWidth.Name, typeof(double));

            double? maxLengthOfCorners = (double?)SettingsData.Toolpathing.ToolParameter.GetPropertyValue(linearTP.Strategy.MainTool, ToolParameter.MaxCornerLength.Name, typeof(double?));
            allowableOffset = allowableOffset + cutWidth * (1 + ((maxLengthOfCorners ?? 0.0)));

            foreach (LinearToolPath cleanupPass in cleanupPasses)
            {
                // Start and end of the bridge on the main path; these are the same for every pass
                // in the chain.
                DPoint2D pointOnPath = DataTools.Methods.GetPointOnToolPath(linearTP, bridge.Segment, bridge.StartPosition);
                // The end point is bridge.Length along the main path from the bridge's start; the
                // segment and position outputs are discarded.
                DPoint2D nextPointOnPath = DataTools.Methods.GetNextPoint(linearTP, bridge.Segment, bridge.StartPosition, bridge.Length, out _, out _);

                DPoint2D nearestPoint = ArtGeometry.Methods.FindNearestPoint2D((IList<DSegment2D>)cleanupPass, pointOnPath, out int nearestSegment1, out double nearestPosition1);
                DPoint2D nearestNextPoint = ArtGeometry.Methods.FindNearestPoint2D((IList<DSegment2D>)cleanupPass, nextPointOnPath, out int nearestSegment2, out double nearestPosition2);

                // Distances from each bridge end to its projection decide which ends are usable on
                // this pass.
                double length1 = DPoint2D.Distance(pointOnPath, nearestPoint);
                double length2 = DPoint2D.Distance(nextPointOnPath, nearestNextPoint);

                List<Bridge> bridges = new List<Bridge>();

                // Only the bridge end is near the pass, so one bridge ends at the projected end
                // point. If neither end is within tolerance, no bridge is added.
                if (length1 > allowableOffset)
                {
                    if (length2 <= allowableOffset)
                    {
                        // Walks bridge.Length backwards from the projected end, so the new bridge
                        // finishes at that point.
                        DataTools.Methods.GetNextPoint(cleanupPass, nearestSegment2, nearestPosition2, -bridge.Length,
                                                        out int segment, out double position);
                        Bridge newBridge = new Bridge();
                        newBridge.Height = bridge.Height;
                        newBridge.Is2D = bridge.Is2D;
                        newBridge.Length = bridge.Length;
                        newBridge.Segment = segment;
                        newBridge.Slope = bridge.Slope;
                        newBridge.StartPosition = position;
                        bridges.Add(newBridge);
                    }
                }
                else if (length2 > allowableOffset)
                {
                    // Only the start is near the pass: the bridge begins at the projected start
                    // and keeps the original length.
                    Bridge newBridge = new Bridge();
                    newBridge.Height = bridge.Height;
                    newBridge.Is2D = bridge.Is2D;
                    newBridge.Length = bridge.Length;
                    newBridge.Segment = nearestSegment1;
                    newBridge.Slope = bridge.Slope;
                    newBridge.StartPosition = nearestPosition1;
                    bridges.Add(newBridge);
                }
                else
                {
                    // Both ends are near: if the projections are more than two bridge lengths
                    // apart along the pass, two full-length bridges are placed, one from the
                    // projected start and one ending at the projected end; otherwise a single
                    // bridge spans the projected distance. A 3-unit bridge with projections 10
                    // apart gives two 3-unit bridges; 5 apart gives one 5-unit bridge.
                    double distanceBetweenBridges = DataTools.Methods.DistanceBetween(nearestSegment1, nearestPosition1, nearestSegment2, nearestPosition2, cleanupPass);
                    if (distanceBetweenBridges > 2 * bridge.Length)
                    {
                        Bridge newBridge = new Bridge();
                        newBridge.Height = bridge.Height;
                        newBridge.Is2D = bridge.Is2D;
                        newBridge.Length = bridge.Length;
                        newBridge.Segment = nearestSegment1;
                        newBridge.Slope = bridge.Slope;
                        newBridge.StartPosition = nearestPosition1;
                        bridges.Add(newBridge);

                        DataTools.Methods.GetNextPoint(cleanupPass, nearestSegment2, nearestPosition2, -bridge.Length, out int segment2, out double position2);

                        newBridge = new Bridge();
                        newBridge.Height = bridge.Height;
                        newBridge.Is2D = bridge.Is2D;
                        newBridge.Length = bridge.Length;
                        newBridge.Segment = segment2;
                        newBridge.Slope = bridge.Slope;
                        newBridge.StartPosition = position2;
                        bridges.Add(newBridge);
                    }
                    else
                    {
                        Bridge newBridge = new Bridge();
                        newBridge.Height = bridge.Height;
                        newBridge.Is2D = bridge.Is2D;
                        newBridge.Length = distanceBetweenBridges;
                        newBridge.Segment = nearestSegment1;
                        newBridge.Slope = bridge.Slope;
                        newBridge.StartPosition = nearestPosition1;
                        bridges.Add(newBridge);
                    }
                }

                // Taken before adding, so the i-th new bridge is linked as index numberOfBridges +
                // i on the cleanup pass.
                int numberOfBridges = cleanupPass.Bridges.Count;
                int cleanupIndex = entity.GetIndexOf(cleanupPass);

                // A cleanup pass that GetIndexOf does not find on the entity gets no bridges.
                if (cleanupIndex >= 0)
                {
                    for (int i = 0; i < bridges.Count; i++)
                    {
                        dataSet.AddBridge(entity, cleanupIndex, bridges[i]);
                        dataSet.AddBridgeLink(entity, toolPathIndex, bridgeIndex, cleanupIndex, numberOfBridges + i);
                    }
                }
            }
        }

        /// <summary>
        /// Regenerates an entity's toolpaths after its material thickness changes, keeping bridges
        /// and leadins where it can. Only non-cleanup toolpaths whose depth reference is not Bottom
        /// are removed and rebuilt; they are grouped by equal strategy, each group is toolpathed
        /// again without children, and the bridges and leadins recorded on the old indices are
        /// moved to the new ones. Old toolpaths with no new counterpart lose their bridges and
        /// leadins, counted in the out parameters. Entities other than open contours and closed
        /// shapes throw ArgumentException.
        /// </summary>
        public static void RetoolpathForDepth(Entity entity, ArtTSDataBase database, double prevMaterialThickness, double currentMaterialThickness, out int numBridgesDiscarded, out int numLeadinsDiscarded)
        {
            numBridgesDiscarded = 0;
            numLeadinsDiscarded = 0;
            // Recorded before any toolpath is removed, since the records read positions from the
            // current paths.
            List<EntityBridgeLink> bridges = bridgesAndLeadinsKeeper(entity);
            List<ShapePlacement> leadins = getOriginalLeadins(entity);
            // getOriginalLeadins also returns the leadins of holes; only those of the entity
            // itself are kept.
            for (int i = leadins.Count - 1; i >= 0; i--)
            {
                if ((object)leadins[i].Shape != entity)
                {
                    leadins.RemoveAt(i);
                }
            }

            List<ToolpathingStrategy> usedStrategies;
            Dictionary<ToolpathingStrategy, List<int>> indiciesPerStrategy;
            if (entity is OpenContour)
            {
                OpenContour openContourEntity = (OpenContour)entity;

                usedStrategies = collectStrategiesOpenContour(openContourEntity, database, out indiciesPerStrategy);
            }
            else if (entity is ClosedShape)
            {
                ClosedShape closedShapeEntity = (ClosedShape)entity;
                usedStrategies = collectStrategiesClosedShape(closedShapeEntity, database, out indiciesPerStrategy);
            }
            else
            {
                throw new ArgumentException("RetoolpathForDepth should only be called on OpenContours or ClosedShapes", "Entity");
            }

            // Removing from usedStrategies inside foreach would invalidate the enumerator, so the
            // loop stops and restarts after each removal until a full pass removes nothing.
            // Strategies without a main tool are dropped; the rest are moved from the previous
            // thickness to the current one.
            bool strategyRemoved = true;
            while (strategyRemoved)
            {
                strategyRemoved = false;
                foreach (ToolpathingStrategy strategy in usedStrategies)
                {
                    if (strategy.MainTool == null)
                    {
                        usedStrategies.Remove(strategy);
                        strategyRemoved = true;
                        break;
                    }

                    // LastMaterialThickness is set to the old thickness before ResetMaterialDepth
                    // receives the new one.
                    if (strategy.LastMaterialThickness != prevMaterialThickness)
                        strategy.LastMaterialThickness = prevMaterialThickness;

                    strategy.ResetMaterialDepth(currentMaterialThickness);
                }
            }

            foreach (ToolpathingStrategy strategy in usedStrategies)
            {
                ToolPathingTool tool = new ToolPathingTool(database);
                // false keeps the children's toolpaths as they are; only the entity's own paths
                // for this strategy are rebuilt.
                IList<KeyValuePair<Entity, int>> operationsSinceLastMerge = tool.toolpathEntity(entity, strategy, false);

                // The collectors insert each index at the front while scanning downwards, so this
                // list is in ascending order and pairs with the new results by position.
                List<int> toolpathIndiciesToBeReplaced = indiciesPerStrategy[strategy];

                // delete indicies which will not be replaced by new strategy
                if (toolpathIndiciesToBeReplaced.Count > operationsSinceLastMerge.Count)
                {
                    // Old indices beyond the count of new toolpaths are dropped from the end, with
                    // their bridges and leadins counted as discarded; 3 old toolpaths and 2 new
                    // ones drop the third.
                    for (int i = toolpathIndiciesToBeReplaced.Count - 1; i >= operationsSinceLastMerge.Count; i--)
                    {
                        for (int j = bridges.Count - 1; j >= 0; j--)
                        {
                            if (bridges[j].Index == toolpathIndiciesToBeReplaced[i])
                            {
                                bridges.RemoveAt(j);
                                numBridgesDiscarded++;
                            }
                        }
                        for (int j = leadins.Count - 1; j >= 0; j--)
                        {
                            if (leadins[j].Sequence == toolpathIndiciesToBeReplaced[i])
                            {
                                leadins.RemoveAt(j);
                                numLeadinsDiscarded++;
                            }
                        }

                        toolpathIndiciesToBeReplaced.RemoveAt(i);
                    }
                }

                // start reprocessing leftover strategies
                for (int i = 0; i < toolpathIndiciesToBeReplaced.Count; i++)
                {
                    List<EntityBridgeLink> strategyBridges = new List<EntityBridgeLink>();
                    List<ShapePlacement> strategyLeadins = new List<ShapePlacement>();

                    // The i-th old index maps to the i-th new toolpath index; bridges and leadins
                    // recorded under the old index are retargeted to the new one and reapplied.
                    // New toolpaths beyond the old count receive none.
                    int index = operationsSinceLastMerge[i].Value;

                    int replacementTPIndex = toolpathIndiciesToBeReplaced[i];

                    for (int j = bridges.Count - 1; j >= 0; j--)
                    {
                        if (bridges[j].Index == replacementTPIndex)
                        {
                            // Inserting at the front while scanning backwards keeps the bridges in
                            // their recorded order.
                            strategyBridges.Insert(0, bridges[j]);
                            bridges.RemoveAt(j);

                            strategyBridges[0].Index = index;
                        }
                    }

                    for (int j = leadins.Count - 1; j >= 0; j--)
                    {
                        if (leadins[j].Sequence == replacementTPIndex)
                        {
                            strategyLeadins.Insert(0, leadins[j]);
                            leadins.RemoveAt(j);
                            strategyLeadins[0].Sequence = index;
                        }
                    }

                    // These lists are local to one toolpath, so any item reProcessBridges or
                    // reprocessLeadins cannot place is neither counted nor reported.
                    reProcessBridges(strategyBridges, database);
                    reprocessLeadins(strategyLeadins, database);
                }
            }
        }

        /// <summary>
        /// Removes each non-cleanup toolpath whose depth reference is not Bottom and groups the
        /// removed indices by strategy using EqualStrategies, keyed by the first strategy seen in
        /// each group. Scanning from the end means a removal never shifts an index still to be
        /// visited; the recorded indices are positions before removal.
        /// </summary>
        static List<ToolpathingStrategy> collectStrategiesOpenContour(OpenContour openContour, ArtTSDataBase database, out Dictionary<ToolpathingStrategy, List<int>> tpIndicesPerStratgy)
        {
            tpIndicesPerStratgy = new Dictionary<ToolpathingStrategy, List<int>> { };

            List<ToolpathingStrategy> strategies = new List<ToolpathingStrategy>();

            // for each toolpath in shape
            for (int i = openContour.ToolPaths.Count - 1; i >= 0; i--)
            {
                if (openContour.ToolPaths[i].IsCleanupPass)
                    continue;

                //get strategy
                ToolpathingStrategy tpStrategy = ((LinearToolPath)openContour.ToolPaths[i]).Strategy;

                if (tpStrategy.DepthReference != ToolpathingStrategy.DepthRelativeLocation.Bottom)
                {
                    database.RemoveToolPath(openContour, i);

                    bool newStrategy = true;

                    // for each existing strategy
                    foreach (ToolpathingStrategy strategy in strategies)
                    {
                        if (ToolpathingStrategy.EqualStrategies(tpStrategy, strategy))
                        {
                            newStrategy = false;
                            tpIndicesPerStratgy[strategy].Insert(0, i);
                            break;
                        }
                    }
                    if (newStrategy)
                    {
                        strategies.Add(tpStrategy);
                        tpIndicesPerStratgy.Add(tpStrategy, new List<int>());
                        tpIndicesPerStratgy[tpStrategy].Insert(0, i);
                    }
                }
            }

            return strategies;
        }

        /// <summary>
        /// Same grouping and removal as collectStrategiesOpenContour, applied to a closed shape's
        /// toolpaths.
        /// </summary>
        static List<ToolpathingStrategy> collectStrategiesClosedShape(ClosedShape apiParent, ArtTSDataBase database, out Dictionary<ToolpathingStrategy, List<int>> tpIndicesPerStratgy)
        {
            tpIndicesPerStratgy = new Dictionary<ToolpathingStrategy, List<int>> { };

            List<ToolpathingStrategy> strategies = new List<ToolpathingStrategy>();

            // for each toolpath in shape
            for (int i = apiParent.ToolPaths.Count - 1; i >= 0; i--)
            {
                if (apiParent.ToolPaths[i].IsCleanupPass)
                    continue;

                //get strategy
                ToolpathingStrategy tpStrategy = ((LinearToolPath)apiParent.ToolPaths[i]).Strategy;

                if (tpStrategy.DepthReference != ToolpathingStrategy.DepthRelativeLocation.Bottom)
                {
                    database.RemoveToolPath(apiParent, i);

                    bool newStrategy = true;

                    // for each existing strategy
                    foreach (ToolpathingStrategy strategy in strategies)
                    {
                        if (ToolpathingStrategy.EqualStrategies(tpStrategy, strategy))
                        {
                            newStrategy = false;
                            tpIndicesPerStratgy[strategy].Insert(0, i);
                            break;
                        }
                    }
                    if (newStrategy)
                    {
                        strategies.Add(tpStrategy);
                        tpIndicesPerStratgy.Add(tpStrategy, new List<int>());
                        tpIndicesPerStratgy[tpStrategy].Insert(0, i);
                    }
                }
            }

            return strategies;
        }

        /// <summary>
        /// Retoolpaths a selection with one strategy. Bridges and leadins are recorded from the
        /// flattened leaves before the old paths are removed. If the new strategy or any existing
        /// toolpath auto-places bridges, the recorded bridges are dropped and mergeChildOperations
        /// places bridges anew; otherwise the recorded bridges are reapplied. Returns warnings for
        /// recorded items that could not be placed again.
        /// </summary>
        public static List<string> RetoolpathSelection(List<Entity> inputList, ToolpathingStrategy workingStrategy, ArtTSDataBase m_pdataSet)
        {
            IComplexShape entity;
            bool notionalFound;

            List<Entity> newList = new List<Entity>(inputList);
            List<Entity> combinedList = new List<Entity>();

            while (newList.Count > 0)
            {
                entity = newList[0] as IComplexShape;
                if (entity == null)
                {
                    combinedList.Add(newList[0]);
                    newList.RemoveAt(0);
                    continue;
                }
                else
                {
                    newList.RemoveAt(0);
                    newList.InsertRange(0, entity.ComponentShapes);
                }
            }

            // notionalFound is set when the strategy or any toolpath auto-places bridges;
            // movePathGetBridges then returns an empty list.
            List<EntityBridgeLink> bridgeIndexKeeper = movePathGetBridges(combinedList, workingStrategy, out notionalFound);
            List<ShapePlacement> leadinIndexKeeper = movePathGetLeadins(combinedList);

            ToolPathingTool tool = new ToolPathingTool(m_pdataSet);
            // The helper receives the original list and flattens it again itself.
            IList<KeyValuePair<Entity, int>> operationsSinceLastMerge = tool.ReToolPathSelectionHelper(inputList, workingStrategy);
            if (notionalFound)
            {
                mergeChildOperations(operationsSinceLastMerge, m_pdataSet);
            }
            else if (bridgeIndexKeeper.Count > 0)
            {
                reProcessBridges(bridgeIndexKeeper, m_pdataSet);
            }
            if (leadinIndexKeeper.Count > 0)
            {
                reprocessLeadins(leadinIndexKeeper, m_pdataSet);
            }
            // reProcessBridges and reprocessLeadins remove each item they place, so the counts
            // left in the lists are the unplaced ones; with auto-placed bridges no bridge warning
            // is given.
            int bridgesToWarn = notionalFound ? 0 : bridgeIndexKeeper.Count;
            int leadinsToWarn = leadinIndexKeeper.Count;
            return ToolPathingTool.BridgesAndLeadinsWarnings(bridgesToWarn, leadinsToWarn);
        }

        /// <summary>
        /// Rebuilds an entity's toolpaths with the strategies already stored on them rather than a
        /// new one. For a closed shape, every toolpath that is neither a cleanup pass nor a V-cut
        /// reverse path is regenerated from its own strategy, engravings are prepared again, and
        /// holes and open contours are optionally processed by recursion. Recorded bridges and
        /// leadins are then reapplied; only unplaced leadins are reported.
        /// </summary>
        public static List<string> ReToolpathEntity(Entity entity, ArtTSDataBase m_pdataSet, bool retoolpathChildren)
        {
            List<KeyValuePair<Entity, int>> operationsSinceLastMerge = new List<KeyValuePair<Entity, int>>();

            IComplexShape myIComplexShape;
            ClosedShape myClosedShape = null;

            List<Entity> newList = new List<Entity>();
            newList.Add(entity);
            List<Entity> combinedList = new List<Entity>();

            while (newList.Count > 0)
            {
                myIComplexShape = newList[0] as IComplexShape;
                if (myIComplexShape == null)
                {
                    combinedList.Add(newList[0]);
                    newList.RemoveAt(0);
                    continue;
                }
                else
                {
                    newList.RemoveAt(0);
                    newList.InsertRange(0, myIComplexShape.ComponentShapes);
                }
            }

            // Collects bridges from holes and open contours as well, while movePathGetLeadins
            // covers only closed shapes and their holes.
            List<EntityBridgeLink> bridgeIndexKeeper = retoolpathBridgesAndLeadinsHelper(combinedList);
            List<ShapePlacement> leadinIndexKeeper = movePathGetLeadins(combinedList);

            if ((entity as ClosedShape) != null)
            {
                myClosedShape = (ClosedShape)entity;
                // The toolpath and engraving collections are copied before RemoveToolPaths, so
                // their strategies stay reachable afterwards.
                IList<ClosedToolPath> tempCollectionOfToolpaths = new List<ClosedToolPath>(myClosedShape.ToolPaths);
                IList<Engraving> tempCollectionOfEngravings = new List<Engraving>(myClosedShape.Engravings);

                m_pdataSet.RemoveToolPaths(entity, false);
                foreach (ClosedToolPath closedToolPath in tempCollectionOfToolpaths)
                {
                    // Cleanup passes and V-cut reverse paths are recreated with their main path.
                    if (closedToolPath.IsCleanupPass || closedToolPath.IsVCutReversePath)
                        continue;
                    ToolPathingTool retool = new ToolPathingTool(m_pdataSet);
                    // Each main path's strategy produces a whole set of routes, including its
                    // V-cut reverse path and cleanup passes.
                    operationsSinceLastMerge.AddRange(retool.toolpathEntity(entity, closedToolPath.Strategy, false));
                }
                foreach (Engraving eng in tempCollectionOfEngravings)
                {
                    // Each stored engraving is prepared again on this entity with its own
                    // strategy.
                    EngravingTool engTool = new EngravingTool(m_pdataSet, null);
                    engTool.PrepareEntities(new List<Entity>(new Entity[] { entity }), eng.Strategy);
                }
                // Children are processed after the parent; each recursive call records and
                // reapplies its own bridges and leadins, and its warnings are not added to this
                // result.
                if (retoolpathChildren)
                {
                    foreach (ClosedShape s in myClosedShape.Holes)
                        ReToolpathEntity(s, m_pdataSet, retoolpathChildren);

                    foreach (OpenContour c in myClosedShape.OpenContours)
                        ReToolpathEntity(c, m_pdataSet, retoolpathChildren);
                }
            }
            else
            {
                OpenContour myOpenContour = entity as OpenContour;
                if (myOpenContour != null)
                {
                    IList<LinearToolPath> tempCollectionOfToolpaths = new List<LinearToolPath>(myOpenContour.ToolPaths);

                    m_pdataSet.RemoveToolPaths(entity);
                    foreach (LinearToolPath openToolPath in tempCollectionOfToolpaths)
                    {
                        // Cleanup passes are rebuilt by their main toolpath's strategy, so they
                        // are not regenerated separately.
                        if (openToolPath.IsCleanupPass)
                            continue;
                        ToolPathingTool retool = new ToolPathingTool(m_pdataSet);
                        operationsSinceLastMerge.AddRange(retool.toolpathEntity(entity, openToolPath.Strategy, false));
                    }
                }
            }

            if (bridgeIndexKeeper.Count > 0)
            {
                reProcessBridges(bridgeIndexKeeper, m_pdataSet);
            }
            if (leadinIndexKeeper.Count > 0)
            {
                reprocessLeadins(leadinIndexKeeper, m_pdataSet);
            }
            // Bridge warnings are always zero here; only leadins left unplaced are reported.
            int bridgesToWarn = 0;
            int leadinsToWarn = leadinIndexKeeper.Count;
            return ToolPathingTool.BridgesAndLeadinsWarnings(bridgesToWarn, leadinsToWarn);
        }

        /// <summary>
        /// The helper's result is ignored and no warnings are produced.
        /// </summary>
        public static List<string> ReDrillToolpathSelection(List<Entity> inputList, ToolpathingStrategy workingStrategy, ArtTSDataBase m_pdataSet)
        {
            ToolPathingTool tool = new ToolPathingTool(m_pdataSet);
            tool.ReDrillToolPathSelectionHelper(inputList, workingStrategy);

            return new List<string>();
        }

        /// <summary>
        /// Returns at most one message, worded by which counts are non-zero: (2, 0) gives "2
        /// Bridge(s) were discarded because their toolpaths were shortened.", and both zero give an
        /// empty list.
        /// </summary>
        public static List<string> BridgesAndLeadinsWarnings(int numUnplacedBridges, int numUnplacedLeadins)
        {
            List<string> warnings = new List<string>();
            if (numUnplacedBridges > 0 || numUnplacedLeadins > 0)
            {
                if (numUnplacedLeadins == 0)
                    warnings.Add(numUnplacedBridges + " Bridge(s) were discarded because their toolpaths were shortened.");
                else if (numUnplacedBridges == 0)
                    warnings.Add(numUnplacedLeadins + " Leadin(s) were discarded because their toolpaths were shortened.");
                else
                    warnings.Add(numUnplacedLeadins + " Leadin(s) and " + numUnplacedBridges + " Bridge(s) were discarded because their toolpaths were shortened.");
            }
            return warnings;
        }

        /// <summary>
        /// For each recorded placement whose toolpath index still exists and is not a cleanup pass,
        /// finds the point on the new toolpath nearest the old connection point, asks
        /// FindNearestLeadin for a leadin there that avoids other shapes on the sheet, and applies
        /// it with MoveLeadin. Placed items are removed from the list and the rest stay for the
        /// caller to count; iterating backwards keeps RemoveAt from skipping entries.
        /// </summary>
        static void reprocessLeadins(List<ShapePlacement> theListReProcessLeadins, ArtTSDataBase database)
        {
            for (int i = theListReProcessLeadins.Count - 1; i >= 0; i--)
            {
                ShapePlacement placement = theListReProcessLeadins[i];
                if (placement.Shape.ToolPaths.Count <= placement.Sequence)
                    continue;
                if (placement.Shape.ToolPaths[placement.Sequence].IsCleanupPass)
                    continue;

                theListReProcessLeadins.RemoveAt(i);

                int segment;
                double position;
                // Only nearestPoint is used from this call; segment and position are filled again
                // by FindNearestLeadin.
                DPoint2D nearestPoint = ArtGeometry.Methods.FindNearestPoint2D((IList<DSegment2D>)placement.Shape.ToolPaths[placement.Sequence], placement.Anchor.ToDPoint2D(), out segment, out position);
                IList<Entity> shapesToAvoid = GetShapesToAvoid(placement.Shape, database);

                LeadinParameters leadin;
                LeadoutParameters leadout;
                IList<DSegment2D> leadinSegments, leadoutSegments;
                DataTools.Methods.FindNearestLeadin(placement.Shape.ToolPaths[placement.Sequence], nearestPoint.X, nearestPoint.Y, true, Globals.AutoMoveLeadins, shapesToAvoid,
                    out leadin, out leadout, out segment, out position, out leadinSegments, out leadoutSegments, Globals.ToolpathingTolerance);
                MoveLeadin(placement.Shape, placement.Sequence, segment, position, leadin, leadout, database);
            }
        }

        static List<ShapePlacement> movePathGetLeadins(List<Entity> list)
        {
            List<ShapePlacement> indexKeeper = new List<ShapePlacement>();
            foreach (Entity entity in list)
                indexKeeper.AddRange(getOriginalLeadins(entity));
            return indexKeeper;
        }

        /// <summary>
        /// Records a ShapePlacement (shape, toolpath index, connection point) for each non-cleanup
        /// toolpath of a closed shape and of each of its holes; other entity types give an empty
        /// list. For the shape itself, a toolpath made of one segment whose P1 equals P2 is not
        /// recorded; hole toolpaths have no such test.
        /// </summary>
        static List<ShapePlacement> getOriginalLeadins(Entity entity)
        {
            List<ShapePlacement> indexKeeper = new List<ShapePlacement>();
            ClosedShape shape = entity as ClosedShape;
            if (shape == null)
                return indexKeeper;

            for (int i = 0; i < shape.ToolPaths.Count; i++)
            {
                ClosedToolPath path = shape.ToolPaths[i];
                if (path.IsCleanupPass)
                    continue;

                if (((List<DSegment2D>)path).Count != 1 || !(((List<DSegment2D>)path)[0].P1 == ((List<DSegment2D>)path)[0].P2))
                {
                    ShapePlacement shapePlacement = new ShapePlacement();
                    shapePlacement.Shape = shape;
                    shapePlacement.Sequence = i;
                    shapePlacement.Anchor = path.ConnectionPoint;
                    indexKeeper.Add(shapePlacement);
                }
            }

            foreach (ClosedShape hole in shape.Holes)
            {
                for (int i = 0; i < hole.ToolPaths.Count; i++)
                {
                    ClosedToolPath path = hole.ToolPaths[i];
                    if (path.IsCleanupPass)
                        continue;

                    ShapePlacement shapePlacement = new ShapePlacement();
                    shapePlacement.Shape = hole;
                    shapePlacement.Sequence = i;
                    shapePlacement.Anchor = path.ConnectionPoint;
                    indexKeeper.Add(shapePlacement);
                }
            }
            return indexKeeper;
        }

        /// <summary>
        /// Reapplies recorded bridges to rebuilt toolpaths. Records from cleanup passes (IsActive)
        /// go to the cleanup pass nearest their location, unless that pass's settings remove
        /// bridges. Other records go to the toolpath at their recorded index if it exists and is
        /// not a cleanup pass; they are shortened to the toolpath's length if needed, snapped to
        /// the nearest point, and projected onto cleanup passes. Each placed record is removed from
        /// the list, so what remains is unplaced.
        /// </summary>
        static void reProcessBridges(List<EntityBridgeLink> theListReProcessBridges, ArtTSDataBase database)
        {
            LinearToolPath tp;
            OpenContour myOpenContourBridge;
            ClosedShape myClosedShapeBridge;

            for (int i = theListReProcessBridges.Count - 1; i >= 0; i--)
            {
                EntityBridgeLink bridgeLink = theListReProcessBridges[i];

                if (bridgeLink.IsActive)
                {
                    List<LinearToolPath> candidates = new List<LinearToolPath>();
                    List<int> candidateIndices = new List<int>();

                    myClosedShapeBridge = bridgeLink.Target as ClosedShape;
                    if (myClosedShapeBridge != null)
                    {
                        foreach (ClosedToolPath ctp in myClosedShapeBridge.ToolPaths)
                            candidates.Add(ctp);
                    }
                    else
                    {
                        candidates.AddRange(((OpenContour)bridgeLink.Target).ToolPaths);
                    }

                    // candidateIndices keeps each candidate's position on the entity, so it stays
                    // correct after non-cleanup paths are filtered out.
                    for (int j = 0; j < candidates.Count; j++)
                        candidateIndices.Add(j);

                    for (int j = candidates.Count - 1; j >= 0; j--)
                    {
                        if (!candidates[j].IsCleanupPass)
                        {
                            candidates.RemoveAt(j);
                            candidateIndices.RemoveAt(j);
                        }
                    }

                    if (candidates.Count == 0)
                        continue;

                    LinearToolPath cleanupPath;
                    int cleanupIndex;
                    if (candidates.Count == 1)
                    {
                        cleanupPath = candidates[0];
                        cleanupIndex = candidateIndices[0];
                    }
                    else
                    {
                        // With several cleanup passes, the one with the smallest MinDistance2D to
                        // the recorded location wins; ties keep the earlier one.
                        int nearest = -1;
                        double minDistance = double.PositiveInfinity;
                        for (int j = 0; j < candidates.Count; j++)
                        {
                            double distance = ArtGeometry.Methods.MinDistance2D(candidates[j], bridgeLink.Location);
                            if (distance < minDistance)
                            {
                                minDistance = distance;
                                nearest = j;
                            }
                        }
                        cleanupPath = candidates[nearest];
                        cleanupIndex = candidateIndices[nearest];
                    }

                    if (!cleanupPath.Strategy.CleanupPassParameters.RemoveBridges)
                    {
                        theListReProcessBridges.RemoveAt(i);

                        // A bridge longer than the whole toolpath is cut to fit: a 12-unit bridge
                        // on an 8-unit path becomes 8 units.
                        double maxLength = MaxBridgeLength(bridgeLink.Target, cleanupIndex);
                        if (maxLength < bridgeLink.Bridge.Length)
                            bridgeLink.Bridge.Length = maxLength;

                        int segment;
                        double position;
                        ArtGeometry.Methods.FindNearestPoint2D((IList<DSegment2D>)cleanupPath, bridgeLink.Location, out segment, out position);
                        bridgeLink.Bridge.Segment = segment;
                        bridgeLink.Bridge.StartPosition = position;

                        database.AddBridge(bridgeLink.Target, cleanupIndex, bridgeLink.Bridge);
                    }
                    continue;
                }

                myClosedShapeBridge = bridgeLink.Target as ClosedShape;
                if (myClosedShapeBridge != null)
                {
                    if (myClosedShapeBridge.ToolPaths.Count <= bridgeLink.Index)
                        continue;
                    if (myClosedShapeBridge.ToolPaths[bridgeLink.Index].IsCleanupPass)
                        continue;
                }
                else
                {
                    myOpenContourBridge = (OpenContour)bridgeLink.Target;
                    if (myOpenContourBridge.ToolPaths.Count <= bridgeLink.Index || myOpenContourBridge.ToolPaths[bridgeLink.Index].IsCleanupPass)
                        continue;
                }

                theListReProcessBridges.RemoveAt(i);

                double maxLengths = MaxBridgeLength(bridgeLink.Target, bridgeLink.Index);
                if (maxLengths < bridgeLink.Bridge.Length)
                    bridgeLink.Bridge.Length = maxLengths;

                int nearestSegment;
                double nearestPosition;
                ArtGeometry.Methods.FindNearestPoint2D((IList<DSegment2D>)bridgeLink.Target.GetToolPath(bridgeLink.Index), bridgeLink.Location, out nearestSegment, out nearestPosition);
                bridgeLink.Bridge.Segment = nearestSegment;
                bridgeLink.Bridge.StartPosition = nearestPosition;

                int bridgeIndex = database.AddBridge(bridgeLink.Target, bridgeLink.Index, bridgeLink.Bridge);

                tp = (LinearToolPath)bridgeLink.Target.GetToolPath(bridgeLink.Index);
                if (tp.CleanupPass != null && tp.Strategy.CleanupPassParameters != null && tp.Strategy.CleanupPassParameters.RemoveBridges == false)
                    AddCleanupBridge(database, bridgeLink.Target, bridgeLink.Index, bridgeIndex);
            }
        }

        /// <summary>
        /// Collects bridge records for each entity and, for closed shapes, also for their holes and
        /// open contours, without any strategy check.
        /// </summary>
        static List<EntityBridgeLink> retoolpathBridgesAndLeadinsHelper(List<Entity> list)
        {
            List<EntityBridgeLink> indexKeeper = new List<EntityBridgeLink>();
            foreach (Entity entity in list)
            {
                ClosedShape shape = entity as ClosedShape;
                if (shape != null)
                {
                    foreach (ClosedShape hole in shape.Holes)
                        indexKeeper.AddRange(bridgesAndLeadinsKeeper(hole));

                    foreach (OpenContour c in shape.OpenContours)
                        indexKeeper.AddRange(bridgesAndLeadinsKeeper(c));
                }
                indexKeeper.AddRange(bridgesAndLeadinsKeeper(entity));
            }
            return indexKeeper;
        }

        /// <summary>
        /// Collects bridge records like retoolpathBridgesAndLeadinsHelper but checks strategies: as
        /// soon as the given strategy or any toolpath auto-places bridges it sets flag and returns
        /// an empty list, discarding what was gathered.
        /// </summary>
        static List<EntityBridgeLink> movePathGetBridges(List<Entity> list, ToolpathingStrategy e, out bool flag)
        {
            flag = false;
            List<EntityBridgeLink> indexKeeper = new List<EntityBridgeLink>();
            foreach (Entity entity in list)
            {
                ClosedShape parent = entity as ClosedShape;
                if (parent == null)
                {
                    indexKeeper.AddRange(bridgesAndLeadinsKeeper(entity, e, out flag));
                    if (flag)
                        return new List<EntityBridgeLink>();
                    continue;
                }
                foreach (ClosedShape hole in parent.Holes)
                {
                    indexKeeper.AddRange(bridgesAndLeadinsKeeper(hole, e, out flag));
                    if (flag)
                        return new List<EntityBridgeLink>();
                }
                foreach (OpenContour openShape in parent.OpenContours)
                {
                    indexKeeper.AddRange(bridgesAndLeadinsKeeper(openShape, e, out flag));
                    if (flag)
                        return new List<EntityBridgeLink>();
                }
                indexKeeper.AddRange(bridgesAndLeadinsKeeper(entity, e, out flag));
                if (flag)
                    return new List<EntityBridgeLink>();
            }
            return indexKeeper;
        }

        static List<EntityBridgeLink> bridgesAndLeadinsKeeper(Entity entity)
        {
            Entity myEntity = entity;
            bool myBool;
            return bridgesAndLeadinsKeeper2(myEntity, false, null, out myBool);
        }

        static List<EntityBridgeLink> bridgesAndLeadinsKeeper(Entity entity, ToolpathingStrategy strategy, out bool flag)
        {
            return bridgesAndLeadinsKeeper2(entity, true, strategy, out flag);
        }

        /// <summary>
        /// Turns each bridge on an entity's toolpaths into an EntityBridgeLink holding a copy of
        /// the bridge with its cleanup links cleared, its 2D location on the path and the toolpath
        /// index. Forced-lift bridges are skipped, and cleanup-pass bridges become active links. A
        /// closed shape's cleanup-pass bridge is skipped when a main-path bridge from a lower index
        /// already lists it in its cleanup indices, since reapplying that main bridge recreates it.
        /// With checkStrategies, any auto-placing strategy aborts with flag set and an empty list.
        /// </summary>
        static List<EntityBridgeLink> bridgesAndLeadinsKeeper2(Entity entity, bool checkStrategies, ToolpathingStrategy strategy, out bool flag)
        {
            flag = false;
            List<EntityBridgeLink> indexKeeper = new List<EntityBridgeLink>();
            int i;
            ClosedShape shape = entity as ClosedShape;
            if (shape != null)
            {
                List<Bridge> bridges = new List<Bridge>();
                for (i = 0; i < shape.ToolPaths.Count; i++)
                {
                    ClosedToolPath path = shape.ToolPaths[i];
                    if (checkStrategies && usesAutoPlacedBridges(strategy, path.Strategy))
                    {
                        flag = true;
                        return new List<EntityBridgeLink>();
                    }

                    for (int k = 0; k < path.Bridges.Count; k++)
                    {
                        Bridge atBridge = path.Bridges[k];
                        if (atBridge.IsForcedLiftBridge) continue;

                        if (path.IsCleanupPass)
                        {
                            bool foundEquivalent = false;
                            foreach (Bridge b in bridges)
                            {
                                if (b.HasCleanupBridges)
                                {
                                    for (int j = 0; j < b.CleanupBridgeIndicies.Count; j++)
                                    {
                                        if (b.CleanupToolpathIndicies[j] == i && b.CleanupBridgeIndicies[j] == k)
                                            foundEquivalent = true;
                                    }
                                }
                            }
                            if (foundEquivalent) continue;
                        }
                        else
                        {
                            bridges.Add(atBridge);
                        }
                        EntityBridgeLink bridgeLink = new EntityBridgeLink();
                        bridgeLink.Target = entity;
                        bridgeLink.IsActive = path.IsCleanupPass;

                        bridgeLink.Bridge = new Bridge(atBridge);
                        bridgeLink.Bridge.CleanupBridgeIndicies.Clear();
                        bridgeLink.Bridge.CleanupToolpathIndicies.Clear();

                        bridgeLink.Location = DataTools.Methods.GetPointOnToolPath(path, atBridge.Segment, atBridge.StartPosition);
                        bridgeLink.Index = i;

                        indexKeeper.Add(bridgeLink);
                    }
                }
            }
            else
            {
                // Any entity that is not a ClosedShape must be an OpenContour here, otherwise the
                // cast throws.
                OpenContour openContour = (OpenContour)entity;
                for (i = 0; i < openContour.ToolPaths.Count; i++)
                {
                    LinearToolPath aPath = openContour.ToolPaths[i];
                    if (checkStrategies && usesAutoPlacedBridges(strategy, aPath.Strategy))
                    {
                        flag = true;
                        return new List<EntityBridgeLink>();
                    }

                    List<Bridge> bridges = new List<Bridge>();
                    for (int k = 0; k < aPath.Bridges.Count; k++)
                    {
                        Bridge atBridge = aPath.Bridges[k];
                        if (atBridge.IsForcedLiftBridge) continue;

                        if (aPath.IsCleanupPass)
                        {
                            bool foundEquivalent = false;
                            foreach (Bridge b in bridges)
                            {
                                if (b.HasCleanupBridges)
                                {
                                    for (int j = 0; j < b.CleanupBridgeIndicies.Count; j++)
                                    {
                                        if (b.CleanupToolpathIndicies[j] == i && b.CleanupBridgeIndicies[j] == k)
                                            foundEquivalent = true;
                                    }
                                }
                            }
                            if (foundEquivalent) continue;
                        }
                        else
                        {
                            bridges.Add(atBridge);
                        }
                        EntityBridgeLink bridgeLink = new EntityBridgeLink();
                        bridgeLink.Target = entity;
                        bridgeLink.IsActive = aPath.IsCleanupPass;

                        bridgeLink.Bridge = new Bridge(atBridge);
                        bridgeLink.Bridge.CleanupBridgeIndicies.Clear();
                        bridgeLink.Bridge.CleanupToolpathIndicies.Clear();

                        bridgeLink.Location = DataTools.Methods.GetPointOnToolPath(aPath, atBridge.Segment, atBridge.StartPosition);
                        bridgeLink.Index = i;

                        indexKeeper.Add(bridgeLink);
                    }
                }
            }
            return indexKeeper;
        }

        /// <summary>
        /// True when either the requested strategy or the toolpath's own strategy auto-places
        /// bridges.
        /// </summary>
        static bool usesAutoPlacedBridges(ToolpathingStrategy strategy, ToolpathingStrategy toolpathStrategy)
        {
            if (strategy.AutoPlaceBridges)
                return true;
            return toolpathStrategy.AutoPlaceBridges;
        }

        /// <summary>
        /// Replaces the leadin of one closed toolpath, rebuilds its links to the previous and next
        /// toolpaths with ReplaceLink, then moves the leadins of its cleanup chain. For each
        /// cleanup pass, the new start is the point on it nearest the connection point of any
        /// toolpath sharing the same first cleanup pass. The shape is locked with Monitor
        /// throughout; Monitor is reentrant for the same thread, so the recursive call on the same
        /// shape does not block.
        /// </summary>
        public static void MoveLeadin(ClosedShape currentShape, int toolpathIndex, int leadinIndex, double leadinPosition, LeadinParameters leadin, LeadoutParameters leadout, ArtTSDataBase m_pdataSet)
        {
            Monitor.Enter(currentShape);
            try
            {
                m_pdataSet.ReplaceLeadin(currentShape, toolpathIndex, leadinIndex, leadinPosition, leadin, leadout);

                // The link from the previous toolpath is rebuilt because this toolpath's start
                // point may have moved with the new leadin.
                if (currentShape.ToolPaths[toolpathIndex].PreviousLink != null)
                {
                    DXDisplay.StartPointData potentialStart = new DXDisplay.StartPointData();
                    potentialStart.Shape = currentShape.ToolPaths[toolpathIndex].PreviousLink.Source;
                    potentialStart.ToolpathingIndex = currentShape.ToolPaths[toolpathIndex].PreviousLink.SourceToolpathIndex;

                    DXDisplay.StartPointData potentialEnd = new DXDisplay.StartPointData();
                    potentialEnd.Shape = currentShape;
                    potentialEnd.ToolpathingIndex = toolpathIndex;

                    ReplaceLink(m_pdataSet, potentialStart, potentialEnd);
                }
                // The link to the next toolpath is rebuilt in the same way.
                if (currentShape.ToolPaths[toolpathIndex].NextLink != null)
                {
                    DXDisplay.StartPointData potentialStart = new DXDisplay.StartPointData();
                    potentialStart.Shape = currentShape;
                    potentialStart.ToolpathingIndex = toolpathIndex;

                    DXDisplay.StartPointData potentialEnd = new DXDisplay.StartPointData();
                    potentialEnd.Shape = currentShape.ToolPaths[toolpathIndex].NextLink.Destination;
                    potentialEnd.ToolpathingIndex = currentShape.ToolPaths[toolpathIndex].NextLink.DestinationToolpathIndex;

                    ReplaceLink(m_pdataSet, potentialStart, potentialEnd);
                }

                // Stops here for cleanup passes themselves and for toolpaths without a cleanup
                // pass, which also ends the recursion.
                if (currentShape.ToolPaths[toolpathIndex].CleanupPass == null || currentShape.ToolPaths[toolpathIndex].IsCleanupPass)
                    return;

                List<ToolPath> cleanupPasses = new List<ToolPath>();
                List<ClosedToolPath> map = new List<ClosedToolPath>();

                // map holds every toolpath on the shape sharing this toolpath's first cleanup
                // pass; their connection points are the candidates for where each cleanup pass
                // starts.
                for (int i = 0; i < currentShape.ToolPaths.Count; i++)
                {
                    if (currentShape.ToolPaths[i].CleanupPass == currentShape.ToolPaths[toolpathIndex].CleanupPass)
                        map.Add(currentShape.ToolPaths[i]);
                }

                ToolPath currentCleanupPass = currentShape.ToolPaths[toolpathIndex].CleanupPass;

                while (currentCleanupPass != null)
                {
                    cleanupPasses.Add(currentCleanupPass);
                    currentCleanupPass = currentCleanupPass.CleanupPass;
                }

                // Each pass's index on the shape is looked up before any leadin is moved.
                int[] indices = new int[cleanupPasses.Count];

                for (int i = 0; i < indices.Length; i++)
                {
                    indices[i] = currentShape.ToolPaths.IndexOf((ClosedToolPath)cleanupPasses[i]);
                }

                for (int i = 0; i < cleanupPasses.Count; i++)
                {
                    ClosedToolPath cleanupPassToBeAltered = (ClosedToolPath)cleanupPasses[i];

                    double minDistance = double.PositiveInfinity;
                    int minIndex = 0;
                    double minPosition = 0d;

                    ClosedToolPath newMinParent = null;

                    foreach (ClosedToolPath ctp in map)
                    {
                        DPoint3D connectionPoint = ctp.ConnectionPoint;
                        DPoint2D connectionPoint2D = new DPoint2D(connectionPoint.X, connectionPoint.Y);

                        DPoint2D otherPoint = ArtGeometry.Methods.FindNearestPoint2D((IList<DSegment2D>)cleanupPassToBeAltered, connectionPoint2D, out int otherConnectionPointIndex, out double otherConnectionPointPosition);
                        double distance = DPoint2D.Distance(connectionPoint2D, otherPoint);

                        if (distance < minDistance)
                        {
                            minIndex = otherConnectionPointIndex;
                            minPosition = otherConnectionPointPosition;
                            minDistance = distance;
                            newMinParent = ctp;
                        }
                    }

                    if (newMinParent != null)
                    {
                        // Copies with IgnoreRestrictions set are used, so the caller's leadin and
                        // leadout objects are left unchanged.
                        leadin = new SettingsData.Toolpathing.LeadinParameters(leadin);
                        leadout = new SettingsData.Toolpathing.LeadoutParameters(leadout);
                        leadin.IgnoreRestrictions = true;
                        leadout.IgnoreRestrictions = true;

                        List<KeyValuePair<int, double>> positionsToConsider = null;

                        // A position of 0 is the start of segment minIndex and also the end of the
                        // previous segment (wrapping from 0 to the last), so that same point on
                        // the other segment is offered as an alternative. Likewise a position
                        // equal to the segment's length offers the start of the next segment,
                        // wrapping to 0.
                        if (minPosition == 0d)
                        {
                            positionsToConsider = new List<KeyValuePair<int, double>>();
                            int previousSegment = minIndex - 1;
                            if (previousSegment < 0)
                                previousSegment = cleanupPassToBeAltered.Count - 1;

                            positionsToConsider.Add(new KeyValuePair<int, double>(previousSegment, ArtGeometry.Methods.Length2D(cleanupPassToBeAltered[previousSegment])));
                        }
                        else if (minPosition == ArtGeometry.Methods.Length2D(cleanupPassToBeAltered[minIndex]))
                        {
                            positionsToConsider = new List<KeyValuePair<int, double>>();
                            int nextSegment = minIndex + 1;
                            if (nextSegment == cleanupPassToBeAltered.Count)
                                nextSegment = 0;

                            positionsToConsider.Add(new KeyValuePair<int, double>(nextSegment, 0d));
                        }

                        if (positionsToConsider != null)
                        {
                            DPoint2D currentStartPoint = currentShape.ToolPaths[toolpathIndex].StartPoint.ToDPoint2D();

                            IList<DSegment2D> previousLeadin = cleanupPassToBeAltered.CalculateLeadin(minIndex, minPosition);

                            DPoint2D previousLeadinPoint;
                            if (previousLeadin == null || previousLeadin.Count == 0)
                                previousLeadinPoint = DataTools.Methods.GetPointOnToolPath(cleanupPassToBeAltered, minIndex, minPosition);
                            else
                                previousLeadinPoint = previousLeadin[0].P1;

                            IList<DSegment2D> leadinToCheck = cleanupPassToBeAltered.CalculateLeadin(positionsToConsider[0].Key, positionsToConsider[0].Value);

                            DPoint2D newLeadinPosition;
                            if (leadinToCheck == null || leadinToCheck.Count == 0)
                                newLeadinPosition = DataTools.Methods.GetPointOnToolPath(cleanupPassToBeAltered, positionsToConsider[0].Key, positionsToConsider[0].Value);
                            else
                                newLeadinPosition = leadinToCheck[0].P1;

                            // The alternative is taken only when its leadin start point is
                            // strictly nearer the main toolpath's start point.
                            if (DPoint2D.Distance(currentStartPoint, previousLeadinPoint) > DPoint2D.Distance(currentStartPoint, newLeadinPosition))
                            {
                                minIndex = positionsToConsider[0].Key;
                                minPosition = positionsToConsider[0].Value;
                            }
                        }
                        MoveLeadin(currentShape, indices[i], minIndex, minPosition, leadin, leadout, m_pdataSet);
                    }
                }
            }
            finally
            {
                Monitor.Exit(currentShape);
            }
        }

        /// <summary>
        /// Returns each distinct entity in the cut order that lies on the same sheet as the given
        /// shape, excluding the shape itself by EntityID. Duplicates are dropped with
        /// List.Contains, so the order follows first appearance in CutOrder.
        /// </summary>
        public static List<Entity> GetShapesToAvoid(ClosedShape entity, ArtTSDataBase m_pdataSet)
        {
            List<Entity> shapesToAvoid = new List<Entity>();

            foreach (KeyValuePair<Entity, int> kvp in m_pdataSet.CutOrder)
            {
                // avoid the shape which is being modified
                if (kvp.Key.EntityID == entity.EntityID)
                    continue;

                // modified shape must be on same sheet
                if (kvp.Key.SheetNumber != entity.SheetNumber)
                    continue;

                // add if not already in shapesToAvoid List
                if (!shapesToAvoid.Contains(kvp.Key))
                    shapesToAvoid.Add(kvp.Key);
            }

            return shapesToAvoid;
        }

        /// <summary>
        /// Removes the start toolpath's existing link, searches a route on the sheet from its end
        /// point to the end toolpath's start point with PathFinder2D (passing the start strategy's
        /// cut width, the material width and height, and grid interval 20), and links the two
        /// toolpaths with the last solution found. The route's segments are moved by the negated
        /// DX, DY, DZ of the start shape and rotated by its negated DTheta before linking. With no
        /// solution, the old link stays removed and no new link is made.
        /// </summary>
        public static void ReplaceLink(ArtTSDataBase m_pdataSet, ArtControlLibrary.DisplayComponent.DXDisplay.StartPointData potentialStartPoint, ArtControlLibrary.DisplayComponent.DXDisplay.StartPointData potentialEndPoint)
        {
            ClosedShape shape1 = potentialStartPoint.Shape;
            int shape1Index = potentialStartPoint.ToolpathingIndex;

            ClosedShape shape2 = potentialEndPoint.Shape;
            int shape2Index = potentialEndPoint.ToolpathingIndex;

            m_pdataSet.DeLink(shape1, shape1Index);

            DPoint3D lastPointOfFirstPath = shape1.ToolPaths[shape1Index].EndPoint;

            SettingsData.Material material = Globals.GetWorkSheetMaterial(shape1.SheetNumber);

            PathFinder2D path = new PathFinder2D(lastPointOfFirstPath.ToDPoint2D(), shape1.ToolPaths[shape1Index].Strategy.GetCutWidth(), m_pdataSet, material.Width, material.Height);
            path.GridInterval = 20d;

            DPoint3D firstPointOfSecondPath = shape2.ToolPaths[shape2Index].StartPoint;

            path.SetNewEnd(firstPointOfSecondPath.ToDPoint2D());

            path.FindPath2(null);

            if (path.SolutionsAvailable.Count == 0)
                return;

            IList<DPoint2D> finalPath = path.SolutionsAvailable[path.SolutionsAvailable.Count - 1];

            if (finalPath == null)
            {
                return;
            }

            IList<DSegment2D> segmentPath = ArtGeometry.Methods.ConvertPointsToSegments(finalPath);

            foreach (DSegment2D c in segmentPath)
            {
                c.Move(-potentialStartPoint.Shape.DX, -potentialStartPoint.Shape.DY, -potentialStartPoint.Shape.DZ);
                c.Rotate(-potentialStartPoint.Shape.DTheta);
            }

            ToolPathRegistry registry = new ToolPathRegistry(m_pdataSet);

            LinkEndpoint startEndpoint = registry.FindLink(potentialStartPoint.Shape, potentialStartPoint.ToolpathingIndex);

            LinkEndpoint endEndpoint = registry.FindLink(potentialEndPoint.Shape, potentialEndPoint.ToolpathingIndex);

            m_pdataSet.Link(potentialStartPoint.Shape, potentialStartPoint.ToolpathingIndex, startEndpoint.wf(), potentialEndPoint.Shape, potentialEndPoint.ToolpathingIndex, endEndpoint.wf(), segmentPath);
        }

        /// <summary>
        /// Picks the toolpath by entity kind and returns its total 2D length; for other complex
        /// shapes the index is taken into AdditionalToolpaths. Any other entity type throws
        /// InvalidCastException.
        /// </summary>
        public static double MaxBridgeLength(Entity entity, int toolPathIndex)
        {
            ToolPath toolPath;
            ClosedShape closedShape = entity as ClosedShape;
            OpenContour openContour = entity as OpenContour;

            if (closedShape != null)
                toolPath = closedShape.ToolPaths[toolPathIndex];
            else if (openContour != null)
                toolPath = openContour.ToolPaths[toolPathIndex];
            else
            {
                IComplexShape complexShape = entity as IComplexShape;
                if (complexShape == null)
                    throw new InvalidCastException("Cannot cast to ClosedShape, OpenContour, or IComplexShape");

                toolPath = complexShape.AdditionalToolpaths[toolPathIndex];
            }
            return MaxBridgeLength(toolPath);
        }

        /// <summary>
        /// Sums Length2D over every segment, so an empty path gives 0; the cast requires the
        /// toolpath to be a List&lt;DSegment2D&gt;.
        /// </summary>
        public static double MaxBridgeLength(ToolPath toolPath)
        {
            double length = 0d;
            DSegment2D pathSegment;

            foreach (DSegment2D segment in (List<DSegment2D>)toolPath)
            {
                pathSegment = segment;
                length += ArtGeometry.Methods.Length2D(pathSegment);
            }
            return length;
        }
        #endregion
    }
}
