/*
 * Picks and runs the toolpath editor that fits the current selection, and hosts the background
 * handler that runs 2D path finding. ApplyToolpathsToSelection runs four static predicates over
 * the selection, each walking nested complex shapes depth-first. If two or more kinds of toolpath
 * are present it asks the user to choose one, then hands the selection to one editor. Each editor
 * validates the selection, finds an example toolpath and any warnings, and shows DynTemplateForm2
 * seeded from that example's strategy. On OK it reapplies the strategy between EnableMutipleUndo
 * and DisableMutipleUndo, then executes the auto-toolpath command. RunPathFinding holds cacheMutex
 * for its whole search and registers a completion callback on the MDI parent before searching.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Microsoft.DirectX;
using ArtDataSet;
using ArtTouch;
using DataTools;
using System.Threading;
using System.ComponentModel;

namespace ArtToolPath
{
	/// <summary>
	/// Form to display toolpath pulldown menu.
	/// </summary>
	public partial class FormToolPath : Form
	{
		#region // Private Methods
		/// <summary>
		/// DoWork handler for a BackgroundWorker, so everything here except the marshalled block
		/// runs off the UI thread. When IsPathFindingAvailable returns false the handler does
		/// nothing and the mutex is never touched.
		/// </summary>
		private void RunPathFinding(object sender, System.ComponentModel.DoWorkEventArgs e)
		{
			// Culture is per thread in .NET, so the worker thread sets it before any work that may
			// format or parse values.
			SettingsData.Globals.SetCulture();

			if (IsPathFindingAvailable())
			{
				// The mutex is held from here until the search ends, so any other code waiting on
				// cacheMutex blocks for the whole FindPath2 run.
				cacheMutex.WaitOne();

				// Control.Invoke runs the delegate on the MDI parent's UI thread and waits for it
				// to finish. The busy state, cleared status and completion handler are therefore
				// in place before the search below begins.
				this.MdiParent.Invoke(new ThreadStart(delegate ()
				{
					{
						SetBusyMethod.Invoke(this.MdiParent, new object[] { true });
						SetStatusMethod.Invoke(this.MdiParent, new object[] { "" });
						// The handler is registered with a null first argument. When it fires, it
						// marshals onto this form's thread and calls OnPathFindingFinished with a
						// null argument.
						AddCompletedHandlerMethod.Invoke(this.MdiParent, new object[] { null, new EventHandler(delegate (object sender3, EventArgs e3)
						{
							Invoke(new Action<object>(OnPathFindingFinished), new object[] { null });
						})
						});
					}
				}));
				// The worker must have been started with a PathFinder2D as its argument; any other
				// object makes this cast throw.
				PathFinder2D pathFind = (PathFinder2D)e.Argument;

				// FindPath2 receives the worker that raised this event, so the search runs
				// synchronously on this background thread.
				pathFind.FindPath2((BackgroundWorker)sender);
				
				cacheMutex.ReleaseMutex();
			}
		}

		/// <summary>
		/// Event handler that routes a toolpath request straight into the selection-driven editor
		/// choice.
		/// </summary>
		private void OnToolpathRequested(object sender, EventArgs e)
		{
            this.ApplyToolpathsToSelection();
		}

		#region // Toolpathing Methods
		/// <summary>
		/// Shows the Auto toolpath dialog
		/// </summary>
		private void ApplyToolpathsToSelection()
		{
            // The selection is copied into a list once, and that same list goes to every predicate
            // and to whichever editor runs.
            List<Entity> selection = new List<Entity>(m_pdataSet.Selection);
            bool allowsPrintHeadPathing = FormToolPath.HasTextToolpaths(selection);
            bool allowsPathing = FormToolPath.HasNonDrillToolpath(selection);
            bool allowsFilling = FormToolPath.HasEngravings(selection);
            bool allowsDrilling = FormToolPath.HasDrillToolpath(selection);

            // True when at least two of the four flags are set. For example, a selection with
            // plain and drill toolpaths gives pathing=true and drilling=true, so the user is asked
            // to choose between Normal and Drill.
            if (allowsPrintHeadPathing && (allowsPathing || allowsFilling || allowsDrilling) ||
                allowsPathing && (allowsFilling || allowsDrilling) ||
                allowsFilling && allowsDrilling)
            {
                // The choices are added in the order Fill, Normal, PrintHead, Drill, and that
                // order is what the selection dialog receives.
                List<ToolpathSelectionType> availableToolpathTypes = new List<ToolpathSelectionType>();

                if (allowsFilling)
                {
                    availableToolpathTypes.Add(ToolpathSelectionType.Fill);
                }
                if (allowsPathing)
                {
                    availableToolpathTypes.Add(ToolpathSelectionType.Normal);
                }
                if (allowsPrintHeadPathing)
                {
                    availableToolpathTypes.Add(ToolpathSelectionType.PrintHead);
                }
                if (allowsDrilling)
                {
                    availableToolpathTypes.Add(ToolpathSelectionType.Drill);
                }

                // Returns None when the dialog is not closed with OK, and the None case below then
                // leaves without doing anything.
                ToolpathSelectionType selectionType = SelectToolpathType(availableToolpathTypes.ToArray());


                switch(selectionType)
                {
                    case ToolpathSelectionType.None:
                        return;
                    case ToolpathSelectionType.Normal:
                        EditToolpaths(selection);
                        return;
                    case ToolpathSelectionType.PrintHead:
                        EditTextToolpaths(selection);
                        return;
                    case ToolpathSelectionType.Fill:
                        EngraveEntities(selection);
                        return;
                    case ToolpathSelectionType.Drill:
                        EditDrillToolpaths(selection);
                        return;
                }

            }
            else if (allowsPrintHeadPathing)
            {
                // At most one flag can be true on this else-if chain, because two or more would
                // have taken the prompt branch above. The branch order here therefore does not
                // change the outcome.
                EditTextToolpaths(selection);
            }
            else if (allowsFilling)
            {
                EngraveEntities(selection);
            }
            else if (allowsPathing)
            {
                EditToolpaths(selection);
            }
            else if (allowsDrilling)
            {
                EditDrillToolpaths(selection);
            }
            else
            {
                // No kind of toolpath was found, so nothing is opened.
                return;
            }
		}

        /// <summary>
        /// Returns true as soon as any drill toolpath is found on the selection. It checks open
        /// contours' RawToolPaths, closed shapes' ToolPaths, the ToolPaths of their Holes and the
        /// RawToolPaths of their OpenContours. Entities of other types are skipped, and an empty
        /// selection gives false.
        /// </summary>
        private static bool HasDrillToolpath(IEnumerable<Entity> selection)
        {
            Entity ent = null;
            // A working copy serves as a stack: items are taken from the front, so the caller's
            // sequence is never modified.
            List<Entity> entitiesToSearchList = new List<Entity>(selection);
            bool foundAnyDrillingToolpaths = false;
            while (entitiesToSearchList.Count > 0)
            {
                ent = entitiesToSearchList[0];
                entitiesToSearchList.RemoveAt(0);

                IComplexShape complex = ent as IComplexShape;
                if (complex != null)
                {
                    // Inserting the components at index 0 makes the walk depth-first: a group's
                    // members are visited before the remaining siblings. Nested groups expand the
                    // same way.
                    entitiesToSearchList.InsertRange(0, complex.ComponentShapes);
                    continue;
                }

                OpenContour contour = ent as OpenContour;
                if (contour != null)
                {
                    foreach (LinearToolPath toolpath in contour.RawToolPaths)
                    {
                        if (toolpath.IsDrillToolpath == true)
                        {
                            foundAnyDrillingToolpaths = true;
                            break;
                        }
                    }
                    // The inner break only leaves the foreach, so this second break is needed to
                    // stop the outer while loop.
                    if (foundAnyDrillingToolpaths == true)
                        break;
                    continue;
                }

                ClosedShape closedShape = ent as ClosedShape;
                if (closedShape != null)
                {
                    foreach (ClosedToolPath toolpath in closedShape.ToolPaths)
                    {
                        if (toolpath.IsDrillToolpath == true)
                        {
                            foundAnyDrillingToolpaths = true;
                            break;
                        }
                    }
                    if (foundAnyDrillingToolpaths == true)
                        break;
                    
                    // The hole and open-contour scans go one level into this closed shape; holes
                    // of holes are not visited here.
                    foreach (ClosedShape holeOnPart in closedShape.Holes)
                    {
                        foreach (ClosedToolPath toolpath in holeOnPart.ToolPaths)
                        {
                            if (toolpath.IsDrillToolpath == true)
                            {
                                foundAnyDrillingToolpaths = true;
                                break;
                            }
                        }

                        if (foundAnyDrillingToolpaths == true)
                            break;
                    }

                    // Each nested foreach needs its own check, because a break only leaves the
                    // innermost loop.
                    if (foundAnyDrillingToolpaths == true)
                        break;

                    foreach (OpenContour contourOnPart in closedShape.OpenContours)
                    {
                        foreach (LinearToolPath toolpath in contourOnPart.RawToolPaths)
                        {
                            if (toolpath.IsDrillToolpath == true)
                            {
                                foundAnyDrillingToolpaths = true;
                                break;
                            }
                        }

                        if (foundAnyDrillingToolpaths == true)
                            break;
                    }

                    if (foundAnyDrillingToolpaths == true)
                        break;
                }
            }
            entitiesToSearchList.Clear();
            return foundAnyDrillingToolpaths;
        }

        /// <summary>
        /// Same walk as HasDrillToolpath with the test inverted. It returns true on the first
        /// toolpath whose IsDrillToolpath is false, anywhere in the same places. A selection
        /// holding only drill toolpaths, or no toolpaths at all, gives false.
        /// </summary>
        private static bool HasNonDrillToolpath(IEnumerable<Entity> selection)
        {
            Entity ent = null;
            List<Entity> entitiesToSearchList = new List<Entity>(selection);
            bool foundAnyFillingToolpaths = false;
            while (entitiesToSearchList.Count > 0)
            {
                ent = entitiesToSearchList[0];
                entitiesToSearchList.RemoveAt(0);

                IComplexShape complex = ent as IComplexShape;
                if (complex != null)
                {
                    entitiesToSearchList.InsertRange(0, complex.ComponentShapes);
                    continue;
                }

                OpenContour contour = ent as OpenContour;
                if (contour != null)
                {
                    foreach (LinearToolPath toolpath in contour.RawToolPaths)
                    {
                        if (toolpath.IsDrillToolpath == false)
                        {
                            foundAnyFillingToolpaths = true;
                            break;
                        }
                    }
                    if (foundAnyFillingToolpaths == true)
                        break;
                    continue;
                }

                ClosedShape closedShape = ent as ClosedShape;
                if (closedShape != null)
                {
                    foreach (ClosedToolPath toolpath in closedShape.ToolPaths)
                    {
                        if (toolpath.IsDrillToolpath == false)
                        {
                            foundAnyFillingToolpaths = true;
                            break;
                        }
                    }
                    if (foundAnyFillingToolpaths == true)
                        break;

                    foreach (ClosedShape holeOnPart in closedShape.Holes)
                    {
                        foreach (ClosedToolPath toolpath in holeOnPart.ToolPaths)
                        {
                            if (toolpath.IsDrillToolpath == false)
                            {
                                foundAnyFillingToolpaths = true;
                                break;
                            }
                        }

                        if (foundAnyFillingToolpaths == true)
                            break;
                    }

                    if (foundAnyFillingToolpaths == true)
                        break;

                    foreach (OpenContour contourOnPart in closedShape.OpenContours)
                    {
                        foreach (LinearToolPath toolpath in contourOnPart.RawToolPaths)
                        {
                            if (toolpath.IsDrillToolpath == false)
                            {
                                foundAnyFillingToolpaths = true;
                                break;
                            }
                        }

                        if (foundAnyFillingToolpaths == true)
                            break;
                    }

                    if (foundAnyFillingToolpaths == true)
                        break;
                }
            }
            entitiesToSearchList.Clear();
            return foundAnyFillingToolpaths;
        }

        /// <summary>
        /// Returns true when any closed shape, or any direct hole of one, has a non-empty
        /// Engravings collection. Open contours and other entity types are not examined, and
        /// complex shapes are expanded depth-first as in the other predicates.
        /// </summary>
        private static bool HasEngravings(IEnumerable<Entity> selection)
        {
            Entity ent = null;
            List<Entity> entitiesToSearchList = new List<Entity>(selection);
            bool foundAnyCuttingToolpaths = false;
            while (entitiesToSearchList.Count > 0)
            {
                ent = entitiesToSearchList[0];
                entitiesToSearchList.RemoveAt(0);

                IComplexShape complex = ent as IComplexShape;
                if (complex != null)
                {
                    entitiesToSearchList.InsertRange(0, complex.ComponentShapes);
                    continue;
                }

                ClosedShape closedShape = ent as ClosedShape;
                if (closedShape != null)
                {
                    if (closedShape.Engravings.Count > 0)
                    {
                        foundAnyCuttingToolpaths = true;
                        break;
                    }

                    foreach (ClosedShape holeOnPart in closedShape.Holes)
                    {
                        if (holeOnPart.Engravings.Count > 0)
                        {
                            foundAnyCuttingToolpaths = true;
                            break;
                        }
                    }

                    // The break inside the hole loop only leaves that foreach, so this check ends
                    // the outer while loop.
                    if (foundAnyCuttingToolpaths == true)
                        break;
                }
            }
            entitiesToSearchList.Clear();
            return foundAnyCuttingToolpaths;
        }

        /// <summary>
        /// Returns true when any SimpleText reached by the walk has at least one RawTextToolPaths
        /// entry.
        /// </summary>
        private static bool HasTextToolpaths(IEnumerable<Entity> selection)
        {
            Entity ent = null;
            List<Entity> entitiesToSearchList = new List<Entity>(selection);
            bool foundAnyTextToolpaths = false;
            while (entitiesToSearchList.Count > 0)
            {
                ent = entitiesToSearchList[0];
                entitiesToSearchList.RemoveAt(0);

                // The SimpleText test runs before the complex-shape test. A SimpleText is
                // therefore judged only by its own text toolpaths and, through the continue, is
                // never expanded.
                SimpleText text = ent as SimpleText;
                if (text != null)
                {
                    if (text.RawTextToolPaths.Count > 0)
                    {
                        foundAnyTextToolpaths = true;
                        break;
                    }
                    continue;
                }

                IComplexShape complex = ent as IComplexShape;
                if (complex != null)
                {
                    // Unlike the other predicates there is no continue here, because nothing else
                    // follows in the loop body.
                    entitiesToSearchList.InsertRange(0, complex.ComponentShapes);
                }
            }
            return foundAnyTextToolpaths;
        }

        /// <summary>
        /// Shows the type-choice dialog restricted to allowedTypes and returns the user's pick. Any
        /// result other than OK, such as Cancel or closing the window, yields None. The using block
        /// disposes the dialog before returning.
        /// </summary>
        private ToolpathSelectionType SelectToolpathType(ToolpathSelectionType[] allowedTypes)
        {
            ToolpathSelectionType retVal;
            using (DynSelectEditToolpathType selectionDialog = new DynSelectEditToolpathType(allowedTypes))
            {
                if (selectionDialog.ShowDialog() == DialogResult.OK)
                {
                    retVal = selectionDialog.SelectedToolpathType;
                }
                else
                {
                    retVal = ToolpathSelectionType.None;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Drill variant of EditToolpaths; it differs only in setting DrillToolPathing on the
        /// dialog and in calling ReDrillToolpathSelection. If the data set rejects the selection
        /// for a toolpath operation, nothing else happens.
        /// </summary>
        private void EditDrillToolpaths(List<Entity> selection)
        {
            if (m_pdataSet.IsSelectionValidForOperation(EntityOperationType.Toolpath, true, ArtToolPath.Properties.Settings.Default.InvalidStrokeDataDueToRequestCloseOperation, selection))
            {
                // Called before any dialog is shown, so it runs even when the user later cancels.
                ApplyAppearanceDestroy();


                // Flattens the selection depth-first into leaf entities, because FindFirstToolpath
                // only looks at ClosedShape and OpenContour directly. For example, a group holding
                // a shape and a sub-group of two contours becomes shape, contour, contour.
                List<Entity> selectionList = new List<Entity>(selection);

                List<Entity> flatSelection = new List<Entity>();
                while (selectionList.Count > 0)
                {
                    IComplexShape complexShape = selectionList[0] as IComplexShape;

                    if (complexShape == null)
                    {
                        flatSelection.Add(selectionList[0]);
                        selectionList.RemoveAt(0);
                    }
                    else
                    {
                        selectionList.RemoveAt(0);
                        selectionList.InsertRange(0, complexShape.ComponentShapes);
                    }
                }

                LinearToolPath exampleToolpath;
                List<string> messages;

                FindFirstToolpath(flatSelection, out exampleToolpath, out messages);

                // No eligible toolpath was found. The camera has not been frozen yet, so returning
                // here leaves the view state unchanged.
                if (exampleToolpath == null)
                    return;

                // The prompt text is built from a settings heading, one line per collected
                // warning, and a closing confirmation question. Cancel aborts before any dialog or
                // toolpath change.
                if (messages.Count > 0)
                {
                    StringBuilder sb = new StringBuilder(ArtToolPath.Properties.Settings.Default.WarningOperationsInSelectionHaveChangingSettings);
                    sb.Append(Environment.NewLine);
                    foreach (string message in messages)
                    {
                        sb.Append(message);
                        sb.Append(Environment.NewLine);
                    }
                    sb.Append(ArtToolPath.Properties.Settings.Default.WarningOkToApplyExistingConfigurationToAllPasses);

                    if (ArtMessageBox.MessageBoxEx.Show(sb.ToString(), ArtToolPath.Properties.Settings.Default.InformationTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) == DialogResult.Cancel)
                        return;
                }

                SettingsData.Toolpathing.ToolpathingStrategy tpStrategy = exampleToolpath.Strategy;

                // The camera is frozen and a wait cursor shown before the dialog is built.
                // Application.DoEvents lets the cursor change paint while the dialog loads.
                DisplayForm.Art3D.m_CurrentView.FreezeCamera = true;
                DisplayForm.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                Application.DoEvents();

                // Material comes from the first selected entity's sheet. The selection cannot be
                // empty here, because an example toolpath was found in it.
                SettingsData.Material wsMaterial = SettingsData.Globals.GetWorkSheetMaterial(selection[0].SheetNumber);
                using (DynTemplateForm2 dyn = new DynTemplateForm2(this, ToolpathDialogType.EditToolpath, null, ((List<string>)m_pdataSet.SelectionAllLayers), wsMaterial.Name, wsMaterial.Thickness))
                {
                    // The dialog starts from a new strategy constructed from the example
                    // toolpath's strategy, and the user edits that.
                    dyn.CurrentStrategy = new SettingsData.Toolpathing.ToolpathingStrategy(tpStrategy);
                    dyn.Text = ArtToolPath.Properties.Settings.Default.InformationTitleEditToolpathing;

                    dyn.DrillToolPathing = true;

                    if (dyn.ShowDialog() == DialogResult.OK)
                    {
                        Application.DoEvents();
                        DisplayForm.Cursor = System.Windows.Forms.Cursors.WaitCursor;

                        SettingsData.Toolpathing.ToolpathingStrategy strategy = dyn.CurrentStrategy;
                        // The inlay check only warns; the edit continues whatever the user sees.
                        WarnIfInlayTooWide(strategy);

                        // Display updates are suspended and the multiple-undo mode is enabled
                        // around the redrill call, then both are switched back in reverse order.
                        DisplayForm.Art3D.SuspendDisplayUpdate = true;
                        m_pdataSet.EnableMutipleUndo();
                        List<string> messageArray = ToolPathingTool.ReDrillToolpathSelection(selection, strategy, m_pdataSet);
                        m_pdataSet.DisableMutipleUndo();
                        DisplayForm.Art3D.SuspendDisplayUpdate = false;

                        // The returned list may be null or empty, meaning there is nothing to
                        // report; otherwise each message gets its own modal box.
                        if ((messageArray != null) && (messageArray.Count > 0))
                        {
                            foreach (string message in messageArray)
                            {
                                ArtMessageBox.MessageBoxEx.Show(message, ArtToolPath.Properties.Settings.Default.InformationTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            }

                        }

                        // After the toolpaths are rewritten, the auto-toolpath command named in
                        // settings is executed.
                        Execute(ArtToolPath.Properties.Settings.Default.CommandAutoToolpath);

                        DisplayForm.Cursor = Cursors.Default;
                        DisplayForm.Art3D.CancelDisplayWorkerAndUpdateCritical();
                        // The OK path unfreezes the camera through the delayed call and returns,
                        // so it never reaches the immediate unfreeze below.
                        DisplayForm.Art3D.m_CurrentView.FreezeCameraOffDelayed();
                        return;
                    }
                }                
                // Reached when the dialog closes without OK; the camera frozen earlier is released
                // at once.
                DisplayForm.Art3D.m_CurrentView.FreezeCamera = false;
            }
        }


        /// <summary>
        /// Auto Toolpath brings up the dynamic dialog to create toolpaths.
        /// </summary>
        private void EditToolpaths(List<Entity> selection)
        {
            // Same flow as EditDrillToolpaths without the drill flag; the strategy is applied
            // through RetoolpathSelection. A rejected selection ends the method with no change.
            if (m_pdataSet.IsSelectionValidForOperation(EntityOperationType.Toolpath, true, ArtToolPath.Properties.Settings.Default.InvalidStrokeDataDueToRequestCloseOperation, selection))
            {
                ApplyAppearanceDestroy();


                // Depth-first flattening of complex shapes, so that FindFirstToolpath sees only
                // leaf entities.
                List<Entity> selectionList = new List<Entity>(selection);

                List<Entity> flatSelection = new List<Entity>();
                while (selectionList.Count > 0)
                {
                    IComplexShape complexShape = selectionList[0] as IComplexShape;

                    if (complexShape == null)
                    {
                        flatSelection.Add(selectionList[0]);
                        selectionList.RemoveAt(0);
                    }
                    else
                    {
                        selectionList.RemoveAt(0);
                        selectionList.InsertRange(0, complexShape.ComponentShapes);
                    }
                }

                LinearToolPath exampleToolpath;
                List<string> messages;

                FindFirstToolpath(flatSelection, out exampleToolpath, out messages);

                // No non-cleanup, non-reverse toolpath exists in the flattened selection, so there
                // is nothing to edit.
                if (exampleToolpath == null)
                    return;

                if (messages.Count > 0)
                {
                    StringBuilder sb = new StringBuilder(ArtToolPath.Properties.Settings.Default.WarningOperationsInSelectionHaveChangingSettings);
                    sb.Append(Environment.NewLine);
                    foreach (string message in messages)
                    {
                        sb.Append(message);
                        sb.Append(Environment.NewLine);
                    }
                    sb.Append(ArtToolPath.Properties.Settings.Default.WarningOkToApplyExistingConfigurationToAllPasses);
                    
                    if (ArtMessageBox.MessageBoxEx.Show(sb.ToString(), ArtToolPath.Properties.Settings.Default.InformationTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) == DialogResult.Cancel)
                        return;
                }

                SettingsData.Toolpathing.ToolpathingStrategy tpStrategy = exampleToolpath.Strategy;

                DisplayForm.Art3D.m_CurrentView.FreezeCamera = true;
                DisplayForm.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                Application.DoEvents();

                // The selection is non-empty here because an example toolpath was found in it.
                SettingsData.Material wsMaterial = SettingsData.Globals.GetWorkSheetMaterial(selection[0].SheetNumber);
                using (DynTemplateForm2 dyn = new DynTemplateForm2(this, ToolpathDialogType.EditToolpath, null, ((List<string>)m_pdataSet.SelectionAllLayers), wsMaterial.Name, wsMaterial.Thickness))
                {
                    dyn.CurrentStrategy = new SettingsData.Toolpathing.ToolpathingStrategy(tpStrategy);
                    dyn.Text = ArtToolPath.Properties.Settings.Default.InformationTitleEditToolpathing;

                    if (dyn.ShowDialog() == DialogResult.OK)
                    {
                        Application.DoEvents();
                        DisplayForm.Cursor = System.Windows.Forms.Cursors.WaitCursor;

                        SettingsData.Toolpathing.ToolpathingStrategy strategy = dyn.CurrentStrategy;
                        WarnIfInlayTooWide(strategy);


                        DisplayForm.Art3D.SuspendDisplayUpdate = true;
                        m_pdataSet.EnableMutipleUndo();
                        // The edit happens while display updates are suspended and the
                        // multiple-undo mode is on. Any returned messages are shown afterwards,
                        // one box each.
                        List<string> messageArray = ToolPathingTool.RetoolpathSelection(selection, strategy, m_pdataSet);
                        m_pdataSet.DisableMutipleUndo();
                        DisplayForm.Art3D.SuspendDisplayUpdate = false;

                        if ((messageArray != null) && (messageArray.Count > 0))
                        {
                            foreach (string message in messageArray)
                            {
                                ArtMessageBox.MessageBoxEx.Show(message, ArtToolPath.Properties.Settings.Default.InformationTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            }

                        }

                        Execute(ArtToolPath.Properties.Settings.Default.CommandAutoToolpath);

                        DisplayForm.Cursor = Cursors.Default;
                        DisplayForm.Art3D.CancelDisplayWorkerAndUpdateCritical();
                        DisplayForm.Art3D.m_CurrentView.FreezeCameraOffDelayed();
                        return;
                    }
                }
                // Cancel path: the camera frozen before the dialog is unfrozen immediately.
                DisplayForm.Art3D.m_CurrentView.FreezeCamera = false;
            }
        }


        /// <summary>
        /// Scans the flattened selection for the first toolpath that is neither a cleanup pass nor
        /// a V-cut reverse path. That toolpath becomes exampleToolpath, and warnings are collected
        /// in messages. exampleToolpath stays null when no such toolpath exists; messages is always
        /// a fresh list, possibly empty.
        /// </summary>
        private void FindFirstToolpath(List<Entity> flatSelection, out LinearToolPath exampleToolpath, out List<string> messages)
        {
            exampleToolpath = null;
            messages = new List<string>();

            foreach (Entity ent in flatSelection)
            {
                ClosedShape closedShape = ent as ClosedShape;
                if (closedShape != null)
                {
                    foreach (ClosedToolPath toolpath in closedShape.ToolPaths)
                    {
                        // Cleanup and reverse passes are skipped both as examples and for
                        // comparison, so only main passes decide whether settings differ.
                        if (!toolpath.IsCleanupPass && !toolpath.IsVCutReversePath)
                        {
                            if (exampleToolpath == null)
                            {
                                exampleToolpath = toolpath;
                            }
                            else if ((!messages.Contains(ArtToolPath.Properties.Settings.Default.WarningToolpathsHaveDifferentSettings)) && !AreStrategiesEqual(toolpath, exampleToolpath))
                            {
                                messages.Add(ArtToolPath.Properties.Settings.Default.WarningToolpathsHaveDifferentSettings);
                            }

                            // The link check also applies to the example toolpath itself. Any main
                            // closed toolpath with a NextLink adds the linked warning, again only
                            // once.
                            if (!messages.Contains(ArtToolPath.Properties.Settings.Default.WarningToolpathsAreLinked))
                            {
                                if (toolpath.NextLink != null)
                                {
                                    messages.Add(ArtToolPath.Properties.Settings.Default.WarningToolpathsAreLinked);
                                }
                            }
                        }
                    }
                    continue;
                }

                // Open contours are read through ToolPaths and only get the different-settings
                // check; no link warning is raised for them.
                OpenContour openShape = ent as OpenContour;
                if (openShape != null)
                {
                    foreach (LinearToolPath toolpath in openShape.ToolPaths)
                    {
                        if (!toolpath.IsCleanupPass && !toolpath.IsVCutReversePath)
                        {
                            if (exampleToolpath == null)
                            {
                                exampleToolpath = toolpath;
                            }
                            else if ((!messages.Contains(ArtToolPath.Properties.Settings.Default.WarningToolpathsHaveDifferentSettings)) && !AreStrategiesEqual(toolpath, exampleToolpath))
                            {
                                messages.Add(ArtToolPath.Properties.Settings.Default.WarningToolpathsHaveDifferentSettings);
                            }
                        }
                    }
                }
            }        
        }

        /// <summary>
        /// Warns when half the main tool's cut width exceeds the inlay chamfer radius. For example,
        /// a cut width of 6 gives 3, which is greater than a radius of 2.5 and warns, while a
        /// radius of 3 does not warn. It only warns, and does nothing when the strategy has no
        /// inlay.
        /// </summary>
        private void WarnIfInlayTooWide(SettingsData.Toolpathing.ToolpathingStrategy strategy)
        {
            if (strategy.HasInlay)
            {
                // The cut width is read by parameter name and cast to double, so the tool must
                // carry that parameter as a double value.
                double cutWidth = (double)SettingsData.Toolpathing.ToolParameter.GetPropertyValue(strategy.MainTool, SettingsData.Toolpathing.ToolParameter.CutWidth.Name, typeof(double));

                if ((cutWidth / 2) > strategy.InlayChamferRadius)
                {
                    ArtMessageBox.MessageBoxEx.Show(ArtToolPath.Properties.Settings.Default.MessageWarningChamferWidthExceedsCutterRadius, ArtToolPath.Properties.Settings.Default.InformationTitleChamfer, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
        }

        /// <summary>
        /// Same half-width test for an engraving strategy, reading the cut width from strategy.Tool
        /// instead of a main tool.
        /// </summary>
        private void WarnIfEngravingInlayTooWide(SettingsData.Engraving.EngravingStrategy strategy)
        {
            if (strategy.HasInlay)
            {
                double cutWidth = (double)SettingsData.Toolpathing.ToolParameter.GetPropertyValue(strategy.Tool, SettingsData.Toolpathing.ToolParameter.CutWidth.Name, typeof(double));

                if ((cutWidth / 2) > strategy.InlayChamferRadius)
                {
                    ArtMessageBox.MessageBoxEx.Show(ArtToolPath.Properties.Settings.Default.MessageWarningChamferWidthExceedsCutterRadius, ArtToolPath.Properties.Settings.Default.InformationTitleChamfer, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
        }

        /// <summary>
        /// Brings up the Auto toolpath dialog to create a print-head toolpath
        /// </summary>
        private void EditTextToolpaths(List<Entity> selection)
        {
            // Print-head editor: it validates the selection like the other editors but scans only
            // the top-level entities, taking text toolpaths from each SimpleText.
            if (m_pdataSet.IsSelectionValidForOperation(EntityOperationType.Toolpath, true, ArtToolPath.Properties.Settings.Default.InvalidStrokeDataDueToRequestCloseOperation, selection))
            {
                ApplyAppearanceDestroy();

                LinearToolPath exampleToolpath = null;
                List<string> messages = new List<string>();

                foreach (Entity ent in selection)
                {
                    SimpleText text = ent as SimpleText;
                    if (text != null)
                    {
                        // The first text toolpath becomes the example, and later ones add the
                        // different-settings warning once if their strategy differs. No link check
                        // is made for text.
                        foreach (LinearToolPath textToolpath in text.TextToolPaths)
                        {
                            if (exampleToolpath == null)
                            {
                                exampleToolpath = textToolpath;
                            }
                            else if ((!messages.Contains(ArtToolPath.Properties.Settings.Default.WarningToolpathsHaveDifferentSettings)) && !AreStrategiesEqual(textToolpath, exampleToolpath))
                            {
                                messages.Add(ArtToolPath.Properties.Settings.Default.WarningToolpathsHaveDifferentSettings);
                            }
                        }
                    }
                }


                // No text toolpath on any top-level SimpleText means nothing to edit.
                if (exampleToolpath == null)
                    return;

                if (messages.Count > 0)
                {
                    StringBuilder sb = new StringBuilder(ArtToolPath.Properties.Settings.Default.WarningOperationsInSelectionHaveChangingSettings);
                    sb.Append(Environment.NewLine);
                    foreach (string message in messages)
                    {
                        sb.Append(message);
                        sb.Append(Environment.NewLine);
                    }
                    sb.Append(ArtToolPath.Properties.Settings.Default.WarningOkToApplyExistingConfigurationToAllPasses);

                    if (ArtMessageBox.MessageBoxEx.Show(sb.ToString(), ArtToolPath.Properties.Settings.Default.InformationTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) == DialogResult.Cancel)
                        return;
                }

                // Here the camera is frozen before the example strategy is read, but still after
                // both early returns, so those returns leave the view unchanged.
                DisplayForm.Art3D.m_CurrentView.FreezeCamera = true;
                DisplayForm.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                Application.DoEvents();

                SettingsData.Toolpathing.ToolpathingStrategy tpStrategy = exampleToolpath.Strategy;

                SettingsData.Material wsMaterial = SettingsData.Globals.GetWorkSheetMaterial(selection[0].SheetNumber);
                using (DynTemplateForm2 dyn = new DynTemplateForm2(this, ToolpathDialogType.EditToolpath, null, ((List<string>)m_pdataSet.SelectionAllLayers), wsMaterial.Name, wsMaterial.Thickness))
                {
                    // TextToolPathing is set before the strategy and title, so the dialog is in
                    // text mode when it receives the strategy.
                    dyn.TextToolPathing = true;
                    dyn.CurrentStrategy = new SettingsData.Toolpathing.ToolpathingStrategy(tpStrategy);
                    dyn.Text = ArtToolPath.Properties.Settings.Default.InformationTitleEditText;

                    if (dyn.ShowDialog() == DialogResult.OK)
                    {
                        Application.DoEvents();
                        DisplayForm.Cursor = System.Windows.Forms.Cursors.WaitCursor;

                        // Unlike the other editors, no selection list is passed on; the tool is
                        // constructed over m_pdataSet and given only the strategy.
                        ToolPathingTool tool = new ToolPathingTool(m_pdataSet);

                        m_pdataSet.EnableMutipleUndo();

                        // A new strategy built from the dialog's CurrentStrategy is passed. The
                        // call sits inside the multiple-undo bracket, but display updates are not
                        // suspended here.
                        tool.ReTextToolPathSelection(new SettingsData.Toolpathing.ToolpathingStrategy(dyn.CurrentStrategy));

                        m_pdataSet.DisableMutipleUndo();

                        Execute(ArtToolPath.Properties.Settings.Default.CommandAutoToolpath);

                        DisplayForm.Cursor = Cursors.Default;
                        DisplayForm.Art3D.CancelDisplayWorkerAndUpdateCritical();
                        // OK path: the camera unfreezes through the delayed call and the method
                        // returns before the immediate unfreeze below.
                        DisplayForm.Art3D.m_CurrentView.FreezeCameraOffDelayed();
                        return;
                    }
                }
                // Dialog closed without OK: the camera is released immediately.
                DisplayForm.Art3D.m_CurrentView.FreezeCamera = false;
            }
        }
		#endregion // Toolpathing Methods

		#endregion // Private Methods
	}
}
