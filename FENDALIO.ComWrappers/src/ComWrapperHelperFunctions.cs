using System.Runtime.InteropServices;

namespace FENDALIO.ComWrappers
{
    /// <summary>
    /// cheesy name to avoid collisions with possibly already-existing class/function names
    /// </summary>
    public static class ComWrapperHelperFunctions
    {
        /// <summary>
        /// this is necessary to get access to certain methods and properties on Runtime Callable Wrapper managed objects
        /// </summary>
        /// <param name="runtimeCallableWrapper"></param>
        /// <returns></returns>
        public static object IncrementRuntimeCallableWrapperReferenceCount(this object runtimeCallableWrapper)
        {
            System.IntPtr ptr = (System.IntPtr)0;

            try
            {
                // Adds one native reference, which the finally block drops again.
                ptr = Marshal.GetIUnknownForObject(runtimeCallableWrapper);
                // Returns a managed object for the same IUnknown.
                return Marshal.GetObjectForIUnknown(ptr);
            }
            finally
            {
                if (ptr != (System.IntPtr)0)
                {
                    // Balances the GetIUnknownForObject reference whether or not the lookup above
                    // threw.
                    Marshal.Release(ptr);
                    ptr = (System.IntPtr)0;
                }
            }
        }

        /// <summary>
        /// Returns 0 for null, -1 when the release throws, otherwise the remaining reference count.
        /// </summary>
        public static int SafeComRelease(this object o)
        {
            if (o == null)
                return 0;
            try
            {
                return Marshal.ReleaseComObject(o);
            }
            catch
            {
                return -1;
            }
        }
    }
}
