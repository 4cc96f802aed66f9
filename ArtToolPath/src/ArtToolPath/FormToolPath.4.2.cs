/*
 * Drives the tool-path commands of the form against the shared data set `m_pdataSet` and the 3D
 * view `DisplayForm.Art3D`. It creates tool paths for a selection through a template dialog,
 * removes tool paths, and toggles sheet modes. It also collects start-point markers, sorts cut
 * order by columns, rows or minimum distance, and lets the user drag a bridge along its tool path.
 * Multi-step edits follow one order: freeze the camera and show a wait cursor, suspend display
 * updates, wrap the data changes between `EnableMutipleUndo` and `DisableMutipleUndo`, call
 * `Execute`, then resume and refresh the display. Bridge dragging is split across two mouse
 * handlers that share the fields `hoveredEntity`, `passCount`, `bridgeIndex`, `bridgeSegment`,
 * `bridgeLength` and `bridgeOffset`: mouse move previews and updates `bridgeOffset`, and left
 * mouse down commits the move.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using ArtControlLibrary;
using ArtDataSet;
using ArtDisplay;
using ArtGeometry;
using ArtMathLibrary;
using ArtMathLibrary.Algorithm;
using DataTools;
using Microsoft.DirectX;
using SettingsData;
using SettingsData.Toolpathing;
using Device = ArtTouch.Touch11Device;
using ArtToolPath.Properties;
using LineSegmentList = ArtControlLibrary.DisplayComponent.VertexHandlers.LineSegmentList;
using StartPointData = ArtControlLibrary.DisplayComponent.DXDisplay.StartPointData;

namespace ArtToolPath
{
	public partial class FormToolPath : Form
	{
		#region --------------- create toolpaths ------------

        /// <summary>
        /// Creates tool paths for the current selection from a strategy chosen in the template
        /// dialog; `bCentreline` is passed to the dialog as its centreline-engraving mode. With
        /// nothing selected the method does nothing.
        /// </summary>
        private void ApplyToolPathing(Boolean bCentreline)
        {
            ToolPathingTool TTool;
            ToolpathingStrategy CurrentStrategy;
            if (m_pdataSet.SelectedCount > 0)
            {
                // When the selection already holds a non-drill tool path, the user must confirm
                // first; answering No returns before the camera is frozen, so no view state needs
                // restoring.
                if (CanRunToolPathing() && ArtMessageBox.MessageBoxEx.Show(Language.Resources.CreateToolPathViewDisabledNote, Language.Resources.Note, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return;
                }

                DisplayForm.Art3D.m_CurrentView.FreezeCamera = true;
                DisplayForm.Cursor = Cursors.WaitCursor;
                // `DoEvents` lets the wait cursor paint before the dialog is built.
                Application.DoEvents();

                using (DynTemplateForm2 TemplateForm = new DynTemplateForm2(this))
                {
                    // Drill and text tool-pathing are switched off so the dialog offers the plain
                    // shape strategies.
                    TemplateForm.DrillToolPathing = false;
                    TemplateForm.TextToolPathing = false;
                    TemplateForm.CentrelineEngraving = bCentreline;
                    if (TemplateForm.ShowDialog() == DialogResult.OK)
                    {
                        Application.DoEvents();
                        DisplayForm.Cursor = Cursors.WaitCursor;
                        TTool = new ToolPathingTool(m_pdataSet);
                        // The dialog's strategy is wrapped in a new `ToolpathingStrategy` before
                        // it is used, and `WarnIfInlayTooWide` gets a chance to warn about it
                        // before any data changes.
                        CurrentStrategy = new ToolpathingStrategy(TemplateForm.CurrentStrategy);
                        WarnIfInlayTooWide(CurrentStrategy);

                        // Display updates are suspended while tool paths are generated. The
                        // generation and the lead-in reset sit between one
                        // `EnableMutipleUndo`/`DisableMutipleUndo` pair, so they belong together
                        // as one edit.
                        DisplayForm.Art3D.SuspendDisplayUpdate = true;
                        m_pdataSet.EnableMutipleUndo();
                        TTool.ToolPathSelection(CurrentStrategy);
                        // Lead-in directions are reset right after generation so the new paths
                        // start from the reset state.
                        ResetLeadinDirections(LeadinResetDirs.LeadinReset);
                        m_pdataSet.DisableMutipleUndo();
                        Execute(Language.Resources.CreateToolPath);
                        DisplayForm.Art3D.SuspendDisplayUpdate = false;
                        DisplayForm.Cursor = Cursors.Default;
                        DisplayForm.Art3D.CancelDisplayWorkerAndUpdateCritical();
                        // This path returns early so that the delayed camera release replaces the
                        // immediate unfreeze used when the dialog is cancelled.
                        DisplayForm.Art3D.m_CurrentView.FreezeCameraOffDelayed();
                        return;
                    }
                }
                // Reached only when the dialog was not confirmed; the camera is unfrozen at once
                // because no tool paths were made.
                DisplayForm.Art3D.m_CurrentView.FreezeCamera = false;
            }
        }

        private void ProcessTemplateSelection(DynTemplateForm2 templateForm, IList<Entity> entities)
        {
        }

        /// <summary>
        /// Generates text tool paths for the selected text entities. The flow matches
        /// `ApplyToolPathing`, but text-specific checks run first and the dialog is put into text
        /// mode.
        /// </summary>
        private void ApplyTextToolPaths()
        {
            if (m_pdataSet.SelectedCount > 0)
                {
                    bool found = false;
                    bool foundToolpath = false;

                    // A single pass sets two flags. `found` becomes true if any selected entity is
                    // `SimpleText`. `foundToolpath` becomes true once any such text already has
                    // `RawTextToolPaths`; its check is skipped after the first hit.
                    foreach (Entity part in m_pdataSet.Selection)
                    {
                        SimpleText textPart = part as SimpleText;
                        if (textPart != null)
                        {
                            found = true;
                            if (!foundToolpath)
                                foundToolpath = textPart.RawTextToolPaths.Count > 0;
                        }
                    }
                    // A selection with no text at all is rejected with a message before the camera
                    // or cursor are touched.
                    if (!found)
                    {
                        ArtMessageBox.MessageBoxEx.Show(Language.Resources.AcceptsTextOnly, Language.Resources.Caption, MessageBoxButtons.OK);
                        return;
                    }

                    // Existing text tool paths trigger a Yes/No warning; No leaves everything
                    // unchanged.
                    if(foundToolpath && ArtMessageBox.MessageBoxEx.Show(Language.Resources.TextContainsToolpath, Language.Resources.Caption, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                            return; 

                    DisplayForm.Art3D.m_CurrentView.FreezeCamera = true;
                    DisplayForm.Cursor = Cursors.WaitCursor;
                    Application.DoEvents();

                    using (DynTemplateForm2 TemplateForm = new DynTemplateForm2(this))
                    {
                        TemplateForm.TextToolPathing = true;
                        if (TemplateForm.ShowDialog() == DialogResult.OK)
                        {
                            Application.DoEvents();
                            DisplayForm.Cursor = Cursors.WaitCursor;
                            ToolPathingTool TTool = new ToolPathingTool(m_pdataSet);

                            DisplayForm.Art3D.SuspendDisplayUpdate = true;
                            m_pdataSet.EnableMutipleUndo();
                            // Generation runs inside the undo bracket while display updates are
                            // suspended, then the display is refreshed and the camera is released
                            // with a delay.
                            TTool.ToolpathSelectedText(new ToolpathingStrategy(TemplateForm.CurrentStrategy));
                            m_pdataSet.DisableMutipleUndo();
                            DisplayForm.Art3D.SuspendDisplayUpdate = false;
                            DisplayForm.Cursor = Cursors.Default;
                            DisplayForm.Art3D.CancelDisplayWorkerAndUpdateCritical();
                            DisplayForm.Art3D.m_CurrentView.FreezeCameraOffDelayed();
                            return;
                        }
                    }
                    // Only reached when the text dialog is cancelled, so the camera is unfrozen
                    // immediately.
                    DisplayForm.Art3D.m_CurrentView.FreezeCamera = false;
                }
        }

		/// <summary>
		/// True when the selection holds a non-drill tool path; `ApplyToolPathing` uses it to
		/// decide whether to ask before overwriting.
		/// </summary>
		private bool CanRunToolPathing()
		{
			return HasNonDrillToolpath(m_pdataSet.Selection);
		}

		/// <summary>
		/// Returns the result of `HasDrillToolpath` for the current selection.
		/// </summary>
		private bool CanRunTextToolPathing()
		{
			return HasDrillToolpath(m_pdataSet.Selection);
		}
		
		#endregion

		        #region ---- Remove Toolpath ----
		        /// <summary>
		        /// Removes tool paths from the selection once it passes the `ToolpathRemove` check,
		        /// which is handed a message resource. `Prepare` runs before `Execute`.
		        /// </summary>
		        private void OnSelectionActionClick(object sender, EventArgs e)
		        {
		            if (m_pdataSet.IsSelectionValidForOperation(EntityOperationType.ToolpathRemove, true, Language.Resources.OperationNoAcceptToolpathRemove))
		            {
		                Prepare();
                        Execute(Language.Resources.RemoveToolpath);
		            }
		        }

		        /// <summary>
		        /// Same pattern as the tool-path removal handler, but checks the selection for
		        /// `BridgeRemove`.
		        /// </summary>
		        private void OnSecondSelectionActionClick(object sender, EventArgs e)
		        {
		            if (m_pdataSet.IsSelectionValidForOperation(EntityOperationType.BridgeRemove, true, Language.Resources.Caption))
		            {
		                Prepare();
                        Execute(StringLookup.fl(1654185253));
		            }
		        }

		        /// <summary>
		        /// Unlike the two handlers above, this one calls `Execute` without calling
		        /// `Prepare` first.
		        /// </summary>
		        private void OnSelectionDeleteClick(object sender, EventArgs e)
		        {
		            if (m_pdataSet.IsSelectionValidForOperation(EntityOperationType.ToolpathDelete, true, StringLookup.fl(1654172899)))
		            {
                        Execute(StringLookup.fl(1654185164));
		            }
		        }

		        /// <summary>
		        /// Removes every tool path from each selected entity with display updates
		        /// suspended. All removals sit inside one undo bracket.
		        /// </summary>
		        private void RemoveSelectedToolPaths()
		        {
                    Prepare();
		            DisplayForm.Art3D.SuspendDisplayUpdate = true;
		            m_pdataSet.EnableMutipleUndo();
		            foreach (Entity entity in m_pdataSet.Selection)
		                m_pdataSet.RemoveToolPaths(entity);
		            m_pdataSet.DisableMutipleUndo();
                    Execute(Language.Resources.CreateToolPath);
		            // Display updates resume only after `Execute`, so the view is not redrawn
		            // partway through the removals.
		            DisplayForm.Art3D.SuspendDisplayUpdate = false;
		        }
		        #endregion

		        #region ---- Sheet options ----
		        /// <summary>
		        /// Flips the sheet option between on and off.
		        /// </summary>
		        private void ToggleSheetOption()
		        {
		            SetSheetOptionActive(!IsSheetOptionActive());
		        }

		        private void OnSheetActionClick(object sender, EventArgs e)
		        {
		            // The sheet must pass the `StartPointEdit` check. When the toggle leaves the
		            // option off, `ClearSheetOption` removes what it left behind.
		            if (m_pdataSet.IsSheetValidForOperation(EntityOperationType.StartPointEdit, true, StringLookup.fl(1654171686)))
		            {
		                ToggleSheetOption();
		                if (!IsSheetOptionActive())
		                    ClearSheetOption();
		            }
		        }

                private void OnSheetSecondaryClick(object sender, EventArgs e)
		        {
                        // Once the sheet passes the `RawTextBridgeRemove` check, sheet-select mode
                        // is toggled.
                        if(m_pdataSet.IsSheetValidForOperation(EntityOperationType.RawTextBridgeRemove, true, Language.Resources.RemoveBridgesFromToolpathToolStripMenuItem))
                        {
                            ActivateSheetSelect();
                        }
		        }

		        /// <summary>
		        /// Forwards to `OnSheetSecondaryClick`, so both handlers behave the same.
		        /// </summary>
		        private void OnSheetActionForwardClick(object sender, EventArgs e)
		        {
		            OnSheetSecondaryClick(sender, e);
		        }

		        /// <summary>
		        /// Toggles sheet-select mode. When the toggle turns it off, the parent window's
		        /// select tool is activated again through `Globals.ActivateSelect`.
		        /// </summary>
		        private void ActivateSheetSelect()
		        {
		            SetSheetSelectActive(!IsSheetSelectActive());
		            if (!IsSheetSelectActive())
		                Globals.ActivateSelect.Invoke(MdiParent, null);
		        }
		        #endregion

		        #region ---- Start points ----
		        /// <summary>
		        /// Builds start-point markers for closed shapes and their holes across all
		        /// entities, including closed shapes inside text. Each marker records its shape and
		        /// tool-path index, so it can be linked back to a specific tool path.
		        /// </summary>
		        private List<StartPointData> CollectShapeStartPoints()
		        {
		            List<StartPointData> startPoints = new List<StartPointData>();
		            foreach (Entity entity in m_pdataSet.Entities)
		            {
		                SimpleText textPart = entity as SimpleText;
		                if (textPart != null)
		                {
		                    foreach (Entity shape in textPart.Shapes)
		                    {
		                        ClosedShape closedShape = shape as ClosedShape;
		                        if (closedShape != null)
		                        {
		                            // Shapes inside text use the shape's own `SheetNumber`, not
		                            // the text entity's. Non-closed shapes inside text are
		                            // skipped.
		                            AddShapeStartPoints(closedShape, startPoints, shape.SheetNumber);
		                            foreach (ClosedShape hole in closedShape.Holes)
		                                AddShapeStartPoints(hole, startPoints, shape.SheetNumber);
		                        }
		                    }
		                    // `continue` keeps a text entity from also being tested as a
		                    // `ClosedShape` below.
		                    continue;
		                }

		                ClosedShape part = entity as ClosedShape;
		                if (part != null)
		                {
		                    AddShapeStartPoints(part, startPoints, entity.SheetNumber);
		                    foreach (ClosedShape hole in part.Holes)
		                        AddShapeStartPoints(hole, startPoints, entity.SheetNumber);
		                }
		            }
		            return startPoints;
		        }

		        /// <summary>
		        /// Builds start-point markers for every tool-path kind by recursing through each
		        /// entity. Unlike `CollectShapeStartPoints`, these markers carry no shape or index.
		        /// </summary>
		        private List<StartPointData> CollectEntityStartPoints()
		        {
		            List<StartPointData> startPoints = new List<StartPointData>();
		            foreach (Entity entity in m_pdataSet.Entities)
		                AddEntityStartPoints(entity, startPoints, entity.SheetNumber);
		            return startPoints;
		        }

		        /// <summary>
		        /// Adds one marker per tool path of `shape`. Cleanup passes are skipped, and so are
		        /// paths made of exactly one segment whose `P1` equals `P2`.
		        /// </summary>
		        private void AddShapeStartPoints(ClosedShape shape, List<StartPointData> startPoints, int sheet)
		        {
		            for (int i = 0; i < shape.ToolPaths.Count; i++)
		            {
		                ToolPath toolPath = (ToolPath)shape.ToolPaths[i];
		                if (toolPath.IsCleanupPass)
		                    continue;

		                if (toolPath.Count != 1 || !(toolPath[0].P1 == toolPath[0].P2))
		                {
		                    DPoint3D start = toolPath.StartPoint;
		                    StartPointData data = new StartPointData();
		                    data.X = start.X;
		                    data.Y = start.Y;
		                    data.Z = start.Z;
		                    data.Shape = shape;
		                    // `ToolpathingIndex` is the position in `shape.ToolPaths`, counting
		                    // skipped entries. For example, paths `[cleanup, normal]` give one
		                    // marker with index 1.
		                    data.ToolpathingIndex = i;
		                    data.WorkSheet = sheet;
		                    data.Layer = shape.Layer;
		                    startPoints.Add(data);
		                }
		            }
		        }

		        /// <summary>
		        /// Recurses into child entities, collects this entity's own tool paths into
		        /// `toolPaths`, and then adds one marker for each qualifying path. Every child gets
		        /// the same `sheet` value as the top-level entity.
		        /// </summary>
		        private void AddEntityStartPoints(Entity entity, List<StartPointData> startPoints, int sheet)
		        {
		            List<ToolPath> toolPaths = new List<ToolPath>();
		            SimpleText textPart = entity as SimpleText;
		            if (textPart != null)
		            {
		                // For text, each shape is visited recursively and the text's own
		                // `TextToolPaths` are gathered.
		                foreach (Entity shape in textPart.Shapes)
		                    AddEntityStartPoints(shape, startPoints, sheet);
		                foreach (LinearToolPath textToolPath in textPart.TextToolPaths)
		                    toolPaths.Add(textToolPath);
		            }
		            else
		            {
		                ClosedShape part = entity as ClosedShape;
		                if (part != null)
		                {
		                    // A closed shape contributes its holes and open contours recursively,
		                    // and its closed tool paths and engravings directly.
		                    foreach (ClosedShape hole in part.Holes)
		                        AddEntityStartPoints(hole, startPoints, sheet);
		                    foreach (OpenContour contour in part.OpenContours)
		                        AddEntityStartPoints(contour, startPoints, sheet);
		                    foreach (ClosedToolPath eachtoolpath in part.ToolPaths)
		                        toolPaths.Add(eachtoolpath);
		                    foreach (Engraving engraving in part.Engravings)
		                        toolPaths.Add(engraving);
		                }
		                else
		                {
		                    // Any entity that is neither text nor a closed shape is cast to
		                    // `OpenContour`; a different type here makes the cast throw
		                    // `InvalidCastException`.
		                    foreach (LinearToolPath eachtoolpath in ((OpenContour)entity).ToolPaths)
		                        toolPaths.Add(eachtoolpath);
		                }
		            }

		            for (int i = 0; i < toolPaths.Count; i++)
		            {
		                ClosedToolPath closedToolPath = toolPaths[i] as ClosedToolPath;
		                // Non-closed paths always get a marker. Closed paths get one only when
		                // `PreviousLink` is null, so a closed path with a previous link adds none.
		                if (closedToolPath == null || closedToolPath.PreviousLink == null)
		                {
		                    DPoint3D start = toolPaths[i].StartPoint;
		                    StartPointData data = new StartPointData();
		                    data.X = start.X;
		                    data.Y = start.Y;
		                    data.Z = start.Z;
		                    data.WorkSheet = sheet;
		                    data.Layer = entity.Layer;
		                    startPoints.Add(data);
		                }
		            }
		        }
		        #endregion

           #region --------------- Cut Path Order -----------------

               /// <summary>
               /// Sorts the current worksheet's cut order by columns or rows and turns on the
               /// cut-order display. With `showDialog`, the count comes from a number dialog that
               /// is seeded from, and saved back to, the stored setting. Without `showDialog`,
               /// `count` is used directly.
               /// </summary>
               private void ShowCutOrderDialog(bool showDialog, bool byColumns, int count)
               {
                   DynNumberInput t1Dynamic = null;
                   if (showDialog)
                   {
                       if (byColumns)
                       {
                           // The seed is clamped to at least 1 and the dialog minimum is 1. For
                           // example, a stored column count of 0 opens the dialog at 1.
                           t1Dynamic = new DynNumberInput(Math.Max(1, Settings.Default.CutOrderColumnCount)) {Title = Language.Resources.DynNumberInputTitleColumnCount};
                           t1Dynamic.numericUpDown.Minimum = 1;
                           if (t1Dynamic.ShowDialog() == DialogResult.OK)
                           {
                               Settings.Default.CutOrderColumnCount = (int)t1Dynamic.Value;
                           }
                       }
                       else
                       {
                           t1Dynamic = new DynNumberInput(Math.Max(1, Settings.Default.CutOrderRowCount)) {Title = Language.Resources.DynNumberInputTitleRowCount};
                           t1Dynamic.numericUpDown.Minimum = 1;
                           if(t1Dynamic.ShowDialog() == DialogResult.OK)
                           {
                               Settings.Default.CutOrderRowCount = (int)t1Dynamic.Value;
                           }
                       }
                   }
                   // Sorting runs when no dialog was used, or when the dialog ended with OK;
                   // cancelling leaves the cut order unchanged.
                   if ((showDialog && t1Dynamic != null && t1Dynamic.DialogResult == DialogResult.OK) || !showDialog)
                   {
                       // The count comes from the dialog's value if a dialog was shown, otherwise
                       // from `count`. For example, entering 3 columns calls `SortByColumns(3,
                       // Globals.WorkSheet)`.
                       int i = (showDialog && t1Dynamic != null) ? (int)t1Dynamic.Value : count;
                       if (byColumns)
                           sorter.SortByColumns(i, Globals.WorkSheet);
                       else
                           sorter.SortByRows(i, Globals.WorkSheet);
                       DisplayForm.Art3D.ShowCutOrder = true;
                       DisplayForm.Art3D.UpdateDisplayCritical();
                       // Both the menu item and the ribbon item are checked so they reflect that
                       // cut order is now shown.
                       cutOrderMenuItem.Checked = true;
                       cutOrderRibbonItem.Checked = true;
                       Globals.ActivateSelect.Invoke(MdiParent, null);
                   }
                   // The dialog is disposed here, not in a `using` block, because its result and
                   // value are still read after `ShowDialog` returns.
                   if (t1Dynamic != null)
                   {
                       t1Dynamic.Dispose();
                   }
               }

               /// <summary>
               /// Validates the sheet for column ordering and switches to select mode before
               /// opening the column-count dialog. The `count` of 1 is ignored because a dialog is
               /// shown.
               /// </summary>
               private void OnSheetCutOrderClick(object sender, EventArgs e)
               {
                   if (!m_pdataSet.IsSheetValidForOperation(EntityOperationType.CutOrderColumns, true, Language.Resources.OperationCutOrderColumns))
                       return;
                   EnableSelectMode();
                   ShowCutOrderDialog(true, true, 1);
                   Globals.ActivateSelect.Invoke(MdiParent, null);
               }

               /// <summary>
               /// Row-ordering counterpart of the column handler, with the same validation, select
               /// mode and ignored `count`.
               /// </summary>
               private void OnSheetRowOrderClick(object sender, EventArgs e)
               {
                   if (!m_pdataSet.IsSheetValidForOperation(EntityOperationType.CutOrderRows, true, Language.Resources.OperationCutOrderRows))
                       return;
                   EnableSelectMode();
                   ShowCutOrderDialog(true, false, 1);
                   Globals.ActivateSelect.Invoke(MdiParent, null);
               }
               #endregion

		/// <summary>
		/// Sorts the worksheet by minimum distance and then flags the view for redraw.
		/// </summary>
		private void OnSortAndRefreshClick(object sender, EventArgs e)
		{
		    EnableSelectMode();
		    SortSelectedByMinDistance();
		    DisplayForm.Art3D.UpdateDisplay = true;
		}

        /// <summary>
        /// Enters select mode, runs `sorter.SortMinDist` on the current worksheet and turns on the
        /// cut-order display. It does not trigger a redraw; its caller does.
        /// </summary>
        void SortSelectedByMinDistance()
        {
            EnableSelectMode();
            sorter.SortMinDist(SettingsData.Globals.WorkSheet);
            DisplayForm.Art3D.ShowCutOrder = true;
        }

        /// <summary>
        /// This passes the click to the sort-and-refresh handler.
        /// </summary>
        private void OnSortMinDistClick(object sender, EventArgs e)
        {
            OnSortAndRefreshClick(sender, e);
        }

        #region ---- Bridges ----

        /// <summary>
        /// Commits a bridge drag on left click while bridge editing is on. It removes both preview
        /// overlays, moves the bridge to the last previewed offset and turns editing off.
        /// </summary>
        void OnBridgeMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                if (IsBridgeEditingEnabled())
                {
                    DisplayForm.Art3D.Cursor = Cursors.Default;
                    DisplayForm.Art3D.VertexBuffers.Remove("EditBridgeBefore");
                    if (DisplayForm.Art3D.VertexBuffers.ContainsKey("EditBridgeUpdates"))
                        DisplayForm.Art3D.VertexBuffers.Remove("EditBridgeUpdates");
                    MoveSelectedBridge();
                    SetBridgeEditingEnabled(false);
                }
            }
        }
        
        /// <summary>
        /// Moves the bridge at `bridgeIndex` on the pass `passCount` of `hoveredEntity` by
        /// `bridgeOffset` along the path, as one undoable edit. `bridgeIndex` is updated to the
        /// index `AddBridge` returns for the re-added bridge.
        /// </summary>
        private void MoveSelectedBridge()
        {
            m_pdataSet.EnableMutipleUndo();
            LinearToolPath shapeLpath = (LinearToolPath)hoveredEntity.GetToolPath(passCount);
            Bridge tmplink = shapeLpath.Bridges[bridgeIndex];
            // A copy is taken before removal so the bridge's other properties carry over to the
            // re-added bridge; only its segment and start position change.
            Bridge originallink = new Bridge(tmplink);

            m_pdataSet.RemoveBridge(hoveredEntity, passCount, bridgeIndex);

            Int32 newseg;
            Double newpos;
            // The new position is found by walking `bridgeOffset` along the path from the old
            // bridge start, giving a segment index and a position within it.
            DataTools.Methods.GetNextPoint(shapeLpath, tmplink.Segment, tmplink.StartPosition, bridgeOffset, out  newseg, out  newpos);
            originallink.Segment = newseg;
            originallink.StartPosition = newpos;

            bridgeIndex = ToolPathingTool.AddBridge(m_pdataSet, hoveredEntity, passCount, originallink);
            m_pdataSet.DisableMutipleUndo();
            DisplayForm.Art3D.CancelDisplayWorkerAndUpdateCritical();
        }

        /// <summary>
        /// Handles hover and drag feedback for bridges. The pick point is found on the work plane,
        /// the bridge under it is searched for, and the cursor and overlay markers are updated
        /// depending on whether editing is on.
        /// </summary>
        void OnBridgeMouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            Vector3 tmp1 = DisplayForm.Art3D.UnProjectWorkPlane(e.Location);
            Vector3 tmp2 = DisplayForm.Art3D.UnProjectWorkPlane(new Point(e.X + 10, e.Y ));
            // The world-space length of a 10-pixel horizontal step serves as the pick tolerance,
            // so the tolerance follows the zoom. For example, if 10 pixels span 2.5 units, bridges
            // within that scale are picked.
            Double distpersqpixel = (tmp1 - tmp2).Length();
            Double x = tmp1.X;
            Double y = tmp1.Y;

            // find bridge
            Entity tmpshape;
            Int32 layer;
            Int32 index;
            Double tmpratio;
            DPoint2D pt;
            Int32 tmppart;
            LineSegmentList linelist;

            // Collects the names of layers whose `Visible` flag is false into `visibleLayers`,
            // which is passed to `FindBridge`.
            List<String> visibleLayers = new List<String>();
            foreach (String tmplayer in m_pdataSet.LayerSet.Keys)
            {
                if(!m_pdataSet.LayerSet[tmplayer].Visible)
                    visibleLayers.Add(tmplayer);
            }
            Bridge tmplink = DataTools.Methods.FindBridge(DisplayForm.Art3D.SheetEntitiesInCameraView(Globals.WorkSheet), visibleLayers, x, y, distpersqpixel , false, out  layer, out  index, out  tmpratio, out  pt, out  tmpshape, out  tmppart);

            if (IsBridgeEditingEnabled())
            {
                // While dragging, the preview updates only when the cursor is over the same entity
                // and on the same pass (`layer == passCount`) as the bridge being edited.
                if (tmpshape != null && tmpshape.EntityID == hoveredEntity.EntityID && layer == passCount)
                {
                    DisplayForm.Art3D.Cursor = Cursors.SizeAll;
                    LinearToolPath shapeLpath = (LinearToolPath)hoveredEntity.GetToolPath(passCount);
                    // `bridgeOffset` is stored here and later read by `MoveSelectedBridge`, so the
                    // click commits the last offset previewed.
                    bridgeOffset = MeasureAlongPath(shapeLpath, bridgeSegment, bridgeLength, index, tmpratio);

                    // The existing update overlay is cleared and reused if present, otherwise it
                    // is created, so only one set of preview markers exists.
                    if (DisplayForm.Art3D.VertexBuffers.ContainsKey("EditBridgeUpdates"))
                    {
                        linelist = DisplayForm.Art3D.VertexBuffers["EditBridgeUpdates"];
                        linelist.Clear();
                    }
                    else
                    {
                        linelist = DisplayForm.Art3D.VertexBuffers.AddNewLineSegmentList("EditBridgeUpdates");
                        linelist.Visible = true;
                    }
                    Bridge tmpbridgelink = shapeLpath.Bridges[bridgeIndex];

                    Int32 nst1;
                    Double nsp1;
                    // A green octagon marks the moved bridge start, which is the old start plus
                    // `bridgeOffset` along the path.
                    DPoint2D nextpoint1 = DataTools.Methods.GetNextPoint(shapeLpath, tmpbridgelink.Segment, tmpbridgelink.StartPosition, bridgeOffset, out  nst1, out  nsp1);
                    LineSegmentList.AddOctagon(linelist, new Vector3((Single)nextpoint1.X, (Single)nextpoint1.Y, 0), System.Drawing.Color.Green);

                    Int32 nst2;
                    Double nsp2;
                    // The second green octagon is placed the bridge's `Length` further along from
                    // the moved start, marking where the moved bridge would end.
                    DPoint2D nextpoint2 = DataTools.Methods.GetNextPoint(shapeLpath, nst1, nsp1, tmpbridgelink.Length, out  nst2, out  nsp2);
                    LineSegmentList.AddOctagon(linelist, new Vector3((Single)nextpoint2.X, (Single)nextpoint2.Y, 0), System.Drawing.Color.Green);
                    DisplayForm.Art3D.UpdateDisplay = true;
                }
            }
            else
            {
                // When not editing there are three cases: over a shape but no bridge, over a
                // bridge, or over nothing. Each sets its own cursor and manages the
                // `EditBridgeBefore` overlay.
                if (tmpshape != null && tmplink == null)
                {
                    DisplayForm.Art3D.Cursor = crosshairCursor;
                    if (DisplayForm.Art3D.VertexBuffers.ContainsKey("EditBridgeBefore"))
                    {
                        DisplayForm.Art3D.VertexBuffers.Remove("EditBridgeBefore");
                        DisplayForm.Art3D.UpdateDisplay = true;
                    }
                }
                else if (tmpshape != null && tmplink != null)
                {
                    DisplayForm.Art3D.Cursor = Cursors.SizeAll;
                    LinearToolPath shapeLpath = (LinearToolPath)tmpshape.GetToolPath(layer);
                    DPoint2D lpt;
                    Double lpos;
                    DPoint2D rpt;
                    Double rpos;
                    // `GetBridgeInfo` gives the two end points of the hovered bridge, which are
                    // drawn as blue octagons in a freshly rebuilt overlay.
                    shapeLpath.GetBridgeInfo(tmplink, out  lpt, out  lpos, out  rpt, out  rpos);
                    if (DisplayForm.Art3D.VertexBuffers.ContainsKey("EditBridgeBefore"))
                        DisplayForm.Art3D.VertexBuffers.Remove("EditBridgeBefore");
                    linelist = DisplayForm.Art3D.VertexBuffers.AddNewLineSegmentList("EditBridgeBefore");
                    linelist.Visible = true;
                    LineSegmentList.AddOctagon(linelist, new Vector3((Single)lpt.X, (Single)lpt.Y, 0), System.Drawing.Color.Blue);
                    LineSegmentList.AddOctagon(linelist, new Vector3((Single)rpt.X, (Single)rpt.Y, 0), System.Drawing.Color.Blue);
                    DisplayForm.Art3D.UpdateDisplay = true;
                }
                else
                {
                    DisplayForm.Art3D.Cursor = bridgeCursor;
                    if (DisplayForm.Art3D.VertexBuffers.ContainsKey("EditBridgeBefore"))
                    {
                        DisplayForm.Art3D.VertexBuffers.Remove("EditBridgeBefore");
                        DisplayForm.Art3D.UpdateDisplay = true;
                    }
                }
            }
        }

        /// <summary>
        /// Calls `MeasureAlongPath` with the bridge's own `Segment` and `Length`, the same way
        /// `OnBridgeMouseMove` calls it with the `bridgeSegment` and `bridgeLength` fields.
        /// </summary>
        static Double ComputeBridgeOffset(ToolPath shapeLpath, Bridge tmplink, int index, Double tmpratio)
        {
            return MeasureAlongPath(shapeLpath, tmplink.Segment, tmplink.Length, index, tmpratio);
        }

        #endregion
    }
}
