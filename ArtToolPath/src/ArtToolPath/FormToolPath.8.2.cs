/*
 * Handles a worksheet change that alters material thickness under a shape by recomputing
 * depth-dependent toolpaths, and routes the form's ribbon button clicks to their handlers. The
 * database handler gathers every open contour and closed shape inside the moved entity and keeps
 * only those with a toolpath not measured from the reference material. It then re-toolpaths each
 * one and adds up the bridge and lead-in counts for a single warning pass. The small nested
 * classes hold an owner and event data so that one parameterless method can later run against
 * them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Qios.DevSuite.Components;
using Qios.DevSuite.Components.Ribbon;
using ArtDataSet;
using CaldaRen;
using ArtMessageBox;
using SettingsData;
using SettingsData.Toolpathing;

namespace ArtToolPath
{
	public partial class FormToolPath : Form
	{
		/// <summary>
		/// Returns early unless the change is a non-undo sheet move from a real previous sheet
		/// (number not zero) to a sheet whose material thickness differs.
		/// </summary>
		void EntityManager_DatabaseChangedEvent(object a, DatabaseChangedEventArgs e)
	    {
	        if (e.IsUndo)
	            return;
	        if (e.ChangeRecord.Type != ChangeType.SheetSet)
	            return;
	        if (e.ChangeRecord.PreviousSheetNumber == 0)
	            return;    // Can't do much...
	        if (Globals.GetWorkSheetMaterial(e.ChangeRecord.Entity.SheetNumber).Thickness ==
	            Globals.GetWorkSheetMaterial(e.ChangeRecord.PreviousSheetNumber).Thickness)
	            return;    // No thickness change...

	        // Runs once per qualifying move, before any re-toolpathing.
	        m_pdataSet.CheckMultipleStepEnabled();

	        List<ClosedShape> closedShapes = new List<ClosedShape>();
	        List<OpenContour> openContours = new List<OpenContour>();

	        // Splits the entity three ways: an open contour, a closed shape with its holes and
	        // open contours, or anything else cast to IComplexShape.
	        OpenContour oc = e.ChangeRecord.Entity as OpenContour;
	        if (oc != null)
	            openContours.Add(oc);
	        else
	        {
	            ClosedShape cs = e.ChangeRecord.Entity as ClosedShape;
	            if (cs != null)
	            {
	                closedShapes.Add(cs);
	                // Holes are added one level deep; their own Holes and OpenContours are not
	                // expanded here.
	                closedShapes.AddRange(cs.Holes);
	                openContours.AddRange(cs.OpenContours);
	            }
	            else
	            {
	                List<IComplexShape> complexShapes = new List<IComplexShape>();
	                // The cast assumes any entity that is neither contour nor closed shape
	                // implements IComplexShape; otherwise it throws InvalidCastException.
	                complexShapes.Add((IComplexShape)e.ChangeRecord.Entity);
	                // Works as a first-in queue, so nested complex shapes found among
	                // ComponentShapes are expanded breadth-first until none remain.
	                while (complexShapes.Count > 0)
	                {
	                    IComplexShape shape = complexShapes[0];
	                    complexShapes.RemoveAt(0);

	                    foreach (Entity ent in shape.ComponentShapes)
	                    {
	                        oc = ent as OpenContour;
	                        if (oc != null)
	                            openContours.Add(oc);
	                        else
	                        {
	                            ClosedShape cs2 = ent as ClosedShape;
	                            if (cs2 != null)
	                            {
	                                closedShapes.Add(cs2);
	                                closedShapes.AddRange(cs2.Holes);
	                                openContours.AddRange(cs2.OpenContours);
	                            }
	                            else
	                                complexShapes.Add((IComplexShape)ent);
	                        }
	                    }
	                }
	            }
	        }

            // Walks backward so RemoveAt never shifts an index that is still to be visited. A
            // contour is kept only if at least one raw toolpath is not measured from the reference
            // material; one whose paths all use ReferenceMaterial, or which has none, is dropped.
            for (int c = openContours.Count - 1; c >= 0; c--)
            {
                bool useDepthRef = false;
                foreach (LinearToolPath ltp in openContours[c].RawToolPaths)
                    if (ltp.Strategy.DepthReference != ToolpathingStrategy.DepthRelativeLocation.ReferenceMaterial)
                    {
                        useDepthRef = true;
                        break;
                    }
                if (!useDepthRef)
                    openContours.RemoveAt(c);
            }

            // Applies the same backward filter to closed shapes, using ToolPaths instead of
            // RawToolPaths.
            for (int c = closedShapes.Count - 1; c >= 0; c--)
            {
                bool useDepthRef = false;
                foreach (ClosedToolPath ctp in closedShapes[c].ToolPaths)
                    if (ctp.Strategy.DepthReference != ToolpathingStrategy.DepthRelativeLocation.ReferenceMaterial)
                    {
                        useDepthRef = true;
                        break;
                    }
                if (!useDepthRef)
                    closedShapes.RemoveAt(c);
            }

	        // new thickness
	        double newThickness = SettingsData.Globals.WorksheetManager.GetWorkSheetMaterial(e.ChangeRecord.Entity.SheetNumber).Thickness;
	        // The old and new thickness both come from the worksheet manager and are passed to
	        // RetoolpathForDepth as a pair.
	        double prevThickness = SettingsData.Globals.WorksheetManager.GetWorkSheetMaterial(e.ChangeRecord.PreviousSheetNumber).Thickness;

	        // Counts are summed across all shapes so warnings are raised once for the whole
	        // change, not per shape.
	        int totalBridges = 0;
	        int totalLeadins = 0;
	        foreach (OpenContour oc2 in openContours)
	        {
	            int numBridges;
	            int numLeadins;
				ToolPathingTool.RetoolpathForDepth(oc2, m_pdataSet, prevThickness, newThickness, out numBridges, out numLeadins);
	            totalBridges += numBridges;
	            totalLeadins += numLeadins;
	        }
	        foreach (ClosedShape cs2 in closedShapes)
	        {
	            int numBridges;
	            int numLeadins;
                ToolPathingTool.RetoolpathForDepth(cs2, m_pdataSet, prevThickness, newThickness, out numBridges, out numLeadins);
	            totalBridges += numBridges;
	            totalLeadins += numLeadins;
	        }

	        // Each returned warning is shown in its own modal box, one after another; a null or
	        // empty list shows nothing.
	        List<string> warnings = ToolPathingTool.BridgesAndLeadinsWarnings(totalBridges, totalLeadins);
            if (warnings != null && warnings.Count > 0)
            {
                foreach (string s in warnings)
                {
                    MessageBoxEx.Show(s, "Warning...", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
	    }

		/// <summary>
		/// These ribbon handlers pass sender and event args straight on to the matching form
		/// method.
		/// </summary>
		private void rbSelectionAction_Click(object sender, QCompositeEventArgs e)
		{
			OnSelectionActionClick(sender, e);
		}

		private void rbPrepare_Click(object sender, QCompositeEventArgs e)
		{
			OnPrepareClick(sender, e);
		}

		private void rbEngrave_Click(object sender, QCompositeEventArgs e)
		{
			EngraveSelectedShapes(sender, e);
		}

		private void rbDiamondCut_Click(object sender, QCompositeEventArgs e)
		{
			OnDiamondCutClick(sender, e);
		}

		private void rbMill_Click(object sender, QCompositeEventArgs e)
		{
			OnMillClick(sender, e);
		}

		private void rbSecondSelectionAction_Click(object sender, QCompositeEventArgs e)
		{
			OnSecondSelectionActionClick(sender, e);
		}

		private void rbToolpath_Click(object sender, QCompositeEventArgs e)
		{
			OnToolpathRequested(sender, e);
		}

		private void rbSelectionDelete_Click(object sender, QCompositeEventArgs e)
		{
			OnSelectionDeleteClick(sender, e);
		}

		private void rbSheetSecondary_Click(object sender, QCompositeEventArgs e)
		{
			OnSheetSecondaryClick(sender, e);
		}

		private void rbBridges_Click(object sender, QCompositeEventArgs e)
		{
			BeginBridgeSelection(sender, e);
		}

		private void rbLinks_Click(object sender, QCompositeEventArgs e)
		{
			BeginLinkSelection(sender, e);
		}

		private void rbSheetAction_Click(object sender, QCompositeEventArgs e)
		{
			OnSheetActionClick(sender, e);
		}

		void rbToggleTestLine_Click(object sender, QCompositeEventArgs e)
		{
			// The direct cast throws for a sender of another type, so the null check only guards
			// against a null sender.
			QRibbonItem ribButton = (QRibbonItem)sender;
			if (ribButton == null)
				return;
			
			// The button state is flipped by hand: a checked button becomes unchecked and sends
			// SHOW_TEST_LINES, an unchecked one becomes checked and sends HIDE_TEST_LINES.
			if (ribButton.Checked)
			{
				ribButton.Checked = false;
				avt.Invoke(MdiParent, new object[] { Resources.Strings.SHOW_TEST_LINES });
			}
			else
			{
				ribButton.Checked = true;
				avt.Invoke(MdiParent, new object[] { Resources.Strings.HIDE_TEST_LINES });
			}
		}

		void FormToolPath_Shown(object sender, EventArgs e)
		{
		}

		private void rbMachineSettings_Click(object sender, QCompositeEventArgs e)
		{
			OnMachineSettingsClick(sender, e);
		}

		private void rbToolDefaults_Click(object sender, QCompositeEventArgs e)
		{
			OpenToolDefaults(sender, e);
		}

		private void rbToolChanger_Click(object sender, QCompositeEventArgs e)
		{
			OpenToolChanger(sender, e);
		}

	    void EntityManager_AbortEvent(object sender, EventArgs e)
	    {
	    }

		private void rbSheetCutOrder_Click(object sender, QCompositeEventArgs e)
		{
			OnSheetCutOrderClick(sender, e);
		}

		private void rbSheetRowOrder_Click(object sender, QCompositeEventArgs e)
		{
			OnSheetRowOrderClick(sender, e);
		}

	    void ShowWorkingMessage()
	    {
	        // The message text is fetched from StringLookup by id, then passed to awa on the MDI
	        // parent.
	        awa.Invoke(MdiParent, new object[] { StringLookup.fl(1654182773) });
	    }

	    private void rAbortCalcs_Click(object sender)
	    {
	        axv.CancelAsync();
	    }

	    void DisableMDIControls()
	    {
	        // Sends false to avy and an empty string to awa on the MDI parent;
	        // ResetProgressDisplay below makes the same two calls.
	        avy.Invoke(MdiParent, new object[] { false });
	        awa.Invoke(MdiParent, new object[] { string.Empty });
	    }

	    void ResetProgressDisplay()
	    {
	        avy.Invoke(MdiParent, new object[] { false });
	        awa.Invoke(MdiParent, new object[] { string.Empty });
	    }

		/// <summary>
		/// Holds a template name so Matches can serve as a predicate over TemplateMapItem; names
		/// compare with exact, case-sensitive string equality.
		/// </summary>
		private sealed class TemplateNameFilter
		{
			public string TemplateName;

			public bool Matches(TemplateMapItem item)
			{
				return item.Name == TemplateName;
			}
		}

		/// <summary>
		/// Pairs a bridge form with a length limit so ClampBridgeLength can be attached as an event
		/// handler.
		/// </summary>
		private sealed class BridgeDialogState
		{
			public double MinLength;
			public DynAddBridgeForm BridgeForm;

			public void ClampBridgeLength(object sender, EventArgs e)
			{
				// Lowers the bridge length to MinLength whenever it is larger; for example, a 12
				// length with MinLength 8 becomes 8, while 5 is left alone.
				if (BridgeForm.Bridge.Length > MinLength)
					BridgeForm.Bridge.Length = MinLength;
			}
		}

		/// <summary>
		/// Captures the form and one progress event so the percentage can be pushed to the MDI
		/// parent later through cachedMethod11.
		/// </summary>
		private sealed class ProgressState
		{
			public FormToolPath Owner;
			public ProgressChangedEventArgs ProgressArgs;

			public void ReportProgressPercent()
			{
				Owner.cachedMethod11.Invoke(Owner.MdiParent, new object[] { ProgressArgs.ProgressPercentage });
			}
		}

		private sealed class EngraveProgressState
		{
			public FormToolPath Owner2;
			public ProgressChangedEventArgs ProgressArgs2;

			/// <summary>
			/// Sends "Calculating " plus the UserState text only when that text is non-empty, then
			/// always sends the percentage. The UserState cast assumes a string or null.
			/// </summary>
			public void UpdateProgressStatus()
			{
				string s = (string)ProgressArgs2.UserState;
				if (s != null && s.Length > 0)
				{
					Owner2.awa.Invoke(Owner2.MdiParent, new object[] { "Calculating " + s });
				}
				Owner2.cachedMethod11.Invoke(Owner2.MdiParent, new object[] { ProgressArgs2.ProgressPercentage });
			}
		}

		private sealed class DiamondProgressState
		{
			public FormToolPath Owner2;
			public ProgressChangedEventArgs ProgressArgs2;

			/// <summary>
			/// Matches UpdateProgressStatus step for step, kept in its own holder class.
			/// </summary>
			public void UpdateProgressStatusAlt()
			{
				string s = (string)ProgressArgs2.UserState;
				if (s != null && s.Length > 0)
				{
					Owner2.awa.Invoke(Owner2.MdiParent, new object[] { "Calculating " + s });
				}
				Owner2.cachedMethod11.Invoke(Owner2.MdiParent, new object[] { ProgressArgs2.ProgressPercentage });
			}
		}

		private sealed class TemplateBaseNameFilter
		{
			public string TemplateName;

			public bool Matches(TemplateMapItem item)
			{
				return item.Name == TemplateName;
			}
		}

		/// <summary>
		/// Carries the progress reporter, totals and reset directions needed to re-lead-in many
		/// entities one call at a time.
		/// </summary>
		private sealed class ReLeadinProgressContext
		{
			public IProgressReporter ProgressReporter;
			public int TotalCount;
			public int CompletedCount;
			public FormToolPath Owner;
			public LeadinResetDirs LeadinResetDirs;

			/// <summary>
			/// Each call resets one entity's lead-ins recursively, then counts it and reports. With
			/// TotalCount 5, the third call sets CompletedCount to 3, reports progress 3, and
			/// builds text from looked-up fragments around 3 and 5.
			/// </summary>
			public void ProcessEntity(Entity entity)
			{
				Owner.ResetLeadinsRecursive(entity, LeadinResetDirs);
				CompletedCount++;
				ProgressReporter.SetProgress(CompletedCount);
				ProgressReporter.SetProgressText(StringLookup.fl(1654174444) + CompletedCount + StringLookup.fl(1654174453) + TotalCount + StringLookup.fl(1654174349));
			}
		}
	}
}
