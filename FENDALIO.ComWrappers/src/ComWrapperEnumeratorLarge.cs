/*
 * Same index walk as ComWrapperEnumerator, but with a long position, a long indexer and
 * CountLarge, for collections whose size is exposed as a long.
 */
using System.Collections.Generic;
using System.Collections;

namespace FENDALIO.ComWrappers
{
    public interface IEnumerableComWrapperLarge<TItem>
        where TItem : class
    {
        TItem this[long i] { get; }
        long CountLarge { get; }
    }

    public class ComWrapperEnumeratorLarge<TItem> : IEnumerator<TItem>
        where TItem : class
    {
        private IEnumerableComWrapperLarge<TItem> _enumerableObject;
        /// <summary>
        /// -1 means before the first item, so the first MoveNext moves to index 0, and Reset
        /// restores this state.
        /// </summary>
        private long _position = -1;

        public ComWrapperEnumeratorLarge(IEnumerableComWrapperLarge<TItem> enumerableObject)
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
            // CountLarge is reread each call, so a CountLarge of 0 makes the first MoveNext return
            // false without ever reading an item.
            return (_position < _enumerableObject.CountLarge);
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
