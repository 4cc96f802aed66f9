using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using System.Linq;
using Qios.DevSuite.Components;
using SettingsData;
using SettingsData.Engraving;
using ArtDataSet;
using ArtMessageBox;
using CaldaRen;
using ArtMathLibrary;
using ArtGeometry;
using ArtDisplay;
using ArtCollections;
using ArtControlLibrary;
using ArtTouch;

namespace ArtToolPath
{
    public partial class FormToolPath : Form
    { // FormToolpath (one of many)
        private void EngraveEntities(List<Entity> entities) {
            Entity entity;
            ClosedShape shape;
            Engraving engraving;
            List<string> warnings;
            List<Entity> flatEntities;
            IComplexShape complexShape;
            Material material;
            if (entities.Count == 0)
            {
                return;
            }
            aye();
            Engraving reference = null;
            warnings = new List<string>();
            ///// First step, for each entity in the selection, expand complex shape into its components (ungroup)
            flatEntities = new List<Entity>();
            // Read the material before the loop below empties the list. The guard above ensures
            // that entities[0] exists.
            material = Globals.GetWorkSheetMaterial(entities[0].SheetNumber);
            // This flattens the caller's list in place, and the list is empty afterwards.
            // Components are inserted at the front, so components that are themselves complex are
            // expanded on a later pass, and the original order is kept. For example, a group [G(A,
            // H(B, C)), D] becomes A, B, C, D.
            while (entities.Count > 0)
            {
                complexShape = entities[0] as IComplexShape;
                if (complexShape == null)
                {
                    flatEntities.Add(entities[0]);
                    entities.RemoveAt(0);
                }
                else
                {
                    // Remove the complex shape before inserting its components. Otherwise it would
                    // be seen again and expanded forever.
                    entities.RemoveAt(0);
                    entities.InsertRange(0, complexShape.ComponentShapes);
                }
            }
            ///// Second step, determine if there are any unstandard toolpaths
            foreach (Entity item in flatEntities)
            {
                entity = item;
                shape = entity as ClosedShape;
                if (shape == null)
                {
                    continue;
                }
                foreach (Engraving shapeEngraving in shape.Engravings) {
                    engraving = shapeEngraving;
                    // The first engraving found becomes the reference. Every later engraving is
                    // compared only against it, not against each other.
                    if (reference == null) {
                        reference = engraving;
                    } else if ((!warnings.Contains(ArtToolPath.Properties.Settings.Default.WarningToolpathsHaveDifferentSettings)) && (!AreStrategiesEqual(engraving, reference))) {
                        warnings.Add(ArtToolPath.Properties.Settings.Default.WarningToolpathsHaveDifferentSettings);
                    }
                }
                // Holes carry their own engravings, so they take part in the same comparison as
                // the outer shapes.
                foreach (ClosedShape hole in shape.Holes) {
                    foreach (Engraving holeEngraving in hole.Engravings) {
                        engraving = holeEngraving;
                        if (reference == null) {
                            reference = engraving;
                        } else if ((!warnings.Contains(ArtToolPath.Properties.Settings.Default.WarningToolpathsHaveDifferentSettings)) && (!AreStrategiesEqual(engraving, reference))) {
                            warnings.Add(ArtToolPath.Properties.Settings.Default.WarningToolpathsHaveDifferentSettings);
                        }
                    }
                }
            }
            // If no closed shape carries an engraving, there is nothing to edit, and no dialog is
            // shown.
            if (reference == null)
            {
                return;
            }
            ///// Third step, give a chance to cancel if uh-oh
            {
                // With mixed settings, the user may cancel here. Going on applies one strategy,
                // based on the reference, to all of them.
                if (warnings.Count > 0)
                {
                    StringBuilder message = new StringBuilder(StringLookup.fl(1654185812));
                    message.Append(Environment.NewLine);
                    foreach (string warning in warnings)
                    {
                        message.Append(warning);
                        message.Append(Environment.NewLine);
                    }
                    message.Append(StringLookup.fl(1654185728));
                    if (MessageBoxEx.Show(message.ToString(), StringLookup.fl(1654162718), MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
                    {
                        return;
                    }
                }
                // The camera stays frozen while the dialog is open and while the worker runs. It
                // is released here only if the dialog is not confirmed. Otherwise the completion
                // handler releases it.
                DisplayForm.Art3D.m_CurrentView.FreezeCamera = true;
                DisplayForm.Cursor = Cursors.WaitCursor;
                Application.DoEvents();
                {
                    // The dialog opens in edit mode with the reference's engraving type. That type
                    // also chooses the worker branch below.
                    DynEngravingForm dialog = new DynEngravingForm(this, reference.Strategy.EngravingType, ToolpathDialogType.EditToolpath, null, m_pdataSet.SelectionAllLayers, material.Name, material.Thickness);
                    {
                        {
                            {
                                {
                                    try
                                    {
                                        // Give the dialog a new strategy built from the
                                        // reference's strategy instead of the reference's own
                                        // object.
                                        dialog.CurrentStrategy = new EngravingStrategy(reference.Strategy);
                                        if (dialog.ShowDialog() == DialogResult.OK)
                                        {
                                            WarnIfEngravingInlayTooWide(dialog.CurrentStrategy);
                                            Application.DoEvents();
                                            switch (reference.Strategy.EngravingType)
                                            {
                                                case EngravingType.Hatch:
                                                    {
                                                        BackgroundWorker hatchWorker = new BackgroundWorker();
                                                        IProgressReporter hatchReporter = ProgressReporter.LinkToBW(StringLookup.fl(1654182273), hatchWorker);
                                                        hatchReporter.SetTitle(StringLookup.fl(1654182294));
                                                        hatchReporter.SetDescription(StringLookup.fl(1654182321));
                                                        hatchWorker.DoWork += new DoWorkEventHandler(OnEngraveDoWork);
                                                        hatchWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(OnEngraveCompleted);
                                                        hatchWorker.ProgressChanged += new ProgressChangedEventHandler(ReportEngraveProgress);
                                                        hatchWorker.WorkerReportsProgress = true;
                                                        Execute(StringLookup.fl(1654164863));
                                                        // Stop any running display update before the worker
                                                        // starts to change the data set.
                                                        DisplayForm.Art3D.CancelDisplayWorkerAndUpdateNormal();
                                                        hatchWorker.RunWorkerAsync(new FillsWorkerParam(m_pdataSet, DisplayForm, dialog));
                                                        // The UI stays disabled until OnEngraveCompleted or
                                                        // OnDiamondCutCompleted calls EnableUI.
                                                        DisplayForm.Art3D.DisableUI();
                                                    }
                                                    break;
                                                case EngravingType.DiamondCut:
                                                    {
                                                        BackgroundWorker diamondWorker = new BackgroundWorker();
                                                        IProgressReporter diamondReporter = ProgressReporter.LinkToBW(StringLookup.fl(1654182234), diamondWorker);
                                                        diamondReporter.SetTitle(StringLookup.fl(1654182241));
                                                        diamondReporter.SetDescription(StringLookup.fl(1654182321));
                                                        diamondWorker.DoWork += (workSender, workArgs) =>
                                                        {
                                                            FillsWorkerParam param = (FillsWorkerParam)workArgs.Argument;
                                                            // Multiple undo is enabled on the worker before any
                                                            // change is made. The completion handler turns it
                                                            // off again.
                                                            param.DataSet.EnableMutipleUndo();
                                                            DiamondCut diamondCut = new DiamondCut(param.DataSet, (BackgroundWorker)workSender);
                                                            // Invoke is synchronous, so the busy state and
                                                            // status are shown on the parent before the
                                                            // engraving starts.
                                                            MdiParent.Invoke(new ThreadStart(() =>
                                                            {
                                                                SetBusyMethod.Invoke(MdiParent, new object[] { true });
                                                                SetStatusMethod.Invoke(MdiParent, new object[] { StringLookup.fl(1654182710) });
                                                            }));
                                                            // In edit mode, diamond cuts call ResetAndEngrave,
                                                            // while new diamond cuts call EngraveSelection.
                                                            diamondCut.ResetAndEngrave(param.EngravingDialog.CurrentStrategy);
                                                        };
                                                        diamondWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(OnDiamondCutCompleted);
                                                        diamondWorker.ProgressChanged += new ProgressChangedEventHandler(ReportDiamondProgress);
                                                        diamondWorker.WorkerReportsProgress = true;
                                                        Execute(StringLookup.fl(1654164863));
                                                        DisplayForm.Art3D.CancelDisplayWorkerAndUpdateNormal();
                                                        diamondWorker.RunWorkerAsync(new FillsWorkerParam(m_pdataSet, DisplayForm, dialog));
                                                        DisplayForm.Art3D.DisableUI();
                                                    }
                                                    break;
                                                // Only Hatch and DiamondCut engravings can be edited
                                                // here. Any other type throws before a worker is
                                                // created.
                                                default: throw new InvalidOperationException();
                                            }
                                            // Returning here skips the camera release below. The
                                            // completion handler releases it later with a delay.
                                            return;
                                        }
                                    }
                                    finally {
                                        dialog.Dispose();
                                    }
                                    DisplayForm.Art3D.m_CurrentView.FreezeCamera = false;
                                }
                            }
                        }
                    }
                }
            }
        }
        private bool AreStrategiesEqual(ToolPath first, ToolPath second) {
            // A cleanup pass counts as matching any strategy. Only the first argument's flag is
            // checked.
            if (first.IsCleanupPass)
            {
                return true;
            }
            // The type of the first argument chooses the comparison. The second argument must be
            // of the same type, or the cast throws InvalidCastException.
            if (first is LinearToolPath)
            {
                return (SettingsData.Toolpathing.ToolpathingStrategy.EqualStrategies(((LinearToolPath)first).Strategy, ((LinearToolPath)second).Strategy));
            }
            return (EngravingStrategy.EqualStrategies(((Engraving)first).Strategy, ((Engraving)second).Strategy));
        }
        private void OnEngraveClick(object sender, EventArgs e) {
            EngraveSelectedShapes(sender, e);
        }
        private void EngraveSelectedShapes(object sender, EventArgs e) {
            Entity entity;
            SimpleText text;
            if (m_pdataSet.IsSelectionValidForOperation(EntityOperationType.MakeEngraving, true, StringLookup.fl(1654173068)))
            {
                bool hasClosedShapes = false;
                // Stop at the first closed shape, or at the first text that contains closed
                // shapes. One is enough to go on.
                foreach (Entity item in m_pdataSet.Selection)
                {
                    entity = item;
                    if (entity is ClosedShape)
                    {
                        hasClosedShapes = true;
                        break;
                    }
                    if (entity is SimpleText)
                    {
                        text = entity as SimpleText;
                        if (text.HasClosedShapes)
                        {
                            hasClosedShapes = true;
                            break;
                        }
                    }
                }
                if (hasClosedShapes)
                {
                    // When IsSelectionNested is true, the user must confirm with Yes. No cancels
                    // before the camera is frozen or a dialog is created.
                    if(IsSelectionNested() && (MessageBoxEx.Show(StringLookup.fl(1654182169), StringLookup.fl(1654162718), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No))
                    {
                        return;
                    }
                    DisplayForm.Art3D.m_CurrentView.FreezeCamera = true;
                    DisplayForm.Cursor = Cursors.WaitCursor;
                    Application.DoEvents();
                    // The material, and so the thickness passed to the dialog, comes from the
                    // sheet of the first selected entity only.
                    Material material = Globals.GetWorkSheetMaterial(m_pdataSet.Selection[0].SheetNumber);
                    DynEngravingForm dialog = new DynEngravingForm(this, EngravingType.Hatch, ToolpathDialogType.Normal, null, m_pdataSet.SelectionAllLayers, material.Name, material.Thickness);
                    try
                    {
                        if (dialog.ShowDialog() == DialogResult.OK)
                        {
                            WarnIfEngravingInlayTooWide(dialog.CurrentStrategy);
                            Application.DoEvents();
                            {
                                BackgroundWorker worker = new BackgroundWorker();
                                IProgressReporter reporter = ProgressReporter.LinkToBW(StringLookup.fl(1654182038), worker);
                                // New hatch engraving is the only operation here whose progress
                                // reporter allows cancelling.
                                reporter.CancelEnabled = true;
                                reporter.SetTitle(StringLookup.fl(1654182052));
                                reporter.SetDescription(StringLookup.fl(1654182321));
                                worker.DoWork += (workSender, workArgs) =>
                                {
                                    // The culture is set on the worker thread itself, before any
                                    // work that could depend on number or text formatting.
                                    SettingsData.Globals.SetCulture();
                                    FillsWorkerParam param = (FillsWorkerParam)workArgs.Argument;
                                    param.DataSet.EnableMutipleUndo();
                                    EngravingTool tool = new EngravingTool(param.DataSet, (BackgroundWorker)workSender);
                                    MdiParent.Invoke(new ThreadStart(() =>
                                    {
                                        SetBusyMethod.Invoke(MdiParent, new object[] { true });
                                        SetStatusMethod.Invoke(MdiParent, new object[] { StringLookup.fl(1654182710) });
                                    }));
                                    tool.EngraveSelection(param.EngravingDialog.CurrentStrategy);
                                };
                                worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(OnEngraveCompleted);
                                worker.ProgressChanged += new ProgressChangedEventHandler(ReportEngraveProgress);
                                worker.WorkerReportsProgress = true;
                                // Stop any running display update before the worker starts to
                                // change the data set.
                                DisplayForm.Art3D.CancelDisplayWorkerAndUpdateNormal();
                                worker.RunWorkerAsync(new FillsWorkerParam(m_pdataSet, DisplayForm, dialog));
                                // The UI stays disabled until OnEngraveCompleted calls EnableUI.
                                DisplayForm.Art3D.DisableUI();
                                // Returning here keeps the camera frozen. OnEngraveCompleted
                                // releases it after the work ends.
                                return;
                            }
                        }
                    }
                    finally
                    {
                        dialog.Dispose();
                    }
                    // This is reached only when the dialog was not confirmed with OK.
                    DisplayForm.Art3D.m_CurrentView.FreezeCamera = false;
                }
            }
        }
        private void ReportEngraveProgress(object sender, ProgressChangedEventArgs e) {
            // Progress is wrapped in a state object and run on the parent's thread, because the
            // parent's controls must be updated from that thread.
            EngraveProgressState state = new EngraveProgressState();
            state.ProgressArgs = e;
            state.Owner = this;
            MdiParent.Invoke(new ThreadStart(state.bfc));
        }
        private void OnEngraveDoWork(object sender, DoWorkEventArgs e) {
            Globals.SetCulture();
            FillsWorkerParam param = (FillsWorkerParam)e.Argument;
            param.DataSet.EnableMutipleUndo();
            EngravingTool tool = new EngravingTool(param.DataSet, (BackgroundWorker)sender);
            MdiParent.Invoke(new ThreadStart(() =>
            {
                SetBusyMethod.Invoke(MdiParent, new object[] { true });
                SetStatusMethod.Invoke(MdiParent, new object[] { StringLookup.fl(1654182710) });
            }));
            tool.EngraveSelectedEntities(param.EngravingDialog.CurrentStrategy);
        }
        private void OnEngraveCompleted(object sender, RunWorkerCompletedEventArgs e) {
            MdiParent.Invoke(new ThreadStart(beo)); // to insure MdiParent invoking doesn't go through after this point.
            // Multiple undo is turned off only after the worker has finished. It was turned on in
            // DoWork.
            m_pdataSet.DisableMutipleUndo();
            DisplayForm.Art3D.EnableUI();
            // The display is refreshed only after the UI is enabled again, so the new toolpaths
            // are shown.
            DisplayForm.Art3D.CancelDisplayWorkerAndUpdateCritical();
            // The camera is released with a delay, unlike the immediate release used when the
            // dialog is cancelled.
            DisplayForm.Art3D.m_CurrentView.FreezeCameraOffDelayed();
        }
        private bool HasNestedShapes() {
            Entity entity;
            ClosedShape shape;
            foreach (Entity item in m_pdataSet.Selection)
            {
                entity = item;
                shape = entity as ClosedShape;
                if (shape == null)
                {
                    continue;
                }
                // A shape that is not an outside shape means that the selection holds nested
                // geometry.
                if (!shape.IsOutsideShape)
                {
                    return true;
                }
                // The first hole found is enough, so the holes are not counted.
                if (shape.Holes.GetEnumerator().MoveNext())
                {
                    return true;
                }
            }
            return false;
        }
        private bool IsSelectionNested() {
            return HasNestedShapes();
        }
        private bool HasEngravings(ClosedShape shape) {
            return shape.Engravings.Count > 0;
        }
        private void OnMachineSettingsClick(object sender, EventArgs e) {
            using (DynMachineSettings dr = new DynMachineSettings()) {
                dr.ShowDialog();
            }
        }
        private void EnsureMachineConfiguration() {
            // The settings dialog opens only when no machine configuration is stored. An empty
            // string counts as none.
            if (string.IsNullOrEmpty(ArtToolPath.Properties.Settings.Default.CurrentMachineConfiguration))
            {
                // The argument true opens the settings dialog in a different mode from the one
                // used by OnMachineSettingsClick.
                using (DynMachineSettings dr = new DynMachineSettings(true))
                {
                    dr.ShowDialog();
                }
            }
        }
        private void OnMillClick(object sender, EventArgs e) {
            // The selection must be valid for CloseClosable before the command runs. Otherwise
            // nothing is executed.
            if (m_pdataSet.IsSelectionValidForOperation(EntityOperationType.CloseClosable, true, StringLookup.fl(1654181957)))
            {
                Execute(StringLookup.fl(1654181971));
            }
        }
        private void OnPrepareClick(object sender, EventArgs e) {
            if (m_pdataSet.IsSelectionValidForOperation(EntityOperationType.CloseClosable, true, StringLookup.fl(1654182009)))
            {
                // Prepare calls aye before executing its command, while Mill does not.
                aye();
                Execute(StringLookup.fl(1654181890));
            }
        }
        private void OnDiamondCutClick(object sender, EventArgs e) {
            Entity entity;
            SimpleText text;
            if (m_pdataSet.IsSelectionValidForOperation(EntityOperationType.MakeEngraving, true, StringLookup.fl(1654173068)))
            {
                bool hasClosedShapes = false;
                foreach (Entity item in m_pdataSet.Selection)
                {
                    entity = item;
                    if (entity is ClosedShape)
                    {
                        hasClosedShapes = true;
                        break;
                    }
                    if (entity is SimpleText)
                    {
                        text = entity as SimpleText;
                        if (text.HasClosedShapes)
                        {
                            hasClosedShapes = true;
                            break;
                        }
                    }
                }
                if (hasClosedShapes)
                {
                    // As for hatch engraving, No cancels before the camera is frozen or a dialog
                    // is created.
                    if (IsSelectionNested() && (MessageBoxEx.Show(StringLookup.fl(1654181948), StringLookup.fl(1654162718), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No))
                    {
                        return;
                    }
                    DisplayForm.Art3D.m_CurrentView.FreezeCamera = true;
                    DisplayForm.Cursor = Cursors.WaitCursor;
                    Application.DoEvents();
                    // The material comes from the sheet of the first selected entity only.
                    Material material = Globals.GetWorkSheetMaterial(m_pdataSet.Selection[0].SheetNumber);
                    DynEngravingForm dialog = new DynEngravingForm(this, EngravingType.DiamondCut, ToolpathDialogType.Normal, null, m_pdataSet.SelectionAllLayers, material.Name, material.Thickness);
                    try
                    {
                        if (dialog.ShowDialog() == DialogResult.OK)
                        {
                            WarnIfEngravingInlayTooWide(dialog.CurrentStrategy);
                            Application.DoEvents();
                            {
                                BackgroundWorker worker = new BackgroundWorker();
                                IProgressReporter reporter = ProgressReporter.LinkToBW(StringLookup.fl(1654182835), worker);
                                reporter.SetTitle(StringLookup.fl(1654182751));
                                reporter.SetDescription(StringLookup.fl(1654182321));
                                worker.DoWork += (workSender, workArgs) =>
                                {
                                    Globals.SetCulture();
                                    FillsWorkerParam param = (FillsWorkerParam)workArgs.Argument;
                                    param.DataSet.EnableMutipleUndo();
                                    DiamondCut diamondCut = new DiamondCut(param.DataSet, (BackgroundWorker)workSender);
                                    MdiParent.Invoke(new ThreadStart(() =>
                                    {
                                        SetBusyMethod.Invoke(MdiParent, new object[] { true });
                                        SetStatusMethod.Invoke(MdiParent, new object[] { StringLookup.fl(1654182710) });
                                    }));
                                    // New diamond cuts call EngraveSelection, while editing
                                    // existing ones calls ResetAndEngrave.
                                    diamondCut.EngraveSelection(param.EngravingDialog.CurrentStrategy);
                                };
                                worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(OnDiamondCutCompleted);
                                worker.ProgressChanged += new ProgressChangedEventHandler(ReportDiamondProgress);
                                worker.WorkerReportsProgress = true;
                                DisplayForm.Art3D.CancelDisplayWorkerAndUpdateNormal();
                                worker.RunWorkerAsync(new FillsWorkerParam(m_pdataSet, DisplayForm, dialog));
                                DisplayForm.Art3D.DisableUI();
                                // Returning here keeps the camera frozen. OnDiamondCutCompleted
                                // releases it.
                                return;
                            }
                        }
                    }
                    finally
                    {
                        dialog.Dispose();
                    }
                    // This is reached only when the dialog was not confirmed with OK.
                    DisplayForm.Art3D.m_CurrentView.FreezeCamera = false;
                }
            }
        }
        private void ReportDiamondProgress(object sender, ProgressChangedEventArgs e) {
            DiamondProgressState state = new DiamondProgressState();
            state.ProgressArgs = e;
            state.Owner = this;
            MdiParent.Invoke(new ThreadStart(state.bff));
        }
        private void OnDiamondCutCompleted(object sender, RunWorkerCompletedEventArgs e) {
            MdiParent.Invoke(new ThreadStart(ber)); // to insure MdiParent invoking doesn't go through after this point.
            // Multiple undo is turned off only after the worker has finished. It was turned on in
            // DoWork.
            m_pdataSet.DisableMutipleUndo();
            DisplayForm.Art3D.EnableUI();
            // The display is refreshed only after the UI is enabled again, so the new diamond cuts
            // are shown.
            DisplayForm.Art3D.CancelDisplayWorkerAndUpdateCritical();
            DisplayForm.Art3D.m_CurrentView.FreezeCameraOffDelayed();
        }
    }
}
