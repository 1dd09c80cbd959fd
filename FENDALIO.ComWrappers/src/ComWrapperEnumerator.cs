/*
 * Walks an IEnumerableComWrapper by index from 0 to Count minus 1, fetching each item through its
 * int indexer.
 */
using System.Collections.Generic;
using System.Collections;

namespace FENDALIO.ComWrappers
{
    public interface IEnumerableComWrapper<TItem>
        where TItem : class
    {
        TItem this[int i] { get; }
        int Count { get; }
    }

    public class ComWrapperEnumerator<TItem> : IEnumerator<TItem>
        where TItem : class
    {
        private IEnumerableComWrapper<TItem> _enumerableObject;
        /// <summary>
        /// starts at -1 so the first MoveNext lands on index 0, and reading Current before that
        /// passes -1 to the indexer.
        /// </summary>
        private int _position = -1;

        public ComWrapperEnumerator(IEnumerableComWrapper<TItem> enumerableObject)
        {
            _enumerableObject = enumerableObject;
        }

        public TItem Current 
        {
            get { return _enumerableObject[_position]; }
        }

        object IEnumerator.Current 
        {
            get { return Current; }
        }

        public bool MoveNext()
        {
            _position++;
            // Count is read again on every call, so with a Count of 3 the indices 0, 1 and 2 are
            // produced and the fourth call returns false.
            return (_position < _enumerableObject.Count);
        }
        public void Reset()
        {
            _position = -1;
        }
        public void Dispose()
        {
        }
    }
}
