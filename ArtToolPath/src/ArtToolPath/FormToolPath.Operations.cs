/*
 * Runs the ribbon's toolpathing operations on this form. Engraving and diamond cut check the
 * selection, ask for confirmation when fill toolpaths are pending, and show a DynEngravingForm.
 * They then run the chosen strategy on a BackgroundWorker while the 3D view's UI is disabled and
 * its camera frozen, and the completion handlers restore that state. A data-change handler
 * re-toolpaths contours and shapes with depths not taken from the surface when an entity moves to
 * a sheet of different thickness. Multiple undo is switched on inside each worker and off in its
 * completion handler, so the two must stay paired.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CaldaRen;
using ArtControlLibrary;
using ArtDataSet;
using SettingsData;
using SettingsData.Toolpathing;
using Qios.DevSuite.Components.Ribbon;
using ArtDisplay;
using ArtMessageBox;
using SettingsData.Engraving;
using Qios.DevSuite.Components;
using System.Linq;
using System.Windows.Forms.VisualStyles;

namespace ArtToolPath
{
	public partial class FormToolPath : System.Windows.Forms.Form
	{
		/// <summary>
		/// Starts an ordinary engraving. It goes on only if the selection passes Cut validation and
		/// holds at least one ClosedShape, or a SimpleText that has closed shapes; otherwise it
		/// returns without any visible effect.
		/// </summary>
		private void StartEngraving(object a, System.EventArgs e)
		{
			if (m_pdataSet.IsSelectionValidForOperation(EntityOperationType.Cut, true, StringLookup.wa(-147127045)))
			{
				bool hasClosedShape = false;
				// The scan stops at the first qualifying entity; entities of other types are
				// skipped.
				using (IEnumerator<Entity> enumerator = m_pdataSet.Selection.GetEnumerator())
				{
					Entity current;
					while (enumerator.MoveNext())
					{
						current = enumerator.Current;
						if (current is ClosedShape)
						{
							hasClosedShape = true;
							break;
						}
						else if (current is SimpleText)
						{
							SimpleText simpleText = (SimpleText)current;
							if (simpleText.HasClosedShapes)
							{
								hasClosedShape = true;
								break;
							}
						}
					}
				}
				if (hasClosedShape)
				{
					// The yes/no question is asked only when the selection has pending fill
					// toolpaths. Answering No returns before the camera is frozen, so nothing
					// needs restoring.
					if (SelectionHasLinearPaths() && ArtMessageBox.MessageBoxEx.Show(StringLookup.wa(-147127057), StringLookup.wa(-147116444), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
					{
						return;
					}
					// The camera stays frozen for the whole operation: it is released below if the
					// dialog is cancelled, or by FreezeCameraOffDelayed in OnEngravingCompleted
					// after a run.
					DisplayForm.Art3D.m_CurrentView.FreezeCamera = true;
					DisplayForm.Cursor = System.Windows.Forms.Cursors.WaitCursor;
					System.Windows.Forms.Application.DoEvents();
					// The material comes from the sheet of the first selected entity only; its
					// name and thickness seed the dialog.
					SettingsData.Material worksheetMaterial = SettingsData.Globals.GetWorkSheetMaterial(m_pdataSet.Selection[0].SheetNumber);
					using (DynEngravingForm dynEngravingForm = new DynEngravingForm(this, EngravingType.Ordinary, ArtToolPath.ToolpathDialogType.Normal, null, m_pdataSet.SelectionAllLayers, worksheetMaterial.Name, worksheetMaterial.Thickness))
					{
						if (dynEngravingForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
						{
							// The inlay check runs on the UI thread before any worker is created.
							this.ValidateEngravingInlay(dynEngravingForm.CurrentStrategy);
							System.Windows.Forms.Application.DoEvents();
							System.ComponentModel.BackgroundWorker backgroundWorker = new System.ComponentModel.BackgroundWorker();
							backgroundWorker.WorkerSupportsCancellation = true;
							IProgressReporter progressReporter = ProgressReporter.LinkToBW(StringLookup.wa(-147096728), backgroundWorker);
							progressReporter.CancelEnabled = true;
							progressReporter.SetTitle(StringLookup.wa(-147096742));
							progressReporter.SetDescription(StringLookup.wa(-147127213));
							// Runs on the worker thread. The worker itself, passed in as the
							// sender, goes to EngravingTool. BeginBusy is marshalled through
							// MdiParent.Invoke, which blocks until it has run on the UI thread, so
							// the busy state is set before engraving begins.
							backgroundWorker.DoWork += delegate(object _, System.ComponentModel.DoWorkEventArgs bgw)
							{
								SettingsData.Globals.SetCulture();
								FillsWorkerParam fillsWorkerParam = (FillsWorkerParam)bgw.Argument;
								fillsWorkerParam.DataSet.EnableMutipleUndo();
								EngravingTool engravingTool = new EngravingTool(fillsWorkerParam.DataSet, (System.ComponentModel.BackgroundWorker)_);
								base.MdiParent.Invoke(new System.Threading.ThreadStart(this.BeginBusy));
								engravingTool.EngraveSelection(fillsWorkerParam.EngravingDialog.CurrentStrategy);
							};
							backgroundWorker.RunWorkerCompleted += this.OnEngravingCompleted;
							backgroundWorker.ProgressChanged += this.ReportEngravingProgress;
							// This must be set before RunWorkerAsync, since
							// BackgroundWorker.ReportProgress throws when progress reporting is
							// off.
							backgroundWorker.WorkerReportsProgress = true;
							this.DisplayForm.Art3D.CancelDisplayWorkerAndUpdateNormal();
							// The argument bundles the data set, display form and dialog; the
							// worker reads the strategy from the dialog rather than from a copy
							// taken here.
							backgroundWorker.RunWorkerAsync(new FillsWorkerParam(this.m_pdataSet, this.DisplayForm, dynEngravingForm));
							// The UI is disabled only after the worker starts, and
							// OnEngravingCompleted re-enables it.
							this.DisplayForm.Art3D.DisableUI();
							// Returning here skips the camera release below, leaving it frozen
							// until completion.
							return;
						}
					}
					// Reached only when the dialog closes without OK.
					DisplayForm.Art3D.m_CurrentView.FreezeCamera = false;
				}
			}
		}
		/// <summary>
		/// Wraps the progress arguments in a relay owned by this form and runs its
		/// ReportStatusAndPercentage through MdiParent.Invoke.
		/// </summary>
		private void ReportEngravingProgress(object a, System.ComponentModel.ProgressChangedEventArgs e)
		{
			EngravingProgressRelay engravingProgressRelay = new EngravingProgressRelay();
			engravingProgressRelay.Args = e;
			engravingProgressRelay.Owner = this;
			base.MdiParent.Invoke(new System.Threading.ThreadStart(engravingProgressRelay.ReportStatusAndPercentage));
		}
		/// <summary>
		/// Undoes the setup of StartEngraving in order: ends the busy state on the UI thread, turns
		/// off the multiple undo the worker enabled, re-enables the UI, refreshes the display and
		/// releases the camera after a delay. It runs the same way whether the work finished,
		/// failed or was cancelled, since e is not examined.
		/// </summary>
		private void OnEngravingCompleted(object a, System.ComponentModel.RunWorkerCompletedEventArgs e)
		{
			base.MdiParent.Invoke(new System.Threading.ThreadStart(this.EndBusy));
			this.m_pdataSet.DisableMutipleUndo();
			this.DisplayForm.Art3D.EnableUI();
			this.DisplayForm.Art3D.CancelDisplayWorkerAndUpdateCritical();
			this.DisplayForm.Art3D.m_CurrentView.FreezeCameraOffDelayed();
		}
		/// <summary>
		/// Returns true at the first selected closed shape that is not an outside shape or that has
		/// at least one hole. Other entity types are ignored, and an empty selection gives false.
		/// </summary>
		private bool SelectionHasOutsideHoles()
		{
			foreach (Entity current in this.m_pdataSet.Selection)
			{
				Entity entity = (Entity)current;
				ClosedShape closedShape = entity as ClosedShape;
				if (closedShape != null)
				{
					if (!closedShape.IsOutsideShape)
					{
						return true;
					}
					// A single MoveNext tells whether any hole exists without counting them.
					if (closedShape.Holes.GetEnumerator().MoveNext())
					{
						return true;
					}
				}
			}
			return false;
		}
		/// <summary>
		/// Asks HasPendingFillToolpaths about the current selection.
		/// </summary>
		private bool SelectionHasLinearPaths()
		{
			return HasPendingFillToolpaths(this.m_pdataSet.Selection);
		}
		/// <summary>
		/// Holds the shape's toolpath lock while reading fills; returning from inside the lock
		/// still releases it. Without thread mills, any fill counts. With thread mills, fill
		/// indices picked by the selector for each thread mill are excluded, and the result is true
		/// if any remaining fill is not a cleanup pass. Example: 3 fills, thread mills give {0, 1},
		/// fill 2 is a cleanup pass, so the result is false.
		/// </summary>
		private bool ShapeHasNonCleanupFills(ArtDataSet.ClosedShape shape)
		{
			bool result;
			lock (shape.ToolPathLockObject)
			{
				if (shape.ThreadMillCount() == 0)
				{
					result = (shape.FillCount() > 0);
				}
				else
				{
					
					IList<ThreadMill> threadMills = shape.GetThreadMills();

					// The selector delegate is created on first use and kept in the field for
					// later calls.
					if (ThreadMillIndexSelector == null)
					{
						ThreadMillIndexSelector = new Func<ThreadMill, IEnumerable<int>>(SelectPrefillIndicesThird);
					}

					// Duplicate indices from several thread mills do no harm, since the list is
					// only searched with Contains.
					List<int> prefillIndices = threadMills.SelectMany(ThreadMillIndexSelector).ToList();

					for (int i = 0; i < shape.FillCount(); i++)
					{
						if (!prefillIndices.Contains(i) && !((ArtDataSet.ToolPath)shape.GetFill(i)).IsCleanupPass)
						{
							result = true;
							return result;
						}
					}
					result = false;
				}
			}
			return result;
		}
		/// <summary>
		/// Shows the machine settings modally and disposes the dialog when it closes.
		/// </summary>
		private void ShowMachineSettings(object a, System.EventArgs e)
		{
			using (DynMachineSettings dynMachineSettings = new DynMachineSettings())
			{
				dynMachineSettings.ShowDialog();
			}
		}
		/// <summary>
		/// Opens the dialog, built with true, only when the stored machine configuration is null or
		/// empty; the double-negated check amounts to string.IsNullOrEmpty.
		/// </summary>
		private void ShowMachineSettingsIfUnset()
		{
			string currentMachineConfiguration = ArtToolPath.Properties.Settings.Default.CurrentMachineConfiguration;
			if (currentMachineConfiguration == null || !(currentMachineConfiguration != string.Empty))
			{
				using (DynMachineSettings dynMachineSettings = new DynMachineSettings(true))
				{
					dynMachineSettings.ShowDialog();
				}
			}
		}
		/// <summary>
		/// Runs Execute with a looked-up command only when the selection passes Shaped validation.
		/// </summary>
		private void RunPrimaryOperation(object a, System.EventArgs e)
		{
			if (this.m_pdataSet.IsSelectionValidForOperation(ArtDataSet.EntityOperationType.Shaped, true, StringLookup.wa(-147096645)))
			{
				this.Execute(StringLookup.wa(-147096667));
			}
		}
		/// <summary>
		/// Same as RunPrimaryOperation, with a different command and with ClearMode called before
		/// Execute.
		/// </summary>
		private void RunSecondaryOperation(object a, System.EventArgs e)
		{
			if (this.m_pdataSet.IsSelectionValidForOperation(ArtDataSet.EntityOperationType.Shaped, true, StringLookup.wa(-147096689)))
			{
				this.ClearMode();
				this.Execute(StringLookup.wa(-147096588));
			}
		}
		/// <summary>
		/// Follows StartEngraving step for step but with the DiamondCut type and tool. The progress
		/// reporter here does not set CancelEnabled, the busy state comes from two reflected calls
		/// on MdiParent instead of BeginBusy, and completion ends with EndDiamondCutBusy.
		/// </summary>
		private void StartDiamondCut(object a, System.EventArgs e)
		{
			if (this.m_pdataSet.IsSelectionValidForOperation(ArtDataSet.EntityOperationType.Cut, true, StringLookup.wa(-147127045)))
			{
				bool hasClosedShape = false;
				using (IEnumerator<Entity> enumerator = this.m_pdataSet.Selection.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						ArtDataSet.Entity current = enumerator.Current;
						if (current is ArtDataSet.ClosedShape)
						{
							hasClosedShape = true;
							break;
						}
						else if (current is ArtDataSet.SimpleText)
						{
							ArtDataSet.SimpleText simpleText = (ArtDataSet.SimpleText)current;
							if (simpleText.HasClosedShapes)
							{
								hasClosedShape = true;
								break;
							}
						}
					}
				}
				if (hasClosedShape)
				{
					if (this.SelectionHasLinearPaths() && ArtMessageBox.MessageBoxEx.Show(StringLookup.wa(-147096622), StringLookup.wa(-147116444), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
					{
						return;
					}
					this.DisplayForm.Art3D.m_CurrentView.FreezeCamera = true;
					this.DisplayForm.Cursor = Cursors.WaitCursor;
					System.Windows.Forms.Application.DoEvents();
					SettingsData.Material worksheetMaterial = SettingsData.Globals.GetWorkSheetMaterial(this.m_pdataSet.Selection[0].SheetNumber);
					// The sheet thickness is wrapped explicitly as a nullable double for the
					// dialog.
					using (ArtToolPath.DynEngravingForm dynEngravingForm = new ArtToolPath.DynEngravingForm(this, SettingsData.Engraving.EngravingType.DiamondCut, ArtToolPath.ToolpathDialogType.Normal, null, this.m_pdataSet.SelectionAllLayers, worksheetMaterial.Name, new double?(worksheetMaterial.Thickness)))
					{
						if (dynEngravingForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
						{
							this.ValidateEngravingInlay(dynEngravingForm.CurrentStrategy);
							System.Windows.Forms.Application.DoEvents();
							System.ComponentModel.BackgroundWorker backgroundWorker = new System.ComponentModel.BackgroundWorker();
							backgroundWorker.WorkerSupportsCancellation = true;
							IProgressReporter progressReporter = CaldaRen.ProgressReporter.LinkToBW(StringLookup.wa(-147097019), backgroundWorker);
							progressReporter.SetTitle(StringLookup.wa(-147096911));
							progressReporter.SetDescription(StringLookup.wa(-147127213));
							backgroundWorker.DoWork += delegate(object _, System.ComponentModel.DoWorkEventArgs bgw)
							{
								SettingsData.Globals.SetCulture();
								FillsWorkerParam fillsWorkerParam = (FillsWorkerParam)bgw.Argument;
								fillsWorkerParam.DataSet.EnableMutipleUndo();
								DiamondCut diamondCut = new DiamondCut(fillsWorkerParam.DataSet, (System.ComponentModel.BackgroundWorker)_);
								// Both reflected calls run inside one blocking Invoke on the UI
								// thread, so the busy state and the second host call finish before
								// cutting starts.
								base.MdiParent.Invoke(new System.Threading.ThreadStart(delegate()
								{
									this.BusyStateMethod.Invoke(this.MdiParent, new object[]
									{
										true
									});
									this.HostGetMethodTwelve.Invoke(this.MdiParent, new object[]
									{
										StringLookup.wa(-147100085)
									});
								}));
								diamondCut.EngraveSelection(fillsWorkerParam.EngravingDialog.CurrentStrategy);
							};
							backgroundWorker.RunWorkerCompleted += this.OnDiamondCutCompleted;
							backgroundWorker.ProgressChanged += this.ReportDiamondCutProgress;
							backgroundWorker.WorkerReportsProgress = true;
							this.DisplayForm.Art3D.CancelDisplayWorkerAndUpdateNormal();
							backgroundWorker.RunWorkerAsync(new FillsWorkerParam(this.m_pdataSet, this.DisplayForm, dynEngravingForm));
							this.DisplayForm.Art3D.DisableUI();
							return;
						}
					}
					this.DisplayForm.Art3D.m_CurrentView.FreezeCamera = false;
				}
			}
		}
		/// <summary>
		/// Same relay pattern as ReportEngravingProgress, using DiamondProgressRelay.
		/// </summary>
		private void ReportDiamondCutProgress(object a, System.ComponentModel.ProgressChangedEventArgs e)
		{
			DiamondProgressRelay diamondProgressRelay = new DiamondProgressRelay();
			diamondProgressRelay.Args = e;
			diamondProgressRelay.Owner = this;
			base.MdiParent.Invoke(new System.Threading.ThreadStart(diamondProgressRelay.ReportStatusAndPercentage));
		}
		/// <summary>
		/// Same teardown as OnEngravingCompleted, except that EndDiamondCutBusy replaces EndBusy.
		/// </summary>
		private void OnDiamondCutCompleted(object a, System.ComponentModel.RunWorkerCompletedEventArgs e)
		{
			base.MdiParent.Invoke(new System.Threading.ThreadStart(this.EndDiamondCutBusy));
			this.m_pdataSet.DisableMutipleUndo();
			this.DisplayForm.Art3D.EnableUI();
			this.DisplayForm.Art3D.CancelDisplayWorkerAndUpdateCritical();
			this.DisplayForm.Art3D.m_CurrentView.FreezeCameraOffDelayed();
		}
		/// <summary>
		/// Acts only on sheet-number changes that are not undos, whose previous sheet number is
		/// nonzero, and whose old and new sheets differ in thickness. Example: moving an entity
		/// from a 3.0 sheet to a 6.0 sheet re-toolpaths it; moving between two 3.0 sheets returns
		/// early.
		/// </summary>
		private void OnSheetThicknessChanged(object a, ArtDataSet.DatabaseChangedEventArgs e)
		{
			if (!e.IsUndo)
			{
				if (e.ChangeRecord.Type == ArtDataSet.ChangeType.ChangeSheetNumber)
				{
					if (e.ChangeRecord.PreviousSheetNumber != 0)
					{
						if (SettingsData.Globals.GetWorkSheetMaterial(e.ChangeRecord.Entity.SheetNumber).Thickness == SettingsData.Globals.GetWorkSheetMaterial(e.ChangeRecord.PreviousSheetNumber).Thickness)
						{
							return;
						}
						this.m_pdataSet.CheckMultipleStepEnabled();
						List<ArtDataSet.ClosedShape> closedShapes = new List<ArtDataSet.ClosedShape>();
						List<ArtDataSet.OpenContour> openContours = new List<ArtDataSet.OpenContour>();
						// An open contour is taken alone, and a closed shape is taken together
						// with its holes and its open contours.
						ArtDataSet.OpenContour openContour = e.ChangeRecord.Entity as ArtDataSet.OpenContour;
						if (openContour != null)
						{
							openContours.Add(openContour);
						}
						else
						{
							ArtDataSet.ClosedShape closedShape = e.ChangeRecord.Entity as ArtDataSet.ClosedShape;
							if (closedShape != null)
							{
								closedShapes.Add(closedShape);
								closedShapes.AddRange(closedShape.Holes);
								openContours.AddRange(closedShape.OpenContours);
							}
							else
							{
								// Anything that is neither an open contour nor a closed shape is
								// cast to IComplexShape, and the cast throws if it is not one.
								// Nested complex shapes are walked breadth-first through pendingShapes
								// until none are left.
								ArtDataSet.IComplexShape complexShape = (ArtDataSet.IComplexShape)e.ChangeRecord.Entity;
								List<ArtDataSet.IComplexShape> pendingShapes = new List<ArtDataSet.IComplexShape>();
								pendingShapes.Add(complexShape);
								while (pendingShapes.Count > 0)
								{
									ArtDataSet.IComplexShape currentShape = pendingShapes[0];
									pendingShapes.RemoveAt(0);
									foreach (ArtDataSet.Entity current in currentShape.ComponentShapes)
									{
										ArtDataSet.Entity entity = (ArtDataSet.Entity)current;
										ArtDataSet.OpenContour componentContour = entity as ArtDataSet.OpenContour;
										if (componentContour != null)
										{
											openContours.Add(componentContour);
										}
										else
										{
											ArtDataSet.ClosedShape componentShape = entity as ArtDataSet.ClosedShape;
											if (componentShape != null)
											{
												closedShapes.Add(componentShape);
												closedShapes.AddRange(componentShape.Holes);
												openContours.AddRange(componentShape.OpenContours);
											}
											else
											{
												pendingShapes.Add((ArtDataSet.IComplexShape)entity);
											}
										}
									}
								}
							}
						}
						// Walks backwards so RemoveAt does not shift unvisited items. A contour is
						// kept only if at least one linear toolpath has a depth reference other
						// than FromSurface; a contour with no linear toolpaths is dropped.
						for (int i = openContours.Count - 1; i >= 0; i--)
						{
							bool hasNonSurfaceDepth = false;
							foreach (SettingsData.Toolpathing.ToolpathingStrategy.DepthRelativeLocation depthReference in openContours[i].GetLinearToolPaths().Select(c => c.Strategy.DepthReference))
							{
								if (depthReference != SettingsData.Toolpathing.ToolpathingStrategy.DepthRelativeLocation.FromSurface)
								{
									hasNonSurfaceDepth = true;
									break;
								}
							}
							if (!hasNonSurfaceDepth)
							{
								openContours.RemoveAt(i);
							}
						}
						// The same filter for closed shapes, applied to their closed toolpaths.
						for (int j = closedShapes.Count - 1; j >= 0; j--)
						{
							bool hasNonSurfaceDepth = false;
							foreach (SettingsData.Toolpathing.ToolpathingStrategy.DepthRelativeLocation depthReference in closedShapes[j].GetClosedToolPaths().Select(c => c.Strategy.DepthReference))
							{
								if (depthReference != SettingsData.Toolpathing.ToolpathingStrategy.DepthRelativeLocation.FromSurface)
								{
									hasNonSurfaceDepth = true;
									break;
								}
							}
							if (!hasNonSurfaceDepth)
							{
								closedShapes.RemoveAt(j);
							}
						}
						// Counts are summed over every entity, so warnings are built once from the
						// totals rather than per entity.
						int totalLeadInWarnings = 0;
						int totalBridgeErrors = 0;
						// The new thickness comes from the entity's current sheet, and the old one
						// from the previous sheet number in the change record.
						double newThickness = SettingsData.Globals.WorksheetManager.GetWorkSheetMaterial(e.ChangeRecord.Entity.SheetNumber).Thickness;
						double oldThickness = SettingsData.Globals.WorksheetManager.GetWorkSheetMaterial(e.ChangeRecord.PreviousSheetNumber).Thickness;
						foreach (ArtDataSet.OpenContour contour in openContours)
						{
							int leadInWarnings;
							int bridgeErrors;
							ArtToolPath.ToolPathingTool.RetoolpathForDepth(contour, this.m_pdataSet, oldThickness, newThickness, out leadInWarnings, out bridgeErrors);
							totalLeadInWarnings += leadInWarnings;
							totalBridgeErrors += bridgeErrors;
						}
						foreach (ArtDataSet.ClosedShape shape in closedShapes)
						{
							int leadInWarnings;
							int bridgeErrors;
							ArtToolPath.ToolPathingTool.RetoolpathForDepth(shape, this.m_pdataSet, oldThickness, newThickness, out leadInWarnings, out bridgeErrors);
							totalLeadInWarnings += leadInWarnings;
							totalBridgeErrors += bridgeErrors;
						}
						List<string> warnings = ArtToolPath.ToolPathingTool.BridgesAndLeadinsWarnings(totalLeadInWarnings, totalBridgeErrors);
						// Each warning gets its own message box; a null or empty list shows
						// nothing.
						if (warnings != null && warnings.Count > 0)
						{
							foreach (string warning in warnings)
							{
								ArtMessageBox.MessageBoxEx.Show(warning, StringLookup.wa(-147116444), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// These adapters pass the ribbon's QCompositeEventArgs events to the EventArgs-based
		/// handlers, keeping the sender and arguments unchanged.
		/// </summary>
		private void ForwardToOnDrawToolpathingClick(object a, QCompositeEventArgs e)
		{
			this.OnDrawToolpathingClick(a, e);
		}
		private void ForwardToRunSecondaryOperation(object a, QCompositeEventArgs e)
		{
			this.RunSecondaryOperation(a, e);
		}
		private void ForwardToStartEngraving(object a, QCompositeEventArgs e)
		{
			this.StartEngraving(a, e);
		}
		private void ForwardToStartDiamondCut(object a, QCompositeEventArgs e)
		{
			this.StartDiamondCut(a, e);
		}
		private void ForwardToRunPrimaryOperation(object a, QCompositeEventArgs e)
		{
			this.RunPrimaryOperation(a, e);
		}
		private void ForwardToOnSheetOperationClick(object a, QCompositeEventArgs e)
		{
			this.OnSheetOperationClick(a, e);
		}
		private void ForwardToOnToolpathingRequested(object a, QCompositeEventArgs e)
		{
			this.OnToolpathingRequested(a, e);
		}
		private void ForwardToOnResetToolpathsClick(object a, QCompositeEventArgs e)
		{
			this.OnResetToolpathsClick(a, e);
		}
		private void ForwardToOnStartPointModeClick(object a, QCompositeEventArgs e)
		{
			OnStartPointModeClick(a, e);
		}
		private void ForwardToOnBridgeModeClick(object a, QCompositeEventArgs e)
		{
			this.OnBridgeModeClick(a, e);
		}
		private void ForwardToOnCutModeClick(object a, QCompositeEventArgs e)
		{
			this.OnCutModeClick(a, e);
		}
		private void ForwardToOnCutOrderDisplayClick(object a, QCompositeEventArgs e)
		{
			OnCutOrderDisplayClick(a, e);
		}
		/// <summary>
		/// Flips the item's checked state itself and sends MdiParent one of two looked-up strings
		/// through HostGetMethodFive, chosen by the state before the flip. A sender of another type
		/// makes the cast throw, and a null sender does nothing.
		/// </summary>
		private void OnRibbonItemCheckedChanged(object a, QCompositeEventArgs e)
		{
			QRibbonItem qRibbonItem = (QRibbonItem)a;
			if (qRibbonItem != null)
			{
				if (qRibbonItem.Checked)
				{
					qRibbonItem.Checked = false;
					this.HostGetMethodFive.Invoke(base.MdiParent, new object[]
					{
						StringLookup.wa(-147126415)
					});
				}
				else
				{
					qRibbonItem.Checked = true;
					this.HostGetMethodFive.Invoke(base.MdiParent, new object[]
					{
						StringLookup.wa(-147126439)
					});
				}
			}
		}
		/// <summary>
		/// Does nothing when raised.
		/// </summary>
		private void OnPlaceholderEvent(object a, System.EventArgs e)
		{
		}
		/// <summary>
		/// Adapter for ShowMachineSettings, in the same pattern as the adapters above.
		/// </summary>
		private void ForwardToShowMachineSettings(object a, QCompositeEventArgs e)
		{
			this.ShowMachineSettings(a, e);
		}
	}
}
