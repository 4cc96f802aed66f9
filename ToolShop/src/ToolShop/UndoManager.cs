using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Windows.Forms;
using CaldaRen;
using ArtControlLibrary;
using ArtDataSet;
using ArtGeometry;
using ArtManagedLibrary;
using ArtMessageBox;
using DataTools;
using IronPython.Hosting;
using IronPython.Runtime;
using Microsoft.Scripting;
using Microsoft.Scripting.Hosting;
using SettingsData;
using Entity = ArtDataSet.Entity;
using PointF = System.Drawing.PointF;
using Qios.DevSuite.Components;

namespace ToolShop {
	public partial class UndoManager {
		private ArtTSDataBase entityDatabase;
		private WorksheetManager worksheetManager;
		/// <summary>
		/// These are set between a buffer's UndoableActionStarted and UndoableActionFinished, so
		/// all changes seen in between are folded into one record at the finish.
		/// </summary>
		private bool isEntityDatabaseActionIncomplete;
		private bool isWorksheetManagerActionIncomplete;
		private bool incompleteEntityActionWasActioned;
		private bool incompleteWorksheetActionWasActioned;
		/// <summary>
		/// Undo history as groups, oldest first. Each group is one user-level undo and lists, in
		/// order, which buffer took a step. Every entry must match a step still held in that
		/// buffer, or Undo gets out of step.
		/// </summary>
		private List<List<UndoStepKind>> undoableActions = new List<List<UndoStepKind>>();
		/// <summary>
		/// This guard makes a call that arrives while a clear is underway return without clearing
		/// again.
		/// </summary>
		private bool clearUndoBuffersInProgress;

		private bool isMultipleStepEnabled;
		public bool IsMultipleStepEnabled
		{
			get
			{
				return this.isMultipleStepEnabled;
			}
		}

		private bool isNonUndoableActionStep;

