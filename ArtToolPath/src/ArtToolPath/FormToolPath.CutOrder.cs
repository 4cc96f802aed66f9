/*
 * Runs the form's toolpathing commands: thread milling and text toolpathing through a strategy
 * dialog, removing and resetting toolpaths, cut-order sorting, and collecting start points for the
 * 3D display. The two dialog-driven commands share a fixed sequence. First they freeze the camera
 * and show a wait cursor, then show a DynTemplateForm2. On OK they suspend display updates and
 * wrap the toolpath change between EnableMutipleUndo and DisableMutipleUndo, then resume the
 * display and release the camera with a delay. On cancel they only restore the cursor and the
 * camera. Cut-order sorting goes through sortingTool on Globals.WorkSheet, and row and column
 * counts are kept in the application settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ArtGeometry;
using ArtDataSet;
using ArtControlLibrary;
using CaldaRen;
using ArtControlLibrary.DisplayComponent;
using DXDisplay = ArtControlLibrary.DisplayComponent.DXDisplay;
using DataTools;
using SettingsData;



namespace ArtToolPath
{
    public partial class FormToolPath : Form
    {
        /// <summary>
        /// Does nothing unless at least one selected entity supports thread milling. If the
        /// selection already holds thread mill toolpaths, the user must confirm first, and
        /// answering No returns before any cursor or camera state has changed.
        /// </summary>
        void RunThreadMilling()
        {
            if (m_pdataSet.Selection.Where(x => x.SupportsThreadMilling).Count() > 0)
            {
                if (CanMillSelection() && ArtMessageBox.MessageBoxEx.Show(Strings.Info_ThreadMillListBreaksLinks, Strings.Information_Caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    return;

                // The camera is frozen and the wait cursor set before the modal dialog opens, and
                // DoEvents lets the cursor repaint. On OK these are undone at the end of that
                // branch; on cancel the code falls through to the reset after the using block.
                DisplayForm.Art3D.m_CurrentView.FreezeCamera = true;
                DisplayForm.Cursor = Cursors.WaitCursor;
                Application.DoEvents();

                using (var frm = new DynTemplateForm2(this))
                {
                    // Set before ShowDialog so the dialog opens in its thread milling mode rather
                    // than general toolpathing.
                    frm.ThreadMilling = true;

                    if (frm.ShowDialog() == DialogResult.OK)
                    {
                        Application.DoEvents();
                        DisplayForm.Cursor = Cursors.WaitCursor;

                        ToolPathingTool toolpathing = new ToolPathingTool(m_pdataSet);
                        SettingsData.Toolpathing.ToolpathingStrategy strategy = new SettingsData.Toolpathing.ToolpathingStrategy(frm.CurrentStrategy);

                        // The display stays suspended, and multiple undo stays enabled, for
                        // exactly the span of ThreadMillSelection. Undo is turned off again before
                        // the command is dispatched and before the display resumes.
                        DisplayForm.Art3D.SuspendDisplayUpdate = true;

                        m_pdataSet.EnableMutipleUndo();

                        IList<ClosedShape> cshList;
                        IList<DCircle2D> circleList;
                        // The two lists are parallel: the circle at index i is the approximation
                        // of the shape at index i.
                        CollectClosedShapesWithCircles(out cshList, out circleList);

                        List<string> spindleErrors;
                        toolpathing.ThreadMillSelection(cshList, circleList, strategy, out spindleErrors);

                        m_pdataSet.DisableMutipleUndo();
                        Execute("mnuThreadMilling_Click()");
                        DisplayForm.Art3D.SuspendDisplayUpdate = false;

                        DisplayForm.Cursor = Cursors.Default;

                        // Runs only after SuspendDisplayUpdate is cleared, so the critical refresh
                        // draws the new toolpaths.
                        DisplayForm.Art3D.CancelDisplayWorkerAndUpdateCritical();
                        DisplayForm.Art3D.m_CurrentView.FreezeCameraOffDelayed();

                        // Null means nothing was reported. Any non-null list, even an empty one,
                        // produces a message box that starts with the "MillHoles" line. For
                        // example, two errors give that line followed by the two error lines.
                        if (spindleErrors != null)
                        {
                            StringBuilder error = new StringBuilder("MillHoles");
                            error.Append(Environment.NewLine);

                            foreach (string str in spindleErrors)
                            {
                                error.AppendLine(str);
                            }
                            ArtMessageBox.MessageBoxEx.Show(error.ToString(), Strings.Information_Caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        // Returning here skips the cancel cleanup below, because this branch has
                        // already reset the cursor and released the camera.
                        return;
                    }
                }

                // Reached only when the dialog was not confirmed. It undoes the wait cursor and
                // camera freeze set before the dialog opened.
                DisplayForm.Cursor = Cursors.Default;
                DisplayForm.Art3D.m_CurrentView.FreezeCamera = false;
            }
        }

        /// <summary>
        /// Builds the input for ThreadMillSelection. Each individual entity in the selection that
        /// reports CanThreadMill is treated as a ClosedShape by the foreach cast. A shape is kept
        /// only when a circle approximation exists, and it is then added together with its circle,
        /// so both lists always have the same length.
        /// </summary>
        private void CollectClosedShapesWithCircles(out IList<ClosedShape> cshList, out IList<DCircle2D> circleList)
        {
            // Works on a new list built from Selection rather than enumerating Selection directly.
            List<Entity> list = new List<Entity>(m_pdataSet.Selection);

            cshList = new List<ClosedShape>();
            circleList = new List<DCircle2D>();

            var all = list.AllIndividualEntities();

            foreach (ClosedShape csh in all.Where(x => x.CanThreadMill))
            {
                DCircle2D circle = GetCircleApproximation(csh);

                if (circle != null)
                {
                    cshList.Add(csh);
                    circleList.Add(circle);
                }
            }

        }


        /// <summary>
        /// Fits a circle to the shape's raw segments within Globals.ToolpathingTolerance. The
        /// caller treats a null result as a shape not to mill and drops it.
        /// </summary>
        private static DCircle2D GetCircleApproximation(ClosedShape csh)
        {
            return DCircle2D.CircleApproximation(csh.RawSegments, Globals.ToolpathingTolerance);
        }

        /// <summary>
        /// checks whether the selection already holds thread mill toolpaths
        /// </summary>
        /// <returns>true if the selection holds thread mill toolpaths</returns>
        private bool CanMillSelection()
        {
            return HasThreadMillToolpaths(m_pdataSet.Selection);
        }

        private void ConfigureTemplateDialog(DynTemplateForm2 frm, IList<Entity> entList)
        {

        }

        /// <summary>
        /// Needs a non-empty selection. Non-text entities are ignored. If no SimpleText is
        /// selected, the user is told so and nothing changes. If any selected text already has raw
        /// text toolpaths, the user must confirm overwriting them.
        /// </summary>
        void RunTextToolpathing()
        {
            if (m_pdataSet.SelectedCount > 0)
            {
                //check for text
                bool foundText = false;

                bool usedInSelection = false;

                foreach (Entity ent in m_pdataSet.Selection)
                {
                    SimpleText st = ent as SimpleText;

                    if (st == null)
                        continue;

                    foundText = true;

                    // Once a text with toolpaths is found the flag stays true, and later texts are
                    // not inspected.
                    if (!usedInSelection)
                        usedInSelection = st.RawTextToolPaths.Count > 0;
                }

                if (!foundText)
                {
                    ArtMessageBox.MessageBoxEx.Show(Strings.Invalid_NoTextSelected, Strings.Information_Caption, MessageBoxButtons.OK);
                    return;
                }

                if (usedInSelection && ArtMessageBox.MessageBoxEx.Show(Strings.Overwrite_ExitingTextToolpaths, Strings.Information_Caption, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                    return;

                // Follows the same freeze, wait-cursor, dialog, undo-bracket and release sequence
                // as thread milling, but without an error report.
                DisplayForm.Art3D.m_CurrentView.FreezeCamera = true;
                DisplayForm.Cursor = Cursors.WaitCursor;
                Application.DoEvents();

                using (var frm = new DynTemplateForm2(this))
                {
                    frm.TextToolPathing = true;

                    if (frm.ShowDialog() == DialogResult.OK)
                    {
                        Application.DoEvents();
                        DisplayForm.Cursor = Cursors.WaitCursor;

                        ToolPathingTool toolpathing = new ToolPathingTool(m_pdataSet);

                        DisplayForm.Art3D.SuspendDisplayUpdate = true;

                        m_pdataSet.EnableMutipleUndo();

                        // Unlike thread milling, no shape lists are gathered here. The tool works
                        // on the current selection itself, using a strategy built from the
                        // dialog's choice.
                        toolpathing.ToolpathSelectedText(new SettingsData.Toolpathing.ToolpathingStrategy(frm.CurrentStrategy));

                        m_pdataSet.DisableMutipleUndo();
                        DisplayForm.Art3D.SuspendDisplayUpdate = false;

                        DisplayForm.Cursor = Cursors.Default;

                        DisplayForm.Art3D.CancelDisplayWorkerAndUpdateCritical();
                        DisplayForm.Art3D.m_CurrentView.FreezeCameraOffDelayed();
                        return;
                    }
                }

                DisplayForm.Cursor = Cursors.Default;
                DisplayForm.Art3D.m_CurrentView.FreezeCamera = false;
            }
        }

        /// <summary>
        /// These predicates only test the current selection for normal or drill toolpaths, and
        /// change nothing.
        /// </summary>
        bool CanSortSelection()
        {
            return HasNormalToolpaths(m_pdataSet.Selection);
        }

        bool CanOrderSelection()
        {
            return HasDrillToolpaths(m_pdataSet.Selection);
        }

        /// <summary>
        /// Proceeds only when the selection is valid for DrawToolpath; the message string is passed
        /// for the case where no suitable entities are selected. The mode is cleared before the
        /// command is dispatched by name.
        /// </summary>
        void OnSelectionOperationClick(object sender, EventArgs e)
        {
            if (m_pdataSet.IsSelectionValidForOperation(EntityOperationType.DrawToolpath, true, Strings.Generate_Toolpathes_No_Entites))
            {
                ClearMode();
                Execute("mnuDrawToolpathing_Click()");
            }
        }

        void OnDrawToolpathingClick(object sender, EventArgs e)
        {
            if (m_pdataSet.IsSelectionValidForOperation(EntityOperationType.DrawToolpath, true, Strings.Generate_Toolpathes_No_Entites))
            {
                ClearMode();
                Execute("mnuDrawToolpathing_Click()");
            }
        }

        /// <summary>
        /// Validated against RemoveToolpath, then ClearMode runs before the named command is
        /// executed.
        /// </summary>
        void OnSheetOperationClick(object sender, EventArgs e)
        {
            if (m_pdataSet.IsSelectionValidForOperation(EntityOperationType.RemoveToolpath, true, Strings.Remove_Toolpaths_No_Entities))
            {
                ClearMode();

                Execute("mnuAddToToolpathing_Click()");
            }
        }

        void OnRemoveToolpathsClick(object sender, EventArgs e)
        {
            if (m_pdataSet.IsSelectionValidForOperation(EntityOperationType.RemoveToolpath, true, Strings.Remove_Toolpaths_No_Entities))
            {
                ClearMode();
                Execute("mnuAddToToolpathing_Click()");
            }
        }

        /// <summary>
        /// Unlike the neighbouring handlers, this one does not call ClearMode before dispatching.
        /// </summary>
        void OnResetToolpathsClick(object sender, EventArgs e)
        {
            if (m_pdataSet.IsSelectionValidForOperation(EntityOperationType.ResetToolpath, true, "No entities selected."))
            {
                Execute("OnOperationThirteenClick()");
            }
        }

        /// <summary>
        /// Removes toolpaths from every selected entity inside one display suspension and one undo
        /// bracket. It performs no selection validation, so an empty selection simply removes
        /// nothing.
        /// </summary>
        void RemoveAllToolPaths()
        {
            ClearMode();
            DisplayForm.Art3D.SuspendDisplayUpdate = true;

            m_pdataSet.EnableMutipleUndo();

            foreach (Entity cur in m_pdataSet.Selection)
            {
                m_pdataSet.RemoveToolPaths(cur, true);
            }

            m_pdataSet.DisableMutipleUndo();
            Execute("mnuThreadMilling_Click()");

            DisplayForm.Art3D.SuspendDisplayUpdate = false;
        }

        void ToggleCutOrderDisplay()
        {
            SetCutOrderMode(!IsCutOrderActive());
        }

        /// <summary>
        /// Requires a valid work sheet. After the toggle, if cut-order mode ended up off,
        /// ApplyCutOrder runs, so leaving the mode is what applies the order.
        /// </summary>
        void OnCutOrderDisplayClick(object sender, EventArgs e)
        {
            if (m_pdataSet.IsSheetValidForOperation(EntityOperationType.DrawCutOrder, true, Strings.Show_Toolpath_Process_No_Work_Sheets))
            {
                ToggleCutOrderDisplay();

                if (!IsCutOrderActive())
                    ApplyCutOrder();
            }
        }

        void OnStartPointModeClick(object sender, EventArgs e)
        {
           
            if (m_pdataSet.IsSheetValidForOperation(EntityOperationType.DrawToolpathPreview, true, Strings.Show_Toolpath_Process_No_Work_Sheets))
            {
                ToggleSelectionMode();
            }
        }

        void OnStartPointModeClickForward(object sender, EventArgs e)
        {
            OnStartPointModeClick(sender, e);
        }

        /// <summary>
        /// When the toggle leaves start-point mode off, the host's select tool is activated again
        /// through ActivateSelect on the MDI parent.
        /// </summary>
        void ToggleSelectionMode()
        {
            SetStartPointMode(!IsStartPointActive());

            if (IsStartPointActive() == false)
                SettingsData.Globals.ActivateSelect.Invoke(MdiParent, null);
        }

        /// <summary>
        /// Walks every entity in the data set, not only the selection. Text entities contribute
        /// their ClosedShape children and those children's holes, and closed shapes contribute
        /// themselves and their holes. Any other entity type adds nothing. Each point gets the
        /// sheet number of the shape or text child it came from.
        /// </summary>
        List<DXDisplay.StartPointData> CollectStartPoints()
        {
            List<DXDisplay.StartPointData> list = new List<DXDisplay.StartPointData>();
            foreach (Entity ent in m_pdataSet.Entities)
            {
                if (ent is SimpleText)
                {
                    SimpleText shapes = ent as SimpleText;

                    foreach (Entity shape in shapes.Shapes)
                    {
                        if (shape is ClosedShape)
                        {
                            var oshape = (ClosedShape)shape;
                            AddClosedShapeStartPoints(oshape, list, shape.SheetNumber);

                            foreach (ClosedShape hole in oshape.Holes)
                            {
                                AddClosedShapeStartPoints(hole, list, shape.SheetNumber);
                            }
                        }
                    }
                    // Skips the ClosedShape test below once a text entity has been handled.
                    continue;
                }

                if (ent is ClosedShape)
                {
                    ClosedShape ocls = ent as ClosedShape;
                    AddClosedShapeStartPoints(ocls, list, ent.SheetNumber);

                    foreach (ClosedShape hole in ocls.Holes)
                        AddClosedShapeStartPoints(hole, list, ent.SheetNumber);
                }
            }
            return list;
        }

        List<DXDisplay.StartPointData> CollectEntityStartPoints()
        {
            List<DXDisplay.StartPointData> zStarts = new List<DXDisplay.StartPointData>();

            foreach (Entity ent in m_pdataSet.Entities)
            {
                AddEntityStartPoints(ent, zStarts, ent.SheetNumber);
            }

            return zStarts;
        }

        /// <summary>
        /// The index counts every closed toolpath, including skipped cleanup passes, so
        /// ToolpathingIndex is the position in GetClosedToolPaths. For example, with [rough,
        /// cleanup, finish] the indices recorded are 0 and 2.
        /// </summary>
        private void AddClosedShapeStartPoints(ClosedShape shape, List<DXDisplay.StartPointData> list, int sheet)
        {
            int index = -1;

            foreach (ClosedToolPath cur in shape.GetClosedToolPaths())
            {
                index++;

                if (cur.IsCleanupPass)
                    continue;

                // Skips only a degenerate path made of a single segment whose P1 equals P2. Any
                // path with a segment count other than one is always recorded.
                if (cur.Count != 1 || !(cur[0].P1 == cur[0].P2))
                {
                    DPoint3D raw = cur.StartPoint;

                    DXDisplay.StartPointData data = new DXDisplay.StartPointData();
                    data.X = raw.X;
                    data.Y = raw.Y;
                    data.Z = raw.Z;
                    data.Shape = shape;
                    data.ToolpathingIndex = index;
                    data.WorkSheet = sheet;
                    data.Layer = shape.Layer;

                    list.Add(data);
                }
            }
        }

        /// <summary>
        /// Recurses into text shapes, holes and open contours before handling the entity's own
        /// paths. Text adds its TextToolPaths, and closed shapes add GetToolPaths. Unlike the
        /// closed-shape variant, it fills only the coordinates, the sheet and the layer.
        /// </summary>
        private void AddEntityStartPoints(Entity entity, List<DXDisplay.StartPointData> zStarts, int sheet)
        {
            SimpleText text;
            List<ToolPath> paths = new List<ToolPath>();

            if (entity is SimpleText)
            {
                text = entity as SimpleText;

                foreach (Entity ent in text.Shapes)
                    AddEntityStartPoints(ent, zStarts, sheet);

                foreach (LinearToolPath path in text.TextToolPaths)
                    paths.Add(path);
            }
            else if (entity is ClosedShape)
            {
                ClosedShape ocs = entity as ClosedShape;

                foreach (ClosedShape holes in ocs.Holes)
                    AddEntityStartPoints(holes, zStarts, sheet);

                foreach (OpenContour open in ocs.OpenContours)
                    AddEntityStartPoints(open, zStarts, sheet);

                paths.AddRange(entity.GetToolPaths());
            }
            else
            {
                // Any entity that is neither text nor a closed shape is cast to OpenContour. An
                // entity of another type here makes the cast throw.
                foreach (LinearToolPath path in ((OpenContour)entity).GetToolPaths())
                    paths.Add(path);
            }

            for (int i = 0; i < paths.Count; i++)
            {
                ClosedToolPath path = paths[i] as ClosedToolPath;

                // A closed path with a PreviousLink continues an earlier path, so only the first
                // path of a linked chain gets a start point.
                if (path != null && path.PreviousLink != null)
                {
                    continue;
                }

                DPoint3D raw = paths[i].StartPoint;

                DXDisplay.StartPointData zStartData = new DXDisplay.StartPointData();
                zStartData.X = raw.X;
                zStartData.Y = raw.Y;
                zStartData.Z = raw.Z;
                zStartData.WorkSheet = sheet;
                zStartData.Layer = entity.Layer;

                zStarts.Add(zStartData);
            }
        }

        /// <summary>
        /// With useDiffrentCutorder set, the user is asked for a count, and a confirmed value is
        /// saved to settings. Without it, userVal is used directly and no dialog appears. Sorting
        /// and the display updates run only when the dialog was confirmed or no dialog was needed.
        /// </summary>
        private void ShowCutOrderDialog(bool useDiffrentCutorder, bool columns, int userVal)
        {
            DynNumberInput frm = null;

            if (useDiffrentCutorder)
            {
                if (columns)
                {
                    // The saved count seeds the input, clamped to at least 1. For example, a
                    // stored 0 opens the dialog at 1, and Minimum stops the user from going lower.
                    frm = new DynNumberInput(Math.Max(1, Properties.Settings.Default.CutOrderColumnCount));
                    frm.Text = Strings.CutOrder_Caption;
                    frm.Title = Strings.CutOrder_EnterColumnCountForCutOrder;
                    frm.numericUpDown.Minimum = 1;
                    // F1 opens the help file at the SortColumns_key keyword. Setting Handled keeps
                    // the help request from going further.
                    frm.HelpRequested += delegate(object sender, HelpEventArgs arg)
                    {
                        Help.ShowHelp((Control)sender, "ArtToolPath.chm", HelpNavigator.KeywordIndex, "SortColumns_key");

                        arg.Handled = true;
                    };

                    if (frm.ShowDialog(Globals.MdiParent) == DialogResult.OK)
                    {
                        Properties.Settings.Default.CutOrderColumnCount = (int)frm.Value;
                    }
                }
                else
                {
                    frm = new DynNumberInput(Math.Max(1, Properties.Settings.Default.CutOrderRowCount));
                    frm.Text = Strings.CutOrder_Caption;
                    frm.Title = Strings.CutOrder_EnterRowCountForCutOrder;
                    frm.numericUpDown.Minimum = 1;
                    frm.HelpRequested += delegate(object sender, HelpEventArgs arg)
                    {
                        Help.ShowHelp((Control)sender, "ArtToolPath.chm", HelpNavigator.KeywordIndex, "SortRows_key");

                        arg.Handled = true;
                    };

                    if (frm.ShowDialog(Globals.MdiParent) == DialogResult.OK)
                    {
                        Properties.Settings.Default.CutOrderRowCount = (int)frm.Value;
                    }
                }
            }

            

            // A cancelled dialog skips sorting and leaves the display and menu state unchanged;
            // only the dispose below runs.
            if ((useDiffrentCutorder && frm != null && frm.DialogResult == DialogResult.OK) || !useDiffrentCutorder)
            {
                if (columns)
                {
                    // frm.Value is read after the dialog has closed, and it is the same value just
                    // stored in settings.
                    int count = (useDiffrentCutorder && frm != null) ? (int)frm.Value : userVal;

                    sortingTool.SortByColumns(count, Globals.WorkSheet);

                }
                else
                {
                    int count = (useDiffrentCutorder && frm != null) ? (int)frm.Value : userVal;

                    sortingTool.SortByRows(count, Globals.WorkSheet);
                }

                // After sorting, cut order is shown and redrawn, and both the menu item and the
                // ribbon item are checked to match.
                DisplayForm.Art3D.ShowCutOrder = true;

                DisplayForm.Art3D.UpdateDisplayCritical();

                cutOrderMenuItem.Checked = true;

                cutOrderRibbonItem.Checked = true;

                SettingsData.Globals.ActivateSelect.Invoke(MdiParent, null);
            }

            // The dialog is not in a using block, so it is disposed here. frm is null when no
            // dialog was shown.
            if (frm != null)
                frm.Dispose();
        }

        /// <summary>
        /// Always prompts, so the userVal of 1 is not used. The select tool is activated again here
        /// even when the dialog was cancelled.
        /// </summary>
        private void OnCutOrderByColumnsClick(object sender, EventArgs e)
        {
            if (m_pdataSet.IsSheetValidForOperation(EntityOperationType.SortColumns, true, Strings.Show_Toolpath_Process_No_Work_Sheets))
            {
                ActivateHostForm();

                ShowCutOrderDialog(true, true, 1);
                SettingsData.Globals.ActivateSelect.Invoke(MdiParent, null);
            }
        }

        private void OnCutOrderByRowsClick(object sender, EventArgs e)
        {
            if (m_pdataSet.IsSheetValidForOperation(EntityOperationType.SortRows, true, Strings.Show_Toolpath_Process_No_Work_Sheets))
            {
                ActivateHostForm();

                ShowCutOrderDialog(true, false, 1);
                SettingsData.Globals.ActivateSelect.Invoke(MdiParent, null);
            }
        }

        /// <summary>
        /// Unlike the row and column sorts, this runs without validating the work sheet, and it
        /// requests a display update after sorting.
        /// </summary>
        private void OnMinDistanceOrderClick(object sender, EventArgs e)
        {
            ActivateHostForm();
            SortByMinDistance();

            DisplayForm.Art3D.UpdateDisplay = true;
        }

        /// <summary>
        /// Turns cut-order display on, but does not check the menu or ribbon items the way
        /// ShowCutOrderDialog does.
        /// </summary>
        private void SortByMinDistance()
        {
            ActivateHostForm();

            sortingTool.SortMinDist(Globals.WorkSheet);

            DisplayForm.Art3D.ShowCutOrder = true;
        }

        private void OnSheetOrderMenuClick(object sender, EventArgs e)
        {
            OnCutOrderDisplayClick(sender, e);
        }

        /// <summary>
        /// Flips the Checked state of the clicked menu item and sends "CutOrderOff" or "CutOrderOn"
        /// to the MDI parent through HostGetMethodFive, matching the new state.
        /// </summary>
        private void OnCutOrderMenuItemClick(object sender, EventArgs e)
        {
            ToolStripMenuItem item = (ToolStripMenuItem)sender;

            if (item != null)
            {
                if (item.Checked)
                {
                    item.Checked = false;
                    HostGetMethodFive.Invoke(MdiParent, new object[] { "CutOrderOff" });
                    return;
                }

                item.Checked = true;
                HostGetMethodFive.Invoke(MdiParent, new object[] { "CutOrderOn" });
            }
        }
    }
}
