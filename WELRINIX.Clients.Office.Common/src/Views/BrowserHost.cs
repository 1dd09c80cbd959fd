/*
 * Hosts a browser control in a window and connects the page's script to the office model's
 * services. The constructor records the creating thread's dispatcher, builds lazily created
 * adapters that bind each model service to this browser, subscribes to focus-hook, storage-folder,
 * clipboard and navigation events, and starts a periodic orphaned-process check. Navigate waits
 * for ServicesInitializedTask and then arms a load timer; the page's SetLoadComplete call cancels
 * it, while a timeout or navigation error gets one automatic retry and then marks a script error.
 * Close either hides and hibernates the window or asks the office model to destroy the host.
 * DisposeManaged reverses the subscriptions and disposes what was created; subclasses supply the
 * window itself.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Windows.Threading;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using Microsoft.Practices.EnterpriseLibrary.Logging.TraceListeners;
using WELRINIX.Clients.Office.Common.Activities;
using WELRINIX.Clients.Office.Common.Async;
using WELRINIX.Clients.Office.Common.Interop;
using WELRINIX.Clients.Office.Common.IPC;
using WELRINIX.Clients.Office.Common.Models;
using WELRINIX.Clients.Office.Common.Models.Actions;
using WELRINIX.Clients.Office.Common.Models.Files;
using WELRINIX.Clients.Office.Common.Models.Legacy;
using WELRINIX.Clients.Office.Common.Models.Messages;
using WELRINIX.Clients.Office.Common.Models.Metadata;
using WELRINIX.Clients.Office.Common.Models.Registry;
using WELRINIX.Clients.Office.Common.Models.ScriptInvoker;
using WELRINIX.Clients.Office.Common.Modeling;
using WELRINIX.Clients.Office.Common.Remote;
using WELRINIX.Clients.Office.Common.Storage.Folder;
using WELRINIX.Clients.Office.Common.Utilities;
using WELRINIX.Services.Common.Client.Health;
using Timer = System.Threading.Timer;

namespace WELRINIX.Clients.Office.Common.Views
{
    public abstract class BrowserHost : RemoteObject, IBrowserHost
    {
        /// <summary>
        /// Width captured by SaveWidth; stays null until then, so RestoreWidth, which
        /// SetLoadComplete calls, does nothing before a save.
        /// </summary>
        private int? savedWidth;
        /// <summary>
        /// Persisted global zoom, read once in the constructor and reapplied after every
        /// navigation; null when reading it failed, which turns zooming off.
        /// </summary>
        private int? zoomFactor;

        /// <summary>
        /// Set by OnHibernate and cleared by OnResume; it stops a second hibernate call from
        /// notifying the page again or arming another timer.
        /// </summary>
        public bool isHibernating = false;
        /// <summary>
        /// Load timeout in milliseconds for the single automatic retry, used in place of the
        /// metadata-configured BrowserHostMaxLoadInterval.
        /// </summary>
        private const int AutoRetryTimeout = 10000;        
        /// <summary>
        /// Error page shown after the retry also fails, and only for browsers whose IsChrome is
        /// false.
        /// </summary>
        private readonly Uri connectionErrorUri = new Uri("res://WELRINIX.Clients.Office.Shim.dll/ConnectionError.html");
        /// <summary>
        /// Dispatcher of the thread that constructed the host; timer callbacks and
        /// InvokeOnMainThread marshal work back onto it.
        /// </summary>
        private readonly Dispatcher mainThreadDispatcher;
        /// <summary>
        /// Property-change handlers keyed by monitor id; Observe and Unobserve lock on this
        /// dictionary before changing it.
        /// </summary>
        private readonly Dictionary<string, InteropEventHandler> interopEventHandlers;
        protected readonly ScriptInvoker scriptInvoker;
        private readonly FocusMessageHook focusMessageHook;
        private readonly OfficeModel officeModel;
        /// <summary>
        /// True until the first navigation error or load timeout consumes it; nothing here sets it
        /// back, so each host instance retries at most once.
        /// </summary>
        private bool invokeAutoRetry = true;
        /// <summary>
        /// One-shot timer armed by InnerNavigate while the page has not reported completion;
        /// disposed on load completion, on the next navigation, on a final script error and on
        /// disposal.
        /// </summary>
        private Timer loadCompleteTimer;
        /// <summary>
        /// One-shot timer that closes the host once hibernation outlasts the configured maximum;
        /// OnResume and disposal cancel it.
        /// </summary>
        private Timer hibernationTimer;
        /// <summary>
        /// Set only by SetLoadComplete; once true, later navigations no longer arm a load timer.
        /// </summary>
        private bool loadCompleted;
        /// <summary>
        /// Each adapter wraps one model service together with this host's browser and is built on
        /// first property access; DisposeManaged disposes only those whose IsValueCreated is true.
        /// </summary>
        private readonly Lazy<IActivityManagerAdapter> activityManager;
        private readonly Lazy<IFileProviderAdapter> fileProvider;
        private readonly Lazy<IStorageFolderProviderAdapter> storageFolderProvider;
        private readonly Lazy<IMetadataManagerAdapter> metadataManager;
        private readonly Lazy<IRegistryProviderAdapter> registryProvider;
        private readonly Lazy<IMessageProvider> messageProvider;
        private readonly Lazy<ILanbeLioSettingsProviderAdapter> lanbeLioSettingsProvider;
        private readonly Lazy<ISharedMemoryClipboardProviderAdapter> clipboardProvider;
        private readonly Lazy<IOfficeModelingApiProviderAdapter> officeModelingApiProvider;
        /// <summary>
        /// Tracks the busy count and lock state that decide whether the close button is enabled.
        /// </summary>
        private readonly BrowserHostEnableClose enableClose;


        public event EventHandler ScriptErrorOccurred;        
        /// <summary>
        /// First visibility requested through the base SetVisible; SetLoadComplete applies it once
        /// the page has loaded if it differs from the current visibility.
        /// </summary>
        protected bool? VisibilityState { get; set; } = null;
        /// <summary>
        /// Set when a second load failure or a JavaScript error reaches the host while closing was
        /// disabled; cleared by SetLoadComplete.
        /// </summary>
        public bool ScriptErrorTriggered { get; private set; } = false;
        public int ProcessId { get; private set; }
        public string Id { get; private set; }
        public string ActionName { get; set; }
        public bool Critical { get; set; }
        public IOfficeModel Model => officeModel;
        public IBrowser Browser { get; private set; }
        public Task ServicesInitializedTask { get; protected set; }
        public bool Disposing { get; private set; } = false;
        public IActivityManagerAdapter ActivityManager => activityManager.Value;
        public IFileProviderAdapter FileProvider => fileProvider.Value;
        public IStorageFolderProviderAdapter StorageFolderProvider => storageFolderProvider.Value;
        public IMetadataManagerAdapter MetadataManager => metadataManager.Value;
        public IScriptInvoker ScriptInvoker => scriptInvoker;
        public IRegistryProviderAdapter RegistryProvider => registryProvider.Value;

        public ILanbeLioSettingsProviderAdapter LanbeLioSettingsProvider => lanbeLioSettingsProvider.Value;
        public ISharedMemoryClipboardProviderAdapter ClipboardProvider => clipboardProvider.Value;
        public IOfficeModelingApiProviderAdapter OfficeModelingApiProvider => officeModelingApiProvider.Value;
        public IMessageProvider MessageProvider => messageProvider.Value;
        public virtual int Top { get; set; }
        public virtual int Left { get; set; }

        public virtual int Height { get; set; }

        public virtual int Width { get; set; }
        public virtual bool TopMost { get; set; }
        public virtual Size ClientSize { get; set; }
        public string CloseIpcEventName { get; set; }

        /// <summary>
        /// Set by OnDestroy before it forces a close, so subclasses can tell a host closed because
        /// its window was destroyed.
        /// </summary>
        protected bool ParentWindowDestroyed { get; private set; } = false;

        public bool IsHibernating => isHibernating;

        public bool Visible
        {
            get => GetVisible();
            set => SetVisible(value);
        }

        public abstract string Title { get; }
        public abstract HostPosition Position { get; set; }
        public abstract double Opacity { get; set; }
        public abstract bool ShowInTaskbar { get; set; }
        public abstract FormBorderStyle FormBorderStyle { get; set; }
        public abstract bool HideOnClose { get; set; }
        public abstract int Hwnd { get; }
        public abstract bool Resizable { get; set; }

        public abstract void Show([MarshalAs(UnmanagedType.IDispatch)] object parent, bool allowBackground);
        public abstract DialogResult ShowDialog([MarshalAs(UnmanagedType.IDispatch)] object parent);
        public abstract void Show(Rectangle parentRect, Rectangle workingArea);
        public abstract void SetControlOwner(IntPtr owner);
        public abstract void SetFocus();
        public abstract void BringToFront();
        public abstract void EnableCloseButton(bool enable);
        public abstract void SetDialogResult(int dialogResult);

        #region Public methods

        /// <summary>
        /// Pairs with RestoreWidth; only the most recent saved value is kept.
        /// </summary>
        public void SaveWidth()
        {
            savedWidth = Width;
        }

        public void RestoreWidth()
        {
            if (savedWidth.HasValue)
            {
                Width = savedWidth.Value;
            }
        }

        /// <summary>
        /// Must run on the thread whose dispatcher should receive marshaled work, because the
        /// dispatcher is taken from the calling thread.
        /// </summary>
        protected BrowserHost(string id, string actionName, IBrowser browser, OfficeModel officeModel, HostModel hostModel, FocusMessageHook focusMessageHook) : base(true)
        {
            // CurrentDispatcher returns the dispatcher of the calling thread, creating one if the
            // thread had none.
            mainThreadDispatcher = Dispatcher.CurrentDispatcher;
            Id = id;
            ActionName = actionName;
            Browser = browser;
            this.officeModel = officeModel;
            this.focusMessageHook = focusMessageHook;
            interopEventHandlers = new Dictionary<string, InteropEventHandler>();

            // The using block releases the Process handle once its Id has been read.
            using (Process process = Process.GetCurrentProcess())
            {
                ProcessId = process.Id;
            }

            enableClose = new BrowserHostEnableClose(this);

            // The lambdas capture the constructor's officeModel, hostModel and browser arguments,
            // so the adapters are built from those objects whenever first requested.
            activityManager = new Lazy<IActivityManagerAdapter>(() =>
            {
                return new ActivityManagerAdapter(officeModel.ActivityManager, browser);
            });

            storageFolderProvider = new Lazy<IStorageFolderProviderAdapter>(() =>
            {
                return new StorageFolderProviderAdapter(officeModel.StorageFolderProvider, browser, officeModel.SecurityProvider, officeModel.MetadataManager);
            });

            fileProvider = new Lazy<IFileProviderAdapter>(() =>
            {
                return new FileProviderAdapter(hostModel.FileProvider, hostModel.FileDownloadProvider, browser);
            });

            metadataManager = new Lazy<IMetadataManagerAdapter>(() =>
            {
                return new MetadataManagerAdapter(officeModel.MetadataManager, browser);
            });

            // Created eagerly, unlike the adapters, and shares the host model's cancellation
            // token.
            scriptInvoker = new ScriptInvoker(hostModel.CancellationToken);

            registryProvider = new Lazy<IRegistryProviderAdapter>(() =>
            {
                return new RegistryProviderAdapter(officeModel.RegistryProvider, browser);
            });

            messageProvider = new Lazy<IMessageProvider>(() =>
            {
                return new MessageProvider(officeModel.MessageBroker, browser);
            });

            lanbeLioSettingsProvider = new Lazy<ILanbeLioSettingsProviderAdapter>(() =>
            {
                return new LanbeLioSettingsProviderAdapter(officeModel.LanbeLioSettingsProvider, browser);
            });

            clipboardProvider = new Lazy<ISharedMemoryClipboardProviderAdapter>(() =>
            {
                return new SharedMemoryClipboardProviderAdapter(officeModel.SharedMemoryClipboardProvider, browser);
            });

            officeModelingApiProvider = new Lazy<IOfficeModelingApiProviderAdapter>(() =>
            {
                return new OfficeModelingApiProviderAdapter(officeModel.OfficeModelingApiProvider, browser);
            });

            // The check runs on a background task with the host model's token, so cancelling that
            // token stops it.
            StartOrphanedProcessCheck(hostModel.CancellationToken);

            // Gives the browser a back reference to this host before any events are wired.
            Browser.Host = this;
            if (this.focusMessageHook != null)
            {
                this.focusMessageHook.Focus += OnFocus;
                this.focusMessageHook.Destroy += OnDestroy;
                this.focusMessageHook.WindowFocus += OnWindowFocus;
            }

            // Non-Chrome browsers have nothing to wait for, so Navigate proceeds at once; for
            // Chrome browsers a subclass has to assign ServicesInitializedTask, for example from
            // RegisterServicesWithBrowser, before Navigate is called.
            if (!Browser.IsChrome)
            {
                ServicesInitializedTask = Task.CompletedTask;
            }

            ((IStorageFolderProviderEvents)this.officeModel.StorageFolderProvider).ItemChanged += OnStorageFolderItemChanged;
            // Both subscriptions are removed in DisposeManaged; without that the model would keep
            // this host reachable.
            this.officeModel.SharedMemoryClipboardProvider.DataAvailable += OnClipboardDataAvailable;

            // Apply any persisted zoom factor.
            try
			{
                // Clamped to at least 25, so a stored 10 becomes 25 while 150 stays 150; any
                // exception while reading leaves the field null and no zoom is applied.
                zoomFactor = Math.Max(this.officeModel.MetadataManager.GetObject<int>(MetadataType.Global, "BrowserZoomFactor"), 25);
            }
            catch
			{
                zoomFactor = null;
			}

            Browser.NavigateError += OnNavigateError;
            Browser.Navigated += OnNavigated;
        }

        private void OnNavigated(object sender, WebBrowserNavigatedEventArgs e)
        {
            // Runs on every Navigated event, so each newly loaded page gets the persisted zoom.
            if (zoomFactor != null)
            {
                Browser.Zoom(zoomFactor.Value);
            }

            // Forces a full garbage collection after each completed navigation.
            GC.Collect();
        }

        private void OnFocus(object sender, FocusEventArgs args)
        {
            try
            {
                // Any exception from the focus check closes the host without forcing the close.
                Browser.CheckFocus(args.Handle);
            }
            catch (Exception)
            {
                InnerClose(forceClose: false);
            }
        }

        private void OnDestroy(object sender, DestroyEventArgs args)
        {
            try
            {
                // Only a destroyed window that IsChildWindow relates to the browser's handle
                // closes the host, and that close is forced; an exception during the test leads to
                // a non-forced close.
                if (ViewUtilities.IsChildWindow(args.Handle, Browser.Handle))
                {
                    ParentWindowDestroyed = true;
                    InnerClose(forceClose: true);
                }
            }
            catch (Exception)
            {
                InnerClose(forceClose: false);
            }
        }

        protected virtual void OnWindowFocus(object sender, WindowFocusEventArgs e) { }

        public void OnStorageFolderItemChanged(object sender, StorageFolderItemChangedEventArgs e)
        {
            // Script receives forward-slash paths, so a folder "a\b" arrives as "a/b", and the
            // operation name is lowercased, e.g. an operation Added arrives as "added".
            var folder = e.Folder.Replace("\\", "/");
            Browser.InvokeMethod("welrinixTriggerStoreEvent", folder, e.Item, e.Operation.ToString().ToLowerInvariant());
        }

        public void OnClipboardDataAvailable(object sender, DataAvailableEventArgs e)
        {
            // Forwards only the data name; the page reads the data itself through the clipboard
            // service.
            Browser.InvokeMethod("fendalioTriggerClipboardEvent", e.Name);
        }

        protected void OnHibernate()
        {
            // Only the first call while awake notifies the page and arms the timer; repeated calls
            // skip this block but still raise the charting close event below.
            if (!isHibernating)
            {
                // tell the browser / javascript that the host is hibernating.
                Browser.InvokeMethod("fendalioHostHibernate");

                this.isHibernating = true;
                // we start a timer to close the window after it's been hibernating for the time specified.
                // if the browser resumes, we cancel the timer.
                // if the timer goes off, we close the window.
                var maxHibernation = officeModel.MetadataManager.GetObject<int>(MetadataType.Global, "BrowserHostMaxHibernation");
                this.hibernationTimer = new Timer((s) =>
                {
                    // Close() passes forceClose true, which skips the hibernation branch, so an
                    // expired timer closes the host rather than hibernating it again.
                    CommonUtilities.InvokeOnThread(mainThreadDispatcher, () => { Close(); });
                }, null, maxHibernation, Timeout.Infinite);
            }

            // Raised on every call, whether or not the host was already hibernating.
            officeModel.InvokeDialogCloseEventForCharting(ActionName);
        }

        protected void OnResume()
        {
            // The timer is disposed before the page is told to resume, so it cannot close the host
            // during resume.
            if (this.isHibernating)
            {
                this.DisposeHibernationTimer();
                Browser.InvokeMethod("fendalioHostResume");
                this.isHibernating = false;
            }
        }


        public void InvokeOnMainThread(Action action)
        {
            // On the main thread the action runs inline; from any other thread Invoke blocks the
            // caller until the dispatcher has run it.
            if (mainThreadDispatcher.CheckAccess())
            {
                action();
            }
            else
            {
                mainThreadDispatcher.Invoke(action);
            }
        }

        /// <summary>
        /// Asynchronous only when called off the main thread; on the main thread the action has
        /// finished before this method returns.
        /// </summary>
        public void BeginInvokeOnMainThread(Action action)
        {
            if (mainThreadDispatcher.CheckAccess())
            {
                action();
            }
            else
            {
                mainThreadDispatcher.BeginInvoke(action);
            }
        }

        /// <summary>
        /// closes the host
        /// </summary>
        public virtual void Close()
        {
            // Forcing the close means Close() never hibernates, even when HideOnClose is set.
            Close(true);
        }

        public virtual void Close(bool forceClose)
        {
            CancellationTokenSource cs = new CancellationTokenSource();
            // The work runs on a thread-pool thread, so Close returns before the host hides or is
            // destroyed, and OnHibernate, the Visible setter and InnerClose all run off the main
            // thread.
            Task.Factory.StartNew(() =>
            {
                // Only a non-forced close of a HideOnClose host hides and hibernates; every other
                // path calls InnerClose with forceClose false.
                if (!forceClose)
                {
                    if (HideOnClose)
                    {
                        // don't close. just hide the window and ask the browser to hibernate itself
                        OnHibernate();
                        Visible = false;

                        return;
                    }
                }
                InnerClose(false);
            }, cs.Token, TaskCreationOptions.None, TaskScheduler.Default);
        }

        /// <summary>
        /// Subclasses can override this to run their own teardown around DestroyHost.
        /// </summary>
        protected virtual void InnerClose(bool forceClose = false)
        {
            // this will cause the host to be removed from the dictionary which will
            // release all references to the host object and allow it to be reclaimed
            // by the garbage collector.
            officeModel.DestroyHost(this, forceClose);
        }

        /// <summary>
        /// turns on property change notifications for an interop object
        /// this allows the javascript code to get notified when a property value changes
        /// </summary>
        /// <param name="target">The object to observe</param>
        /// <param name="propertyName">the name of the property</param>
        /// <param name="monitorId">a unique id for the monitoring operation, this can be used to
        /// stop observing</param>
        /// <returns>Whether the monitoring was set up successfully</returns>
        public bool Observe(object target, string propertyName, string monitorId)
        {
            // Only a wrapped object whose inner object implements INotifyPropertyChanged can be
            // observed; anything else returns false and registers nothing.
            if (target is IWrappedObject directoryEntery)
            {
                if (directoryEntery.InnerObject is INotifyPropertyChanged propertyContainer)
                {
                    InteropEventHandler eventHandler = new InteropEventHandler(propertyContainer, propertyName, Browser, monitorId);
                    lock (interopEventHandlers)
                    {
                        // Dictionary.Add throws ArgumentException if monitorId is already
                        // registered, after the new handler has been constructed.
                        interopEventHandlers.Add(monitorId, eventHandler);
                    }
                    return true;
                }
            }
            return false;
        }

        public string CombinePaths(string part1, string part2)
        {
            // Follows Path.Combine rules: if part2 is rooted the result is part2 alone, and a null
            // part throws.
            return Path.Combine(part1, part2);
        }

        /// <summary>
        /// changes busy count, enables or disables close box
        /// </summary>
        /// <param name="delta">+1 adds 1 (a busy is starting), -1 subract 1 (a busy is ending)</param>
        public void ChangeBusyCount(int delta)
        {
            // Negative deltas end busy periods; the count and the resulting close-button state are
            // kept by enableClose.
            enableClose.ChangeBusyCount(delta);
        }

        /// <summary>
        /// turn off property change notifications for objects
        /// </summary>
        /// <param name="monitorId">the id of the property change notification</param>
        public void Unobserve(string monitorId)
        {
            lock (interopEventHandlers)
            {
                // Unknown ids are ignored; a known handler is removed from the dictionary before
                // it is disposed.
                if (interopEventHandlers.TryGetValue(monitorId, out var eventHandler))
                {
                    interopEventHandlers.Remove(monitorId);
                    eventHandler.Dispose();
                }
            }
        }

        /// <summary> 
        /// Invokes a method on the specified object which receives an access token
        /// as its first argument.  The active XBaseSession object's AccessToken
        /// is provided as this argument.  If there is no active XBaseSession object
        /// or the AccessToken is not set, this method has no effect.
        /// </summary>
        /// <param name="callbackId">The ID of the object to be invoked.</param>
        /// <param name="method">The name of the method to invoke on the object.</param>
        public void InvokeWithAccessToken(string callbackId, string method)
        {
            // Passes this host's Id so the office model can tell which host the callback belongs
            // to.
            officeModel.InvokeWithAccessToken(Id, callbackId, method);
        }

        public void SetCookie(string url, string cookie, string data)
        {
            // Both cookie setters forward their arguments unchanged to the browser.
            Browser.SetCookie(url, cookie, data);
        }

        public void SetApplicationCookie(string url, string cookie, string data)
        {
            Browser.SetApplicationCookie(url, cookie, data);
        }

        public void InvokeProcessAsync(string fileName, string arguments, bool throwOnError, string callbackId, string doneMethod, string errorMethod)
        {
            // InvokeProcess runs as the work item, and its result or exception goes to
            // AsyncUtilities.InvokeAsync with the browser, callback id and done and error method
            // names.
            AsyncUtilities.InvokeAsync(Browser, callbackId, doneMethod, errorMethod, () => { return InvokeProcess(fileName, arguments, throwOnError); });
        }

        public bool InvokeProcess(string fileName, string arguments, bool throwOnError)
        {
            // Process.Start returns null when no new process was started; otherwise this blocks
            // until exit and reports success only for exit code 0.
            var process = Process.Start(fileName, arguments);
            if (process != null)
            {
                process.WaitForExit();
                return process.ExitCode == 0;
            }

            // With throwOnError false a process that did not start just returns false.
            if (throwOnError) { throw new ApplicationException("Process failed to start"); }
            return false;
        }

        public void ResetLocalStorageAsync(string callbackId, string doneMethod, string errorMethod)
        {
            // Same work as ResetLocalStorage, with its result routed through
            // AsyncUtilities.InvokeAsync to the named callback methods.
            AsyncUtilities.InvokeAsync(Browser, callbackId, doneMethod, errorMethod, () => { return Model.ResetLocalStorage(); });
        }

        public bool ResetLocalStorage()
        {
            return Model.ResetLocalStorage();
        }

        public Task<object> InvokeScript(string methodName, params object[] arguments)
        {
            // Returns the script invoker's task, which completes when the invocation does.
            return scriptInvoker.Invoke(methodName, arguments);
        }

        /// <summary>
        /// Navigate to the specified URI
        /// </summary>
        /// <param name="uri">where to navigate</param>
        /// <param name="setUrl">whether to update current URI on navigation success</param>
        public void Navigate(Uri uri, bool setUrl = true)
        {
            // a host will have "service initialized task" which is a promise that indicates
            // that any web views the host has inside of it have called registerServiceWithBrowser
            // to register its services with the OfficeModel.
            // This version of navigate waits for the promise to be satisfied before navigating.
            // thus, the html in the page is guaranteed to have access to the registered methods
            // as soon as the scripts it runs on startup execute.
            ServicesInitializedTask.ContinueWith(t => InnerNavigate(uri, setUrl), TaskContinuationOptions.ExecuteSynchronously);
        }

        /// <summary>
        /// A null timeout means the normal navigation path, which reads BrowserHostMaxLoadInterval
        /// from global metadata; the retry passes AutoRetryTimeout.
        /// </summary>
        private void InnerNavigate(Uri uri, bool setUrl, int? timeout = null)
        {
            try
            {
                // Navigation starts before the old timer is disposed, so a timeout pending from
                // the previous navigation cannot fire against this one.
                Browser.Navigate(uri, setUrl);
                DisposeLoadCompleteTimer();
                // No timer once the page has reported completion, so later navigations are not
                // timed.
                if (!loadCompleted)
                {
                    if (timeout == null)
                    {
                            timeout = officeModel.MetadataManager.GetObject<int>(MetadataType.Global, "BrowserHostMaxLoadInterval");
                    }
                    // On expiry the callback runs on the main thread, logs the timeout and URL,
                    // and goes through InnerOnScriptErrorOccurred, which retries once or gives up;
                    // exceptions there are swallowed.
                    loadCompleteTimer = new Timer((s) =>
                    {
                        CommonUtilities.InvokeOnThread(mainThreadDispatcher, () =>
                        {
                            try
                            {
                                Logger.Writer.WriteErrorMessage("Page navigation timed out after {0} for URL {1}", timeout, uri.AbsoluteUri.ToString());

                                // fire script error event so user can be notified
                                InnerOnScriptErrorOccurred();
                            }
                            catch
                            {
                                // ignored
                            }
                        });
                    }, null, timeout.Value, Timeout.Infinite);
                }
            }
            catch (ObjectDisposedException)
            {
                // nothing to do here.  This may happen if the initial navigation attempt
                // fails while we are disposing the browser.
            }
        }

        public string OriginalUri
        {
            get
            {
                // Reads the browser's current URI on every access.
                return Browser.CurrentUri.ToString();
            }
        }

        public string GetProxyInformation(string requestUriString)
        {
            // Uses the system proxy settings; when the returned proxy host equals the request
            // host, treated as a direct connection, the method returns null, otherwise
            // "host:port", e.g. "p:8080" for proxy host p on port 8080.
            var proxy = WebRequest.GetSystemWebProxy();
            Uri requestUri = new Uri(requestUriString);
            string proxyString = null;
            Uri proxyUri = proxy.GetProxy(requestUri);
            if (proxyUri.Host != requestUri.Host)
            {
                proxyString = $"{proxyUri.Host}:{proxyUri.Port}";
            }
            return proxyString;
        }

        // public one to be used for interop
        public void Navigate2(string uri)
        {
            // Takes a string for interop callers; a malformed string throws UriFormatException
            // from the Uri constructor.
            Navigate(new System.Uri(uri));
        }


        /// <summary>
        /// Compacts memory used by the process to its minimal level.
        /// Need to call this right after form closes.
        /// </summary>
        public void CompactMemory()
        {
            // Runs on a thread-pool thread so the caller does not wait; exceptions go to
            // HandleExceptions(false).
            Task.Factory.StartNew(() =>
            {
                CommonUtilities.CompactMemory();

            }).HandleExceptions(false);
        }
        void OnNavigateError(object sender, WebBrowserNavigateErrorEventArgs e)
        {
            // Navigation errors take the same retry-then-fail path as a load timeout.
            InnerOnScriptErrorOccurred();
        }

        private void InnerOnScriptErrorOccurred()
        {
            // if this is the first exception.
            // show busy spinner and retry load
            // if the retry also fails the second time, then
            // webbrowser control will navigate to a connection error page
            if (invokeAutoRetry)
            {
                // Cleared before navigating, so a failure of the retry itself takes the else
                // branch.
                invokeAutoRetry = false;

                // Retries the current URI directly through InnerNavigate with the 10 second
                // timeout, without waiting on ServicesInitializedTask again.
                InnerNavigate(Browser.CurrentUri, true, AutoRetryTimeout);
            }
            else
            {
                // Second failure: closing is forced on so the user can still close the window, and
                // any pending load timer is dropped.
                enableClose.ForceEnableClose();
                DisposeLoadCompleteTimer();
                ScriptErrorTriggered = true;

                // Chrome-based browsers stay on the failed page; others show the connection error
                // page without updating the stored URL.
                if (!Browser.IsChrome)
                {
                    Browser.Navigate(connectionErrorUri, false);
                }
                
                OnScriptErrorOccurred();
            }
        }

        public virtual void SetLoadComplete()
        {
            // The page calls this after it has loaded; unlocking the close state comes before the
            // timer is cancelled and the flags are set.
            enableClose.Unlock();

            DisposeLoadCompleteTimer();
            ScriptErrorTriggered = false;
            loadCompleted = true;
            RestoreWidth();
			// Applies a visibility requested before load only when it differs from the current
			// one, e.g. stored false while the window is showing hides it.
			if (VisibilityState != null && Visible != VisibilityState)
			{
				Visible = VisibilityState.Value;
			}
        }

        protected virtual void OnScriptErrorOccurred()
        {
            // Raised only after the retry also failed, not on the first error.
            if (this.ScriptErrorOccurred != null)
            {
                this.ScriptErrorOccurred(this, EventArgs.Empty);
            }
        }

        public void LogInfo(string message)
        {
            // Null or empty messages and a missing log writer are both silently ignored.
            if (string.IsNullOrEmpty(message)) return;

            LogWriter writer = this.officeModel.LogWriter;
            if (writer is null) return;

            writer.WriteInfoMessage(message);
        }

        public bool HandleError(ExceptionCategories exceptionCategory, string message, int errorCode, string stackTrace)
        {
            try
            {
                // Force the browser into a state where it can be closed so that the user
                // is not prevented from exiting the application due to a javascript error.
                // If the user is allowed to exit the application and not prompted to restart
                // it could result in a zombie process being left behind.
                if (!enableClose.GetEnableClose())
                {
                        ScriptErrorTriggered = true;
                }
                enableClose.ForceEnableClose();

                // Pass the WebView2 error up to the model handle
                return Model.ErrorManager.HandleError(exceptionCategory, message, errorCode, stackTrace);
            }
            catch
            {
                // ignored
            }

            return false;
        }


        public void SetWidth(int width)
        {
            // Only 1 to 999 is accepted; 0, negative values and 1000 or more leave the width
            // unchanged.
            if (width > 0 && width < 1000) // Set widths for level 1 ribbon group
            {
                Width = width;
            }
        }

        public void SetHeight(int height)
        {
            // Same 1 to 999 range as SetWidth; other values are ignored.
            if (height > 0 && height < 1000) // Set heights for level 2 ribbon group
            {
                Height = height;
            }
        }

        protected Task RegisterServicesWithBrowser(OfficeModel officeModel, HostModel hostModel)
        {
            // Registration waits for BrowserInitialized, and the returned task is what a subclass
            // can assign to ServicesInitializedTask so Navigate waits for it.
            return Browser.BrowserInitialized.ContinueWith(_ =>
            {
                // non-essential services are registered here.  Essential ones are registered in the
                // office model
                Browser.RegisterServiceWithBrowser("scriptInvoker", new ScriptInvokerWebviewAdapter(scriptInvoker));
                Browser.RegisterServiceWithBrowser("registryProvider", new RegistryProviderWebviewAdapter(officeModel.RegistryProvider, Browser));
                // Reading messageProvider.Value here creates the lazy adapter; the other
                // registrations build new webview adapters rather than reusing the lazy ones.
                Browser.RegisterServiceWithBrowser("messageProvider", new MessageProviderWebViewAdapter(messageProvider.Value));
                Browser.RegisterServiceWithBrowser("storageFolderProvider", new StorageFolderProviderWebviewAdapter(officeModel.StorageFolderProvider, Browser, officeModel.SecurityProvider, officeModel.MetadataManager));
                Browser.RegisterServiceWithBrowser("fileProvider", new FileProviderWebViewAdapter(hostModel.FileProvider, hostModel.FileDownloadProvider, Browser));
                Browser.RegisterServiceWithBrowser("metadataManager", new MetadataManagerWebviewAdapter(officeModel.MetadataManager));
                Browser.RegisterServiceWithBrowser("clipboardProvider", new SharedMemoryClipboardProviderWebviewAdapter(officeModel.SharedMemoryClipboardProvider));
#pragma warning disable CS0618 // Type or member is obsolete
                Browser.RegisterServiceWithBrowser("lanbeLioSettingsProvider", new LanbeLioSettingsProviderWebviewAdapter(officeModel.LanbeLioSettingsProvider, Browser));
#pragma warning restore CS0618 // Type or member is obsolete
                Browser.RegisterServiceWithBrowser("officeModelingApiProvider", new OfficeModelingApiProviderWebviewAdapter(officeModel.OfficeModelingApiProvider, Browser));
                Browser.RegisterServiceWithBrowser("activityManagerProvider", new ActivityManagerAdapter(officeModel.ActivityManager, Browser));
            });
        }

        public Dictionary<string, object> GetPropertiesForClient()
        {
            var props = new Dictionary<string, object>();
            // Only identity values are exposed to the client: Id, ActionName and ProcessId.
            props.Add("Id", Id);
            props.Add("ActionName", ActionName);
            props.Add("ProcessId", ProcessId);

            return props;
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// Subclasses report the real window visibility; the Visible getter calls this.
        /// </summary>
        protected abstract bool GetVisible();

        protected virtual void SetVisible(bool visible)
        {
            // The base only records the first requested value; later calls are ignored here, and
            // subclasses override this to change the window.
            if (VisibilityState == null)
            {
                VisibilityState = visible;
            }
        }

        #endregion Protected methods

        #region Private methods

        public void DisposeLoadCompleteTimer()
        {
            // Setting the field to null after disposal lets callers dispose again without effect.
            if (loadCompleteTimer != null)
            {
                loadCompleteTimer.Dispose();
                loadCompleteTimer = null;
            }
        }

        protected void DisposeHibernationTimer()
        {
            if (this.hibernationTimer != null)
            {
                this.hibernationTimer.Dispose();
                this.hibernationTimer = null;
            }
        }

        public override void DisposeManaged()
        {
            // Disposing is set first so other code can see teardown has begun.
            Disposing = true;
            DisposeLoadCompleteTimer();
            DisposeHibernationTimer();
            scriptInvoker.Dispose();
            // Handlers are disposed without taking the dictionary lock.
            foreach (var eventHandler in interopEventHandlers.Values)
            {
                eventHandler.Dispose();
            }
            // A lazy adapter is disposed only if it was created, so disposal never builds one just
            // to throw it away.
            if (officeModelingApiProvider.IsValueCreated)
            {
                officeModelingApiProvider.Value.Dispose();
            }
            ((IStorageFolderProviderEvents)officeModel.StorageFolderProvider).ItemChanged -= OnStorageFolderItemChanged;
            officeModel.SharedMemoryClipboardProvider.DataAvailable -= OnClipboardDataAvailable;
            if (clipboardProvider.IsValueCreated)
            {
                clipboardProvider.Value.Dispose();
            }

            if (focusMessageHook != null)
            {
                focusMessageHook.Focus -= OnFocus;
                focusMessageHook.Destroy -= OnDestroy;
                focusMessageHook.WindowFocus -= OnWindowFocus;
            }

            // Navigation handlers are removed before the browser is disposed, so no OnNavigated
            // zoom or retry runs during teardown.
            Browser.Navigated -= OnNavigated;
            Browser.NavigateError -= OnNavigateError;
            Browser.Dispose();

            // The memory compaction task starts only after the browser has been disposed.
            CompactMemory();
            base.DisposeManaged();
        }

        public override void DisposeUnmanaged()
        {
            // This is required to release the window and win32 resources.
            if (Marshal.IsComObject(Browser))
            {
                Marshal.FinalReleaseComObject(Browser);
            }
            base.DisposeUnmanaged();
        }

        public void Dispose(CancellationToken cancellationToken, bool forceClose = false)
        {
            // Completed by the browser's next Navigated event and tied to the cancellation token.
            var deferred = new Deferred<object>(cancellationToken);
            if (forceClose)
            {
                // A forced close disposes at once without blanking the page.
                Dispose();
            }
            else
            {
                Browser.Navigated += (o, e) =>
                {
                    deferred.Resolve(null);
                };

                // Blanking the page on the main thread first, then disposing once that navigation
                // completes, unloads the current page before the browser goes.
                InvokeOnMainThread(() => Browser.Navigate(new Uri("about:blank"), false));
            }

            if (!forceClose)
            {
                // Dispose runs on the main thread after the blank page loads; if the token is
                // cancelled before then, the continuation is cancelled and this path never
                // disposes.
                deferred.Promise.ContinueWith(t2 => InvokeOnMainThread(() => Dispose()), cancellationToken, TaskContinuationOptions.None, TaskScheduler.Default).HandleExceptions(false);
            }
        }

        /// <summary>
        /// Static, so every host instance assigns the same field from its own check task.
        /// </summary>
        private static System.Threading.Timer _orphanTimer;

        //constant int to trigger orphan check
        private const int _orphanCheckInterval = 60000; // 1 minute
        /// <summary>
        /// Start checking for orphaned processes right away and then once per check interval
        /// </summary>
        /// <param name="cancellationToken"></param>
        private void StartOrphanedProcessCheck(CancellationToken cancellationToken)
        {
            // Task.Run with the token: if the token is already cancelled the task never starts.
            Task.Run(() =>
            {
                try
                {
                    // Due time 0 runs the first check immediately, then every 60 seconds; the
                    // token passed as state makes callbacks return early once cancellation is
                    // requested.
                    _orphanTimer = new System.Threading.Timer(state1 =>
                    {
                        if (((CancellationToken)state1).IsCancellationRequested)
                        {
                            return;
                        }

                        UnparentedProcessFinder.GetUnparentedProcess(ProcessType.BrowserHost);
                    }, cancellationToken, 0, _orphanCheckInterval);

                    // Keeps the task alive, polling once a second, until cancellation; the finally
                    // block then disposes the timer.
                    while (!cancellationToken.IsCancellationRequested)
                    {
                        Thread.Sleep(1000);
                    }
                }
                catch (Exception ex)
                {
                    // Any exception while creating the timer or polling is logged rather than
                    // faulting the task.
                    Logger.Writer.WriteErrorMessage("BrowserHost: Exception in orphaned process check task: " + ex.Message);
                }
                finally
                {
                    _orphanTimer?.Dispose();
                }
            }, cancellationToken);
        }

        #endregion Private methods
    }
}
