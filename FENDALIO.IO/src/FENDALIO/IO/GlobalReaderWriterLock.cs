using System.Threading;

namespace FENDALIO.IO
{
    /// <summary>
    /// A reader/writer lock shared across processes through a named mutex and a named semaphore.
    /// </summary>
    public class GlobalReaderWriterLock
    {
        private Mutex _m;
        private Semaphore _s;
        private int _maxReaders;

        /// <summary>
        /// UserLocal: one lock per user name, with one reader at a time.
        /// </summary>
        public enum LockType
        {
            UserLocal
        }

        public GlobalReaderWriterLock(string name, LockType lockType)
            : this(name + "." + System.Environment.UserName, 1)
        {
        }

        public GlobalReaderWriterLock(string name, int maxConcurrentReaders)
        {
            _maxReaders = maxConcurrentReaders;
            // The prefixes keep the mutex and semaphore names distinct, because both are derived
            // from the same base name.
            _m = new Mutex(false, "m" + name);
            _s = new Semaphore(maxConcurrentReaders, maxConcurrentReaders, "s" + name);
        }

        public void AcquireReaderLock()
        {
            // An abandoned mutex is still acquired by this thread, so the wait is treated as
            // successful.
            try { _m.WaitOne(); }
            catch (AbandonedMutexException) { }
            // The mutex is held only while the semaphore slot is taken, so new readers queue up
            // behind a waiting writer.
            _s.WaitOne();
            _m.ReleaseMutex();
        }

        /// <summary>
        /// The writer keeps holding the mutex until ReleaseWriterLock, which blocks new readers.
        /// </summary>
        public void AcquireWriterLock()
        {
            try { _m.WaitOne(); }
            catch (AbandonedMutexException) { }
            _s.WaitOne();
            // Release returns the count before releasing, so _maxReaders - 1 means no other reader
            // holds a slot.
            int readers = _s.Release();
            while (readers < _maxReaders - 1)
            {
                // Keep waiting till we can own them all.
                Thread.Sleep(50);
                _s.WaitOne();
                readers = _s.Release();
            }
        }

        public void ReleaseReaderLock()
        {
            _s.Release();
        }

        public void ReleaseWriterLock()
        {
            _m.ReleaseMutex();
        }
    }
}
