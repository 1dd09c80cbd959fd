using System;
using System.Threading;

namespace WELRINIX.Clients.Office.Common.Dispose
{
    /// <summary>
    /// Provides a base class for implementing IDisposable.
    /// </summary>
    public class Disposable : IDisposableImpl, IDisposable
    {
        /// <summary>
        /// 0 until disposal starts, then 1; an int because Interlocked has no bool overload.
        /// </summary>
        private int disposed;

        /// <summary>
        /// Has Dispose() been called?
        /// </summary>
        public bool IsDisposed => DisposableImpl.IsDisposed(this, ref disposed);

        ~Disposable()
        {
            DisposableImpl.Dispose(this, ref disposed, false);
        }

        /// <summary>
        /// Virtual method for implementers to clean up managed resources. This will only be called
        /// once.
        /// </summary>
        public virtual void DisposeManaged() { }

        /// <summary>
        /// Virtual method for implementers to clean up unmanaged resources. This will only be
        /// called once.
        /// </summary>
        public virtual void DisposeUnmanaged() { }

        public void Dispose()
        {
            DisposableImpl.Dispose(this, ref disposed, true);
        }
    }

    /// <summary>
    /// Lets other IDisposableImpl types keep the same once-only rule by holding their own int flag.
    /// </summary>
    public static class DisposableImpl
    {
        public static void Dispose(this IDisposableImpl impl, ref int disposed, bool disposing)
        {
            // Exchange stores 1 and returns the old value, so only one of any concurrent Dispose
            // or finalizer calls gets past here.
            if (Interlocked.Exchange(ref disposed, 1) != 0)
            {
                return;
            }

            // Managed cleanup runs only on explicit Dispose, because during finalization other
            // managed objects may already have been finalized.
            if (disposing)
            {
                impl.DisposeManaged();
            }

            // Unmanaged cleanup runs on both paths, always after managed cleanup.
            impl.DisposeUnmanaged();

            if (disposing)
            {
                // Explicit disposal has done all the work, so the finalizer would have nothing
                // left to do.
                GC.SuppressFinalize(impl);
            }
        }

        public static bool IsDisposed(this IDisposable impl, ref int disposed)
        {
            // Compare-exchange of 0 with 0 is an atomic read that never changes the flag.
            return Interlocked.CompareExchange(ref disposed, 0, 0) != 0;
        }
    }
}
