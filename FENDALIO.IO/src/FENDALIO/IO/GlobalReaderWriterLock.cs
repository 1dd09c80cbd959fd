/*
 * Coordinates readers and a writer across processes through a named mutex and a named semaphore.
 * Readers pass through the mutex to take a slot; a writer keeps the mutex, blocking new readers,
 * and polls until the other slots are free.
 */
using System.Threading;

namespace FENDALIO.IO
{
    public class GlobalReaderWriterLock
    {
        private Mutex _mutex;
        private Semaphore _semaphore;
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
            _mutex = new Mutex(false, "m" + name);
            _semaphore = new Semaphore(maxConcurrentReaders, maxConcurrentReaders, "s" + name);
        }

        public void AcquireReaderLock()
        {
            try { _mutex.WaitOne(); }
            catch (AbandonedMutexException) { }
            _semaphore.WaitOne();
            _mutex.ReleaseMutex();
        }

        public void AcquireWriterLock()
        {
            try { _mutex.WaitOne(); }
            catch (AbandonedMutexException) { }
            _semaphore.WaitOne();
            // Release returns the count before releasing: with three slots and one reader holding
            // one, it returns 1, below 2, so polling continues.
            int readers = _semaphore.Release();
            while (readers < _maxReaders - 1)
            {
                // Keep waiting till we can own them all.
                Thread.Sleep(50);
                _semaphore.WaitOne();
                readers = _semaphore.Release();
            }
        }

        public void ReleaseReaderLock()
        {
            _semaphore.Release();
        }

        public void ReleaseWriterLock()
        {
            // The writer holds only the mutex here, and Mutex ownership is per thread, so this
            // must run on the acquiring thread.
            _mutex.ReleaseMutex();
        }
    }
}
