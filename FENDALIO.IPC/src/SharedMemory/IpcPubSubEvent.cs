/*
 * Cross-process publish/subscribe signal built from named Windows events. Each subscribing
 * instance creates one GUID-named auto-reset event, records its name in a shared list held by a
 * SharedMemoryClipboard, and has the thread pool call OnSignaled whenever that event is set. Set
 * opens every listed event except the caller's own and signals it, so every other subscribed
 * instance runs its handlers. A named mutex serializes changes to the list and calls to Set.
 */
using System;
using System.Threading;
using System.Collections.Generic;
using FENDALIO.Exceptions;

namespace FENDALIO.IPC.SharedMemory
{
    public class IpcPubSubEvent : IDisposable
    {
        #region Event Handling

        /// <summary>
        /// Handlers of this instance. When the last one is removed, the event and its list entry
        /// are dropped.
        /// </summary>
        private event IpcPubSubEventHandler _Signaled;

        /// <summary>
        /// GUID name of this instance's event, which stays in the shared list while the instance is
        /// subscribed.
        /// </summary>
        private string _currentProcessEventName;
        private EventWaitHandle _currentProcessEventHandle;
        /// <summary>
        /// Thread-pool registration that calls OnSignaled each time the event is set.
        /// </summary>
        private RegisteredWaitHandle _registeredWaitHandle;
        /// <summary>
        /// Shared list of the event names of all subscribed instances. The serialized list starts
        /// in a 1,024-byte segment and may grow to 5,120 bytes.
        /// </summary>
        private SharedMemoryClipboard _registeredEventsNames;
        #endregion

        #region Private Fields
        private Mutex _mutex;
        private int _timeout;
        private string _name;
        private readonly SharedClipboardFormat _format;

        #endregion

        #region Public API

        public IpcPubSubEvent(string name, int timeout, SharedClipboardFormat format = SharedClipboardFormat.Binary)
        {
            _name = name;
            _format = format;
            _registeredEventsNames = new SharedMemoryClipboard(name, 1024, 5 * 1024, timeout, format);
            // The registry's own DynamicSharedMemoryManager derives the same name plus ".Mutex",
            // so both refer to one system mutex. Because a thread may re-acquire a mutex it owns,
            // registry calls made while this lock is held do not block.
            _mutex = new Mutex(false, name + ".Mutex");
            _timeout = timeout;
        }

