/*
 * Keeps key/value pairs in a Dictionary and also keeps every key in a List sorted by
 * IComparable.CompareTo. Lookups go through the dictionary, while Keys, Values, CopyTo and
 * enumeration walk the list and report entries in ascending key order. Each insertion places its
 * key with a binary search, and each removal deletes the key from both structures. Both must hold
 * the same keys, which is why every mutating member updates both.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace CaldaRen
{
    public class OrderedDictionary<TKey, TValue> : IDictionary<TKey, TValue> where TKey : IComparable
    {
        // Implement value indexer
        public TValue this[TKey key]
        {
            // A missing key throws KeyNotFoundException from the dictionary.
            get { return _entryDictionary[key]; }
            // Assigning to a key that is not present also inserts the key into _orderedList,
            // so it appears in Keys, Values and enumeration.
            set { if (!_entryDictionary.ContainsKey(key)) InsertInOrder(key); _entryDictionary[key] = value; }
        }

        // ContainsKey(x) method - pass through
        public bool ContainsKey(TKey key)
        {
            return _entryDictionary.ContainsKey(key);
        }

        // Add(k,v) method
        public void Add(TKey key, TValue value)
        {
            // Add to internal dictionary
            _entryDictionary.Add(key, value);

            // Insert key in order
            InsertInOrder(key);
        }

        // Count property
        public int Count
        {
            get { return _entryDictionary.Count; }
        }

        public bool Remove(TKey key)
        {
            return ((IDictionary<TKey, TValue>)this).Remove(key);
        }

        public ICollection<TKey> Keys
        {
            get
            {
                return ((IDictionary<TKey, TValue>)this).Keys;
            }
        }

        // InsertInOrder() private method
        private void InsertInOrder(TKey key)
        {
            // Perform binary search to find index for insert operation
            int lowIndex = -1;
            // lowIndex starts before the list and highIndex past its end. The loop keeps every
            // element at or below lowIndex less than the key, and every element at or above
            // highIndex not less than it.
            int highIndex = _orderedList.Count;
            while (highIndex > lowIndex + 1)
            {
                // Example: with list 2, 5, 9 and key 7, low is -1 and high is 3. Index 1 holds 5,
                // which is less than 7, so low becomes 1. Index 2 holds 9, which is not less, so
                // high becomes 2. The loop stops and 7 is inserted at index 2.
                int testIndex = (lowIndex + highIndex) / 2;
                int result = _orderedList[testIndex].CompareTo(key);
                if (result < 0)
                {
                    lowIndex = testIndex;
                }
                else
                {
                    highIndex = testIndex;
                }
            }

            // Insert shifts the later elements, so each insertion takes time linear in the list
            // length even though the search itself is logarithmic.
            _orderedList.Insert(highIndex, key);
        }

        ICollection<TKey> IDictionary<TKey, TValue>.Keys
        {
            // Returns a copy of the sorted list, unaffected by later changes.
            get { return new List<TKey>(_orderedList); }
        }

        bool IDictionary<TKey, TValue>.Remove(TKey key)
        {
            // Return false if key does not exist anyway
            if (!_entryDictionary.ContainsKey(key)) return false;

            // If already exists, delete from both internal structures
            _entryDictionary.Remove(key);
            // List.Remove finds the key by equality with a linear scan, not by the binary search
            // used for insertion.
            _orderedList.Remove(key);

            return true;
        }

        // Private class members
        Dictionary<TKey, TValue> _entryDictionary = new Dictionary<TKey, TValue>();
        /// <summary>
        /// Sorted ascending by CompareTo and holding the same keys as _entryDictionary.
        /// </summary>
        List<TKey> _orderedList = new List<TKey>();

        // TryGetValue(k,out v) method
        public bool TryGetValue(TKey key, out TValue value)
        {
            // A null key throws ArgumentNullException; a missing key yields false and
            // default(TValue).
            if (key == null) throw new ArgumentNullException("key");
            if (_entryDictionary.ContainsKey(key))
            {
                value = _entryDictionary[key];
                return true;
            }

            value = default(TValue);
            return false;
        }

        // Values property
        public ICollection<TValue> Values
        {
            get
            {
                List<TValue> values = new List<TValue>();
                // Values are produced in ascending key order.
                foreach (TKey key in _orderedList)
                {
                    values.Add(_entryDictionary[key]);
                }
                return values;
            }
        }

        public void Add(KeyValuePair<TKey, TValue> item)
        {
            Add(item.Key, item.Value);
        }

        public void Clear()
        {
            _entryDictionary.Clear();
            // Both structures are cleared together so their key sets stay equal.
            _orderedList.Clear();
        }

        public bool Contains(KeyValuePair<TKey, TValue> item)
        {
            // Matches key and value together, using the dictionary's own ICollection
            // implementation.
            return ((ICollection<KeyValuePair<TKey, TValue>>)_entryDictionary).Contains(item);
        }

        public void CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex)
        {
            if (array == null)
            {
                throw new ArgumentNullException("array");
            }
            if (arrayIndex < 0)
            {
                throw new ArgumentOutOfRangeException("arrayIndex");
            }
            // Space is checked before any write, so a failure leaves the array unchanged.
            if (Count > array.Length - arrayIndex)
            {
                throw new ArgumentException("Not enough available space in array", "array");
            }

            int index = arrayIndex;
            foreach (TKey key in _orderedList)
            {
                array[index] = new KeyValuePair<TKey, TValue>(key, _entryDictionary[key]);
                index++;
            }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        bool ICollection<KeyValuePair<TKey, TValue>>.Remove(KeyValuePair<TKey, TValue> item)
        {
            // Removes by key only; the value in the pair is not compared.
            return this.Remove(item.Key);
        }

        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
        {
            // Yields pairs lazily in ascending key order.
            foreach (TKey key in _orderedList)
            {
                yield return new KeyValuePair<TKey, TValue>(key, _entryDictionary[key]);
            }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
