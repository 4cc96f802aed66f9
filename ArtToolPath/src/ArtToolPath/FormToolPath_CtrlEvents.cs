/*
 * Handles a group of toolpath-form UI events, mostly by passing ribbon clicks on to other
 * handlers, and runs a drawing check that finds where a cutter of a given diameter cannot follow
 * the selected geometry. The check reads a default cutter width from the current toolpathing
 * template and lets the user confirm it in a dialog. It then walks each selected entity down to
 * its individual shapes, flags segments whose arcs are tighter than the cutter radius or whose
 * joints are not regular corners, and groups the flagged indices into contiguous ranges. The user
 * picks one range in a preview dialog, and the form executes a command that focuses on that
 * shape's ID sequence. Dispose releases the form's mutexes, cursors, workers and data set before
 * the base form.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

using ArtControlLibrary;
using ArtDataSet;
using ArtDisplay;
using CaldaRen;
using ArtMessageBox;
using DataTools;
using Qios.DevSuite.Components;
using SettingsData;
using SettingsData.Toolpathing;
using ArtGeometry;

using String = System.String;

namespace ArtToolPath
{
    public partial class FormToolPath : Form
    {
        /// <summary>
        /// Adapts the composite-control click signature to the tool defaults handler, passing
        /// sender and arguments through unchanged.
        /// </summary>
        void ForwardToOnToolDefaultsClick(object sender, QCompositeEventArgs e)
        {
            OnToolDefaultsClick(sender, e);
        }
        void ForwardToOnToolChangerClick(object sender, QCompositeEventArgs e)
        {
            OnToolChangerClick(sender, e);
        }
        private void OnViewPageActivated(object sender, EventArgs e)
        {
        }
        private void NoOpHandler(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Passes cut-order clicks through unchanged, the same way as the tool handlers above.
        /// </summary>
        void ForwardToOnCutOrderByColumnsClick(object sender, QCompositeEventArgs e)
        {
            OnCutOrderByColumnsClick(sender, e);
        }
        void ForwardToOnCutOrderByRowsClick(object sender, QCompositeEventArgs e)
        {
            OnCutOrderByRowsClick(sender, e);
        }
        void ExecuteSelectionCommand(object sender, QCompositeEventArgs e)
        {
            // The mode is cleared and the command string executed only when the data set accepts
            // the current selection for the rapid-toolpath operation.
            if (m_pdataSet.IsSelectionValidForOperation(EntityOperationType.ToolpathRapid, true, StringLookup.wa(-147127820))) { ClearMode(); Execute(StringLookup.wa(-147096949)); }
        }
        void CheckDrawingErrors(object sender, QCompositeEventArgs e)
        {
            // The host form is activated even when the global drawing-check setting is off, in
            // which case nothing else happens.
            ActivateHostForm();
            if (Globals.CheckDrawingsForErrors)
            {
                ClearMode();
                // These defaults, a zero width and a centre offset, apply when no template,
                // strategy or main tool is available, and the dialog below can still change them.
                double width = 0.0;
                ToolpathOffset openContourOffset = ToolpathOffset.Centre;
                ToolpathingStrategyMap stratMap = AllTemplates.LoadToolpathingTemplates();
                if (stratMap != null && stratMap.CurrentStrategy != null)
                {
                    if (stratMap.CurrentStrategy.MainTool != null)
                    {
                        Type t = stratMap.CurrentStrategy.MainTool.GetType();
                        // The cut width is looked up by reflection using the parameter's name, so
                        // any main-tool type that exposes a property with that name works; if the
                        // property is missing or its value is not a double, width stays 0.0.
                        System.Reflection.PropertyInfo cutWidth = t.GetProperty(ToolParameter.CutWidth.Name);
                        if (cutWidth != null)
                        {
                            Object obj = cutWidth.GetValue(stratMap.CurrentStrategy.MainTool, null);
                            if (obj is double)
                                width = (double)obj;
                        }
                    }
                    openContourOffset = stratMap.CurrentStrategy.OpenContourOffset;
                }
                using (DynCutterDiameter d = new DynCutterDiameter() { CutterDiameter = width, OpenContourOffset = openContourOffset })
                {
                    // Cancelling the diameter dialog abandons the check before any geometry is
                    // examined.
                    if (d.ShowDialog() != DialogResult.OK)
                        return;
                    width = d.CutterDiameter;
                    openContourOffset = d.OpenContourOffset;
                }
                IList<Entity> selection = m_pdataSet.Selection;
                List<FocusRange> ranges = BuildFocusRanges(selection, width, openContourOffset);
                // An empty result means no problem was found, so a message box reports it and the
                // method returns.
                if (ranges == null || ranges.Count == 0)
                {
                    MessageBoxEx.Show(StringLookup.wa(-147096839), string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                FocusRange rng;
                // The preview lists every range with the do-not-check option hidden, and the
                // EditRange it leaves behind, which may be null, decides whether anything is
                // focused.
                using (DynPotentialDrawingProblemsPreview d = new DynPotentialDrawingProblemsPreview(ranges) { ShowDoNotCheckCheckBox=false})
                {
                    d.ShowDialog();
                    rng = d.EditRange;
                }
                if (rng != null && rng.IdSequence.Count > 0)
                {
                    Execute(StringLookup.wa(-147096883));
                    // The focus command is a prefix string followed by the range's IDs joined by
                    // commas, so IDs 3, 7 and 12 append "3,7,12".
                    StringBuilder focusString = new StringBuilder(StringLookup.wa(-147097298));
                    focusString.Append(rng.IdSequence[0]);
                    for (int i = 1; i < rng.IdSequence.Count; i++)
                    {
                        focusString.Append(',');
                        focusString.Append(rng.IdSequence[i]);
                    }
                    Execute(focusString.ToString());
                }
            }
        }


        /// <summary>
        /// Produces one FocusRange per contiguous problem range, pairing the selected top-level
        /// entity with the nested entity the range came from and that entity's ID sequence; an
        /// entity without problems adds nothing.
        /// </summary>
        List<FocusRange> BuildFocusRanges(IList<Entity> entities, double cutterDiameter, ToolpathOffset openContourOffset)
        {
            List<FocusRange> focus = new List<FocusRange>();
            foreach (Entity topEntity in entities)
            {
                foreach (EntityWithIDSequence eseq in topEntity.AllIndividualEntitiesWithIDSequence())
                {
                    List<Tuple<int, int>> segs = GetEntitySegmentRanges(eseq.Entity, cutterDiameter, openContourOffset);
                    foreach (Tuple<int, int> t in segs)
                    {
                        focus.Add(new FocusRange()
                        {
                            TopLevelEntity = topEntity,
                            FocusEntity = eseq.Entity,
                            SegmentRangeIndexStart = t.Item1,
                            SegmentRangeIndexEnd = t.Item2,
                            IdSequence = eseq.IDSequence
                        });
                    }
                }
            }
            return focus;
        }
        List<Tuple<int, int>> GetEntitySegmentRanges(Entity entity, double cutterDiameter, ToolpathOffset openContourOffset)
        {
            // Closed shapes are tested according to whether they are outside shapes, and open
            // shapes according to the chosen offset side.
            if (entity is ClosedShape)
                return GetClosedShapeRanges(entity.Segments, cutterDiameter, entity.IsOutsideShape);
            return GetOpenShapeRanges(entity.Segments, cutterDiameter, openContourOffset);
        }
        List<Tuple<int, int>> GetClosedShapeRanges(IList<DSegment2D> segments, double cutterDiameter, bool isOutside)
        {
            segments = DSegment2D.Duplicate(segments);
            // A nonnegative signed area marks one winding direction; when that sign disagrees with
            // isOutside, the segments are swapped so FindCornerIndices always sees the shape in
            // the same orientation relative to the material.
            bool reversed = !((ArtGeometry.Methods.AreaLineIntegral(segments) >= 0.0) == isOutside);
            if (reversed)
                DSegment2D.Swap(segments);
            List<int> pts = FindCornerIndices(segments, true, cutterDiameter);
            if (pts.Count == 0)
                return new List<Tuple<int, int>>();
            // Indices found on the swapped list are mapped back to the original order with Count -
            // 1 - i, so with 5 segments, index 0 becomes 4.
            if (reversed)
                pts = pts.Select(i => segments.Count - 1 - i).ToList();
            // The sorted indices are folded into runs of consecutive numbers: a next index equal
            // to end + 1 extends the run, and anything else closes it and starts a new one. For
            // {1,2,5} this gives (1,2) and (5,5).
            pts.Sort();
            int start = pts[0];
            int end = start;
            pts.RemoveAt(0);
            List<Tuple<int, int>> ranges = new List<Tuple<int, int>>();
            while (pts.Count > 0)
            {
                if (start == -1)
                {
                    start = end = pts[0];
                }
                else if (pts[0] == end + 1)
                {
                    ++end;
                }
                else
                {
                    ranges.Add(new Tuple<int, int>(start, end));
                    start = end = pts[0];
                }
                pts.RemoveAt(0);
            }
            ranges.Add(new Tuple<int, int>(start, end));
            // On a closed shape, a run starting at index 0 and a run ending at the last index form
            // one stretch across the joint, so they are merged into a range from the last run's
            // start to the first run's end, leaving Item1 greater than Item2. With 6 segments and
            // runs (0,1) and (4,5), the result holds (4,1), placed at the end of the list.
            if (ranges.Count > 1 && ranges[0].Item1 == 0 && ranges.Last().Item2 == segments.Count - 1)
            {
                Tuple<int, int> last = new Tuple<int, int>(ranges.Last().Item1, ranges[0].Item2);
                ranges.RemoveAt(ranges.Count - 1);
                ranges.RemoveAt(0);

                ranges.Add(last);
            }
            return ranges;
        }
        List<Tuple<int, int>> GetOpenShapeRanges(IList<DSegment2D> segments, double cutterDiameter, ToolpathOffset openContourOffset)
        {
            // With a centre offset no open shape is flagged.
            if (openContourOffset == ToolpathOffset.Centre)
                return new List<Tuple<int, int>>();
            segments = DSegment2D.Duplicate(segments);
            // A right offset is handled by swapping, after which FindCornerIndices treats the
            // shape like the unswapped left-offset case; indices are mapped back below.
            if (openContourOffset == ToolpathOffset.Right)
                DSegment2D.Swap(segments);

            List<int> pts = FindCornerIndices(segments, false, cutterDiameter);
            if (pts.Count == 0)
                return new List<Tuple<int, int>>();
            if (openContourOffset == ToolpathOffset.Right)
                pts = pts.Select(i => segments.Count - 1 - i).ToList();
            // This uses the same run folding as for closed shapes but never merges across the
            // ends, since an open shape has no joint from last to first.
            pts.Sort();
            int start = pts[0];
            int end = start;
            pts.RemoveAt(0);
            List<Tuple<int, int>> ranges = new List<Tuple<int, int>>();
            while (pts.Count > 0)
            {
                if (start == -1)
                {
                    start = end = pts[0];
                }
                else if (pts[0] == end + 1)
                {
                    ++end;
                }
                else
                {
                    ranges.Add(new Tuple<int, int>(start, end));
                    start = end = pts[0];
                }
                pts.RemoveAt(0);
            }
            ranges.Add(new Tuple<int, int>(start, end));
            return ranges;
        }
        /// <summary>
        /// Returns the sorted, distinct indices of segments the cutter cannot follow at radius
        /// cutterDiameter / 2; for example, a diameter of 6 gives a radius of 3, so an arc of
        /// radius 2 with positive bulge is flagged.
        /// </summary>
        List<int> FindCornerIndices(IList<DSegment2D> segments, bool closed, double cutterDiameter)
        {
            double radius = cutterDiameter / 2.0;
            // A single segment has no joints, so only its arc is tested, and it is flagged when
            // its bulge is negative and its radius is below the cutter radius.
            if (segments.Count == 1)
            {
                DArc2D arc = segments[0] as DArc2D;
                if (arc != null && arc.Bulge < 0.0 && arc.Radius < radius)
                {
                    var list = new List<int>();
                    list.Add(0);
                    return list;
                }
                return new List<int>();
            }
            HashSet<int> badInd = new HashSet<int>();
            for (int sampleI = 0; sampleI < segments.Count; sampleI++)
            {
                DArc2D arc = segments[sampleI] as DArc2D;
                if (arc != null && arc.Bulge > 0.0 && arc.Radius < radius)
                {
                    badInd.Add(sampleI);
                }
            }
            // On closed shapes the joint from the last segment back to the first is also tested,
            // but only when neither neighbour is already flagged; an irregular corner flags both
            // segments.
            if (closed && !badInd.Contains(0) && !badInd.Contains(segments.Count - 1) && !SegmentPath.IsRegularCorner(segments.Last(), segments[0], radius, Globals.ToolpathingTolerance))
            {
                if(!badInd.Contains(segments.Count - 1))
                    badInd.Add(segments.Count - 1);
                if (!badInd.Contains(0))
                    badInd.Add(0);
            }
            // Joints are tested from the end toward the start and skipped when either side is
            // already flagged, so earlier flags change later tests: if the joint between segments
            // 3 and 4 flags both, the joint between 2 and 3 is never tested.
            for (int sampleI = segments.Count - 2; sampleI >= 0; sampleI--)
            {
                if (!badInd.Contains(sampleI) && !badInd.Contains(sampleI + 1) && !SegmentPath.IsRegularCorner(segments[sampleI], segments[sampleI + 1], radius, Globals.ToolpathingTolerance))
                {
                    if (!badInd.Contains(sampleI))
                        badInd.Add(sampleI);
                    if (!badInd.Contains(sampleI + 1))
                        badInd.Add(sampleI + 1);
                }
            }

            // A HashSet has no defined order, so the list is sorted before it is returned.
            List<int> badIndList = badInd.ToList();
            badIndList.Sort();
            return badIndList;
        }

        /// <summary>
        /// Mutexes, cursors, workers and the data set are released whatever the value of disposing,
        /// while Components is disposed only when disposing is true.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The mutex, cursor and data set fields are set to null after release, so a repeated
            // Dispose call skips them.
            if (ProcessMutex != null)
            {
                ProcessMutex.Close();
                ProcessMutex = null;
            }
            if (FileMutex != null)
            {
                FileMutex.Close();
                FileMutex = null;
            }
            if (SecondaryCursor != null)
            {

                SecondaryCursor.Dispose();
                SecondaryCursor = null;
            }

            if (PrimaryCursor != null)
            {

                PrimaryCursor.Dispose();
                PrimaryCursor = null;
            }
            if (ToolpathWorker != null)
                ToolpathWorker.Dispose();
            if (PreviewWorker != null)
                PreviewWorker.Dispose();
            if (m_pdataSet != null)
            {
                m_pdataSet.Dispose();
                m_pdataSet = null;
            }
            if (disposing && (Components != null))
            {
                Components.Dispose();
            }
            // The base form is disposed last, after the form's own resources have been released.
            base.Dispose(disposing);
        }
    }
}
