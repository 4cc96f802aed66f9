/*
 * Runs the interactive modes of the toolpath form: pathing, the drill tool, lead-in dragging and
 * freehand cut-order tracing, plus its link to the MDI host. On load, host methods are found by
 * reflection on the MDI parent's type. The display form is reused or created, and mouse handlers
 * are attached to its 3D canvas. Mouse-down, move and up share fields (SavedEntity, dragStepCount,
 * the lead-in results, cutOrderPoints and the last point coordinates), so a gesture begun on
 * mouse-down is continued on move and committed on mouse-up. Templates are looked up by name and
 * sent by category to the toolpathing or engraving tools.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Reflection;

using ArtDataSet;
using ArtGeometry;

using SettingsData;
using SettingsData.Engraving;
using SettingsData.Toolpathing;

using DataTools;

using ArtControlLibrary.DisplayComponent;
using DXDisplay = ArtControlLibrary.DisplayComponent.DXDisplay;
using Qios.DevSuite.Components.Ribbon;

using ArtDisplay;

namespace ArtToolPath
{
    public partial class FormToolPath : Form
    {
        /// <summary>
        /// Turns link mode on or off. Turning it on with an empty data set unchecks the
        /// buttons and returns early, leaving isPathingActive false. Turning it off does the
        /// teardown only when the mode was active.
        /// </summary>
        private void SetPathingMode(bool value)
        {
            // Enabling applies the pathing mode first, even when the data set turns out to be
            // empty and the call then backs out.
            if (value)
            {
                ApplyMode(ToolPathMode.Pathing);
                if (m_pdataSet.Count > 0)
                {
                    // Setup freezes the camera, shows start point markers, sets the context menu
                    // finish and cancel entries, builds a fresh ToolPathRegistry over the current
                    // data set and attaches the canvas mouse handlers.
                    ActivateHostForm();
                    DisplayForm.Art3D.m_CurrentView.FreezeCamera = true;
                    DisplayForm.Art3D.ShowStartPointMarkers = true;
                    SettingsData.Globals.ContextMenuFinishText = StringLookup.wa(-147126048);
                    SettingsData.Globals.ContextMenuFinishCommand = StringLookup.wa(-147124417);
                    SettingsData.Globals.ContextMenuCancelCommand = StringLookup.wa(-147126026);
                    // These two items are removed again in the disable branch, so adding and
                    // removing must stay paired.
                    SettingsData.Globals.AddContextMenuItems(new ToolStripItem[] { contextSeparator2, contextMenuItem });
                    linkManager = new ToolPathRegistry(m_pdataSet);
                    // Start points are given to the display before UpdateDisplay is set, so the
                    // first redraw already shows them.
                    DisplayForm.Art3D.StartPoints = GetStartPoints();
                    DisplayForm.Art3D.UpdateDisplay = true;
                    // The handlers are method groups, so the -= lines in the disable branch remove
                    // them even though they build new delegates for the same methods.
                    DisplayForm.Art3D.MouseDown += new MouseEventHandler(OnCanvasMouseDown);
                    DisplayForm.Art3D.MouseUp += new MouseEventHandler(OnCanvasMouseUp);
                    DisplayForm.Art3D.MouseMove += new MouseEventHandler(OnCanvasMouseMove);
                    aboutMenuItem.Checked = true;
                    fitButton.Checked = true;
                    sortRibbonItem.Checked = true;
                }
                else
                {
                    // The flag is set here because the return skips the assignment at the end of
                    // the method.
                    isPathingActive = false;
                    fitButton.Checked = false;
                    aboutMenuItem.Checked = false;
                    sortRibbonItem.Checked = false;
                    return;
                }
            }
            else if (isPathingActive)
            {
                if (worker != null)
                {
                    // Cancellation is only requested; the message loop is then pumped until
                    // dragActive clears, so the teardown below does not run mid-drag, and the
                    // caller blocks until the flag drops.
                    worker.CancelAsync();
                    while (dragActive)
                        Application.DoEvents();
                }
                // The finish text is reset and the finish command cleared, while the cancel
                // command set on enable is left as it was.
                SettingsData.Globals.ContextMenuFinishText = StringLookup.wa(-147119820);
                SettingsData.Globals.ContextMenuFinishCommand = null;
                // The cursor is reset only when a custom cursor is in place, the same condition
                // SetCrossCursor checks.
                if (IsCrossCursorSet())
                    SetCrossCursor(false);
                SettingsData.Globals.RemoveContextMenuItems(new ToolStripItem[] { contextMenuItem, contextSeparator2 });
                DisplayForm.Art3D.MouseDown -= new MouseEventHandler(OnCanvasMouseDown);
                DisplayForm.Art3D.MouseUp -= new MouseEventHandler(OnCanvasMouseUp);
                DisplayForm.Art3D.MouseMove -= new MouseEventHandler(OnCanvasMouseMove);
                fitButton.Checked = false;
                aboutMenuItem.Checked = false;
                sortRibbonItem.Checked = false;
                // Dropping the registry, the saved shape and the path finders means a later enable
                // starts from the current data set.
                linkManager = null;
                SavedEntity = null;
                pathFinders.Clear();
                DisplayForm.Art3D.ShowStartPointMarkers = false;
                DisplayForm.Art3D.StartPoints = null;
                DisplayForm.Art3D.UpdateDisplay = true;
                DisplayForm.Art3D.m_CurrentView.FreezeCamera = false;
            }
            // Reached by a successful enable and by every disable call, including one made while
            // already inactive.
            isPathingActive = value;
        }

        /// <summary>
        /// The cross and move cursors share the single isCustomCursorSet flag, so this is true when
        /// either custom cursor is in place.
        /// </summary>
        private bool IsCrossCursorSet()
        {
            return isCustomCursorSet;
        }

        /// <summary>
        /// Passing false restores the default cursor only when a custom one was set, leaving any
        /// cursor chosen elsewhere untouched.
        /// </summary>
        private void SetCrossCursor(bool value)
        {
            if (value)
                DisplayForm.Art3D.Cursor = Cursors.Cross;
            else if (isCustomCursorSet)
                DisplayForm.Art3D.Cursor = Cursors.Default;
            isCustomCursorSet = value;
        }

        private bool IsMoveCursorSet()
        {
            return isCustomCursorSet;
        }

        /// <summary>
        /// Uses the same flag as SetCrossCursor. The mouse handlers read IsMoveCursorSet as "the
        /// pointer is over a start point", so the flag must follow the highlight result.
        /// </summary>
        private void SetMoveCursor(bool value)
        {
            if (value)
                DisplayForm.Art3D.Cursor = Cursors.SizeAll;
            else if (isCustomCursorSet)
                DisplayForm.Art3D.Cursor = Cursors.Default;
            isCustomCursorSet = value;
        }

        /// <summary>
        /// Lead-in dragging is held in isSelectionActive. It is true from a left mouse-down on a
        /// highlighted start point until the matching mouse-up.
        /// </summary>
        private bool IsLeadinDragging()
        {
            return isSelectionActive;
        }

        private void SetLeadinDragging(bool value)
        {
            isSelectionActive = value;
        }

        private bool IsPathingToolChecked()
        {
            return newButton.Checked;
        }

        #region Drill Tool
        private bool IsDrillToolActive()
        {
            return drillToolActive;
        }

        /// <summary>
        /// Turning on applies drill mode, activates the host button and shows a modal template
        /// dialog when at least one tool changer entry exists. If shapes are selected and can be
        /// ordered, the user is asked first, and a No answer disposes the dialog and leaves the
        /// mode off. Without drill point mode, everything is torn down as soon as the dialog
        /// closes. With drill point mode, the dialog and mode stay live until a later call with
        /// false.
        /// </summary>
        private void SetDrillToolActive(bool toggle)
        {
            if ((toggle == true) && (drillToolActive == false))
            {
                ApplyMode(ToolPathMode.DrillTool);
                ActivateHostForm();
                drillTemplateForm = new DynTemplateForm2(this);
                IDictionary<int, ToolChangerType> toolChanger = DynTemplateForm2.GetMachiningToolChanger();
                if (drillTemplateForm != null && toolChanger.Count > 0)
                {
                    if (m_pdataSet.SelectedCount > 0 && CanOrderSelection() && (ArtMessageBox.MessageBoxEx.Show(StringLookup.wa(-147124457), StringLookup.wa(-147116444), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No))
                    {
                        drillTemplateForm.Dispose();
                        drillTemplateForm = null; return;
                    }
                    // The checks and flag are set before the modal ShowDialog, so the UI shows
                    // drill mode while the dialog is open.
                    drillTemplateForm.DrillToolPathing = true;
                    drillsToolStripButton.Checked = true;
                    drillsToolStripMenuItem.Checked = true;
                    drillsRibbonItem.Checked = true;
                    drillToolActive = toggle;
                    if (drillTemplateForm.ShowDialog() == DialogResult.OK)
                    {
                        if (drillTemplateForm.DrillPoints == false && m_pdataSet.SelectedCount > 0)
                        {
                            Application.DoEvents();
                            // The batch runs with display updates suspended and inside
                            // EnableMutipleUndo/DisableMutipleUndo, so all drill toolpaths added
                            // to the selection form one undo group; the display is then released
                            // and redrawn.
                            DisplayForm.Cursor = Cursors.WaitCursor;
                            var tool = new ToolPathingTool(m_pdataSet);
                            DisplayForm.Art3D.SuspendDisplayUpdate = true;
                            m_pdataSet.EnableMutipleUndo();
                            tool.DrillToolPathSelection(drillTemplateForm.CurrentStrategy);
                            m_pdataSet.DisableMutipleUndo();
                            DisplayForm.Art3D.SuspendDisplayUpdate = false;
                            DisplayForm.Art3D.UpdateDisplay = true;
                            DisplayForm.Cursor = Cursors.Default;
                        }
                    }
                    // In drill point mode the dialog stays alive for placing points, so only the
                    // other case disposes it and clears the checks here.
                    if (drillTemplateForm.DrillPoints == false)
                    {
                        drillTemplateForm.Dispose();
                        drillTemplateForm = null;
                        drillsToolStripButton.Checked = false;
                        drillsToolStripMenuItem.Checked = false;
                        drillsRibbonItem.Checked = false;
                        drillToolActive = false;
                        return;
                    }
                }
            }
            else if ((toggle == false) && (drillToolActive == true))
            {
                // Turning off in drill point mode first finishes placement on the dialog; whenever
                // a dialog is present it is then disposed and the field cleared.
                if (drillTemplateForm != null)
                {
                    if (drillTemplateForm.DrillPoints == true)
                    {
                        drillTemplateForm.FinishDrillPointPlacement();
                        drillsToolStripButton.Checked = false;
                        drillsToolStripMenuItem.Checked = false;
                        drillsRibbonItem.Checked = false;
                    }
                    drillTemplateForm.Dispose();
                    drillTemplateForm = null;
                }
                // A call that matches the current state falls through both branches and changes
                // nothing.
                drillToolActive = toggle;
            }
        }
        #endregion

        /// <summary>
        /// Holds the shape whose start point is under the pointer or being dragged. The hover and
        /// mouse-up handlers set it, and it is null when no start point is highlighted; the
        /// mouse-down handler reads it to begin a lead-in drag.
        /// </summary>
        public ArtDataSet.ClosedShape SavedEntity
        {
            get { return savedEntity; }
            set { savedEntity = value; }
        }

        /// <summary>
        /// Must run before any member that invokes the resolved MethodInfo fields, which is why
        /// OnFormLoad calls it first.
        /// </summary>
        private void BindHostMethods()
        {
            // Each host method is found by name among the public instance methods of the parent's
            // runtime type. Type.GetMethod returns null for a name that does not match, so the
            // later Invoke calls depend on these lookups.
            Type hostType = MdiParent.GetType();
            HostGetMethodOne = hostType.GetMethod(StringLookup.wa(-147124292), BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod);
            HostGetMethodTwo = hostType.GetMethod(StringLookup.wa(-147124314), BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod);
            AddRibbonToHost = hostType.GetMethod(StringLookup.wa(-147124334), BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod);
            AddToolStripToHost = hostType.GetMethod(StringLookup.wa(-147124352), BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod);
            HostGetMethodFive = hostType.GetMethod(StringLookup.wa(-147124254), BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod);
            HostGetMethodSix = hostType.GetMethod(StringLookup.wa(-147124268), BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod);
            CreateDisplayForm = hostType.GetMethod(StringLookup.wa(-147124676), BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod);
            ActivateFormButton = hostType.GetMethod(StringLookup.wa(-147124698), BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod);
            HostGetMethodNine = hostType.GetMethod(StringLookup.wa(-147124719), BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod);
            BusyStateMethod = hostType.GetMethod(StringLookup.wa(-147124735), BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod);
            HostGetMethodEleven = hostType.GetMethod(StringLookup.wa(-147124629), BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod);
            HostGetMethodTwelve = hostType.GetMethod(StringLookup.wa(-147124653), BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod);
            HostGetMethodThirteen = hostType.GetMethod(StringLookup.wa(-147124546), BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod);
            HostGetMethodFourteen = hostType.GetMethod(StringLookup.wa(-147124592), BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod);

            // An existing display form is reused; otherwise the host creates one through the
            // resolved factory method.
            if (DisplayForm == null)
            {
                DisplayForm = (ArtDisplay.FormDisplay)CreateDisplayForm.Invoke(MdiParent,
                                new object[] { StringLookup.wa(-147124510) });
            }

            #region Hook Mouse Events
            // These handlers are attached on each load, apart from the ones SetPathingMode adds,
            // and each checks the active mode before acting.
            DisplayForm.Art3D.MouseMove += new MouseEventHandler(OnLeadinMouseMove);
            DisplayForm.Art3D.MouseDown += new MouseEventHandler((sender, e) =>
            {
                // In start point mode, a left click while the move cursor shows starts a lead-in
                // drag on SavedEntity, the shape the hover handler last highlighted.
                if (IsStartPointActive())
                {
                    // No new drag starts while dragActive is set.
                    if (dragActive)
                        return;
                    if (e.Button == MouseButtons.Left && IsMoveCursorSet())
                    {
                        SetLeadinDragging(true);
                        DXDisplay.MousePoint mp = new DXDisplay.MousePoint();
                        mp.screenX = e.X; mp.screenY = e.Y;
                        DXDisplay.VectorPair vp = DisplayForm.Art3D.ConvertMouseCoordinates(mp);
                        // Shapes to avoid are captured once here and reused by every mouse-move
                        // during the drag.
                        selectedEntities = ToolPathingTool.GetShapesToAvoid(SavedEntity, m_pdataSet);
                        // Finds the lead-in nearest the click on the toolpath at index
                        // dragStepCount. The results go into shared fields that the move and up
                        // handlers read and MoveLeadin later commits.
                        DataTools.Methods.FindNearestLeadin(
                            SavedEntity.GetClosedToolPath(dragStepCount),
                            vp.xreal, vp.yreal, true,
                            SettingsData.Globals.AutoMoveLeadins,
                            selectedEntities,
                            out leadinParameters, out leadoutParameters,
                            out leadinIndex, out leadinOffset,
                            out leadinSegments, out lastSegments, SettingsData.Globals.ToolpathingTolerance);
                        // With no lead-in segments, the preview start is the toolpath point at
                        // leadinIndex and leadinOffset; otherwise it is the first segment's start
                        // point.
                        if (leadinSegments == null || leadinSegments.Count == 0)
                        {
                            DPoint2D pointathand = DataTools.Methods.GetPointOnToolPath(
                                SavedEntity.GetClosedToolPath(dragStepCount),
                                leadinIndex, leadinOffset);
                            vp.xreal = (float)pointathand.X; vp.yreal = (float)pointathand.Y;
                        }
                        else
                        {
                            vp.xreal = (float)leadinSegments[0].P1.X;
                            vp.yreal = (float)leadinSegments[0].P1.Y;
                        }
                        vp.zreal = 0;
                        // World coordinates are turned back into screen space because
                        // MouseStartCoordinates and MouseEndCoordinates take screen points.
                        vp = DisplayForm.Art3D.ConvertToMouseCoordinates(vp);
                        DXDisplay.MousePoint mpstart = new DXDisplay.MousePoint();
                        mpstart.screenX = vp.xreal; mpstart.screenY = vp.yreal;
                        DXDisplay.MousePoint mpend = new DXDisplay.MousePoint();
                        // The end is the last segment's end point, or the same toolpath point
                        // again, which gives a zero-length preview when there is no lead-in.
                        if (leadinSegments == null || leadinSegments.Count == 0)
                        {
                            DPoint2D pointathand = DataTools.Methods.GetPointOnToolPath(
                                SavedEntity.GetClosedToolPath(dragStepCount),
                                leadinIndex, leadinOffset);
                            vp.xreal = (float)pointathand.X; vp.yreal = (float)pointathand.Y;
                        }
                        else
                        {
                            vp.xreal = (float)leadinSegments[leadinSegments.Count - 1].P2.X;
                            vp.yreal = (float)leadinSegments[leadinSegments.Count - 1].P2.Y;
                        }
                        vp.zreal = 0;
                        vp = DisplayForm.Art3D.ConvertToMouseCoordinates(vp);
                        mpend.screenX = vp.xreal; mpend.screenY = vp.yreal;
                        DisplayForm.Art3D.MouseStartCoordinates = mpstart;
                        DisplayForm.Art3D.MouseEndCoordinates = mpend;
                        // Returning here keeps the cut-order branch from running on the same
                        // click.
                        return;
                    }
                }
                else if (IsCutOrderActive() && e.Button == MouseButtons.Left)
                {
                    // Every down, drag, up and last coordinate is reset to the press position, so
                    // the later handlers start from one consistent point.
                    mouseDownX = Convert.ToDouble(e.X);
                    mouseDownY = Convert.ToDouble(e.Y);
                    dragCurrentX = mouseDownX;
                    dragCurrentY = mouseDownY;
                    mouseUpX = mouseDownX;
                    mouseUpY = mouseDownY;
                    lastX = mouseDownX;
                    lastY = mouseDownY;
                    if (IsCutOrderActive())
                    {
                        DXDisplay.MousePoint mp = new DXDisplay.MousePoint();
                        mp.screenX = (float)mouseDownX;
                        mp.screenY = (float)mouseDownY;
                        DXDisplay.VectorPair vp = DisplayForm.Art3D.ConvertMouseCoordinates(mp);

                        // The first press creates the list. Later presses fill the gap from the
                        // previous point, turned back into screen space, so separate strokes join
                        // without jumps.
                        if (cutOrderPoints == null)
                            cutOrderPoints = new List<Vector3D>();
                        else if (cutOrderPoints.Count > 0)
                        {
                            // This is the previous point in our list of points
                            DXDisplay.VectorPair previousVp = new DXDisplay.VectorPair();
                            previousVp.xreal = (float)lastPointX;
                            previousVp.yreal = (float)lastPointY;
                            previousVp.zreal = (float)lastPointZ;
                            DXDisplay.VectorPair previousVp2 = DisplayForm.Art3D.ConvertToMouseCoordinates(previousVp);

                            cutOrderPoints.AddRange(InterpolateScreenPoints(previousVp2.xreal, previousVp2.yreal, mp.screenX, mp.screenY));
                        }
                        // The new point becomes the anchor for the next press's gap fill, and it
                        // is added after the gap points, so the list stays in drawing order.
                        lastPointX = vp.xreal;
                        lastPointY = vp.yreal;
                        lastPointZ = vp.zreal;
                        cutOrderPoints.Add(new Vector3D(vp.xreal, vp.yreal, vp.zreal));

                        // The display takes plain xyz arrays, so the whole list is copied on every
                        // press; the cost grows with the number of points.
                        List<double[]> vertices = new List<double[]>();
                        foreach (Vector3D pd in cutOrderPoints)
                        {
                            double[] temp = new double[] { pd.X, pd.Y, pd.Z };
                            vertices.Add(temp);
                        }
                        DisplayForm.Art3D.ScreenPolyLineSegments = vertices;
                        DisplayForm.Art3D.UpdateDisplay = true;
                    }
                }
            });
            DisplayForm.Art3D.MouseUp += new MouseEventHandler(OnLeadinMouseUp);
            #endregion
        }

        /// <summary>
        /// Returns world points for each whole-pixel step strictly between two screen points,
        /// leaving out both ends; it steps along the longer axis and interpolates the other. For
        /// example, (0,0) to (5,2) gives dx 5 and dy 2, so i runs from 1 to 4 and converts (1,0.4),
        /// (2,0.8), (3,1.2) and (4,1.6). A squared distance of 2 or less, such as a diagonal
        /// neighbour, gives an empty list.
        /// </summary>
        private List<Vector3D> InterpolateScreenPoints(double startscreenx, double startscreeny, double endscreenx, double endscreeny)
        {
            List<Vector3D> additions = new List<Vector3D>();
            // One MousePoint is reused for every step, and only its fields change before each
            // conversion.
            DXDisplay.MousePoint verts = new DXDisplay.MousePoint();
            double dx = endscreenx - startscreenx;
            double dy = endscreeny - startscreeny;
            if ((dx * dx) + (dy * dy) <= 2)
                return additions;
            // Stepping the longer axis keeps the steps at most one pixel apart, and the divisor is
            // the longer delta, which is nonzero once the distance check has passed.
            if (Math.Abs(dx) > Math.Abs(dy))
            {
                for (int i = 1; i < Math.Abs(dx); i++)
                {
                    // j carries the sign, so the walk heads toward the end point in either
                    // direction.
                    int j = dx > 0 ? i : -i;
                    verts.screenX = (float)(startscreenx + j);
                    verts.screenY = (float)(startscreeny + ((dy / dx) * j));
                    DXDisplay.VectorPair vp_ = DisplayForm.Art3D.ConvertMouseCoordinates(verts);
                    additions.Add(new Vector3D(vp_.xreal, vp_.yreal, vp_.zreal));
                }
            }
            else
            {
                for (int i = 1; i < Math.Abs(dy); i++)
                {
                    int j = dy > 0 ? i : -i;
                    verts.screenX = (float)(startscreenx + ((dx / dy) * j));
                    verts.screenY = (float)(startscreeny + j);
                    DXDisplay.VectorPair vp_ = DisplayForm.Art3D.ConvertMouseCoordinates(verts);
                    additions.Add(new Vector3D(vp_.xreal, vp_.yreal, vp_.zreal));
                }
            }
            return additions;
        }

        /// <summary>
        /// Sorts start points to follow the traced sequence on the current worksheet, then clears
        /// the trace so the next one starts fresh. The display and check states are refreshed even
        /// when no trace exists.
        /// </summary>
        private void ApplyCutOrder()
        {
            if (cutOrderPoints != null)
            {
                sortingTool.StartPointSortBySequence(cutOrderPoints, SettingsData.Globals.WorkSheet);
                cutOrderPoints = null;
            }

            DisplayForm.Art3D.ShowCutOrderOnDelayed();
            DisplayForm.Art3D.ShowCutOrderPath = false;
            DisplayForm.Art3D.CancelDisplayWorkerAndUpdateCritical();
            cutOrderMenuItem.Checked = true;
            cutOrderRibbonItem.Checked = true;
        }

        /// <summary>
        /// Commits gestures: in cut-order mode it records the release point and turns on the drag
        /// line, and in start point mode it ends a lead-in drag.
        /// </summary>
        private void OnLeadinMouseUp(object sender, MouseEventArgs e)
        {
            if (IsCutOrderActive() && e.Button == MouseButtons.Left)
            {
                mouseUpX = Convert.ToDouble(e.X);
                mouseUpY = Convert.ToDouble(e.Y);
                DXDisplay.MousePoint mp = new DXDisplay.MousePoint();
                mp.screenX = (float)mouseUpX;
                mp.screenY = (float)mouseUpY;
                // The release point is stored as the display's 3D start coordinate, from which the
                // drag line is drawn.
                DisplayForm.Art3D.Store3DMouseStartCoordinates(mp);
                DisplayForm.Art3D.DrawDragLine = true;
                DisplayForm.Art3D.UpdateDisplay = true;
            }
            if (IsStartPointActive())
            {
                // Skipped while dragActive is set, as in the down and move handlers.
                if (dragActive)
                    return;
                if (e.Button == MouseButtons.Left && IsLeadinDragging())    // check to see if left mouse button is being held
                {
                    DisplayForm.Art3D.DrawDragStartPoint = false;
                    SetLeadinDragging(false);
                    // The lead-in move runs inside one undo group, so it undoes as a single step.
                    m_pdataSet.EnableMutipleUndo();
                    ToolPathingTool.MoveLeadin(SavedEntity, dragStepCount, leadinIndex, leadinOffset, leadinParameters, leadoutParameters, m_pdataSet);
                    m_pdataSet.DisableMutipleUndo();

                    // Update the array of start point data
                    var sPData = new List<DXDisplay.StartPointData>();
                    // Each start point is copied field by field into a new StartPointData, and the
                    // display gets a new list built after the move.
                    foreach (DXDisplay.StartPointData data in CollectStartPoints())
                    {
                        DXDisplay.StartPointData n = new DXDisplay.StartPointData();
                        n.WorkSheet = data.WorkSheet;
                        n.X = data.X;
                        n.Y = data.Y;
                        n.Z = data.Z;
                        n.ToolpathingIndex = data.ToolpathingIndex;
                        n.Shape = data.Shape;
                        n.Layer = data.Layer;
                        sPData.Add(n);
                    }
                    DisplayForm.Art3D.StartPoints = sPData;

                    // The pointer may no longer be over a start point after the move, so hover
                    // state is worked out again here, as in the move handler.
                    DXDisplay.StartPointData sp = DisplayForm.Art3D.HighlightStartPoint(e.X, e.Y);
                    SetMoveCursor(sp != null);
                    if (IsMoveCursorSet())
                    {
                        SavedEntity = sp.Shape;
                        dragStepCount = sp.ToolpathingIndex;
                    }
                    else
                    {
                        SavedEntity = null;
                    }
                    // A named command runs through Execute; pending display work is then cancelled
                    // and a critical update is made.
                    Execute(StringLookup.wa(-147119591));
                    DisplayForm.Art3D.CancelDisplayWorkerAndUpdateCritical();
                }
            }
        }

        /// <summary>
        /// In start point mode, this either updates a drag preview or tracks which start point is
        /// hovered. In cut-order mode it extends the traced line while the left button is held, and
        /// both branches can run on the same event.
        /// </summary>
        private void OnLeadinMouseMove(object sender, MouseEventArgs e)
        {
            if (IsStartPointActive())
            {
                if (dragActive)
                    return;
                if (IsLeadinDragging())
                {
                    DXDisplay.MousePoint mp = new DXDisplay.MousePoint();
                    mp.screenX = e.X; mp.screenY = e.Y;
                    DXDisplay.VectorPair vp = DisplayForm.Art3D.ConvertMouseCoordinates(mp);
                    // Recomputed on every move, so the shared lead-in fields match the latest
                    // pointer position when mouse-up commits them.
                    DataTools.Methods.FindNearestLeadin(
                        SavedEntity.GetClosedToolPath(dragStepCount),
                        vp.xreal, vp.yreal, true,
                        SettingsData.Globals.AutoMoveLeadins,
                        selectedEntities,
                        out leadinParameters, out leadoutParameters,
                        out leadinIndex, out leadinOffset,
                        out leadinSegments, out lastSegments, SettingsData.Globals.ToolpathingTolerance);
                    DXDisplay.MousePoint mpstart = new DXDisplay.MousePoint();
                    DXDisplay.MousePoint mpend = new DXDisplay.MousePoint();
                    IList<DSegment2D> segments = leadinSegments;
                    // The preview runs from the first segment's start to the last segment's end;
                    // with no segments, both ends sit on the same toolpath point.
                    if (segments.Count > 0)
                    {
                        vp.xreal = (float)segments[0].P1.X;
                        vp.yreal = (float)segments[0].P1.Y;
                        vp.zreal = 0;
                        vp = DisplayForm.Art3D.ConvertToMouseCoordinates(vp);
                        mpstart.screenX = vp.xreal; mpstart.screenY = vp.yreal;
                        vp.xreal = (float)segments[segments.Count - 1].P2.X;
                        vp.yreal = (float)segments[segments.Count - 1].P2.Y;
                        vp.zreal = 0;
                        vp = DisplayForm.Art3D.ConvertToMouseCoordinates(vp);
                        mpend.screenX = vp.xreal; mpend.screenY = vp.yreal;
                    }
                    else
                    {
                        DPoint2D pointathand = DataTools.Methods.GetPointOnToolPath(
                            SavedEntity.GetClosedToolPath(dragStepCount),
                            leadinIndex, leadinOffset);
                        vp.xreal = (float)pointathand.X; vp.yreal = (float)pointathand.Y;
                        vp.zreal = 0;
                        vp = DisplayForm.Art3D.ConvertToMouseCoordinates(vp);
                        mpstart.screenX = vp.xreal; mpstart.screenY = vp.yreal;
                        mpend.screenX = vp.xreal; mpend.screenY = vp.yreal;
                    }
                    DisplayForm.Art3D.MouseStartCoordinates = mpstart;
                    DisplayForm.Art3D.MouseEndCoordinates = mpend;
                    DisplayForm.Art3D.DrawDragStartPoint = true;
                    DisplayForm.Art3D.UpdateDisplay = true;
                }
                else
                {
                    // On hover, the highlighted start point sets the move cursor and its shape and
                    // toolpath index are remembered for the mouse-down handler.
                    DXDisplay.StartPointData sp = DisplayForm.Art3D.HighlightStartPoint(e.X, e.Y);
                    SetMoveCursor(sp != null);
                    if (IsMoveCursorSet())
                    {
                        SavedEntity = sp.Shape;
                        dragStepCount = sp.ToolpathingIndex;
                    }
                    else
                    {
                        SavedEntity = null;
                    }
                    DisplayForm.Art3D.UpdateDisplay = true;
                }
            }
            if (IsCutOrderActive())
            {
                // Relies on cutOrderPoints having been created by the mouse-down handler earlier
                // in the same press.
                if (e.Button == MouseButtons.Left)    // check to see if left mouse button is being held
                {
                    dragCurrentX = Convert.ToDouble(e.X);
                    dragCurrentY = Convert.ToDouble(e.Y);
                    mouseUpX = dragCurrentX;
                    mouseUpY = dragCurrentY;
                    // The drag line is hidden while tracing, and the mouse-up handler turns it
                    // back on.
                    DisplayForm.Art3D.DrawDragLine = false;
                    DisplayForm.Art3D.UpdateDisplay = true;
                    DXDisplay.MousePoint mp = new DXDisplay.MousePoint();
                    mp.screenX = (float)dragCurrentX;
                    mp.screenY = (float)dragCurrentY;
                    DXDisplay.VectorPair vp = DisplayForm.Art3D.ConvertMouseCoordinates(mp);
                    // Moves add points directly, with no interpolation; only gaps between separate
                    // presses are filled.
                    lastPointX = vp.xreal;
                    lastPointY = vp.yreal;
                    lastPointZ = vp.zreal;

                    cutOrderPoints.Add(new Vector3D(vp.xreal, vp.yreal, vp.zreal));
                    // Set the points in the display
                    List<double[]> vertices = new List<double[]>();
                    foreach (Vector3D pd in cutOrderPoints)
                    {
                        double[] temp = new double[] { pd.X, pd.Y, pd.Z };
                        vertices.Add(temp);
                    }
                    DisplayForm.Art3D.ScreenPolyLineSegments = vertices;
                    DisplayForm.Art3D.UpdateDisplay = true;
                    return;
                }
                // Without the left button held, the display is only refreshed.
                DisplayForm.Art3D.UpdateDisplay = true;
            }
        }

        /// <summary>
        /// Checks the form's host button if needed and passes it to the host's activation method
        /// bound in BindHostMethods.
        /// </summary>
        private void ActivateHostForm()
        {
            if (!formToolButton.Checked)
                formToolButton.Checked = true;
            ActivateFormButton.Invoke(MdiParent, new object[] { formToolButton });
        }

        /// <summary>
        /// Order matters: the tag links the button back to this form, and BindHostMethods must
        /// resolve the host methods that the tool strip and ribbon calls then invoke.
        /// </summary>
        private void OnFormLoad(object sender, EventArgs e)
        {
            formToolButton.Tag = this;
            BindHostMethods();
            AddHostToolStrip();
            OnFormLoaded();
            AddRibbonToHost.Invoke(MdiParent, new object[] { ribbon });
        }

        private void OnFormLoaded()
        {
        }

        private void AddHostToolStrip()
        {
            AddToolStripToHost.Invoke(MdiParent, new object[] { hostToolStrip });
        }

        /// <summary>
        /// Finds a machining template by name and applies it to the selection according to its
        /// category. The list is loaded on first use or when reload is set. Routing-type categories
        /// are cast to ToolpathingStrategy and need a main tool; fill-type categories are cast to
        /// EngravingStrategy and need a tool. An unmatched name skips both the change and the
        /// redraw.
        /// </summary>
        private void ApplyTemplate(string templateName, bool reload)
        {
            TemplateApplyContext context = new TemplateApplyContext();
            context.templateName = templateName;
            if (templateMap == null || reload)
                templateMap = (List<TemplateMapItem>)SettingsData.AllTemplates.LoadMasterTemplates().GetMachiningTemplates();
            if (templateMap != null)
            {
                // Matching goes through the context's MatchesTemplateName predicate, which can
                // read the templateName set above.
                TemplateMapItem item = templateMap.Find(new Predicate<TemplateMapItem>(context.MatchesTemplateName));
                if (item != null)
                {
                    if (item.Category == TemplateCategory.PlasmaOrRouting || item.Category == TemplateCategory.Drills || item.Category == TemplateCategory.Text || item.Category == TemplateCategory.Centreline || item.Category == TemplateCategory.ThreadMilling)
                    {
                        ToolpathingStrategy strategy = (ToolpathingStrategy)item.Template;
                        if (strategy.MainTool != null)
                        {
                            ToolPathingTool tool = new ToolPathingTool(m_pdataSet);
                            if (item.Category == TemplateCategory.PlasmaOrRouting || item.Category == TemplateCategory.Centreline)
                            {
                                tool.ToolPathSelection(strategy);
                            }
                            else if (item.Category == TemplateCategory.Drills)
                            {
                                tool.DrillToolPathSelection(strategy);
                            }
                            else if (item.Category == TemplateCategory.Text)
                            {
                                tool.ToolpathSelectedText(strategy);
                            }
                            else if (item.Category == TemplateCategory.ThreadMilling)
                            {
                                // Thread milling works on the closed shapes and circles gathered
                                // from the selection rather than on the selection directly.
                                IList<ArtDataSet.ClosedShape> shapes;
                                IList<DCircle2D> circles;
                                List<string> messages;
                                CollectClosedShapesWithCircles(out shapes, out circles);
                                tool.ThreadMillSelection(shapes, circles, strategy, out messages);
                            }
                        }
                    }
                    else if (item.Category == TemplateCategory.Fills || item.Category == TemplateCategory.DiamondCut)
                    {
                        EngravingStrategy engravingStrategy = (EngravingStrategy)item.Template;
                        if (engravingStrategy.Tool != null)
                        {
                            EngravingTool engravingTool = new EngravingTool(m_pdataSet, null);
                            engravingTool.EngraveSelection(engravingStrategy);
                        }
                    }
                    DisplayForm.Art3D.UpdateDisplay = true;
                }
            }
        }

        /// <summary>
        /// A category name that does not parse as TemplateCategory falls back to Unknown instead of
        /// failing. The other arguments pass unchanged to EditTemplate, whose result is returned.
        /// </summary>
        private string ParseAndApplyTemplate(string categoryName, string templateName, bool reload, string firstValue, string secondValue, double? number)
        {
            TemplateCategory category;
            if (!Enum.TryParse<TemplateCategory>(categoryName, out category))
                category = TemplateCategory.Unknown;
            return EditTemplate(category, templateName, reload, firstValue, secondValue, number);
        }
    }
}
