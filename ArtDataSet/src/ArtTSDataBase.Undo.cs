using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace ArtDataSet
{
    /// <summary>
    /// Undo buffer and change events. Each edit is one step, and the edits made between
    /// EnableMutipleUndo and DisableMutipleUndo form one compound step; Undo takes back the
    /// newest step, its edits newest first. Each edit raises DataChanged, each undone edit raises
    /// it again with IsUndo set.
    /// </summary>
    public partial class ArtTSDataBase
    {
        private class UndoEntry
        {
            public ChangeRecord Record;
            public Action Revert;
        }

        /// <summary>
        /// One list per step, oldest first. While a compound step is open, its list is the last one
        /// and may still be empty.
        /// </summary>
        private List<List<UndoEntry>> undoSteps = new List<List<UndoEntry>>();
        private bool multipleStepEnabled;

        /// <summary>
        /// Adding and removing handlers is serialized. Raising the event is not.
        /// </summary>
        [method: MethodImpl(MethodImplOptions.Synchronized)]
        public event EventHandler<DatabaseChangedEventArgs> DataChanged;
        public event EventHandler UndoableActionStarted;
        public event EventHandler UndoableActionFinished;
        public event EventHandler UndoBufferFullyCleared;
        public event EventHandler UndoBufferPartiallyCleared;

        private void OnDataChanged(ChangeRecord record, bool isUndo)
        {
            // Reading the delegate once keeps the null check and the call on the same delegate.
            EventHandler<DatabaseChangedEventArgs> handler = DataChanged;
            if (handler != null)
            {
                DatabaseChangedEventArgs args = new DatabaseChangedEventArgs();
                args.ChangeRecord = record;
                args.IsUndo = isUndo;
                handler(this, args);
            }
        }

        private static void Raise(EventHandler handler, object sender)
        {
            if (handler != null)
                handler(sender, EventArgs.Empty);
        }

        /// <summary>
        /// Keeps the edit for undo and tells the listeners.
        /// </summary>
        private void Record(ChangeRecord record, Action revert)
        {
            UndoEntry entry = new UndoEntry();
            entry.Record = record;
            entry.Revert = revert;
            // EnableMutipleUndo, and ClearUndoBuffer while a step is open, both leave a list at
            // the end, so an open step always has a list to append to.
            if (multipleStepEnabled)
                undoSteps[undoSteps.Count - 1].Add(entry);
            else
                undoSteps.Add(new List<UndoEntry> { entry });
            OnDataChanged(record, false);
        }

        public bool IsMultipleStepEnabled
        {
            get { return multipleStepEnabled; }
        }

        /// <summary>
        /// Number of steps Undo can take back; an open compound step counts once it holds edits.
        /// </summary>
        public int NumUndoableSteps
        {
            get
            {
                int count = undoSteps.Count;
                // An open compound step with no edits yet is not counted. For example, two closed
                // steps plus an empty open one give 2.
                if (multipleStepEnabled && count > 0 && undoSteps[count - 1].Count == 0)
                    count--;
                return count;
            }
        }

        public void EnableMutipleUndo()
        {
            // Compound steps do not nest.
            if (multipleStepEnabled)
                throw new InvalidOperationException("Attempting to enable multiple undos when they are already enabled");
            undoSteps.Add(new List<UndoEntry>());
            multipleStepEnabled = true;
            Raise(UndoableActionStarted, this);
        }

        public void DisableMutipleUndo()
        {
            if (!multipleStepEnabled)
                throw new InvalidOperationException("Attempting to disable multiple undos when they are not enabled.");
            // A compound step with no edits is dropped, so it never becomes an undo step that
            // changes nothing.
            if (undoSteps[undoSteps.Count - 1].Count == 0)
                undoSteps.RemoveAt(undoSteps.Count - 1);
            multipleStepEnabled = false;
            Raise(UndoableActionFinished, this);
        }

        /// <summary>
        /// Edits made now cannot join the step being reported unless a compound step is open;
        /// without one, the undo buffer is cleared, as such a step could not be undone whole.
        /// </summary>
        public void CheckMultipleStepEnabled()
        {
            if (!multipleStepEnabled)
                ClearUndoBuffer(true);
        }

        public void Undo()
        {
            if (multipleStepEnabled)
                throw new InvalidOperationException("Need to end multiple undo blocks before attempting to actually undo individual steps.");
            if (undoSteps.Count == 0)
                throw new InvalidOperationException("There are no remaining actions to undo.");
            List<UndoEntry> step = undoSteps[undoSteps.Count - 1];
            // The step is taken off the buffer before any of its reverts run.
            undoSteps.RemoveAt(undoSteps.Count - 1);
            // Reverting newest first means each revert finds the state exactly as its edit left
            // it.
            for (int i = step.Count - 1; i >= 0; i--)
            {
                step[i].Revert();
                OnDataChanged(step[i].Record, true);
            }
        }

        public void ClearUndoBuffer(bool raiseEvent = true)
        {
            undoSteps.Clear();
            // An open compound step keeps an empty list, so later edits still join it.
            if (multipleStepEnabled)
                undoSteps.Add(new List<UndoEntry>());
            if (raiseEvent)
                Raise(UndoBufferFullyCleared, this);
        }

        /// <summary>
        /// Keeps only the newest maxSteps steps.
        /// </summary>
        public void ClearUndoBufferMaxCompoundSteps(int maxSteps, bool raiseEvent = true)
        {
            if (maxSteps >= NumUndoableSteps)
                return;
            // RemoveRange(0, ...) drops the oldest steps. With 5 steps and maxSteps 2, it removes
            // 3. An empty open list is left out of the count, so it stays at the end.
            undoSteps.RemoveRange(0, NumUndoableSteps - maxSteps);
            if (raiseEvent)
                Raise(UndoBufferPartiallyCleared, this);
        }

        /// <summary>
        /// Closes an open compound step and empties the undo buffer.
        /// </summary>
        public void ResetUndo()
        {
            // The step is closed first, so the cleared buffer holds no leftover empty list.
            if (multipleStepEnabled)
                DisableMutipleUndo();
            ClearUndoBuffer(true);
        }

        #region State kept for undo

        /// <summary>
        /// The drawing-wide lists, to put back when an edit that changed them is undone.
        /// </summary>
        private class Snapshot
        {
            public List<Entity> Entities;
            public List<Group> Groups;
            public List<KeyValuePair<Entity, int>> CutOrder;
            public List<Entity> Selection;
        }

        private Snapshot TakeSnapshot()
        {
            Snapshot snapshot = new Snapshot();
            // These are copies, so later edits to the live lists do not change the snapshot.
            snapshot.Entities = new List<Entity>(entities);
            snapshot.Groups = new List<Group>(groups);
            snapshot.CutOrder = new List<KeyValuePair<Entity, int>>(cutOrder);
            snapshot.Selection = new List<Entity>(selection);
            return snapshot;
        }

        private void Restore(Snapshot snapshot)
        {
            // The live lists get copies, so the snapshot can be restored again without being
            // altered.
            entities = new List<Entity>(snapshot.Entities);
            groups = new List<Group>(snapshot.Groups);
            cutOrder = new List<KeyValuePair<Entity, int>>(snapshot.CutOrder);
            // Only selected entities that still exist after the restore stay selected, in their
            // snapshot order.
            selection = snapshot.Selection.FindAll(delegate(Entity e) { return entities.Contains(e); });
            RefreshAllLayerData();
        }

        /// <summary>
        /// The toolpath lists of one entity with its links and the cut order, to put back when a
        /// toolpath edit is undone.
        /// </summary>
        private class ToolpathState
        {
            private ArtTSDataBase database;
            private Entity entity;
            private List<ToolPath> paths = new List<ToolPath>();
            private List<ToolPath> fills = new List<ToolPath>();
            private List<ToolPath> mills = new List<ToolPath>();
            private List<LinkState> links;
            private List<KeyValuePair<Entity, int>> cutOrder;
            private List<ToolpathState> letters = new List<ToolpathState>();

            public ToolpathState(ArtTSDataBase database, Entity entity)
            {
                this.database = database;
                this.entity = entity;
                // Only these three kinds carry toolpath lists. For any other entity, only the
                // links and cut order are kept.
                ClosedShape shape = entity as ClosedShape;
                OpenContour contour = entity as OpenContour;
                SimpleText text = entity as SimpleText;
                if (shape != null)
                {
                    paths.AddRange(shape.RawToolPaths);
                    fills.AddRange(shape.RawEngravings);
                    mills.AddRange(shape.RawThreadMills);
                }
                else if (contour != null)
                    paths.AddRange(contour.RawToolPaths);
                else if (text != null)
                {
                    paths.AddRange(text.RawTextToolPaths);
                    foreach (Entity letter in text.LetterShapes)
                        letters.Add(new ToolpathState(database, letter));
                }
                links = TakeLinks(entity);
                cutOrder = new List<KeyValuePair<Entity, int>>(database.cutOrder);
            }

            public void Restore()
            {
                ClosedShape shape = entity as ClosedShape;
                OpenContour contour = entity as OpenContour;
                SimpleText text = entity as SimpleText;
                if (shape != null)
                {
                    Refill(shape.RawToolPaths, paths);
                    Refill(shape.RawEngravings, fills);
                    Refill(shape.RawThreadMills, mills);
                }
                else if (contour != null)
                    Refill(contour.RawToolPaths, paths);
                else if (text != null)
                {
                    Refill(text.RawTextToolPaths, paths);
                    text.TextToolPathNeedsUpdate = true;
                    // Letters are restored before this entity's cut order is written, so the outer
                    // entity's cut order is the one left in place.
                    foreach (ToolpathState letter in letters)
                        letter.Restore();
                }
                RestoreLinks(links);
                database.cutOrder = new List<KeyValuePair<Entity, int>>(cutOrder);
                // The entity is marked stale, so its derived toolpaths are rebuilt from the
                // restored lists.
                entity.ToolpathsNeedUpdate = true;
            }

            private static void Refill<T>(IList<T> list, List<ToolPath> saved) where T : ToolPath
            {
                // The entity's own list object is refilled in place rather than replaced. Each
                // saved path was read from the same typed list, so the cast back to T holds.
                list.Clear();
                foreach (ToolPath path in saved)
                    list.Add((T)path);
            }
        }

        #endregion
    }
}
