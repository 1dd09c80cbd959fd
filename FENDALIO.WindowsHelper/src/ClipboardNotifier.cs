namespace FENDALIO.WindowsHelper
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Threading;
    using System.Windows.Forms;
    using FENDALIO.Logging;
    using FENDALIO.PlatformInvoke;
    using MITEZA.WindowsHelper;
    using Timer = System.Threading.Timer;

    /// <summary>
    /// Listens for clipboard events and propagates it out as a standard .NET event
    /// </summary>
    [DefaultEvent("ClipboardChanged")]
    public class ClipboardNotifier : Component
    {
        /// <summary>
        /// Window message sent when a window is being destroyed.
        /// </summary>
        private const int WM_DESTROY = 0x0002;

        /// <summary>
        /// Window message sent to the clipboard viewers when the content of the clipboard changes.
        /// </summary>
        private const int WM_DRAWCLIPBOARD = 0x0308;

        /// <summary>
        /// Window message sent to the clipboard owner by a clipboard viewer window.
        /// </summary>
        private const int WM_PAINTCLIPBOARD = 0x0309;

        /// <summary>
        /// Window message sent to the first window in the clipboard viewer chain when a window is being removed.
        /// </summary>
        private const int WM_CHANGECBCHAIN = 0x030D;

        /// <summary>
        /// Window message sent to the clipboard format listeners when the content of the clipboard changes.
        /// </summary>
        private const int WM_CLIPBOARDUPDATED = 0x031D;

        /// <summary>
        /// Private Lock
        /// </summary>
        private static object _lock = new object();

        /// <summary>
        /// Keep track of singleton Instance.
        /// </summary>
        private static ClipboardNotifier _instance;

        /// <summary>
        /// Backoff timer. Initial timeout in milliseconds.
        /// </summary>
        private static int INIT_CLIPBOARD_TIMEOUT = 100;

        /// <summary>
        /// Backoff timer. Max timeout in milliseconds.
        /// </summary>
        private static int MAX_CLIPBOARD_TIMEOUT = 1600;

        /// <summary>
        /// Handle to Native Window for this Component
        /// </summary>
        private readonly IntPtr _hWnd;

        /// <summary>
        /// NativeWindow used to receive Windows Messages
        /// </summary>
        private readonly EventDispatchingNativeWindow _ednw;

        /// <summary>
        /// Maintains timer used to wait a period of time after a clipboard change event.
        /// </summary>
        private Timer _clipboardTimer;

        /// <summary>
        /// Timeout used by <see cref="ClipboardNotifier._clipboardTimer"/>
        /// </summary>
        private int _currentTimeout = INIT_CLIPBOARD_TIMEOUT;

        /// <summary>
        /// Notification Stratgy used.
        /// </summary>
        private IClipboardNotifierStrategy _notificationStrategy;

        /// <summary>
        /// Enabled Flag
        /// </summary>
        private bool _isEnabled = true;

        /// <summary>
        /// Gets the singleton <see cref="Instance"/>.
        /// </summary>
        /// <value>Singleton <see cref="ClipboardNotifier"/>.</value>
        public static ClipboardNotifier Instance
        {
            // The singleton is created lazily under the lock, so two threads asking at once still
            // get one notifier, and with it one subscription to the shared native window.
            get
            {
                lock (_lock)
                {
                    if (_instance == null)
                    {
                        _instance = new ClipboardNotifier();
                    }
                }
                // The read happens outside the lock, so a concurrent DestroyNotifier that clears
                // _instance can make this return null.
                return _instance;
            }
        }

        /// <summary>
        /// Occurs when one is the following events occur:
        /// 1.) A <see cref="Clipboard"/> change occurs and stabilizes for a time.
        /// 2.) The Windows Clipboard wants the next <see cref="ClipboardNotifier"/> in the Windows Clipboard Viewer chain
        ///   to know about a change to the <see cref="Clipboard"/>.
        /// </summary>
        public event EventHandler ClipboardChanged;

        /// <summary>
        /// Occurs when <see cref="ClipboardNotifier"/> should destroy itself.
        /// </summary>
        public static void DestroyNotifier()
        {
            // This checks _instance without touching Instance, so it never creates a notifier just
            // to destroy it.
            if (_instance != null)
            {
                _instance.DestroyNotifierImpl();
            }
        }

        /// <summary>
        /// Disable Clipboard Viewer (postpone clipboard events).
        /// </summary>
        public static void Disable()
        {
            if (_instance != null)
            {
                // The flag only suppresses new notifications; a debounce timer that is already
                // scheduled still fires and raises ClipboardChanged.
                Instance._isEnabled = false; 
                LogAThing(TraceEventType.Verbose, TraceEventId.ClipboardNotifierClipboardDisabled, "ClipboardNotifier::Disable() - Disabled Clipboard Viewer");
            }
        }

        /// <summary>
        /// Enable Clipboard Viewer (notify of clipboard events).
        /// </summary>
        public static void Enable()
        {
            // Like Disable, this does nothing until the singleton has been created, so calling it
            // early does not construct the notifier.
            if (_instance != null)
            {
                Instance._isEnabled = true;
                LogAThing(TraceEventType.Verbose, TraceEventId.ClipboardNotifierClipboardEnabled, "ClipboardNotifier::Enable() - Enabled Clipboard Viewer");
            }
        }

        /// <summary>
        /// Initialize this component's fields and subscribe to the <see cref="_ednw"/> native window's ReceivedMessages
        ///   event
        /// </summary>
        private ClipboardNotifier()
        {
            // get the native win of our own which will receive the messages.
            this._ednw = EventDispatchingNativeWindow.Instance;
            // The handle is captured once; both strategies register this same window, so every
            // clipboard message arrives through _ednw.
            this._hWnd = this._ednw.Handle;
     
            // subscribe to the Notified event of our nativewindow
            this._ednw.EventHandler += new WndProcEventHandler(clipboardEventHandler);

            // Attempt to instantiate listener using AddClipboardFormatListener API function
            try
            {
                // The format-listener API is tried first, and the viewer chain is used only when
                // Initialize reports failure, for example when the entry point is missing.
                this._notificationStrategy = new FormatListenerStrategy();

                // if we failed to instantiate listener, we can fall back to 
                //   SetClipbordViewer API fucntion and registered viewers
                if (!this._notificationStrategy.Initialize(this._hWnd))
                {
                    this._notificationStrategy = new SetClipboardViewerStrategy();
                    // The viewer-chain strategy always returns true, so its result is not checked.
                    this._notificationStrategy.Initialize(this._hWnd);
                }
            }
            catch (System.Exception e)
            {
                // If construction throws, _notificationStrategy may still be null, and later
                // Handle and Destroy calls would then throw NullReferenceException.
                Logger.Default.Error(e, "ClipboardNotifier::ClipboardNotifier()");
            }
        }

        /// <summary>
        /// Destroys this component and removes this listeners from the clipboard chain if they were added.
        /// </summary>
        private void DestroyNotifierImpl()
        {
            try
            {
                // Destroy is guarded by an _isDestroyed flag in each strategy, so repeated calls,
                // such as WM_DESTROY followed by DestroyNotifier, unregister only once.
                this._notificationStrategy.Destroy();
                this._ednw.EventHandler -= new WndProcEventHandler(clipboardEventHandler);
                // _instance is cleared only after Destroy succeeds; when Destroy throws, the
                // singleton stays in place.
                _instance = null;
            }
            catch (System.Exception e)
            {
                Logger.Default.Error(e, "ClipboardNotifier::DistroyNotifierImpl()");
            }
        }

        /// <summary>
        /// Correctly respond to listed Windows clipboard events
        /// </summary>
        /// <param name="m">Clipboard message.</param>
        /// <param name="handled">Indicates if the message has been handled</param>
        private void clipboardEventHandler(ref Message m, ref bool handled)
        {
            // The strategy runs first so it can mark the message handled and, in the viewer chain,
            // forward it to the next viewer whether or not this notifier is enabled.
            var result = this._notificationStrategy.Handle(ref m, ref handled);
            // A null result means WM_DESTROY arrived for the shared window, so the registration is
            // removed before the handle goes away.
            if (result == null)
            {
                this.DestroyNotifierImpl();
                return;
            }

            switch (m.Msg)
            {
                case WM_CLIPBOARDUPDATED:
                case WM_PAINTCLIPBOARD:
                case WM_DRAWCLIPBOARD:
                    // Notification requires all three conditions: the strategy asked for it,
                    // someone is subscribed, and the notifier is enabled.
                    if (result.Value && this.ClipboardChanged != null && _isEnabled)
                    {
                        this.OnClipboardChanged();
                    }
                    break;
            }
        }

        /// <summary>
        /// Helper method that logs an object to the Trace Logger
        /// </summary>
        internal static void LogAThing(TraceEventType eventType, TraceEventId eventId, String thing)
        {
            if (TraceLogger.Instance.ShouldTrace(eventType))
            {
                TraceLogger.Instance.Get(TraceCategory.MITEZA).TraceEvent(eventType, (int)eventId, thing);
            }
        }

        /// <summary>
        /// Handles the <see cref="ClipboardChanged">ClipboardChanged</see> event using a timer based back off method.
        /// </summary>
        private void OnClipboardChanged()
        {
            if (this._clipboardTimer == null)
            {
                // The first change starts a one-shot timer at 100 ms. Subscribers are read when the
                // timer fires, so handlers added or removed later are honoured.
                this._clipboardTimer = new Timer(this.OnClipboardChanged, this.ClipboardChanged, INIT_CLIPBOARD_TIMEOUT, Timeout.Infinite);
            }
            else
            {
                // Each further change before the timer fires pushes it back by the current
                // timeout, so a burst of changes yields one notification.
                this._clipboardTimer.Change(this._currentTimeout, Timeout.Infinite);
                if (this._currentTimeout < MAX_CLIPBOARD_TIMEOUT)
                {
                    // The timeout grows by 20 percent per change and is truncated: 100, 120, 144,
                    // 172, and so on. It stops growing once it reaches 1600, so the last value can
                    // slightly exceed that.
                    this._currentTimeout = (int)(this._currentTimeout * 1.2);
                }
            }
        }

        /// <summary>
        /// Handle Clipboard Changed after a wait.
        /// </summary>
        /// <param name="state">Timer state; the current subscribers are raised instead.</param>
        private void OnClipboardChanged(object state)
        {
            // This runs on a thread-pool thread, not the UI thread; the backoff resets before
            // handlers run so the next burst starts again at 100 ms.
            this.ResetTimeout();
            EventHandler eventHandler = this.ClipboardChanged;
            if (eventHandler != null)
            {
                eventHandler(this, EventArgs.Empty);
            }

            LogAThing(TraceEventType.Verbose, TraceEventId.ClipboardNotifierClipboardChanged, "ClipboardNotifier::OnClipboardChanged() - Notified Clipboard Changed");
        }

        /// <summary>
        /// Resets <see cref="_currentTimeout"/> to  <see cref="INIT_CLIPBOARD_TIMEOUT"/>
        /// </summary>
        private void ResetTimeout()
        {
            this._currentTimeout = INIT_CLIPBOARD_TIMEOUT;
        }

        #region Internal Implementation Entities

        /// <summary>
        /// Represents the generic marshalling and notification behavior of a clipboard notifier strategy
        /// </summary>
        private interface IClipboardNotifierStrategy
        {
            #region Behaviors

            /// <summary>
            /// Instantiates the notification methodology (i.e. AddClipboardFormatListener, SetClipboardViewer, etc.)
            /// </summary>
            /// <param name="hWnd">Handle to the event dispatching native window</param>
            /// <returns>True if initialization was successful</returns>
            bool Initialize(IntPtr hWnd);

            /// <summary>
            /// Handles a notification event from the native window
            /// </summary>
            /// <param name="m">Notification message</param>
            /// <param name="handled">Tells the outside window if the message has already been handled</param>
            /// <returns>True if a notification message should be sent, false if a notification should not be sent, null
            /// if the notifier should be destroyed</returns>
            bool? Handle(ref Message m, ref bool handled);

            /// <summary>
            /// Deinstantiates the notification methodology correctly
            /// </summary>
            void Destroy();

            #endregion
        }

        /// <summary>
        /// Implements notifying the clipboard using WM_CLIPBOARDUPDATED messages sent using the AddClipboardFormatListener
        ///   API function
        /// </summary>
        private class FormatListenerStrategy : IClipboardNotifierStrategy
        {
            private Boolean _isDestroyed;

            /// <summary>
            /// Handle to the Native Window we are using.
            /// </summary>
            protected IntPtr _hwnd;

            #region IClipboardNotiferStrategy

            /// <summary>
            /// Calls <see cref="ClipboardWrapper.AddClipboardFormatListener"/> which adds this clipboard
            /// to the Windows Clipboard Format Listener list.
            /// </summary>
            public bool Initialize(IntPtr hWnd)
            {
                // Initialize records the handle before attempting registration, so Destroy can
                // later unregister the same window.
                bool result = true;

                try
                {
                    this._hwnd = hWnd;
                    result = ClipboardWrapper.AddClipboardFormatListener(hWnd);
                }
                catch (EntryPointNotFoundException)
                {
                    // Older Windows lacks AddClipboardFormatListener; returning false here
                    // triggers the fallback to the viewer chain.
                    result = false;
                }
                finally
                {
                    LogAThing(TraceEventType.Verbose, TraceEventId.ClipboardNotifierAddedClipboardListener, 
                        String.Format("ClipboardNotifier.FormatListenerStrategy::Initalize() - Added Clipboard Listener: {0}",
                        (result ? "Succeeded" : "Failed")));
                }

                return result;
            }

            /// <summary>
            ///  If the original message is not already handled, and it is a WM_CLIPBOARDUPDATED message,
            ///  handled is set to true and <paramref name="m"/> is handled. 
            /// </summary>
            public bool? Handle(ref Message m, ref bool handled)
            {
                // A message already consumed by an earlier subscriber is ignored and produces no
                // notification.
                if (handled)
                {
                    return false;
                }

                switch (m.Msg)
                {
                    case WM_CLIPBOARDUPDATED:
                        LogAThing(TraceEventType.Verbose, TraceEventId.ClipboardNotifierFormatListenerWmClipboardupdate,
                            "ClipboardNotifier.FormatListenerStrategy::Handle() - Handled WM_CLIPBOARDUPDATE");
                        handled = true;
                        return true;
                    case WM_DESTROY:
                        LogAThing(TraceEventType.Verbose, TraceEventId.ClipboardNotifierWmDestroy, 
                            "ClipboardNotifier.FormatListenerStrategy::Handle() - Handled WM_DESTROY");
                        // WM_DESTROY is not marked handled, so the base window procedure still
                        // processes it.
                        return null;
                    default:
                        return false;
                }
            }

            /// <summary>
            /// Calls <see cref="ClipboardWrapper.RemoveClipboardFormatListener"/> which removes this clipboard
            ///   from the Windows Clipboard Format Listener list.
            /// </summary>
            public void Destroy()
            {
                // _isDestroyed makes Destroy idempotent across WM_DESTROY and explicit
                // destruction.
                if (!_isDestroyed)
                {
                    _isDestroyed = true;

                    bool result = ClipboardWrapper.RemoveClipboardFormatListener(_hwnd);
                    LogAThing(TraceEventType.Verbose, TraceEventId.ClipboardNotifierFormatListenerRemovedClipboardListener, 
                        String.Format("ClipboardNotifier.FormatListenerStrategy::Destroy() - Removed Clipboard Listener: {0}",
                        (result ? "Succeeded" : "Failed")));
                }
            }

            #endregion
        }

        /// <summary>
        /// Implements notifying the clipboard using WM_DRAWCLIPBOARD and WM_CLIPBOARDCHAIN messages sent using the
        ///   SetClipboardViewer API function
        /// </summary>
        private class SetClipboardViewerStrategy : IClipboardNotifierStrategy
        {
            private Boolean _isDestroyed;

            /// <summary>
            /// Tells the backing method to NEVER send itself a message in a loop.
            /// </summary>
            private Boolean _halpImInALoop = false;

            /// <summary>
            /// Tells the backing method to NEVER send itself a message in a loop.
            /// </summary>
            private Boolean _changeCBChainLoop = false;

            /// <summary>
            /// Handle to the Native Window we are using.
            /// </summary>
            protected IntPtr _hwnd;

            /// <summary>
            /// Handle to the next window in the clipboard chain.
            /// </summary>
            private IntPtr _nextHWnd;

            #region IClipboardNotifier Strategy

            /// <summary>
            /// Calls <see cref="ClipboardWrapper.SetClipboardViewer"/> and saves the return value as a pointer to
            /// the next window in the Windows Clipboard Viewer chain.
            /// </summary>
            public bool Initialize(IntPtr hWnd)
            {
                // The chain is repaired before this window joins, so _nextHWnd comes from a
                // consistent chain.
                ClipboardChainRepairer.Default.RepairChain();	
                this._hwnd = hWnd;
                // SetClipboardViewer returns the previous first viewer, which this window must
                // forward chain messages to from now on.
                this._nextHWnd = ClipboardWrapper.SetClipboardViewer(hWnd);
                ClipboardChainRepairer.Default.AddActiveCliboardHandle(this._hwnd, this._nextHWnd);
                LogAThing(TraceEventType.Verbose, TraceEventId.ClipboardNotifierInitializeSetClipboardViewer,
                    String.Format("ClipboardNotifier.SetClipboardViewerStrategy::Initialize() - SetClipboardViewer; Me: {0}, Next: {1}", 
                    this._hwnd, this._nextHWnd));
                return true;
            }

            /// <summary>
            /// If the original message is not already handled and:
            ///   1.) It's a WM_CLIPBOARDCHAIN message, the value of <see cref="_nextHWnd"/> is set to the value of the
            ///         message's LParam as long as the message's WParam is equal to the current <see cref="_nextHWnd"/>.
            ///         Otherwise a WM_CLIPBOARDCHAIN message is sent to the next window in the
            ///         Clipboard chain.
            ///   2.) It's a WM_DRAWCLIPBOARD message, handled is set to true, a WM_DRAWCLIPBOARD message is sent to
            ///         <see cref="_nextHWnd"/> and we are handled.
            /// </summary>
            public bool? Handle(ref Message m, ref bool handled)
            {
                if (handled)
                {
                    return false;
                }

                switch (m.Msg)
                {
                    case WM_DRAWCLIPBOARD:
                        LogAThing(TraceEventType.Verbose, TraceEventId.ClipboardNotifierFormatListenerWmClipboardupdate, 
                            "ClipboardNotifier.SetClipboardViewerStrategy::Handle() - Handled WM_DRAWCLIPBOARD");

                        handled = true;

                        // SendMessage can re-enter this handler synchronously if the chain loops
                        // back to this window; the flag breaks that loop.
                        if (!this._halpImInALoop)
                        {
                            try
                            {
                                this._halpImInALoop = true;
                                // Each viewer in the chain must pass WM_DRAWCLIPBOARD on, or the
                                // viewers after it stop receiving changes.
                                User32.SendMessage(this._nextHWnd, m.Msg, m.WParam, m.LParam);
                                LogAThing(TraceEventType.Verbose, TraceEventId.ClipboardNotifierSetClipboardViewerSendMessageWmDrawclipboard, 
                                    String.Format("ClipboardNotifier.SetClipboardViewerStrategy::Handle() - SendMessage WM_DRAWCLIPBOARD; Me: {0}, Next: {1}", 
                                    this._hwnd, this._nextHWnd));
                            }
                            finally
                            {
                                this._halpImInALoop = false;
                            }

                            return true;
                        }

                        LogAThing(TraceEventType.Warning, TraceEventId.ClipboardNotifierStopInfiniteRecursionWmDrawclipboard,
                            "ClipboardNotifier.SetClipboardViewerStrategy::Handle() - Stopped infinite recursion WM_DRAWCLIPBOARD");
                        // On a re-entrant call the message is still marked handled but raises no
                        // notification, so one change notifies once.
                        return false;

                    case WM_CHANGECBCHAIN:
                        LogAThing(TraceEventType.Verbose, TraceEventId.ClipboardNotifierFormatListenerWmClipboardupdate, "WM_CHANGECBCHAIN");
                        // When the window being removed is our successor, we splice in its own
                        // successor in its place.
                        if (m.WParam == this._nextHWnd)
                        {
                            this._nextHWnd = m.LParam;
                            ClipboardChainRepairer.Default.UpdateActiveClipboardHandle(this._hwnd, this._nextHWnd);
                            LogAThing(TraceEventType.Verbose, TraceEventId.ClipboardNotifierSetClipboardViewerHandledWmChangecbchain, 
                                String.Format("ClipboardNotifier.SetClipboardViewerStrategy::Handle() - Handled WM_CHANGECBCHAIN; Me: {0}, Next: {1}", 
                                this._hwnd, this._nextHWnd));
                        }
                        else if (!this._changeCBChainLoop)
                        {
                            try
                            {
                                this._changeCBChainLoop = true;
                                // Otherwise the removal notice belongs further down the chain and
                                // is forwarded, with the same re-entrancy guard as
                                // WM_DRAWCLIPBOARD.
                                User32.SendMessage(this._nextHWnd, m.Msg, m.WParam, m.LParam);
                                LogAThing(TraceEventType.Verbose, TraceEventId.ClipboardNotifierSetClipboardViewerSendMessageWmDrawclipboard, 
                                    String.Format("ClipboardNotifier.SetClipboardViewerStrategy::Handle() - SendMessage WM_CHANGECBCHAIN; Me: {0}, Next: {1}", 
                                    this._hwnd, this._nextHWnd));
                            }
                            finally
                            {
                                this._changeCBChainLoop = false;
                            }
                        }
                        else
                        {
                            LogAThing(TraceEventType.Warning, TraceEventId.ClipboardNotifierStopInfiniteRecursionWmDrawclipboard,
                                "ClipboardNotifier.SetClipboardViewerStrategy::Handle() - Stopped infinite recursion WM_CHANGECBCHAIN");
                        }

                        break;

                    case WM_DESTROY:
                        LogAThing(TraceEventType.Verbose, TraceEventId.ClipboardNotifierWmDestroy, "ClipboardNotifier.SetClipboardViewerStrategy::Handle() - Handled WM_DESTROY");
                        // handled stays false, so the base window procedure also sees WM_DESTROY.
                        return null;
                }

                return false;
            }

            /// <summary>
            /// Calls <see cref="ClipboardWrapper.ChangeClipboardChain"/> passing this objects <see cref="_hwnd">Handle to the
            ///   Native Window</see> and the <see cref="_nextHWnd">Handle to Next Window in the Clipboard Viewer
            ///   Chain</see> set during Initialize
            /// </summary>
            public void Destroy()
            {
                if (!this._isDestroyed)
                {
                    this._isDestroyed = true;

                    // Unlinking passes our successor so Windows can reconnect our predecessor to
                    // it; the repairer entry is removed afterwards.
                    ClipboardWrapper.ChangeClipboardChain(this._hwnd, this._nextHWnd);
                    ClipboardChainRepairer.Default.RemoveActiveClipboardHandle(this._hwnd);
                    LogAThing(TraceEventType.Verbose, TraceEventId.ClipboardNotifierSetClipboardViewerRemovedFromClipboardChain,
                        String.Format("ClipboardNotifier.SetClipboardViewerStrategy::Destroy() - Removed self from clipboard chain; Me: {0}, Next: {1}",
                        this._hwnd, this._nextHWnd));
                }
            }

            #endregion
        }

        #endregion
    }
}
