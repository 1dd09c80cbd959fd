/*
 * Keeps disposed wrappers of a single type on a stack, so the most recently returned wrapper is
 * handed out first, and GetWrapper returns null when the stack is empty. Returns beyond
 * MAX_WRAPPER_COUNT are not stored.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace FENDALIO.ComWrappers
{
    /// <summary>
    /// this holds a pool of already-created wrappers of a single type
    /// note that this class is strictly internal to WrapperPoolsManager
    /// </summary>
    class ComWrapperPool
    {
        Type _type;
        Stack<ComWrapperBase> _pool = new Stack<ComWrapperBase>();
        int _maximumCount = 0;
        bool _maximumMessageLogged = false;

        const int MAX_WRAPPER_COUNT = 1000;     // 1000 is more or less arbitrary

        public ComWrapperPool(Type type)
        {
            _type = type;
        }

        public ComWrapperBase GetWrapper()
        {
            if (_pool.Count > 0)
            {
                return _pool.Pop();
            }
            return null;
        }

        public Type GetWrapperPoolType()
        {
            return _type;
        }

        /// <summary>
        /// throws for a wrapper that is still live, so only wrappers without a COM object enter the
        /// stack.
        /// </summary>
        public void ReturnWrapper(ComWrapperBase wrapper)
        {
            if (!wrapper.Disposed)
            {
                throw new Exception("Trying to return a non-disposed object to the pool.");
            }

            // with 1000 wrappers already held, the returned wrapper is not pushed.
            if (_pool.Count < MAX_WRAPPER_COUNT)
            {
                _pool.Push(wrapper);

                // _maximumCount records the largest stack size reached so far.
                if (_pool.Count > _maximumCount)
                {
                    _maximumCount = _pool.Count;
                }
            }
            else
            {
                // this flag is set only the first time a return is turned away at the cap.
                if (_maximumMessageLogged == false)
                {
                    _maximumMessageLogged = true;
                }
            }
        }
    }
}
