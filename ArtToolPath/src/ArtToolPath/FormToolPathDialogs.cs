/*
 * Collects the text toolpaths, line toolpaths, thread mills or engravings attached to a selection
 * and reopens the matching edit dialog, seeded with a copy of the first one's strategy, so that
 * all of them can be recalculated with one setting. Each collecting loop keeps the first eligible
 * item as the reference and compares every later item against it through
 * AreToolPathStrategiesEqual, adding each warning text at most once. The edit methods then ask the
 * user to continue if there are warnings, freeze the camera and show a wait cursor around the
 * dialog, and apply the result either inline between EnableMutipleUndo and DisableMutipleUndo or
 * through a BackgroundWorker for engravings.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SettingsData;

using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Threading;
using DataTools;
using CaldaRen;
using ArtDataSet;
using ArtMessageBox;
using SettingsData.Engraving;
using SettingsData.Toolpathing;


namespace ArtToolPath
{
    public partial class FormToolPath : Form
    {
		 /// <summary>
		 /// Scans only the top-level entities of the selection, covering closed shapes and open
		 /// contours and skipping cleanup and V-cut reverse passes. Drill keeps only drill-point
		 /// paths, Normal drops drill-point, text and thread-milling paths, and any other type
		 /// keeps them all. tp is the first path kept, or null if none survives, and
		 /// incompatibilityErrors holds at most one copy of each warning. For example, three
		 /// mismatching paths still yield a single different-settings line.
		 /// </summary>
		 void CollectToolPathSelection(List<Entity> selection, ToolpathSelectionType toolpathSelectionType, out LinearToolPath tp, out List<string> incompatibilityErrors)
		 {
			tp=null;
			incompatibilityErrors = new List<string>();

			foreach(Entity e in selection)
			{
				ClosedShape cs=e as ClosedShape;
				if(cs!=null)
				{
					foreach(ClosedToolPath i_tp in cs.GetClosedToolPaths())
					{
						//errors, overlaps, cleanup passes, disabled lt
						if(i_tp.IsCleanupPass||i_tp.IsVCutReversePath)
							continue;

						// The else only pairs the two filters. A path that is not filtered out
						// here falls through to the reference and link checks below.
						if(toolpathSelectionType==ToolpathSelectionType.Drill&&!i_tp.Strategy.DrillPointToolPathing)
							continue;

						else if(toolpathSelectionType==ToolpathSelectionType.Normal&&(i_tp.Strategy.DrillPointToolPathing || i_tp.Strategy.TextToolPathing || i_tp.Strategy.ThreadMilling))
							continue;

						// The first kept path becomes the reference and is never compared with
						// itself. Only later paths can add the different-settings warning.
						if(tp==null)
							tp=i_tp;
						else if(!incompatibilityErrors.Contains(Properties.Settings.Default.WarningToolpathsHaveDifferentSettings)&&!AreToolPathStrategiesEqual(i_tp, tp))
							incompatibilityErrors.Add(Properties.Settings.Default.WarningToolpathsHaveDifferentSettings);
						
						// The link warning is checked for every kept closed-shape path, the first
						// one included.
						if(!incompatibilityErrors.Contains(Properties.Settings.Default.WarningToolpathsAreLinked)&&i_tp.NextLink!=null)
							incompatibilityErrors.Add(Properties.Settings.Default.WarningToolpathsAreLinked);
					}
				}

				else
				{
					OpenContour oc=e as OpenContour;
					if(oc!=null)
					{
						// Open contours go through the same filters and comparison but have no
						// link check.
						foreach(LinearToolPath i_tp in oc.GetLinearToolPaths())
						{
							if(i_tp.IsCleanupPass||i_tp.IsVCutReversePath)
								continue;

							if(toolpathSelectionType==ToolpathSelectionType.Drill&&!i_tp.Strategy.DrillPointToolPathing)
								continue;

							else if(toolpathSelectionType==ToolpathSelectionType.Normal&&(i_tp.Strategy.DrillPointToolPathing || i_tp.Strategy.TextToolPathing || i_tp.Strategy.ThreadMilling))
								continue;

							if(tp==null)
								tp=i_tp;
							else if(!incompatibilityErrors.Contains(Properties.Settings.Default.WarningToolpathsHaveDifferentSettings)&&!AreToolPathStrategiesEqual(i_tp, tp))
								incompatibilityErrors.Add(Properties.Settings.Default.WarningToolpathsHaveDifferentSettings);
						}
					}
				}
			}
		}

		/// <summary>
		/// Iterates selection.AllIndividualEntities() instead of the list itself and considers only
		/// closed shapes, skipping cleanup thread mills. thread_mill is the first one found, or
		/// null if none, and later ones are compared against it.
		/// </summary>
		void CollectThreadMillSelection(List<Entity> selection, out ThreadMill thread_mill, out List<string> incompatibilityErrors)
		{
			thread_mill=null;
			incompatibilityErrors = new List<string>();

			foreach(Entity e in selection.AllIndividualEntities())
			{
				ClosedShape cs=e as ClosedShape;

				if(cs==null)
					continue;

				foreach(ThreadMill i_tm in cs.GetThreadMills())
				{	
					if(i_tm.IsCleanupPass)
						continue;

					if(thread_mill==null)
						thread_mill=i_tm;
					else if(!incompatibilityErrors.Contains(Properties.Settings.Default.WarningToolpathsHaveDifferentSettings)&&!AreToolPathStrategiesEqual(i_tm, thread_mill))
						incompatibilityErrors.Add(Properties.Settings.Default.WarningToolpathsHaveDifferentSettings);
				}
			}
		}

		/// <summary>
		/// Only warns and never blocks. The warning appears when half the main tool's cut width
		/// exceeds the inlay chamfer radius: a cut width of 6 gives 3 &gt; 2 against a radius of 2
		/// and warns, while a radius of 3 stays silent. The cast assumes GetPropertyValue returns a
		/// boxed double.
		/// </summary>
		void ValidateToolpathInlay(ToolpathingStrategy ts)
		{
			if(ts.HasInlay)
			{
				double toolCut=(double)ToolParameter.GetPropertyValue(ts.MainTool, ToolParameter.CutWidth.Name, typeof(double));

				if(toolCut/2.0>ts.InlayChamferRadius)
					MessageBoxEx.Show(Properties.Settings.Default.InfoInlayChamferTooLarge, Properties.Settings.Default.ExceptionInlayChamferTooLarge, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// Same half-width check as ValidateToolpathInlay but reads EngravingStrategy.Tool. It is
		/// called after the engraving dialog is accepted, and recalculation goes ahead whether or
		/// not the warning is shown.
		/// </summary>
		void ValidateEngravingInlay(EngravingStrategy es)
		{
			if(es.HasInlay)
			{
				double toolCut=(double)ToolParameter.GetPropertyValue(es.Tool, ToolParameter.CutWidth.Name, typeof(double));

				if(toolCut/2.0>es.InlayChamferRadius)
					MessageBoxEx.Show(Properties.Settings.Default.InfoInlayChamferTooLarge, Properties.Settings.Default.ExceptionInlayChamferTooLarge, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// Collects TextToolPaths from the SimpleText entities in the selection with no cleanup
		/// filtering. It edits the first path's strategy and recalculates through
		/// ToolPathingTool.ReTextToolPathSelection, which receives only the strategy and no entity
		/// list.
		/// </summary>
		void EditTextToolPaths(List<Entity> selection)
		{
			if(m_pdataSet.IsSelectionValidForOperation(EntityOperationType.ReToolPath, true, Properties.Settings.Default.MessageInvalidToolPathSelection, selection))
			{
				ClearMode();

				LinearToolPath ltp=null;
				List<string> incompatibilityErrors=new List<string>();

				foreach(Entity e in selection)
				{
					SimpleText st=e as SimpleText;

					if(st==null)
						continue;

					foreach(LinearToolPath otp in st.TextToolPaths)
					{
						if(ltp==null)
							ltp=otp;
						else if(!incompatibilityErrors.Contains(Properties.Settings.Default.WarningToolpathsHaveDifferentSettings)&&!AreToolPathStrategiesEqual(otp, ltp))
							incompatibilityErrors.Add(Properties.Settings.Default.WarningToolpathsHaveDifferentSettings);
					}
				}

				// Returning here happens before the camera is frozen, so there is no view state to
				// restore.
				if(ltp==null)
					return;

				// The prompt is the overwrite notice, a newline, each warning on its own line,
				// then the continue question. Cancel returns before any view state changes.
				if(incompatibilityErrors.Count>0)
				{
					StringBuilder incMessage=new StringBuilder(Properties.Settings.Default.MessageRecalculatingWillOverwriteProperties);

					incMessage.Append(System.Environment.NewLine);

					foreach(string niErr in incompatibilityErrors)
					{
						incMessage.Append(niErr);
						incMessage.Append(System.Environment.NewLine);
					}

					incMessage.Append(Properties.Settings.Default.MessageContinueQuestion);

					if(MessageBoxEx.Show(incMessage.ToString(), Properties.Settings.Default.WarningDialogTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning)==System.Windows.Forms.DialogResult.Cancel)
						return;
				}

				// DoEvents lets the wait cursor repaint before the dialog is constructed.
				DisplayForm.Art3D.m_CurrentView.FreezeCamera=true;
				DisplayForm.Cursor=Cursors.WaitCursor;
				Application.DoEvents();

				// selection[0] exists here because a reference path was found in it. The material
				// of its sheet fills the dialog's material fields.
				Material mat=Globals.GetWorkSheetMaterial(selection[0].SheetNumber);

				using(DynTemplateForm2 ntpDialog=new DynTemplateForm2(this, ToolpathDialogType.EditToolpath, null, m_pdataSet.SelectionAllLayers, mat.Name, mat.Thickness))
				{
					ntpDialog.TextToolPathing=true;

					// The dialog edits a copy, so cancelling leaves the reference path's strategy
					// unchanged.
					ntpDialog.CurrentStrategy=new ToolpathingStrategy(ltp.Strategy);
					ntpDialog.Text=Properties.Settings.Default.FormTextToolPathDialog;

					if(ntpDialog.ShowDialog()==DialogResult.OK)
					{
						Application.DoEvents();

						DisplayForm.Cursor=Cursors.WaitCursor;

						ToolPathingTool tpt=new ToolPathingTool(m_pdataSet);

						m_pdataSet.EnableMutipleUndo();

						// Another copy is passed, so the recalculated paths do not share the
						// dialog's strategy object.
						tpt.ReTextToolPathSelection(new ToolpathingStrategy(ntpDialog.CurrentStrategy));
						
						m_pdataSet.DisableMutipleUndo();

						Execute(Properties.Settings.Default.CalcMachiningTime);

						DisplayForm.Cursor=Cursors.Default;
						DisplayForm.Art3D.CancelDisplayWorkerAndUpdateCritical();

						// On success the camera is released through the delayed call, and this
						// return skips the immediate unfreeze below.
						DisplayForm.Art3D.m_CurrentView.FreezeCameraOffDelayed();

						return;
					}
				}

				// Reached only when the dialog is closed without OK.
				DisplayForm.Art3D.m_CurrentView.FreezeCamera=false;
			}
		}

		/// <summary>
		/// Uses CollectThreadMillSelection for the reference and comparison. It recalculates
		/// through the static ReThreadMillSelection with the selection itself, with display updates
		/// suspended during the work.
		/// </summary>
		void EditThreadMills(List<Entity> selection)
		{
			if(m_pdataSet.IsSelectionValidForOperation(EntityOperationType.ReToolPath, true, Properties.Settings.Default.MessageInvalidToolPathSelection, selection))
			{
				ClearMode();

				ThreadMill tm;
				List<string> incompatibilityErrors;
				CollectThreadMillSelection(selection, out tm, out incompatibilityErrors);

				if(tm==null)
					return;

				if(incompatibilityErrors.Count>0)
				{
					StringBuilder incMessage=new StringBuilder(Properties.Settings.Default.MessageRecalculatingWillOverwriteProperties);

					incMessage.Append(System.Environment.NewLine);

					foreach(string niErr in incompatibilityErrors)
					{
						incMessage.Append(niErr);
						incMessage.Append(System.Environment.NewLine);
					}

					incMessage.Append(Properties.Settings.Default.MessageContinueQuestion);

					if(MessageBoxEx.Show(incMessage.ToString(), Properties.Settings.Default.WarningDialogTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning)==System.Windows.Forms.DialogResult.Cancel)
						return;
				}

				// The dialog is seeded from a copy of the reference strategy, and ntp below is the
				// dialog's own object.
				ToolpathingStrategy mainToolData=tm.Strategy;

				DisplayForm.Art3D.m_CurrentView.FreezeCamera=true;
				DisplayForm.Cursor=Cursors.WaitCursor;
				Application.DoEvents();

				Material mat=Globals.GetWorkSheetMaterial(selection[0].SheetNumber);

				using(DynTemplateForm2 ntpDialog=new DynTemplateForm2(this, ToolpathDialogType.EditToolpath, null, m_pdataSet.SelectionAllLayers, mat.Name, mat.Thickness))
				{
					ntpDialog.CurrentStrategy=new ToolpathingStrategy(mainToolData);
					ntpDialog.Text=Properties.Settings.Default.FormReThreadmillTitle;
					ntpDialog.ThreadMilling=true;

					if(ntpDialog.ShowDialog()==DialogResult.OK)
					{
						Application.DoEvents();

						DisplayForm.Cursor=Cursors.WaitCursor;

						ToolpathingStrategy ntp=ntpDialog.CurrentStrategy;

						DisplayForm.Art3D.SuspendDisplayUpdate=true;
						m_pdataSet.EnableMutipleUndo();

						// A null or empty list means nothing to report. Otherwise each message
						// gets its own modal box before machining time is recalculated.
						List<String> errorMsgs=ToolPathingTool.ReThreadMillSelection(selection, ntp, m_pdataSet);

						m_pdataSet.DisableMutipleUndo();
						DisplayForm.Art3D.SuspendDisplayUpdate=false;

						if(errorMsgs!=null&&errorMsgs.Count>0)
						{
							foreach(String em in errorMsgs)
								MessageBoxEx.Show(em, Properties.Settings.Default.WarningDialogTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						}

						Execute(Properties.Settings.Default.CalcMachiningTime);

						DisplayForm.Cursor=Cursors.Default;
						DisplayForm.Art3D.CancelDisplayWorkerAndUpdateCritical();

						DisplayForm.Art3D.m_CurrentView.FreezeCameraOffDelayed();

						return;
					}
				}

				DisplayForm.Art3D.m_CurrentView.FreezeCamera=false;
			}
		}

		/// <summary>
		/// Unlike the other edit methods, there is no IsSelectionValidForOperation check, only an
		/// emptiness check. The caller's list is consumed: it is empty after the expansion loop
		/// below.
		/// </summary>
		void EditEngravings(List<Entity> selection)
		{
			if(selection.Count==0)
				return;

			ClearMode();

			Engraving engraving=null;

			List<string> incompatibilityErrors=new List<string>();

			List<Entity> debossEngravings=new List<ArtDataSet.Entity>();

			// Read before the loop because the loop empties the selection.
			Material mat=Globals.GetWorkSheetMaterial(selection[0].SheetNumber);

			// Expands complex shapes in place by replacing the head with its component shapes, so
			// nested complex shapes unfold too. For example, [G, A] with G = [B, C] becomes [B, C,
			// A], and debossEngravings ends as [B, C, A].
			while(selection.Count>0)
			{
				IComplexShape ics=selection[0] as IComplexShape;

				if(ics!=null)
				{
					selection.RemoveAt(0);
					selection.InsertRange(0, ics.ComponentShapes);

					continue;
				}

				else
				{
					debossEngravings.Add(selection[0]);
					selection.RemoveAt(0);
				}
			}

			foreach(Entity e in debossEngravings)
			{
				ClosedShape cs=e as ClosedShape;

				if(cs==null)
					continue;

				// Monitor.Enter with ref lockTaken lets the finally block release the shape's
				// toolpath lock only if it was actually acquired.
				bool lockTaken=false;
				object lockObj=cs.ToolPathLockObject;
				try
				{  
					Monitor.Enter(lockObj, ref lockTaken);

					// Fill indices listed as prefill by the shape's thread mills are skipped,
					// along with cleanup fills, so they never become the reference or raise a
					// warning.
					List<int> rtExPocketIdxs=cs.GetThreadMills().SelectMany(x => x.PrefillToolpathIndicies).ToList();
					for(int k=0;k<cs.FillCount();k++)
					{
						Engraving ie=cs.GetFill(k);

						if(ie.IsCleanupPass||rtExPocketIdxs.Contains(k))
							continue;

						if(engraving==null)
							engraving=ie;
						else if(!incompatibilityErrors.Contains(Properties.Settings.Default.WarningToolpathsHaveDifferentSettings)&&!AreToolPathStrategiesEqual(ie, engraving))
							incompatibilityErrors.Add(Properties.Settings.Default.WarningToolpathsHaveDifferentSettings);
					}
				}
				finally
				{
					if (lockTaken)
						Monitor.Exit(lockObj);
				}

				// Fills of each hole go through the same prefill and cleanup exclusions and are
				// compared against the same reference.
				foreach(ClosedShape h in cs.Holes)
				{
					List<int> rtExPocketIdxs=h.GetThreadMills().SelectMany(x => x.PrefillToolpathIndicies).ToList();
					for(int k=0;k<h.FillCount();k++)
					{
						Engraving ie=h.GetFill(k);

						if(ie.IsCleanupPass||rtExPocketIdxs.Contains(k))
							continue;

						if(engraving==null)
							engraving=ie;
						else if(!incompatibilityErrors.Contains(Properties.Settings.Default.WarningToolpathsHaveDifferentSettings)&&!AreToolPathStrategiesEqual(ie, engraving))
							incompatibilityErrors.Add(Properties.Settings.Default.WarningToolpathsHaveDifferentSettings);
					}	
				}
			}

			// No usable engraving means an early return. The selection list has already been
			// emptied by then.
			if(engraving==null)
				return;

			if(incompatibilityErrors.Count>0)
			{
				StringBuilder incMessage=new StringBuilder(Properties.Settings.Default.MessageRecalculatingWillOverwriteProperties);

				incMessage.Append(System.Environment.NewLine);

				foreach(string niErr in incompatibilityErrors)
				{
					incMessage.Append(niErr);
					incMessage.Append(System.Environment.NewLine);
				}

				incMessage.Append(Properties.Settings.Default.MessageContinueQuestion);

				if(MessageBoxEx.Show(incMessage.ToString(), Properties.Settings.Default.WarningDialogTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning)==System.Windows.Forms.DialogResult.Cancel)
					return;
			}

			DisplayForm.Art3D.m_CurrentView.FreezeCamera=true;
			DisplayForm.Cursor=Cursors.WaitCursor;
			Application.DoEvents();

			// The dialog type and the switch below come from the reference engraving's type. If
			// the selection mixes types, it shows only as the different-settings warning.
			using(DynEngravingForm rengravingDialog=new DynEngravingForm(this, engraving.Strategy.EngravingType, ToolpathDialogType.EditToolpath, null, m_pdataSet.SelectionAllLayers, mat.Name, mat.Thickness))
			{
				rengravingDialog.CurrentStrategy=new EngravingStrategy(engraving.Strategy);

				if(rengravingDialog.ShowDialog()==DialogResult.OK)
				{
					ValidateEngravingInlay(rengravingDialog.CurrentStrategy);
					Application.DoEvents();

					// Only Ordinary and DiamondCut are handled. Any other type reaches the default
					// throw after the user has pressed OK.
					switch(engraving.Strategy.EngravingType)
					{
						case EngravingType.Ordinary: // normal
						{
							// DoWork runs on a worker thread. It sets the culture, enables grouped
							// undo on the passed data set, synchronously invokes the busy-state
							// and message methods on MdiParent's thread, then prepares the
							// engraving from the dialog's strategy.
							BackgroundWorker ecoBackgroundClean=new BackgroundWorker();
							ecoBackgroundClean.WorkerSupportsCancellation = true;

							IProgressReporter wfo=ProgressReporter.LinkToBW(Properties.Settings.Default.ProgressReengraveTitle, ecoBackgroundClean);
							wfo.SetTitle(Properties.Settings.Default.ProgressReengraveTitle);
							wfo.SetDescription(Properties.Settings.Default.ProgressReengraveDescription);

							ecoBackgroundClean.DoWork  += (worker, e) =>
							{
								Globals.SetCulture();

								FillsWorkerParam fwp=(FillsWorkerParam)e.Argument;

								fwp.DataSet.EnableMutipleUndo();

								EngravingTool et=new EngravingTool(fwp.DataSet, (BackgroundWorker)worker);

								MdiParent.Invoke(new System.Threading.ThreadStart(delegate
								{
									BusyStateMethod.Invoke(MdiParent, new object[]{true});
									HostGetMethodTwelve.Invoke(MdiParent, new object[]{Properties.Settings.Default.MessageProcessingToolPaths});

								}));

								et.PrepareEngraving(fwp.EngravingDialog.CurrentStrategy);

								return;
							};

							// Handlers and WorkerReportsProgress are set before RunWorkerAsync.
							// BackgroundWorker.ReportProgress throws unless WorkerReportsProgress
							// is true.
							ecoBackgroundClean.RunWorkerCompleted +=new RunWorkerCompletedEventHandler(OnEngravingCompleted);
							ecoBackgroundClean.ProgressChanged +=new ProgressChangedEventHandler(ReportEngravingProgress);
							ecoBackgroundClean.WorkerReportsProgress=true;

							// Machining time is recalculated before the worker starts, and the UI
							// is disabled right after it is launched.
							Execute(Properties.Settings.Default.CalcMachiningTime);

							DisplayForm.Art3D.CancelDisplayWorkerAndUpdateNormal();
							ecoBackgroundClean.RunWorkerAsync(new FillsWorkerParam(m_pdataSet, DisplayForm, rengravingDialog));
							DisplayForm.Art3D.DisableUI();
							break;
						}

						// Same worker setup as Ordinary, with three differences. The reporter is
						// linked with a different title and then retitled, there is no SetCulture
						// call, and DoWork calls RemoveExistingToolPaths on a DiamondCut tool.
						case EngravingType.DiamondCut:
						{
							BackgroundWorker ecoBackgroundClean=new BackgroundWorker();
							ecoBackgroundClean.WorkerSupportsCancellation = true;

							IProgressReporter wfo=ProgressReporter.LinkToBW(Properties.Settings.Default.ProgressToolPathing, ecoBackgroundClean);
							wfo.SetTitle(Properties.Settings.Default.ProgressDiamondTitle);
							wfo.SetDescription(Properties.Settings.Default.ProgressReengraveDescription);

							ecoBackgroundClean.DoWork  += (worker, e) =>
							{
								FillsWorkerParam fwp=(FillsWorkerParam)e.Argument;

								fwp.DataSet.EnableMutipleUndo();

								DiamondCut dc=new DiamondCut(fwp.DataSet, (BackgroundWorker)worker);

								MdiParent.Invoke(new System.Threading.ThreadStart(delegate
								{
									BusyStateMethod.Invoke(MdiParent, new object[]{true});
									HostGetMethodTwelve.Invoke(MdiParent, new object[]{Properties.Settings.Default.MessageProcessingToolPaths});

								}));

								dc.RemoveExistingToolPaths(fwp.EngravingDialog.CurrentStrategy);

								return;
							};

							ecoBackgroundClean.RunWorkerCompleted +=new RunWorkerCompletedEventHandler(OnDiamondCutCompleted);
							ecoBackgroundClean.ProgressChanged +=new ProgressChangedEventHandler(ReportDiamondCutProgress);
							ecoBackgroundClean.WorkerReportsProgress=true;

							Execute(Properties.Settings.Default.CalcMachiningTime);

							DisplayForm.Art3D.CancelDisplayWorkerAndUpdateNormal();
							ecoBackgroundClean.RunWorkerAsync(new FillsWorkerParam(m_pdataSet,DisplayForm, rengravingDialog));
							DisplayForm.Art3D.DisableUI();
							break;
						}

						default:
						{

							throw new InvalidOperationException();
						}
					}

					// Returning here leaves the camera frozen while the worker runs.
					return;
				}

				DisplayForm.Art3D.m_CurrentView.FreezeCamera=false;
			}
		}

		/// <summary>
		/// Only tpA's cleanup flag short-circuits to equal. The type tests run in the order linear,
		/// engraving, thread mill, take the first match, and cast tpB to the same type, so both
		/// arguments must be the same kind of path. Any other type throws
		/// InvalidOperationException.
		/// </summary>
		bool AreToolPathStrategiesEqual(ToolPath tpA, ToolPath tpB)
		{
			if(tpA.IsCleanupPass)
				return true;

			LinearToolPath ltp=tpA as LinearToolPath;

			if(ltp!=null)
				return ToolpathingStrategy.EqualStrategies(ltp.Strategy, ((LinearToolPath)tpB).Strategy);

			Engraving ie=tpA as Engraving;

			if(ie!=null)
				return EngravingStrategy.EqualStrategies(ie.Strategy, ((Engraving)tpB).Strategy);

			ThreadMill tm=tpA as ThreadMill;

			if(tm!=null)
				return ToolpathingStrategy.EqualStrategies(tm.Strategy, ((ThreadMill)tpB).Strategy);

			throw new InvalidOperationException(Properties.Settings.Default.ExceptionIllegalToolPathTypeComparison);
        }

		/// <summary>
		/// Forwards the menu event to StartEngraving with the same sender and arguments.
		/// </summary>
		private void StartEngravingFromMenu(object sender, EventArgs e)
		{
			StartEngraving(sender, e);
		}
    }
}
