/*
 * Holds one filter condition: the property name and its descriptor, the value to compare against,
 * and the operator.
 */
using System;
using System.Linq.Expressions;
using System.ComponentModel;

namespace CaldaRen {
    public struct SingleFilterInfo {
        internal string PropName;
        internal PropertyDescriptor PropDesc;
        internal Object CompareValue;
        internal FilterOperator OperatorValue;
    }
}
