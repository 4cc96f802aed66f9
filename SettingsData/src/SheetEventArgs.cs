using System;

namespace SettingsData
{
    /// <summary>
    /// Tells the undo manager that a worksheet was added, deleted or changed, whether the change
    /// can be undone and whether it came from an undo.
    /// </summary>
    public class SheetEventArgs : EventArgs
    {
        Material.ChangeType changeType;
        bool isUndoable;
        bool isUndo;
        int sheetNumber;

        public SheetEventArgs(Material.ChangeType changeType, bool isUndoable)
            : this(changeType, isUndoable, false, -1)
        {
        }

        public SheetEventArgs(Material.ChangeType changeType, bool isUndoable, bool isUndo)
            : this(changeType, isUndoable, isUndo, -1)
        {
        }

        public SheetEventArgs(Material.ChangeType changeType, bool isUndoable, bool isUndo, int sheetNumber)
        {
            this.changeType = changeType;
            this.isUndoable = isUndoable;
            this.isUndo = isUndo;
            this.sheetNumber = sheetNumber;
        }

        public Material.ChangeType ChangeType
        {
            get { return changeType; }
        }

        public bool IsUndoable
        {
            get { return isUndoable; }
        }

        public bool IsUndo
        {
            get { return isUndo; }
        }

        public int SheetNumber
        {
            get { return sheetNumber; }
        }
    }
}
