/*
 * Keyed read-only access: lookup by key, a key test, a count and key/value enumeration, with no
 * member that modifies the collection.
 */
using System.Collections.Generic;
using System.Collections;

namespace CaldaRen {
    public interface IReadOnlyIndexedCollection<TKey, TValue> {
        TValue this[TKey key] { get; }
        IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator();
        bool ContainsKey(TKey key);
        int Count { get; }
    }
}
