/*
 * Gives out named locks backed by one cached Mutex per name. With the constructor flag set, each
 * mutex is named, so the lock is shared with every process that opens the same name; otherwise
 * each mutex is unnamed and local to this process. Lock blocks until the mutex is owned and
 * returns a StorageLock whose Dispose releases it.
 */
namespace WELRINIX.Clients.Office.Common.Storage
{
    using System;
    using System.Collections.Generic;
    using System.Text.RegularExpressions;
    using System.Threading;
    using Utilities;

    public class StorageLockManager
    {
        /// <summary>
        /// Matches every backslash and forward slash in a lock name.
        /// </summary>
        private static readonly Regex mutexNameEx = new Regex(@"[\\/]", RegexOptions.Compiled);

        private bool disposed;
        private readonly Dictionary<string, Mutex> mutexes;
        private readonly bool global;

        public StorageLockManager(bool enableLockTypeLogging)
        {
            mutexes = new Dictionary<string, Mutex>();
            // This flag decides whether named or unnamed mutexes are created.
            this.global = enableLockTypeLogging;
        }

        ~StorageLockManager()
        {
            Dispose(false);
        }

        private Mutex GetMutex(string name)
        {
            lock (mutexes)
            {
                Mutex mutex;
                // The dictionary is locked while the mutex is looked up or created, so concurrent
                // callers asking for one name always share one Mutex.
                if (!mutexes.TryGetValue(name, out mutex))
                {
                    // initiallyOwned is false: ownership is only taken later, in Lock.
                    mutex = global ? new Mutex(false, GetGlobalMutexName(name)) : new Mutex(false);
                    mutexes.Add(name, mutex);
                }

                return mutex;
            }
        }

        private static string GetGlobalMutexName(string name)
        {
            // Mutex names can't contain either '\' or '/'
            string mutexName = mutexNameEx.Replace(name, ".");
            // For example, "a\b/c" becomes "a.b.c", appended after the fixed prefix and a colon.
            return StringUtilities.Format("73242D7D-350C-4C6E-904C-3756E0A850B5:{0}", mutexName);
        }

        public IDisposable Lock(string name)
        {
            Mutex mutex = GetMutex(name);
            try
            {
                // Waits with no timeout. A Mutex is reentrant, so a thread that already owns it
                // gets it again and must release it once per acquisition.
                mutex.WaitOne();
            }
            catch (AbandonedMutexException)
            {
                // Eat abandoned exception and keep moving on
            }

            // When the previous owner ended without releasing, the wait still grants ownership and
            // raises AbandonedMutexException, so execution continues and the lock is returned as
            // usual.
            return new StorageLock(mutex);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    // Mutexes are disposed only on the disposing path; any lock still held must
                    // have been released first.
                    foreach (var mutex in mutexes.Values)
                    {
                        mutex.Dispose();
                    }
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
