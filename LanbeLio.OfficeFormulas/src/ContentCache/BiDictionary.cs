/*
 * Keeps a one-to-one mapping between two key types in two dictionaries, one per direction, so a
 * lookup by either side is a hashed lookup. Adds and removals update both maps, and removing by
 * either side first looks up the partner key so that both entries can be deleted. The IDictionary
 * members treat the first type as the key and the second as the value. Enumeration, Count, Keys
 * and Values all read the first-to-second map.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace LanbeLio.OfficeFormulas.ContentCache
{
    /// <summary>
    /// This is a bidirectional dictionary data structure.  You can search from first to second, or second to first.
    /// All keys are unique on their respective side.
    /// Search and Get operations are all O(1)
    /// </summary>
    public class BiDictionary<TFirst, TSecond> : IDictionary<TFirst, TSecond>
    {
        /// <summary>
        /// Forward map, and the source for Count, enumeration, Keys, Values and the IDictionary
        /// members.
        /// </summary>
        Dictionary<TFirst, TSecond> firstToSecond = new Dictionary<TFirst, TSecond>();
        /// <summary>
        /// Reverse map, holding each pair with its roles swapped; the second-key lookups, removals
        /// and indexer read it.
        /// </summary>
        Dictionary<TSecond, TFirst> secondToFirst = new Dictionary<TSecond, TFirst>();

        /// <summary>
        /// An exception is thrown if the set of either keys are duplicates of existing keys
        /// </summary>
        public void Add(TFirst first, TSecond second)
        {
            // Both sides are checked before either map is written, so a clash on either key leaves
            // both maps unchanged. For example, with (a,1) stored, Add(b,1) throws because 1 is
            // already a second key.
            if (firstToSecond.ContainsKey(first) || secondToFirst.ContainsKey(second))
                throw new ArgumentException("Duplicate Key!");

            firstToSecond.Add(first, second);
            secondToFirst.Add(second, first);
        }

        public bool TryGetByFirst(TFirst first, out TSecond second)
        {
            return firstToSecond.TryGetValue(first, out second);
        }

        public bool TryGetBySecond(TSecond second, out TFirst first)
        {
            return secondToFirst.TryGetValue(second, out first);
        }

        public bool RemoveByFirst(TFirst first)
        {
            TSecond second;
            // The partner key is needed to delete the mirror entry; a missing first key returns
            // false and changes neither map.
            if (!firstToSecond.TryGetValue(first, out second))
                return false;

            firstToSecond.Remove(first);
            secondToFirst.Remove(second);
            return true;
        }

        public bool RemoveBySecond(TSecond second)
        {
            TFirst first;
            // Same steps as RemoveByFirst, run from the reverse map.
            if (!secondToFirst.TryGetValue(second, out first))
                return false;

            secondToFirst.Remove(second);
            firstToSecond.Remove(first);
            return true;
        }

        public bool ContainsKey(TFirst first)
        {
            return firstToSecond.ContainsKey(first);
        }

        /// <summary>
        /// The compiler picks this overload from the argument's type, and it checks the reverse
        /// map.
        /// </summary>
        public bool ContainsKey(TSecond second)
        {
            return secondToFirst.ContainsKey(second);
        }

        #region IDictionary<TFirst, TSecond> Members

        /// <summary>
        /// Keys are just the First keys
        /// </summary>
        public ICollection<TFirst> Keys { get { return firstToSecond.Keys; } }

        public bool Remove(TFirst key)
        {
            return RemoveByFirst(key);
        }

        public bool TryGetValue(TFirst key, out TSecond value)
        {
            return TryGetByFirst(key, out value);
        }

        public ICollection<TSecond> Values { get { return firstToSecond.Values; } }

        /// <summary>
        /// The setters drop any pair holding either key and then write both maps, so the two
        /// maps keep matching.
        /// </summary>
        public TSecond this[TFirst key] { get { return firstToSecond[key]; } set { RemoveByFirst(key); RemoveBySecond(value); Add(key, value); } }
        /// <summary>
        /// Example: with (a,1) and (b,2) stored, this[1] = b drops (a,1) through RemoveBySecond(1)
        /// and (b,2) through RemoveByFirst(b), then adds (b,1).
        /// </summary>
        public TFirst this[TSecond key] { get { return secondToFirst[key]; } set { RemoveBySecond(key); RemoveByFirst(value); Add(value, key); } }

        #endregion

        #region ICollection<KeyValuePair<TFirst,TSecond>> Members

        /// <summary>
        /// This overload does not check both sides first; it relies on Dictionary.Add throwing
        /// ArgumentException when a key is already present.
        /// </summary>
        public void Add(KeyValuePair<TFirst, TSecond> item)
        {
            firstToSecond.Add(item.Key, item.Value);
            secondToFirst.Add(item.Value, item.Key);
        }

        public void Clear()
        {
            firstToSecond.Clear();
            secondToFirst.Clear();
        }

        /// <summary>
        /// Matches on the first key alone; the pair's value is not compared.
        /// </summary>
        public bool Contains(KeyValuePair<TFirst, TSecond> item)
        {
            return firstToSecond.ContainsKey(item.Key);
        }

        public void CopyTo(KeyValuePair<TFirst, TSecond>[] array, int arrayIndex)
        {
            // Copies a snapshot of the forward pairs in that map's enumeration order.
            firstToSecond.ToArray().CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get { return firstToSecond.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        /// <summary>
        /// Removes by the pair's first key, whatever its value.
        /// </summary>
        public bool Remove(KeyValuePair<TFirst, TSecond> item)
        {
            return RemoveByFirst(item.Key);
        }

        #endregion

        #region IEnumerable<KeyValuePair<TFirst,TSecond>> Members

        public IEnumerator<KeyValuePair<TFirst, TSecond>> GetEnumerator()
        {
            // Pairs come out first-to-second.
            return firstToSecond.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return firstToSecond.GetEnumerator();
        }

        #endregion
    }
}
