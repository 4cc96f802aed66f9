/*
 * Adapts a Comparison<T> delegate into a Comparer<T>, so a plain delegate can be passed wherever a
 * comparer object is expected.
 */
using System;
using System.Collections.Generic;

namespace CaldaRen.DelegateTypes
{
    public class BasicComparer<T> : Comparer<T>
    {
        #region Members
        Comparison<T> comparison;
        #endregion Members

        #region Operations
        public override int Compare(T x, T y)
        {
            return comparison(x, y);
        }
        #endregion Operations

        #region Constructors
        public BasicComparer(Comparison<T> comparison)
        {
            // The null check runs once at construction, so Compare can call the delegate without
            // testing it; every comparison is forwarded unchanged.
            if (comparison == null) throw new ArgumentNullException("comparison");
            this.comparison = comparison;
        }
        #endregion
    }
}
