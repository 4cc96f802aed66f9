/*
 * Carries the details of one material change to event handlers: which kind of change it was,
 * whether it came from an undo, whether it can itself be undone, and the sheet number. All values
 * are fixed when the object is built and are exposed read-only.
 */
using System;

namespace SettingsData
{
    public class MaterialChangedEventArgs : EventArgs
    {
        Material.ChangeType changeType;
        bool isUndo;
        bool isUndoable;
        int sheetNumber;
        /// <summary>
        /// Derives undoability from isUndo. A change made by an undo (true) is marked not undoable,
        /// and an ordinary change (false) is undoable.
        /// </summary>
        public MaterialChangedEventArgs(Material.ChangeType changeType, bool isUndo, int sheetNumber)
        {
            this.changeType = changeType;
            this.isUndo = isUndo;
            this.isUndoable = !isUndo;
            this.sheetNumber = sheetNumber;
        }

        public MaterialChangedEventArgs(Material.ChangeType changeType, bool isUndo, bool isUndoable, int sheetNumber)
        {
            this.changeType = changeType;
            this.isUndo = isUndo;
            this.isUndoable = isUndoable;
            this.sheetNumber = sheetNumber;
        }

        public Material.ChangeType ChangeType
        {
            get { return changeType; }
        }
        public bool IsUndo
        {
            get { return isUndo; }
        }
        public bool IsUndoable
        {
            get { return isUndoable; }
        }

        public int SheetNumber
        {
            get { return sheetNumber; }
        }
    }

}
