/*
 * Two event-argument types that each carry a value and a Cancel flag, both readable and writable
 * by any holder of the instance. One stores the value as object; the generic one stores it as T,
 * so readers need no cast.
 */
using System;
using System.Diagnostics;

namespace CaldaRen.DelegateTypes
{
    public class ValueChangingEventArgs : EventArgs
    {
        #region Members
        object _value;
        bool _cancel;
        #endregion Members

        #region Properties
        public object Value
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;
            }
        }

        /// <summary>
        /// Starts as false, since nothing sets it at construction.
        /// </summary>
        public bool Cancel
        {
            get
            {
                return _cancel;
            }
            set
            {
                _cancel = value;
            }
        }
        #endregion Properties
    }
    
    /// <summary>
    /// Generic counterpart of the class above. Its accessors are marked DebuggerStepThrough, so the
    /// debugger steps over them rather than into them.
    /// </summary>
    public class ValueChangingEventArgs<T> : EventArgs
    {
        #region Members
        T _value;
        bool _cancel;
        #endregion Members

        #region Properties
        public T Value
        {
            [DebuggerStepThrough]
            get
            {
                return _value;
            }
            [DebuggerStepThrough]
            set
            {
                _value = value;
            }
        }

        public bool Cancel
        {
            [DebuggerStepThrough]
            get
            {
                return _cancel;
            }
            [DebuggerStepThrough]
            set
            {
                _cancel = value;
            }
        }
        #endregion Properties
    }
}