		public UndoManager()
		{
		}
		public void SetDataBase(ArtTSDataBase database)
		{
			// Only the first database is wired up; later calls are ignored.
			if (this.entityDatabase != null)
				return;
			this.entityDatabase = database;
			entityDatabase.UndoableActionStarted += new EventHandler(entityDatabase_UndoableActionStarted);
			entityDatabase.UndoableActionFinished += new EventHandler(entityDatabase_UndoableActionFinished);
			entityDatabase.UndoBufferFullyCleared += new EventHandler(entityDatabase_UndoBufferFullyCleared);
			entityDatabase.UndoBufferPartiallyCleared += new EventHandler(entityDatabase_UndoBufferPartiallyCleared);
			entityDatabase.DataChanged += new EventHandler<DatabaseChangedEventArgs>(entityDatabase_DataChanged);
		}
		public void SetWorksheetManager(WorksheetManager worksheetManager)
		{
			this.worksheetManager = worksheetManager;
			this.worksheetManager.UndoableActionFinished += new EventHandler(worksheetManager_UndoableActionFinished);
			this.worksheetManager.UndoableActionStarted += new EventHandler(worksheetManager_UndoableActionStarted);
			this.worksheetManager.UndoBufferFullyCleared += new EventHandler(worksheetManager_UndoBufferFullyCleared);
			this.worksheetManager.UndoBufferPartiallyCleared += new EventHandler(worksheetManager_UndoBufferPartiallyCleared);
			this.worksheetManager.SheetPropertiesChanged += new EventHandler<SheetEventArgs>(worksheetManager_SheetPropertiesChanged);
			this.worksheetManager.WorksheetAddedOrDeleted += new EventHandler<SheetEventArgs>(worksheetManager_WorksheetAddedOrDeleted);
		}
		public void Undo()
		{
			if (undoableActions.Count == 0)
				return;
			List<UndoStepKind> list = undoableActions[undoableActions.Count - 1];
			if (isEntityDatabaseActionIncomplete && list.Contains(UndoStepKind.Database))
			{
				// The database refuses this undo with a message, so the whole group is kept.
				EntityDatabaseUndo();
				return;
			}
			undoableActions.RemoveAt(undoableActions.Count - 1);
			// Replay the group newest first, so each buffer undoes its own steps in the reverse of
			// the order they were recorded.
			for (int i = list.Count - 1; i >= 0; i--)
			{
				switch (list[i])
				{
					case UndoStepKind.Database:
						EntityDatabaseUndo();
						break;
					case UndoStepKind.WorkSheets:
						SheetsUndo();
						break;
				}
			}
		}
		public void EnableMutipleUndo()
		{
			// Groups do not nest; a second enable throws.
			if (isMultipleStepEnabled)
				throw new Exception(StringResources.GetString(1984277065));
			// This opens the group that AddRecord appends to while multi-step is on.
			undoableActions.Add(new List<UndoStepKind>());
			isMultipleStepEnabled = true;
		}
		public void DisableMutipleUndo()
		{
			if (!isMultipleStepEnabled)
				throw new Exception(StringResources.GetString(1984277023));
			// A group that recorded nothing is dropped, so Undo never pops an empty group.
			if (undoableActions[undoableActions.Count - 1].Count == 0)
			{
				undoableActions.RemoveAt(undoableActions.Count - 1);
			}
			isMultipleStepEnabled = false;
			// if any of the steps added weren't undoable we now need to clear the undo buffers.
			if (isNonUndoableActionStep)
			{
				isNonUndoableActionStep = false;
				ClearAllUndoBuffers();
			}
		}
		private void ClearAllUndoBuffers()
		{
			if (clearUndoBuffersInProgress)
				return;
			clearUndoBuffersInProgress = true;
			entityDatabase.ClearUndoBuffer(false);
			worksheetManager.ClearUndoBuffers(false);
			undoableActions.Clear();
			clearUndoBuffersInProgress = false;
		}
		private void AddRecord(UndoStepKind step)
		{
			if (isMultipleStepEnabled)
			{
				// While a group is open, every step joins it, so one Undo reverts them all.
				undoableActions[undoableActions.Count - 1].Add(step);
			}
			else
			{
				// Otherwise each step forms its own one-entry group.
				List<UndoStepKind> actionsStep = new List<UndoStepKind>();
				actionsStep.Add(step);
				undoableActions.Add(actionsStep);
			}
		}
		private void SheetsUndo()
		{
			this.worksheetManager.Undo();
		}
		private void worksheetManager_SheetPropertiesChanged(object sender, SheetEventArgs e)
		{
			ProcessWorksheetManagerSheetEvent(e);
		}
		private void worksheetManager_WorksheetAddedOrDeleted(object sender, SheetEventArgs e)
		{
			ProcessWorksheetManagerSheetEvent(e);
		}
		private void ProcessWorksheetManagerSheetEvent(SheetEventArgs e)
		{
			// ignore undo
			if (e.IsUndo)
				return;
			// Inside an action, only note that something changed. One record is added when the
			// action finishes, however many events arrived.
			if (isWorksheetManagerActionIncomplete)
			{
				incompleteWorksheetActionWasActioned = true;
				return;
			}
			else if (e.IsUndoable)
			{
				AddRecord(UndoStepKind.WorkSheets);
			}
			else
			{
				// A non-undoable change outside a group adds nothing and clears nothing.
				if (isMultipleStepEnabled)
				{
					// cannot undo complex actions, so we need to set a flag to tell us we 
					// need to clear the undo buffers at the end of the complex undo action if we increment
					// the multiple action buffer
					isNonUndoableActionStep = true;
				}
			}
		}
		private void worksheetManager_UndoBufferFullyCleared(object sender, EventArgs e)
		{
			// Keep both buffers aligned: when the sheet buffer empties, the entity buffer and the
			// group list are emptied too.
			entityDatabase.ClearUndoBuffer(false);
			undoableActions.Clear();
			if (isMultipleStepEnabled)
			{
				// Reopen the current group, because AddRecord indexes the last group while
				// multi-step is on and would throw on an empty list.
				undoableActions.Add(new List<UndoStepKind>());
			}
		}
		private void worksheetManager_UndoBufferPartiallyCleared(object sender, EventArgs e)
		{
			int undoableEntitySet = 0;
			int undoableOtherActions = 0;
			int keepSteps = 0;
			int keepEntityUndoSteps = 0;
			int keepWorkSheetActions = 0;
			// Example: groups [D], [W], [D,W] oldest first, with 1 worksheet step left. The newest
			// group gives D=1, W=1 and is kept. The next makes W=2 and stops the walk. Both
			// buffers are trimmed to 1 step and the two oldest groups are removed.
			for (int i = undoableActions.Count - 1; i >= 0; i--)
			{
				// ok loop over previous actions and sum up number of possible undoable steps
				for (int j = undoableActions[i].Count - 1; j >= 0; j--)
				{
					switch (undoableActions[i][j])
					{
						case UndoStepKind.Database:
							undoableEntitySet++;
							break;
						case UndoStepKind.WorkSheets:
							undoableOtherActions++;
							break;
						default:
							throw new NotImplementedException(StringResources.GetString(1984277231));
					}
				}
				// Stop at the first group whose worksheet steps, counted from the newest, exceed
				// what the worksheet buffer still holds. That group and all older ones are
				// dropped.
				if (undoableOtherActions > worksheetManager.NumUndoableSteps)
					break;
				// we still have that many undo steps, but we must make advances in the undo steps...
				keepEntityUndoSteps = undoableEntitySet;
				keepWorkSheetActions = undoableOtherActions;
				keepSteps++;
			}
			// all of the undoable actions can be done with the existing buffers. We do not need to clear the buffers
			if (keepSteps == undoableActions.Count)
				return;
			// we need to clear some buffers
			if (keepEntityUndoSteps < entityDatabase.NumUndoableSteps)
				entityDatabase.ClearUndoBufferMaxCompoundSteps(keepEntityUndoSteps, false);
			// Trim each buffer to the steps the kept groups need, so no buffer holds undo steps
			// that no group points at.
			if (keepWorkSheetActions < worksheetManager.NumUndoableSteps)
				worksheetManager.ClearUndoBufferMaxCompoundSteps(keepWorkSheetActions, false);
			// remove the steps we need to
			undoableActions.RemoveRange(0, undoableActions.Count - keepSteps);
			if (isMultipleStepEnabled && undoableActions.Count == 0)
			{
				undoableActions.Add(new List<UndoStepKind>());
			}
		}
		private void worksheetManager_UndoableActionStarted(object sender, EventArgs e)
		{
			isWorksheetManagerActionIncomplete = true;
		}
		private void worksheetManager_UndoableActionFinished(object sender, EventArgs e)
		{
			isWorksheetManagerActionIncomplete = false;
			if (incompleteWorksheetActionWasActioned)
			{
				this.AddRecord(UndoStepKind.WorkSheets);
				incompleteWorksheetActionWasActioned = false;
			}
		}
		private void EntityDatabaseUndo()
		{
			// An undo that arrives during an unfinished database action is refused with a message
			// instead of reaching the database.
			if (isEntityDatabaseActionIncomplete)
			{
				MessageBoxEx.Show(StringResources.GetString(1984277210), StringResources.GetString(1984277126), MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			entityDatabase.Undo();
		}
		private void entityDatabase_UndoableActionStarted(object sender, EventArgs e)
		{
			isEntityDatabaseActionIncomplete = true;
		}
		private void entityDatabase_UndoableActionFinished(object sender, EventArgs e)
		{
			isEntityDatabaseActionIncomplete = false;
			if (incompleteEntityActionWasActioned)
			{
				this.AddRecord(UndoStepKind.Database);
				incompleteEntityActionWasActioned = false;
			}
		}
		private void entityDatabase_DataChanged(object sender, DatabaseChangedEventArgs e)
		{
			// ignore undo, node re-sorting and layer redraws
			if (e.IsUndo || e.ChangeRecord.Type == ChangeType.ReSortNodes || e.ChangeRecord.Type == ChangeType.RedrawLayer)
				return;
			// If we are currently in the process of an undoable action, we need to keep track
			// of the fact that something changed and record it when the action finishes.
			if (isEntityDatabaseActionIncomplete)
			{
				incompleteEntityActionWasActioned = true;
				return;
			}
			AddRecord(UndoStepKind.Database);
		}
		private void entityDatabase_UndoBufferFullyCleared(object sender, EventArgs e)
		{
			// Mirror of the worksheet handler: an emptied entity buffer empties the sheet buffers
			// and the group list.
			this.worksheetManager.ClearUndoBuffers(false);
			this.undoableActions.Clear();
			if (isMultipleStepEnabled)
			{
				undoableActions.Add(new List<UndoStepKind>());
			}
		}
		private void entityDatabase_UndoBufferPartiallyCleared(object sender, EventArgs e)
		{
			int undoableEntitySet = 0;
			int undoableOtherActions = 0;
			int keepSteps = 0;
			int keepEntityUndoSteps = 0;
			int keepWorkSheetActions = 0;
			for (int i = undoableActions.Count - 1; i >= 0; i--)
			{
				// ok loop over previous actions and sum up number of possible undoable steps
				for (int j = undoableActions[i].Count - 1; j >= 0; j--)
				{
					switch (undoableActions[i][j])
					{
						case UndoStepKind.Database:
							undoableEntitySet++;
							break;
						case UndoStepKind.WorkSheets:
							undoableOtherActions++;
							break;
						default:
							throw new NotImplementedException(StringResources.GetString(1984277231));
					}
				}
				// Same trim as the worksheet handler, but the limit is the entity buffer's
				// remaining step count.
				if (undoableEntitySet > entityDatabase.NumUndoableSteps)
					break;
				// we still have that many undo steps, but we must make advances in the undo steps...
				keepEntityUndoSteps = undoableEntitySet;
				keepWorkSheetActions = undoableOtherActions;
				keepSteps++;
			}
			// all of the undoable actions can be done with the existing buffers. We do not need to clear the buffers
			if (keepSteps == undoableActions.Count)
				return;
			// we need to clear some buffers
			if (keepEntityUndoSteps < entityDatabase.NumUndoableSteps)
				entityDatabase.ClearUndoBufferMaxCompoundSteps(keepEntityUndoSteps, false);
			if (keepWorkSheetActions < worksheetManager.NumUndoableSteps)
				worksheetManager.ClearUndoBufferMaxCompoundSteps(keepWorkSheetActions, false);
			// remove the steps we need to
			undoableActions.RemoveRange(0, undoableActions.Count - keepSteps);
			if (isMultipleStepEnabled && undoableActions.Count == 0)
			{
				undoableActions.Add(new List<UndoStepKind>());
			}
		}
	}
}
