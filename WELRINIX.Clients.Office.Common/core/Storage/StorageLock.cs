/*
 * Holds a mutex that is already owned and releases it when disposed.
 */
namespace WELRINIX.Clients.Office.Common.Storage
{
    using System;
    using System.Threading;

    public class StorageLock : IDisposable
    {
        private bool disposed;
        private readonly Mutex mutex;

        public StorageLock(Mutex mutex)
        {
            this.mutex = mutex;
        }

        ~StorageLock()
        {
            Dispose(false);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    // ReleaseMutex runs only on an explicit Dispose; the finalizer only marks the
                    // lock as disposed. A Mutex must be released by the thread that acquired it,
                    // and the mutex itself is owned and disposed by the lock manager, not here.
                    mutex.ReleaseMutex();
                }

                disposed = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
