/*
 * Keeps key/value pairs in insertion order and adds a movable cursor over that order. Three
 * structures stay in step: a Dictionary holding the values, a LinkedList of keys giving the order,
 * and a second Dictionary mapping each key to its list node, so removals and cursor jumps need no
 * list search. Every add, remove and clear updates all three, and the cursor is moved whenever the
 * entry it points at is removed. Keys, Values, CopyTo and enumeration walk the linked list, so
 * entries come out in the order their keys were first added.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CaldaRen
{
    public class LinkedListDictionary<TKey, TValue> : IDictionary<TKey, TValue>
    {
        #region Class members

        // The core dictionary for storing key/value pairs
        Dictionary<TKey, TValue> _entryDictionary = new Dictionary<TKey, TValue>();

        // A secondary dictionary to store "direct" access to key/value nodes within the linked list
        Dictionary<TKey, LinkedListNode<TKey>> _nodeDictionary = new Dictionary<TKey, LinkedListNode<TKey>>();

        // Internal linked list to track ordered keys
        LinkedList<TKey> _linkedList = new LinkedList<TKey>();

        // The node of the current entry
        LinkedListNode<TKey> _currentNode;

        #endregion

        #region IDictionary<TKey, TValue> implementation

        // Value indexer
        public TValue this[TKey key]
        {
            // Reads only the value dictionary, so a missing key throws KeyNotFoundException.
            get { return _entryDictionary[key]; }
            // Assigning to a key that is not present adds it at the end of the order, as Add does.
            set
            {
                // Updating an existing key changes only its value; its position in the order stays
                // the same.
                if (_entryDictionary.ContainsKey(key)) _entryDictionary[key] = value;
                else Add(key, value);
            }
        }

        // ContainsKey(x) method - pass through to internal dictionary
        public bool ContainsKey(TKey key)
        {
            return _entryDictionary.ContainsKey(key);
        }

        // Add(k,v) method
        public void Add(TKey key, TValue value)
        {
            // Add to internal dictionary
            _entryDictionary.Add(key, value);

            // Add to the end of the linked list
            // and save both the item and the node for direct reference
            LinkedListNode<TKey> node = new LinkedListNode<TKey>(key);
            // The dictionary Add above runs first, so a duplicate or null key throws before the
            // list or node map is touched, and the three structures stay consistent.
            _linkedList.AddLast(node);
            _nodeDictionary.Add(key, node);

            // If this is the first item, set it to the current item
            if (_currentNode == null) _currentNode = node;
        }

        // CurrentValue property
        public TValue CurrentValue
        {
            get
            {
                CheckIfEmpty();
                // Looks up the value through CurrentKey. Once CheckIfEmpty passes, the cursor is
                // set, because Add sets it on the first entry and Remove moves it off any removed
                // node.
                return _entryDictionary[CurrentKey];
            }
            set
            {
                CheckIfEmpty();
                _entryDictionary[CurrentKey] = value;
            }
        }

        // CurrentKey property
        public TKey CurrentKey
        {
            get
            {
                CheckIfEmpty();
                return _currentNode.Value;
            }
        }

        private void CheckIfEmpty()
        {
            // Guards every cursor accessor. It tests Count rather than the cursor, relying on the
            // rule that the cursor is non-null whenever there are entries.
            if (Count == 0) throw new InvalidOperationException("Collection is empty");
        }

        // GoToNext() method
        public bool GoToNext()
        {
            // Returns false without moving when already at the last entry or when the collection
            // is empty; the cursor does not wrap around.
            if (_currentNode != null && _currentNode.Next != null)
            {
                _currentNode = _currentNode.Next;
                return true;
            }
            return false;
        }

        // GoToPrevious() method
        public bool GoToPrevious()
        {
            // Mirrors GoToNext in the other direction: it returns false at the first entry or when
            // empty.
            if (_currentNode != null && _currentNode.Previous != null)
            {
                _currentNode = _currentNode.Previous;
                return true;
            }
            return false;
        }

        // Count property - just call Count of internal dictionary
        public int Count
        {
            get { return _entryDictionary.Count; }
        }

        // RemoveCurrentEntry() method
        public bool RemoveCurrentEntry()
        {
            if (Count > 0)
            {
                // Removing the current entry moves the cursor to the following entry, or to the
                // preceding one if it was last.
                Remove(CurrentKey);
                return true;
            }
            return false;
        }

        // SetCurrentEntry(x) method
        public void SetCurrentEntry(TKey key)
        {
            if (_entryDictionary.ContainsKey(key))
            {
                // The value dictionary and the node map always hold the same keys, because every
                // mutation updates both, so this lookup cannot miss.
                _currentNode = _nodeDictionary[key];
            }
            else
            {
                throw new KeyNotFoundException();
            }
        }
        #endregion

        public bool Remove(TKey key)
        {
            // Forwards to the explicit implementation, which updates all three structures and the
            // cursor together.
            return ((IDictionary<TKey, TValue>)this).Remove(key);
        }

        public ICollection<TKey> Keys
        {
            get
            {
                return ((IDictionary<TKey, TValue>)this).Keys;
            }
        }

        ICollection<TKey> IDictionary<TKey, TValue>.Keys
        {
            // Returns a new List copied from the linked list, so keys come in insertion order and
            // later changes to the dictionary do not affect the returned collection.
            get { return new List<TKey>(_linkedList); }
        }

        bool IDictionary<TKey, TValue>.Remove(TKey key)
        {
            // Return false if item not found
            if (!(_nodeDictionary.ContainsKey(key)))
                return false;

            // Get the node and move _currentNode if needed
            LinkedListNode<TKey> node = _nodeDictionary[key];
            // Example: with keys A, B, C and the cursor on B, removing B moves the cursor to C;
            // with the cursor on C, removing C moves it to B; removing the only entry leaves it
            // null. The move happens before unlinking, because a removed node no longer has Next
            // or Previous.
            if (node == _currentNode)
            {
                if (_currentNode.Next != null)
                    GoToNext();
                else if (_currentNode.Previous != null)
                    GoToPrevious();
                else
                    _currentNode = null;
            }

            // Remove item from all stored entries
            _entryDictionary.Remove(key);
            // Removing by node takes constant time; the node came from the node map, so the list
            // is not searched.
            _linkedList.Remove(node);
            _nodeDictionary.Remove(key);

            return true;
        }

        public bool TryGetValue(TKey key, out TValue value)
        {
            // A null key throws ArgumentNullException; otherwise a missing key gives false and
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

        public ICollection<TValue> Values
        {
            get
            {
                List<TValue> values = new List<TValue>();
                // Builds a new list in insertion order by looking up the value for each key in the
                // linked list.
                foreach (TKey key in _linkedList)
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
            // The cursor is reset as well, so the next Add makes its entry current again.
            _currentNode = null;
            _entryDictionary.Clear();
            _linkedList.Clear();
            _nodeDictionary.Clear();
        }

        public bool Contains(KeyValuePair<TKey, TValue> item)
        {
            // Matches key and value together, using the value dictionary's own ICollection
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
            // Example: with Count 3, array length 5 and arrayIndex 3, there is room for only 2
            // entries, so this throws before anything is written.
            if (Count > array.Length - arrayIndex)
            {
                throw new ArgumentException("Not enough available space in array", "array");
            }

            int index = arrayIndex;
            foreach (TKey key in _linkedList)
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
            // Removes by key alone; the value in the pair is not compared.
            return Remove(item.Key);
        }

        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
        {
            // Yields pairs lazily in insertion order, reading each value only when its pair is
            // produced.
            foreach (TKey key in _linkedList)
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
