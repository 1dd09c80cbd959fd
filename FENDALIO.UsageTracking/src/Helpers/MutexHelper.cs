/*
 * Tracks named system mutexes held by one owner, keyed by name, so each name is waited on once and
 * released together later. AquireMutex tries to take a mutex and records it on success;
 * ReleaseMutex or ReleaseAllMutexes releases and disposes recorded handles, and disposing the
 * helper releases whatever is still held. The static name builders combine a database handler's
 * DatabaseFileNameSHA1 with a session Guid, so names differ per database file and per session.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace FENDALIO.UsageTracking.Helpers
{
    internal class MutexHelper : IDisposable
    {
        private Dictionary<string, Mutex> _aquiredMutexes;
        private bool _disposed;
        internal MutexHelper()
        {
            _aquiredMutexes = new Dictionary<string, Mutex>();
        }

        /// <summary>
        /// Non-blocking attempt: zero timeout, and a name already held here counts as success.
        /// </summary>
        internal bool AquireMutex(string mutexName)
        {
            return AquireMutex(mutexName, true, TimeSpan.Zero);
        }

        internal bool AquireMutex(string mutexName, bool allowAlreadyAquiredLocally, TimeSpan timeout)
        {
            // A name already recorded is not waited on again; the caller's flag alone decides the
            // result.
            if (_aquiredMutexes.ContainsKey(mutexName))
            {
                return allowAlreadyAquiredLocally;
            }

            bool aquired = false;
            // Created not initially owned; with a zero timeout WaitOne only checks and returns at
            // once.
            Mutex mutex = new Mutex(false, mutexName);
            try
            {
                if (mutex.WaitOne(timeout))
                {
                    _aquiredMutexes.Add(mutexName, mutex);
                    aquired = true;
                }
                else
                {
                    mutex.Dispose();
                }
            }
            catch (AbandonedMutexException)
            {
                // See MDSN - Always be prepared to catch an AbandonedMutexException.
                // An abandoned mutex often indicates a serious error in the code.
                // When a thread exits without releasing the mutex, the data structures    
                // protected by the mutex might not be in a consistent state.
                _aquiredMutexes.Add(mutexName, mutex);
                // An abandoned mutex still passes ownership to this thread, so it is recorded like
                // a normal acquisition.
                aquired = true;
            }

            return aquired; 
        }

        internal void ReleaseMutex(string mutexName)
        {
            Mutex mutex;
            if (_aquiredMutexes.TryGetValue(mutexName, out mutex))
            {
                // Releasing must happen on the thread that acquired the mutex, or ReleaseMutex
                // throws.
                mutex.ReleaseMutex();
                mutex.Dispose();

                _aquiredMutexes.Remove(mutexName);
            }
        }

        internal void ReleaseAllMutexes()
        {
            foreach (Mutex mutex in _aquiredMutexes.Values)
            {
                mutex.ReleaseMutex();
                mutex.Dispose();
            }

            _aquiredMutexes.Clear();
        }

        internal static string GetSessionMutexName(DatabaseHandler dbHandler, Guid sessionId)
        {
            return string.Format(Resources.StringResources.SESSION_MUTEX_NAMING_FORMAT, dbHandler.DatabaseFileNameSHA1, sessionId.ToString("N"));
        }

        internal static string GetSessionWriteMutexName(DatabaseHandler dbHandler, Guid sessionId)
        {
            return string.Format(Resources.StringResources.SESSION_WRITE_MUTEX_NAMING_FORMAT, dbHandler.DatabaseFileNameSHA1, sessionId.ToString("N"));
        }

        void IDisposable.Dispose()
        {
            if (_disposed)
            {
                return;
            }

            ReleaseAllMutexes();
            _disposed = true;
        }
    }
}
