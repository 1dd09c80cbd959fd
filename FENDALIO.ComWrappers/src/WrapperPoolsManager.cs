using System;
using System.Collections.Generic;
using System.Linq;


namespace FENDALIO.ComWrappers
{
    /// <summary>
    /// manages pools of wrapped com objects here
    /// the purpose of this is to reduce overhead, over time, of frequent creation and destruction of com wrappers, which over time can become an issue
    /// towards that end, we will maintain pool stacks of com wrappers of different types
    /// note that we will limit the number of in-pool wrappers to 1000 for a given type
    /// </summary>
    public static class WrapperPoolsManager
    {
        /// <summary>
        /// One lock covers both lookup and pool creation, so concurrent returns cannot add the same
        /// type twice.
        /// </summary>
        private static object _initLock = new object();
        static Dictionary<Type, ComWrapperPool> _pools = new Dictionary<Type, ComWrapperPool>();

        public static ComWrapperBase GetWrapper(Type type)
        {
            lock (_initLock)
            {
                if (_pools.Keys.Contains(type))
                {
                    // Hands out wrappers only for types that have had one returned before.
                    return _pools[type].GetWrapper();
                }
            }
            // Null means no pool exists yet for this type.
            return null;
        }

        public static void ReturnWrapper(ComWrapperBase wrapper)
        {
            lock (_initLock)
            {
                ComWrapperPool pool;
                // Keyed by the runtime type, so each derived wrapper class gets its own pool.
                Type wrapperType = wrapper.GetType();

                if (!_pools.Keys.Contains(wrapperType))
                {
                    pool = new ComWrapperPool(wrapperType);
                    _pools.Add(wrapperType, pool);
                }
                else
                {
                    pool = _pools[wrapperType];
                }

                pool.ReturnWrapper(wrapper);
            }
        }
    }
}
