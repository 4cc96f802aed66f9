/*
 * Event data for a database change notification: it pairs the ChangeRecord for the change with an
 * IsUndo flag, and both setters are internal to the assembly.
 */
using System;

namespace ArtDataSet
{
    public class DatabaseChangedEventArgs : EventArgs
    {
        public ChangeRecord ChangeRecord
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return changeRecord; }
            [System.Diagnostics.DebuggerStepThrough]
            internal set { changeRecord = value; }
        }

        /// <summary>
        /// Defaults to false when not set.
        /// </summary>
        public bool IsUndo
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return isUndo; }
            [System.Diagnostics.DebuggerStepThrough]
            internal set { isUndo = value; }
        }

        private ChangeRecord changeRecord;
        private bool isUndo;
    }
}
