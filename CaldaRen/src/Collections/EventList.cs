using System;
using System.Collections.ObjectModel;

namespace CaldaRen.Collections.Generic
{
    /// <summary>
    /// A list that tells its listeners when a removal leaves it empty.
    /// </summary>
    public class EventList<T> : Collection<T>
    {
        public event EventHandler ListEmptied;

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            // A removal raises the event only when it leaves the list empty.
            if (Count == 0)
                OnListEmptied();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            // Clear raises the event every time, even on a list that was already empty.
            OnListEmptied();
        }

        protected virtual void OnListEmptied()
        {
            // Copied so that a listener unsubscribing between the check and the call cannot make
            // the call fail.
            EventHandler handler = ListEmptied;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
    }
}
