using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace CaldaRen {
    /// <summary>
    /// A binding list that can be sorted by one property, searched by property value and filtered
    /// with expressions such as "CurrentJob = 'true'" (comparisons joined by AND, each with the
    /// operator =, &lt; or &gt;). While a filter is set, the list holds only the matching items;
    /// items added or removed meanwhile are also added to or removed from the full list that
    /// RemoveFilter brings back.
    /// </summary>
    public class SortableSearchableList<T> : BindingList<T>, IBindingListView {
        /// <summary>
        /// unfilteredItems is non-null exactly while a filter is set, and holds the full list.
        /// </summary>
        private bool isSorted;
        private PropertyDescriptor sortProperty;
        private ListSortDirection sortDirection;
        private string filter;
        private List<T> unfilteredItems;
        /// <summary>
        /// True while Replace refills the list, so InsertItem and RemoveItem don't mirror those
        /// changes into unfilteredItems.
        /// </summary>
        private bool rebuilding;

        #region Searching

        protected override bool SupportsSearchingCore {
            get { return true; }
        }

        /// <summary>
        /// Linear search by Equals; returns the first matching index, or -1.
        /// </summary>
        protected override int FindCore(PropertyDescriptor prop, object key) {
            for (int i = 0; i < Count; i++) {
                if (Equals(prop.GetValue(this[i]), key))
                    return i;
            }
            return -1;
        }

        #endregion

        #region Sorting

        protected override bool SupportsSortingCore {
            get { return true; }
        }

        protected override bool IsSortedCore {
            get { return isSorted; }
        }

        protected override PropertyDescriptor SortPropertyCore {
            get { return sortProperty; }
        }

        protected override ListSortDirection SortDirectionCore {
            get { return sortDirection; }
        }

        protected override void ApplySortCore(PropertyDescriptor prop, ListSortDirection direction) {
            // A copy is needed because Replace clears this list before refilling it.
            List<T> items = new List<T>(this);
            // A stable sort keeps items with equal values in their present order.
            items = StableSort(items, delegate(T a, T b) { return Compare(prop.GetValue(a), prop.GetValue(b)); });
            // Reversing after the stable sort also reverses the order of equal items.
            if (direction == ListSortDirection.Descending)
                items.Reverse();
            sortProperty = prop;
            sortDirection = direction;
            isSorted = true;
            // Only the visible items are sorted. unfilteredItems keeps its order, so RemoveFilter
            // sorts again.
            Replace(items);
        }

        protected override void RemoveSortCore() {
            isSorted = false;
            sortProperty = null;
            // The items keep their sorted order; only the sort state is cleared.
            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }

        void IBindingListView.ApplySort(ListSortDescriptionCollection sorts) {
            // Only the first description is used, matching SupportsAdvancedSorting being false.
            if (sorts != null && sorts.Count > 0)
                ApplySortCore(sorts[0].PropertyDescriptor, sorts[0].SortDirection);
        }

        ListSortDescriptionCollection IBindingListView.SortDescriptions {
            get {
                if (!isSorted)
                    return new ListSortDescriptionCollection();
                return new ListSortDescriptionCollection(new ListSortDescription[] { new ListSortDescription(sortProperty, sortDirection) });
            }
        }

        bool IBindingListView.SupportsAdvancedSorting {
            get { return false; }
        }

        /// <summary>
        /// Null sorts before any value. Non-comparable values compare by their ToString text.
        /// </summary>
        private static int Compare(object a, object b) {
            if (a == null)
                return b == null ? 0 : -1;
            if (b == null)
                return 1;
            IComparable comparable = a as IComparable;
            if (comparable != null)
                return comparable.CompareTo(b);
            return string.Compare(a.ToString(), b.ToString(), StringComparison.CurrentCulture);
        }

        private static List<T> StableSort(List<T> items, Comparison<T> comparison) {
            List<KeyValuePair<int, T>> keyed = new List<KeyValuePair<int, T>>();
            for (int i = 0; i < items.Count; i++)
                keyed.Add(new KeyValuePair<int, T>(i, items[i]));
            keyed.Sort(delegate(KeyValuePair<int, T> a, KeyValuePair<int, T> b) {
                int c = comparison(a.Value, b.Value);
                // List.Sort is not stable; the original index breaks ties. Two equal items at 3
                // and 7 stay in that order.
                return c != 0 ? c : a.Key.CompareTo(b.Key);
            });
            return keyed.ConvertAll(pair => pair.Value);
        }

        #endregion

        #region Filtering

        bool IBindingListView.SupportsFiltering {
            get { return true; }
        }

        public string Filter {
            get { return filter; }
            set {
                // A null or empty filter removes the filter.
                if (string.IsNullOrEmpty(value)) {
                    RemoveFilter();
                    return;
                }
                // Parsed before any state changes, so a bad expression throws and leaves the list
                // as it was.
                List<SingleFilterInfo> conditions = ParseFilter(value);
                // The snapshot is taken only once, so a new filter applies to the full list rather
                // than on top of the previous filter.
                if (unfilteredItems == null)
                    unfilteredItems = new List<T>(this);
                filter = value;
                List<T> matching = new List<T>();
                foreach (T item in unfilteredItems) {
                    if (conditions.TrueForAll(condition => Matches(item, condition)))
                        matching.Add(item);
                }
                Replace(matching);
            }
        }

        public void RemoveFilter() {
            if (unfilteredItems == null)
                return;
            List<T> all = unfilteredItems;
            unfilteredItems = null;
            filter = null;
            Replace(all);
            // The restored full list predates any sort made while filtered, so the sort is applied
            // again.
            if (isSorted)
                ApplySortCore(sortProperty, sortDirection);
        }

        private List<SingleFilterInfo> ParseFilter(string expression) {
            List<SingleFilterInfo> conditions = new List<SingleFilterInfo>();
            PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(typeof(T));
            // Only " AND " and " and " separate conditions. Each condition uses the first '=', '<'
            // or '>', so "<=" splits as '<' followed by the value "=...".
            foreach (string part in expression.Split(new string[] { " AND ", " and " }, StringSplitOptions.RemoveEmptyEntries)) {
                int at = part.IndexOfAny(new char[] { '=', '<', '>' });
                if (at < 0)
                    throw new ArgumentException("Filter has no operator: " + part);
                SingleFilterInfo info = new SingleFilterInfo();
                info.PropName = part.Substring(0, at).Trim();
                info.PropDesc = properties.Find(info.PropName, true);
                if (info.PropDesc == null)
                    throw new ArgumentException("Filter names an unknown property: " + info.PropName);
                info.OperatorValue = (FilterOperator)part[at];
                // Quotes are stripped and the text is converted by the property's converter in the
                // invariant culture: "Count < '5'" compares against the number 5. A conversion
                // failure throws.
                string text = part.Substring(at + 1).Trim().Trim('\'');
                info.CompareValue = info.PropDesc.Converter.ConvertFromInvariantString(text);
                conditions.Add(info);
            }
            return conditions;
        }

        private static bool Matches(T item, SingleFilterInfo condition) {
            int c = Compare(condition.PropDesc.GetValue(item), condition.CompareValue);
            switch (condition.OperatorValue) {
                case FilterOperator.EqualTo: return c == 0;
                case FilterOperator.LessThan: return c < 0;
                case FilterOperator.GreaterThan: return c > 0;
                default: return true;
            }
        }

        #endregion

        protected override void InsertItem(int index, T item) {
            base.InsertItem(index, item);
            // An item added while filtered is appended to the end of the full list, whatever its
            // index here.
            if (!rebuilding && unfilteredItems != null)
                unfilteredItems.Add(item);
        }

        protected override void RemoveItem(int index) {
            if (!rebuilding && unfilteredItems != null)
                unfilteredItems.Remove(this[index]);
            base.RemoveItem(index);
        }

        private void Replace(List<T> items) {
            bool raise = RaiseListChangedEvents;
            // Events are suppressed during the refill and one Reset is raised afterwards.
            RaiseListChangedEvents = false;
            rebuilding = true;
            try {
                ClearItems();
                foreach (T item in items)
                    Add(item);
            } finally {
                rebuilding = false;
                RaiseListChangedEvents = raise;
            }
            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }
    }
}