        public void Set()
        {

            bool mutexSuccess = false;
            try
            {
                try
                {
                    mutexSuccess = _mutex.WaitOne(_timeout);
                    if (!mutexSuccess)
                        throw new SharedMemoryManagerException("IpcPubSubEvent::Set Event" + " Timed Out");
                }
                catch (AbandonedMutexException)
                {
                    // An abandoned mutex is still owned by this thread, so the broadcast goes
                    // ahead.
                    mutexSuccess = true;
                }
                if (mutexSuccess)
                {
                    if (_registeredEventsNames.DataAvailable)
                    {
                        var events = _registeredEventsNames.GetClipboardData<List<string>>();
                        foreach (var eventName in events)
                        {
                            // The own event is skipped, so a publisher's handlers do not run for
                            // its own Set.
                            if (eventName != _currentProcessEventName) //Set Everything Else Not Current Process
                            {
                                // Opens the named event, or creates it if no handle to it exists,
                                // just long enough to set it. An auto-reset event releases one
                                // wait, and several sets that arrive before the callback runs
                                // collapse into one.
                                using (EventWaitHandle handle = new EventWaitHandle(false, EventResetMode.AutoReset, eventName))
                                {
                                    handle.Set();
                                    handle.Close();
                                }
                            }
                        }
                    }
                }
            }
            finally
            {
                if (mutexSuccess)
                {
                    _mutex.ReleaseMutex();
                }
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread for each signal. timedOut is never true because the wait
        /// was registered with Timeout.Infinite.
        /// </summary>
        protected virtual void OnSignaled(object state, bool timedOut)
        {
            bool mutexSuccess = false;

            try
            {
                try
                {
                    // Unlike the other members, a timed-out wait does not throw here; the handlers
                    // are simply skipped for this signal.
                    mutexSuccess = _mutex.WaitOne(_timeout);
                }
                catch (AbandonedMutexException)
                {
                    mutexSuccess = true;
                }
                if (mutexSuccess)
                {
                    // Handlers run while the mutex is held, so Set and Subscribe calls from other
                    // processes wait until they finish.
                    if (_Signaled != null)
                    {
                        _Signaled();
                    }
                }
            }
            finally
            {
                if (mutexSuccess)
                {
                    _mutex.ReleaseMutex();
                }
            }
        }
        public void Subscribe(IpcPubSubEventHandler function)
        {

            bool mutexSuccess = false;
            try
            {
                try
                {
                    mutexSuccess = _mutex.WaitOne(_timeout);
                    if (!mutexSuccess)
                        throw new SharedMemoryManagerException("Set Event" + " Timed Out");
                }
                catch (AbandonedMutexException)
                {
                    mutexSuccess = true;
                }
                if (mutexSuccess)
                {
                    // Only the first subscription of this instance creates the event and the list
                    // entry; later subscriptions only add a handler.
                    if (_currentProcessEventHandle == null)
                    {
                        _currentProcessEventName = Guid.NewGuid().ToString();
                        _currentProcessEventHandle = new EventWaitHandle(false, EventResetMode.AutoReset, _currentProcessEventName);
                        List<string> events;
                        if (_registeredEventsNames.DataAvailable)
                        {
                            events = _registeredEventsNames.GetClipboardData<List<string>>();
                        }
                        else
                        {
                            events = new List<string>();
                        }
                        events.Add(_currentProcessEventName);
                        _registeredEventsNames.SetClipboardData<List<string>>(events);

                        // executeOnlyOnce is false and the timeout is infinite, so the callback
                        // fires on every set until the registration is removed.
                        _registeredWaitHandle = ThreadPool.RegisterWaitForSingleObject(_currentProcessEventHandle, new WaitOrTimerCallback(OnSignaled), null, Timeout.Infinite, false);
                    }
                    _Signaled += function;
                }
            }
            finally
            {
                if (mutexSuccess)
                {
                    _mutex.ReleaseMutex();
                }
            }
        }
        /// <summary>
        /// Removing the last handler tears down this instance's event and removes its name from the
        /// shared list.
        /// </summary>
        public void Unsubscribe(IpcPubSubEventHandler function)
        {
            bool mutexSuccess = false;
            try
            {
                try
                {
                    mutexSuccess = _mutex.WaitOne(_timeout);
                    if (!mutexSuccess)
                        throw new SharedMemoryManagerException("Set Event" + " Timed Out");
                }
                catch (AbandonedMutexException)
                {
                    mutexSuccess = true;
                }
                if (mutexSuccess)
                {
                    _Signaled -= function;
                    if (_Signaled == null)
                    {
                        // CleanUpCurrentProcess takes the mutex again; the nested wait succeeds
                        // because this thread already owns it.
                        CleanUpCurrentProcess();
                    }
                }
            }
            finally
            {
                if (mutexSuccess)
                {
                    _mutex.ReleaseMutex();
                }
            }
        }
        /// <summary>
        /// Undoes Subscribe. When this instance never subscribed, both handles are null and it does
        /// nothing beyond taking the mutex.
        /// </summary>
        private void CleanUpCurrentProcess()
        {
            bool mutexSuccess = false;
            try
            {
                try
                {
                    mutexSuccess = _mutex.WaitOne(_timeout);
                    if (!mutexSuccess)
                        throw new SharedMemoryManagerException("Set Event" + " Timed Out");
                }
                catch (AbandonedMutexException)
                {
                    mutexSuccess = true;
                }
                if (mutexSuccess)
                {
                    if (_registeredWaitHandle != null)
                    {
                        // Unregistering first stops new callbacks from being queued before the
                        // event handle they wait on is closed.
                        _registeredWaitHandle.Unregister(null);
                        _registeredWaitHandle = null;
                    }
                    if (_currentProcessEventHandle != null)
                    {
                        _currentProcessEventHandle.Close();
                        _currentProcessEventHandle.Dispose();
                        _currentProcessEventHandle = null;
                        if (_registeredEventsNames.DataAvailable)
                        {
                            List<string> events = _registeredEventsNames.GetClipboardData<List<string>>();
                            // List.Remove drops the first matching entry, and the GUID name keeps
                            // the entry unique.
                            events.Remove(_currentProcessEventName);
                            _registeredEventsNames.SetClipboardData<List<string>>(events);
                        }
                    }
                }
            }
            finally
            {
                if (mutexSuccess)
                {
                    _mutex.ReleaseMutex();
                }
            }
        }

        #endregion

        #region cleanup

        /// <summary>
        /// Removes this instance's subscription, then closes its mutex handle.
        /// </summary>
        public void Dispose()
        {
            CleanUpCurrentProcess();
            _mutex.Close();
            _mutex.Dispose();

        }
        #endregion
    }
}
