using System.Collections.Generic;

namespace FENDALIO.ComWrappers
{
    /// <summary>
    /// this class serves to substantially shorten the amount of code it typically takes to dispose and clear either a disposable list,
    ///   a disposable object array, or a dictionary of disposable objects
    /// this, because of the use of generics, is type-safe.  this is an alternative to the lack of the non-generic list member function
    ///   sometimes known as RemoveAll or ForEachAndClear.
    /// </summary>
    public static class DisposableListManager
    {
        /// <summary>
        /// Null lists are ignored, but a null item would throw before Clear runs.
        /// </summary>
        public static void DisposeAndClear<T>(this List<T> list)
            where T : System.IDisposable
        {
            if (list == null)
                return;

            foreach (T item in list)
            {
                item.Dispose();
            }
            list.Clear();
        }

        public static void DisposeAndClearExceptSingleObject<T>(List<T> list, T doNotDispose)
            where T : System.IDisposable
        {
            // Unlike the overload above, a null list throws here; null items are skipped.
            foreach (T item in list)
            {
                // Uses Equals, so an item equal to doNotDispose is also kept undisposed, yet it is
                // still removed from the list.
                if ((item != null) && (item.Equals(doNotDispose) == false))
                {
                    item.Dispose();
                }
            }
            list.Clear();
        }

        public static void DisposeAndClear<Tkey, Tvalue>(Dictionary<Tkey, Tvalue> dictionary)
            where Tvalue : System.IDisposable
        {
            if (dictionary == null)
                return;

            // If any Dispose throws, the dictionary is not cleared.
            foreach (Tvalue item in dictionary.Values)
            {
                item.Dispose();
            }
            dictionary.Clear();
        }
    }
}
