/*
 * Handles mouse work on the 3D display for toolpath bridges and for linking toolpath chains. Mouse
 * events go through ProcessMouseEvent, which starts PreviewWorker for hover and ToolpathWorker for
 * clicks. OnFinderCompleted copies the BridgeFinderResult into form fields (entity,
 * selectedToolPathIndex, segmentIndex, bridgeOffset, bridgeIndex), and the menu, drag and dialog
 * handlers later act on those fields. Every bridge change runs between EnableMutipleUndo and
 * DisableMutipleUndo; a move or edit is a RemoveBridge followed by AddBridge, with bridgeIndex
 * replaced by AddBridge's return value. The canvas handlers track endSelection and firstStartPoint
 * to drag a link from a chain's end to another chain's start.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DataTools;
using CaldaRen;
using ArtControlLibrary;
using ArtControlLibrary.DisplayComponent.VertexHandlers;
using ArtControlLibrary.DisplayComponent;
using DXDisplay = ArtControlLibrary.DisplayComponent.DXDisplay;
using ArtDataSet;
using ArtDisplay;
using ArtGeometry;
using ArtToolPath.Properties;
using Qios.DevSuite.Components;
using SettingsData.Toolpathing;
using SettingsData;

namespace ArtToolPath
{
    public partial class FormToolPath : Form
    {
        /// <summary>
        /// Ends a bridge drag. Only a left-button release does anything, and only while the drag
        /// flag set in OnFinderCompleted is on. The highlight and any intersection geometry are
        /// cleared before the move so they are not left on screen.
        /// </summary>
        private void OnBridgeRelocateClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                if (this.IsLeadinDragging())
                {
                    this.DisplayForm.Art3D.Cursor = Cursors.Default;
                    this.DisplayForm.Art3D.VertexBuffers.Remove("HighLightedBridge");
                    if (this.DisplayForm.Art3D.VertexBuffers.ContainsKey("IntersectionGeometry"))
                    {
                        this.DisplayForm.Art3D.VertexBuffers.Remove("IntersectionGeometry");
                    }
                    RelocateBridge();
                    SetLeadinDragging(false);
                }
                return;
            }
        }

        /// <summary>
        /// Moves the bridge at bridgeIndex along the toolpath by bridgePosition, measured from the
        /// bridge's old start. GetNextPoint converts that distance into a segment index and an
        /// offset within that segment.
        /// </summary>
        private void RelocateBridge()
        {
             this.m_pdataSet.EnableMutipleUndo();
            
            LinearToolPath ltp = (LinearToolPath)this.entity.GetToolPath(selectedToolPathIndex);
            // The bridge is read before RemoveBridge because its Segment and StartPosition are
            // still needed as the starting point for GetNextPoint.
            Bridge oldBridge = ltp.Bridges[bridgeIndex];

            // The copy keeps length, slope, height and the other settings; only Segment and
            // StartPosition are replaced below.
            SettingsData.Bridge newBridge = new SettingsData.Bridge(oldBridge);

            this.m_pdataSet.RemoveBridge(this.entity, this.selectedToolPathIndex, this.bridgeIndex);

            int segmentIndex;
            double segmentOffset;
            DataTools.Methods.GetNextPoint(ltp, oldBridge.Segment, oldBridge.StartPosition,
                this.bridgePosition, out segmentIndex, out segmentOffset);
            newBridge.Segment = segmentIndex;
            newBridge.StartPosition = segmentOffset;

            // AddBridge returns the bridge's new index, which can differ from the old one, so
            // bridgeIndex is overwritten for later edits or removals.
            this.bridgeIndex = ToolPathingTool.AddBridge(this.m_pdataSet, this.entity, 
                this.selectedToolPathIndex, newBridge);
            this.m_pdataSet.DisableMutipleUndo();
            this.DisplayForm.Art3D.CancelDisplayWorkerAndUpdateCritical();
        }

        private void OnMouseDownEvent(object sender, MouseEventArgs e)
        {
            ProcessMouseEvent(MouseEventType.MouseDown, e.Button, e.Location);
        }

        /// <summary>
        /// Measures the wrapped distance, using the bridge's Segment and Length as the reference
        /// point on that segment.
        /// </summary>
        private static double GetBridgeOffset(ToolPath tp, Bridge bridge, int segment, double position)
        {
            return GetWrappedDistance(tp, bridge.Segment, bridge.Length, segment, position);
        }

        /// <summary>
        /// Returns the forward distance around a closed path from offset bridgeLength on segment
        /// bridgeSegment to offset position on segment. If both lie on the same segment with
        /// position at or past the reference, it is the plain difference. Otherwise the loop walks
        /// backward from the segment before segment and wraps from index 0 to the last index. It
        /// adds each whole segment until it reaches bridgeSegment, then adds the part of
        /// bridgeSegment after the reference. Example: four segments of length 10, bridgeSegment 1,
        /// bridgeLength 3, segment 3, position 2: total 2, plus 10 for segment 2, then 12 - 3 + 10
        /// = 19.
        /// </summary>
        private static double GetWrappedDistance(ToolPath tp, int bridgeSegment, double bridgeLength, int segment, double position)
        {
            if (segment == bridgeSegment && position >= bridgeLength)
            {
                return position - bridgeLength;
            }
            double totalLength = position;
            // bridgeSegment must be a valid index; the loop only stops when index reaches it. When
            // segment equals bridgeSegment and position is before the reference, the walk goes all
            // the way round. For example, four segments of 10 with position 1 and reference 3 give
            // 40 - 3 + 1 = 38.
            int index = segment - 1;
            if (index < 0)
            {
                index = tp.Count - 1;
            }
            while (index != bridgeSegment)
            {
                totalLength += tp[index].Length2D();
                --index;
                if (index < 0)
                {
                    index = tp.Count - 1;
                }
            }
            return totalLength - bridgeLength + tp[index].Length2D();
        }

        /// <summary>
        /// Returns the signed distance along the path from the reference (bridgeSegment,
        /// bridgeLength) to (segment, position). On an open path the result is clamped so the given
        /// bridge, shifted by it, stays between the path's start and end.
        /// </summary>
        private static double GetBridgeDistance(
            ToolPath tp, 
            int bridgeSegment, 
            double bridgeLength,
            int segment,
            double position,
            Bridge bridge)
        {
            // On a closed path the distance is not clamped. On the same segment it can be
            // negative; on another segment it is always the forward wrapped distance.
            if (tp is ClosedToolPath)
            {
                if (segment == bridgeSegment)
                {
                    return position - bridgeLength;
                }
                return GetWrappedDistance(tp, bridgeSegment, bridgeLength, segment, position);
            }
            double deltaLength;
            if (segment == bridgeSegment)
            {
                deltaLength = position - bridgeLength;
            }
            else if (segment > bridgeSegment)
            {
                deltaLength = tp[bridgeSegment].Length2D() - bridgeLength;
                for (int i = bridgeSegment + 1; i < segment; ++i)
                {
                    deltaLength += tp[i].Length2D();
                }
                deltaLength += position;
            }
            else
            {
                deltaLength = -bridgeLength;
                for (int i = bridgeSegment - 1; i > segment; --i)
                {
                    deltaLength -= tp[i].Length2D();
                }
                deltaLength -= (tp[segment].Length2D() - position);
            }

            // A negative shift can be at most the distance from the path start to the bridge's
            // start. For a bridge at offset 5 on segment 2 with segments of 10, that is -25, so
            // -18 stays as it is.
            if (deltaLength < 0)
            {
                double minDeltaLength = -bridge.StartPosition;
                for (int i = 0; i < bridge.Segment; ++i)
                {
                    minDeltaLength -= tp[i].Length2D();
                }
                deltaLength = Math.Max(deltaLength, minDeltaLength);
            }
            else if (deltaLength != 0)
            {
                // A positive shift can be at most the path length remaining after the bridge's
                // start, minus the bridge's own length, and never below 0. For a bridge at 4 on
                // segment 0 with length 2 on three segments of 10, that is 6 + 20 - 2 = 24.
                double maxDeltaLength = tp[bridge.Segment].Length2D() - bridge.StartPosition;
                for (int i = tp.Count - 1; i > bridge.Segment; --i)
                {
                    maxDeltaLength += tp[i].Length2D();
                }
                maxDeltaLength -= bridge.Length;
                maxDeltaLength = Math.Max(maxDeltaLength, 0);
                deltaLength = Math.Min(deltaLength, maxDeltaLength);
            }
            return deltaLength;
        }

        private void OnMouseMoveEvent(object sender, MouseEventArgs e)
        {
            ProcessMouseEvent(MouseEventType.MouseMove, e.Button, e.Location);
        }

        /// <summary>
        /// Runs when a finder worker finishes. Its result fields are stored even when no entity was
        /// hit, so later menu clicks act on the latest right-click. On error nothing is stored, but
        /// clickBusy is still cleared.
        /// </summary>
        private void OnFinderCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                BridgeFinderResult findResult = (BridgeFinderResult)e.Result;
                this.entity = findResult.Entity;
                this.selectedToolPathIndex = findResult.ToolPathIndex;
                this.segmentIndex = findResult.SegmentIndex;
                this.bridgeOffset = findResult.PointPosition;
                this.bridgeIndex = findResult.BridgeIndex;
                // A right click only enables or disables menu items. Adding is offered when no
                // existing bridge was found; the other two items need an existing bridge. The
                // click location is saved so the edit form can open there.
                if (findResult.MouseButton == MouseButtons.Right)
                {
                    // fill the context menu
                    this.lastMouseLocation = findResult.MouseLocation;
                    if (this.entity != null)
                    {
                        if (findResult.FoundExistingBridge != null)
                        {
                            Globals.EnableContextMenuItem(
                                this.addBridgeMenuItem, false);
                            Globals.EnableContextMenuItem(
                                this.contextMenuItemC, true);
                            Globals.EnableContextMenuItem(
                                this.contextMenuItemD, true);
                        }
                        else
                        {
                            Globals.EnableContextMenuItem(
                                this.addBridgeMenuItem, true);
                            Globals.EnableContextMenuItem(
                                this.contextMenuItemC, false);
                            Globals.EnableContextMenuItem(
                                this.contextMenuItemD, false);
                        }

                    }
                    else
                    {
                        Globals.EnableContextMenuItem(
                            this.addBridgeMenuItem, true);
                        Globals.EnableContextMenuItem(
                            this.contextMenuItemC, false);
                        Globals.EnableContextMenuItem(
                                this.contextMenuItemD, false);
                    }
                }
                else if (findResult.MouseButton == MouseButtons.Left)
                {
                    #region Left mouse down
                    // A left click on an existing bridge starts a drag: a move cursor, and octagon
                    // markers at the two points GetBridgeInfo returns for the bridge. A left click
                    // on a toolpath away from any bridge adds a default bridge there.
                    if (findResult.FoundExistingBridge != null)
                    {
                        this.DisplayForm.Art3D.Cursor = Cursors.SizeAll;
                        // clear the old highlighted bridge geometry
                        this.DisplayForm.Art3D.VertexBuffers.Remove("HighLightedBridge");

                        LinearToolPath ltp = (LinearToolPath)this.entity.GetToolPath(this.selectedToolPathIndex);

                        DPoint2D p;
                        double tangentAngle;
                        DPoint2D p2;
                        double tangentAngle2;

                        ltp.GetBridgeInfo(findResult.FoundExistingBridge, out p, out tangentAngle, out p2, out tangentAngle2);
                        
                        LineSegmentList ls = this.DisplayForm.Art3D.VertexBuffers.AddNewLineSegmentList("HighLightedBridge");
                        ls.Visible = true;

                        LineSegmentList.AddOctagon(ls, new Microsoft.DirectX.Vector3((float)p.X, (float)p.Y, 0), Color.Blue);
                        LineSegmentList.AddOctagon(ls, new Microsoft.DirectX.Vector3((float)p2.X, (float)p2.Y, 0), Color.Blue);
                        this.DisplayForm.Art3D.UpdateDisplay = true;

                        this.SetLeadinDragging(true);

                        // The drag's displacement starts at zero; RelocateBridge passes this value
                        // to GetNextPoint as the distance from the old start.
                        bridgePosition = 0;
                    }
                    else if (this.entity != null)
                    {
                        // restore the primary cursor
                        this.DisplayForm.Art3D.Cursor = this.PrimaryCursor;
                        // add a bridge with the default settings
                        this.AddDefaultBridge();
                    }
                    #endregion
                }
            }
            // Cleared on every path, error included; ProcessMouseEvent ignores clicks while this
            // flag is set.
            this.clickBusy = false;
        }

        /// <summary>
        /// Sends hover and click events to separate workers. Hover is dropped while a hover search
        /// is still running, so at most one preview runs at a time. A click needs a non-empty data
        /// set and no click already in progress.
        /// </summary>
        private void ProcessMouseEvent(MouseEventType e, MouseButtons button, Point location)
        {
            if (e == MouseEventType.MouseMove)
            {
                if (this.hoverBusy)
                {
                    return;
                }
                this.hoverBusy = true;

                this.PreviewWorker.RunWorkerAsync(
                    new FinderArgs(e, button, location, this.IsLeadinDragging()));
                return;
            }
            if (this.m_pdataSet != null && this.m_pdataSet.Count > 0)
            {
                if (this.clickBusy)
                {
                    return;
                }
                this.clickBusy = true;

                // A pending hover search is cancelled, and the loop waits until hoverBusy clears.
                // Application.DoEvents keeps the message loop running during the wait, so
                // UI-thread work such as worker completion events can still run. The click search
                // then does not overlap a preview.
                if (PreviewWorker.IsBusy && !PreviewWorker.CancellationPending)
                {
                    PreviewWorker.CancelAsync();
                }
                while (this.hoverBusy==true)
                {
                    Application.DoEvents();
                }

                this.ToolpathWorker.RunWorkerAsync(
                    new FinderArgs(e, button, location, this.IsLeadinDragging()));
            }
        }

        /// <summary>
        /// Builds a bridge at the segment and offset from the last finder result, using the stored
        /// default slope and height. The default length is capped at MaxBridgeLength for the
        /// toolpath; for example, a default of 5 with a maximum of 3 gives 3.
        /// </summary>
        private void AddDefaultBridge()
        {
            bool? bool2DForBridges = this.bridgeIs2D;
            double selectedBridgeLength = 
                ToolPathingTool.MaxBridgeLength(this.entity, 
                this.selectedToolPathIndex);

            Bridge defBridgeSettings = new Bridge();
            defBridgeSettings.Segment = this.segmentIndex;
            defBridgeSettings.StartPosition = this.bridgeOffset;
            defBridgeSettings.Length = Settings.Default.DefaultBridgeLength;
            if (defBridgeSettings.Length > selectedBridgeLength)
            {
                defBridgeSettings.Length = selectedBridgeLength;
            }
            defBridgeSettings.Slope = Settings.Default.DefaultBridgeSlope;
            defBridgeSettings.Height = Settings.Default.DefaultBridgeHeight;

            // bridgeIs2D is set only after the add dialog is confirmed. Until then a bridge is 2D
            // exactly when the main tool's type has no property named after ToolParameter.Depth.
            defBridgeSettings.Is2D = 
                bool2DForBridges ??
                ((LinearToolPath)this.entity.GetToolPath(
                this.selectedToolPathIndex)).Strategy.MainTool
                .GetType().GetProperty(ToolParameter.Depth.Name) == null;

            this.m_pdataSet.EnableMutipleUndo();
            this.bridgeIndex = ToolPathingTool.AddBridge(this.m_pdataSet, 
                this.entity, this.selectedToolPathIndex, defBridgeSettings);
            this.m_pdataSet.DisableMutipleUndo();
            this.DisplayForm.Art3D.CancelDisplayWorkerAndUpdateCritical();
        }

        /// <summary>
        /// Opens the bridge dialog filled with the stored defaults. On OK the entered values become
        /// the new defaults and are saved, and bridgeIs2D is set for later AddDefaultBridge calls.
        /// The dialog result is returned.
        /// </summary>
        private DialogResult ShowAddBridgeDialog()
        {
            using (DynAddBridgeForm dlgForm = new DynAddBridgeForm())
            {
                dlgForm.Text = "Bridge_Properties";
                dlgForm.StartPosition = FormStartPosition.CenterParent;

                dlgForm.Bridge.Segment = this.segmentIndex;
                dlgForm.Bridge.StartPosition = this.bridgeOffset;
                dlgForm.Bridge.Length = Settings.Default.DefaultBridgeLength;
                dlgForm.Bridge.Slope = Settings.Default.DefaultBridgeSlope;
                dlgForm.Bridge.Height = Settings.Default.DefaultBridgeHeight;
                dlgForm.Bridge.Is2D = Settings.Default.DefaultIsBridge2D;

                DialogResult result = dlgForm.ShowDialog();
                if( result == DialogResult.OK )
                {
                    Settings.Default.DefaultBridgeLength = dlgForm.Bridge.Length;
                    Settings.Default.DefaultBridgeSlope = dlgForm.Bridge.Slope;
                    Settings.Default.DefaultBridgeHeight = dlgForm.Bridge.Height;
                    Settings.Default.DefaultIsBridge2D = dlgForm.Bridge.Is2D;
                    Settings.Default.Save();

                    this.bridgeIs2D = dlgForm.Bridge.Is2D;
                }
                return result;
            }
        }

        private void OnAddBridgeClick(object sender, EventArgs e)
        {
            ShowAddBridgeDialog();
        }

        /// <summary>
        /// Removes the bridge at bridgeIndex from the last finder result on the selected toolpath,
        /// then redraws.
        /// </summary>
        private void OnRemoveBridgeClick(object sender, EventArgs e)
        {
            this.m_pdataSet.EnableMutipleUndo();
            this.m_pdataSet.RemoveBridge(
                this.entity, this.selectedToolPathIndex, this.bridgeIndex);
            this.m_pdataSet.DisableMutipleUndo();
            this.DisplayForm.Art3D.UpdateDisplayCritical();
        }


        /// <summary>
        /// Edits the bridge at bridgeIndex in a form opened at the last right-click point. The form
        /// works on a copy, so cancelling leaves the toolpath unchanged. On OK the old bridge is
        /// replaced through remove-then-add, and bridgeIndex takes the new index.
        /// </summary>
        private void OnEditBridgeClick(object sender, EventArgs e)
        {
            using (var bridgeSizingForm = new DynAddBridgeForm())
            {
                double selectedBridgeLength =
                    ToolPathingTool.MaxBridgeLength(this.entity,
                    this.selectedToolPathIndex);

                bridgeSizingForm.Text = "Bridge_Edit";
                Size currentFormSize = bridgeSizingForm.Size;
                // ensure that the bridge sizing form fits entirely within the display
                if (this.lastMouseLocation.X + currentFormSize.Width
                    > this.DisplayForm.Art3D.Bounds.Right)
                {
                    // Shifts the point left by the overflow. Example: X 900, form width 300,
                    // display right edge 1000 gives a shift of 200, so X becomes 700 and the
                    // form's right edge lands on 1000. The Y step below does the same against the
                    // bottom edge.
                    this.lastMouseLocation.X -=
                        this.lastMouseLocation.X + 
                        bridgeSizingForm.Size.Width - 
                        this.DisplayForm.Art3D.Bounds.Right;
                }
                if (this.lastMouseLocation.Y + bridgeSizingForm.Size.Height
                    > this.DisplayForm.Art3D.Bounds.Bottom)
                {
                    this.lastMouseLocation.Y -=
                        this.lastMouseLocation.Y + 
                        bridgeSizingForm.Size.Height - 
                        this.DisplayForm.Art3D.Bounds.Bottom;
                }
                bridgeSizingForm.Location = this.DisplayForm.Art3D.PointToScreen(this.lastMouseLocation);
                Bridge b = ((LinearToolPath)this.entity.GetToolPath(
                        this.selectedToolPathIndex)).Bridges[this.bridgeIndex];
                bridgeSizingForm.Bridge = new Bridge(b);
                // Keeps the edited length between 0 and MaxBridgeLength for this toolpath. With a
                // maximum of 3, an entry of 5 becomes 3 and -1 becomes 0.
                bridgeSizingForm.Bridge.LengthChanged += (s, lcea) =>
                    {
                        ((Bridge)s).Length = Math.Max(0, Math.Min(((Bridge)s).Length, selectedBridgeLength));
                    };
                bridgeSizingForm.CancelVisible = true;
                bridgeSizingForm.ShowDialog();
                if (bridgeSizingForm.DialogResult == DialogResult.OK)
                {
                    this.m_pdataSet.EnableMutipleUndo();
                    this.m_pdataSet.RemoveBridge(
                    this.entity, this.selectedToolPathIndex, this.bridgeIndex);
                    this.bridgeIndex = ToolPathingTool.AddBridge(this.m_pdataSet,
                    this.entity, this.selectedToolPathIndex, bridgeSizingForm.Bridge);
                    this.m_pdataSet.DisableMutipleUndo();
                }
                // The display is refreshed whether the edit was confirmed or cancelled.
                this.DisplayForm.Art3D.CancelDisplayWorkerAndUpdateCritical();
            }
        }

        public void OnLoseActivation()
        {
            this.ClearMode();
        }

        private void OnToolDefaultsClick(object sender, EventArgs e)
        {
            using (DynToolDefaultsForm2 toolDefaultsForm = new DynToolDefaultsForm2(this.m_pdataSet, this.DisplayForm))
            {
                if (toolDefaultsForm.ShowDialog() == DialogResult.OK)
                {
                    Execute("DYNTOOLDEFAULT");
                }
            }
        }

        private void OnAutoToolpathClick(object sender, EventArgs e)
        {
            Execute("AUTOTOOLPATH");
        }

        /// <summary>
        /// Flips bridge-finder mode. When the mode ends up off, ActivateSelect is invoked on the
        /// MDI parent to return to selection; the link and cut toggles below follow the same
        /// pattern.
        /// </summary>
        private void ToggleBridgeMode()
        {
            SetBridgeFinderMode(!IsBridgeFinderActive());
            if (!IsBridgeFinderActive())
                Globals.ActivateSelect.Invoke(this.MdiParent, null);
        }

        private void ToggleLinkMode()
        {
            SetDrillToolActive(!IsDrillToolActive());
            if (!IsDrillToolActive())
                Globals.ActivateSelect.Invoke(this.MdiParent, null);
        }

        private void OnBridgeModeClick(object sender, EventArgs e)
        {
            // The sheet is checked for the AddBridges operation before the mode can be toggled.
            if (this.m_pdataSet.IsSheetValidForOperation(EntityOperationType.AddBridges, true, "AddBridges"))
                this.ToggleBridgeMode();
        }

        private void OnToolbarToggleClick(object sender, EventArgs e)
        {
            if (!this.formToolButton.Checked)
            {
                this.ClearMode();
            }
        }

        /// <summary>
        /// Execute("DYNTOOLCHANGER") runs after the dialog closes, whatever the dialog result.
        /// </summary>
        private void OnToolChangerClick(object sender, EventArgs e)
        {
            using (DynToolChanger2 toolChangerForm = new DynToolChanger2(this.m_pdataSet))
            {
                toolChangerForm.ShowDialog();
                Execute("DYNTOOLCHANGER");
            }
        }

        private void OnActivateSelectClick(object sender, EventArgs e)
        {
            // Invokes HostGetMethodNine on the MDI parent with the single argument true.
            this.HostGetMethodNine.Invoke(this.MdiParent, new object[] { true });
        }

        private void OnCutModeClick(object sender, EventArgs e)
        {
            // The toggle only happens when the sheet passes the GenerateToollPaths check.
            if (!this.m_pdataSet.IsSheetValidForOperation(EntityOperationType.GenerateToollPaths, true, "GenerateToollPaths"))
                return;
            ToggleCutMode();
        }

        private void OnCutModeMenuClick(object sender, EventArgs e)
        {
            OnCutModeClick(sender, e);
        }

        private void ToggleCutMode()
        {
            SetPathingMode(!IsSortModeActive());
            if (!IsSortModeActive())
                Globals.ActivateSelect.Invoke(this.MdiParent, null);
        }

        #region Mouse Up / Down related methods
        /// <summary>
        /// A left press while the cross cursor shows (that is, over a chain end found by
        /// OnCanvasMouseMove) starts a link drag. Drag mode is switched on before GetStartPoints is
        /// called, so the display gets the candidate start points rather than end points. One
        /// PathFinder2D is kept per key built from the entity ID and toolpath index; it is created
        /// on the first drag from that end.
        /// </summary>
        private void OnCanvasMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (this.dragActive == false && e.Button == MouseButtons.Left)
            {
                if (this.IsCrossCursorSet() == true)
                {
                    DateTime currentTime = DateTime.Now;
                    hoverStartTime = currentTime.Subtract(new TimeSpan(0, 0, 0, 0, 200));
                    this.SetLeadinDragging(true);
                    this.DisplayForm.Art3D.StartPointHighlightIndex = -1;
                    this.DisplayForm.Art3D.StartPoints = GetStartPoints();
                    activeKey = endSelection.Shape.EntityID.ToString() + endSelection.ToolpathingIndex.ToString();
                    if (!this.pathFinders.ContainsKey(this.activeKey))
                    {
                        this.CreatePathFinder();
                    }
                    this.firstStartPoint = null;
                    this.DisplayForm.Art3D.CancelDisplayWorkerAndUpdateNormal();
                }
            }
            else if (e.Button == MouseButtons.Right)
            {
                // Unprojecting the click and a point 10 pixels to its right gives a world-space
                // tolerance equal to 10 screen pixels at the current zoom. FindLinkData uses it to
                // search for a link near the click, and the context item is enabled only when one
                // is found.
                Microsoft.DirectX.Vector3 projectedPoint = this.DisplayForm.Art3D.UnProjectWorkPlane(e.Location);
                Microsoft.DirectX.Vector3 translatedPoint = this.DisplayForm.Art3D.UnProjectWorkPlane(new Point(e.X + 10, e.Y));

                double delta = (projectedPoint - translatedPoint).Length();

                this.linkData = DataTools.Methods.FindLinkData(this.m_pdataSet.Entities, projectedPoint.X, projectedPoint.Y, delta);
                Globals.EnableContextMenuItem(this.contextMenuItem, this.linkData != null);
            }
        }

        private void OnCanvasMouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Does nothing while a path search is active. During a link drag it tracks the start
            // point under the cursor; otherwise it tracks the end point under the cursor and shows
            // the cross cursor when there is one.
            if (!dragActive)
            {
                if (this.IsLeadinDragging() == true)
                {
                    this.firstStartPoint = this.DisplayForm.Art3D.HighlightStartPoint(e.X, e.Y);
                }
                else
                {
                    this.endSelection = this.DisplayForm.Art3D.HighlightStartPoint(e.X, e.Y);
                    this.SetCrossCursor(this.endSelection != null);
                    this.DisplayForm.Art3D.UpdateDisplay = true;
                }
            }
        }

        private void OnCanvasMouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // A left release during a link drag ends it. If the release is over a start point,
            // dragActive is set and the path search runs. Otherwise the display goes back to
            // showing end points, because drag mode is already off when GetStartPoints is called.
            if (dragActive == false && e.Button == MouseButtons.Left && this.IsLeadinDragging() == true)
            {
                this.SetLeadinDragging(false);
                if (this.firstStartPoint != null)
                {
                    dragActive = true;
                    RunPathSearch();
                }
                else
                {
                    this.DisplayForm.Art3D.StartPoints = this.GetStartPoints();
                }
            }
        }

        /// <summary>
        /// Creates the path finder for the selected chain end, anchored at the end point of its
        /// closed toolpath in 2D. The width is the main tool's CutWidth when the tool has one,
        /// otherwise 0.1. It is stored under activeKey, which the caller has checked is not yet
        /// present.
        /// </summary>
        private void CreatePathFinder()
        {
            ClosedToolPath ctp = this.endSelection.Shape.GetClosedToolPath(this.endSelection.ToolpathingIndex);

            DPoint3D p3d = ctp.EndPoint;

            DPoint2D p2d = new DPoint2D(p3d.X, p3d.Y);
            double width = 0.1;

            object obj = ToolParameter.GetPropertyValue(ctp.Strategy.MainTool, ToolParameter.CutWidth.Name, typeof(double));
            if (obj != null)
                width = (double)obj;

            this.pathFinders.Add(
                activeKey,
               new PathFinder2D(p2d, width, m_pdataSet, Globals.WorkSheetWidth, Globals.WorkSheetHeight));
            this.pathFinders[activeKey].GridInterval = 20;
        }

        /// <summary>
        /// Returns the points shown for link dragging. During a drag it finds the first tool group
        /// that has a chain ending at endSelection and returns the start points of every other
        /// chain in that group. If no group matches, the list is empty.
        /// </summary>
        private List<DXDisplay.StartPointData> GetStartPoints()
        {
            if (this.IsLeadinDragging())
            {
                foreach (IList<ToolPathChain> startPoints in this.linkManager.GetToolPathsByTool().Values)
                {
                    List<DXDisplay.StartPointData> usefulStartPoints = new List<DXDisplay.StartPointData>();

                    bool foundBridge = false;
                    
                    foreach (ToolPathChain dsp in startPoints)
                    {
                        // The chain being linked from is skipped, so it cannot be offered as its
                        // own target. Finding it marks this group as the one to return.
                        if (dsp.GetLastShape() == this.endSelection.Shape && dsp.GetLastToolPathIndex() == this.endSelection.ToolpathingIndex)
                        {
                            foundBridge = true;
                            continue;
                        }
                        else
                        {
                            DXDisplay.StartPointData spd = new DXDisplay.StartPointData();
                            spd.WorkSheet = dsp.GetSheetNumber();
                            spd.X = dsp.GetStartCoords()[0];
                            spd.Y = dsp.GetStartCoords()[1];
                            spd.Z = dsp.GetStartCoords()[2];
                            spd.Shape = dsp.GetFirstShape();
                            spd.ToolpathingIndex = dsp.GetFirstToolPathIndex();
                            spd.Layer = dsp.GetFirstShape().Layer;
                            usefulStartPoints.Add(spd);
                        }
                    }
                    if (foundBridge == true)
                        return usefulStartPoints;
                }
            }
            else
            {
                // Outside a drag it returns the end points of all chains, grouped by tool. Groups
                // with fewer than two chains are skipped, since a drag only offers targets from
                // the same group.
                List<DXDisplay.StartPointData> startPointsForCurLayer = new List<DXDisplay.StartPointData>();
                foreach (IList<ToolPathChain> startPoints in this.linkManager.GetToolPathsByTool().Values)
                {
                    if (startPoints.Count < 2)
                    {
                        continue;
                    }

                    foreach (ToolPathChain dsp in startPoints)
                    {
                        DXDisplay.StartPointData spd = new DXDisplay.StartPointData();
                        spd.WorkSheet = dsp.GetSheetNumber();
                        spd.X = dsp.GetEndCoords()[0];
                        spd.Y = dsp.GetEndCoords()[1];
                        spd.Z = dsp.GetEndCoords()[2];
                        spd.Shape = dsp.GetLastShape();
                        spd.ToolpathingIndex = dsp.GetLastToolPathIndex();
                        spd.Layer = dsp.GetLastShape().Layer;
                        startPointsForCurLayer.Add(spd);
                    }
                }
                return startPointsForCurLayer;
            }
            return new List<DXDisplay.StartPointData>();
        }
        #endregion
    }
}
