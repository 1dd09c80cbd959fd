/*
 * Creates and tracks the browser hosts that show web content inside an Office application. For
 * each action it picks one of four kinds: a custom task pane, a form backed by a remote host from
 * the office model's RemoteHostProvider, a dialog on a shared secondary STA thread, or a dialog on
 * the calling thread. CreateHost stores every result in a map keyed by host id, and also groups
 * task-pane hosts by parent window handle. Remote hosts are reused under the action's HostId or
 * Name for as long as they still respond. Initialize must run before CreateHost, because creation
 * reads the office model it stores. DisposeManaged closes every host and stops the secondary
 * thread.
 */
namespace WELRINIX.Clients.Office.Common.Views
{
    using Microsoft.Practices.EnterpriseLibrary.Logging;
    using Models;
    using Models.Actions;
    using Models.Metadata;
    using Diagnostics;
    using Remote;
    using Services.Common;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Threading;
    using System.Windows.Threading;

    /// <summary>
    /// Abstract base whose subclasses supply the Office-specific window lookup and the task-pane,
    /// remote-form and dialog host objects through the four abstract factory methods.
    /// </summary>
    public abstract class BrowserHostProvider : RemoteObject, IBrowserHostProvider
    {
        #region --- Fields & Properties ---

        /// <summary>
        /// Overwritten on every CreateHost call. Forms later built on the secondary thread read
        /// whatever value it holds at that moment.
        /// </summary>
        protected string DialogTitle;
        /// <summary>
        /// Key of the background host, whose Visible flag SetDefaultBackgroundHostVisibleAction
        /// keeps in line with its action before each creation.
        /// </summary>
        private const string backgroundHostId = "WELRINIX.Background";
        /// <summary>
        /// Keyed by host id, with a ":hwnd" suffix for task panes. Its monitor also guards
        /// taskPanes, and every method that locks both maps takes this one before remoteHosts.
        /// </summary>
        private readonly Dictionary<string, BrowserHost> hosts = new Dictionary<string, BrowserHost>();
        /// <summary>
        /// Keyed by the action's HostId, or its Name when HostId is null. These keys need not match
        /// the host ids used in hosts and remoteForms.
        /// </summary>
        private readonly Dictionary<string, IRemoteHost> remoteHosts = new Dictionary<string, IRemoteHost>();
        /// <summary>
        /// Keyed by the form's BrowserHost.Id. Membership here is what Dispose, IsRemote and
        /// DisposeManaged use to treat a host as remote.
        /// </summary>
        private readonly Dictionary<string, IRemoteForm> remoteForms = new Dictionary<string, IRemoteForm>();
        /// <summary>
        /// Task-pane hosts per parent window handle. A handle of 0 is also a valid key.
        /// </summary>
        private readonly Dictionary<int, IList<BrowserHost>> taskPanes = new Dictionary<int, IList<BrowserHost>>();
        /// <summary>
        /// False until Initialize reads the EnableRemoteWindows app setting, so the remote path is
        /// never taken before that.
        /// </summary>
        private bool enableRemoteWindows;
        /// <summary>
        /// Created at most once per provider. GetSecondaryThreadDispatcher throws if the thread
        /// exists but no dispatcher is recorded.
        /// </summary>
        private Thread secondaryThread;
        private Dispatcher secondaryThreadDispatcher;
        private Dispatcher mainThreadDispatcher;
        private readonly object syncLock = new object();
        /// <summary>
        /// Shared by task-pane hosts and by dialogs on the calling thread. It is nulled on disposal
        /// and recreated by EnsurePrimaryFocusHook.
        /// </summary>
        private FocusMessageHook primaryFocusMessageHook;
        /// <summary>
        /// Created on the secondary thread itself and handed to every dialog host built there.
        /// </summary>
        private FocusMessageHook secondaryFocusMessageHook;
        private OfficeModel officeModel;

        protected OfficeModel OfficeModel { get { return this.officeModel; } }

        #endregion

        #region --- Constructors ---

        /// <summary>
        /// Records the constructing thread's dispatcher and creates the primary focus hook up
        /// front.
        /// </summary>
        protected BrowserHostProvider()
            : base(true)
        {
            mainThreadDispatcher = Dispatcher.CurrentDispatcher;
            primaryFocusMessageHook = new FocusMessageHook();
        }

        #endregion

        #region --- Abstract Methods ---

        /// <summary>
        /// Turns a window handle into the object passed to CreateCTP as the task pane's owning
        /// window.
        /// </summary>
        protected abstract object GetWindowObject(int hwnd);

        protected abstract TaskPaneBrowserHost CreateTaskPaneBrowserHost(string id, string actionName, IBrowser browser, FocusMessageHook focusMessageHook, global::Microsoft.Office.Core.CustomTaskPane taskPane);

        protected abstract IRemoteForm CreateRemoteForm(string id, string actionName, IRemoteHost remoteHost, bool useWebview2 = false);

        protected abstract BrowserHost CreateDialogFormBrowserHost(string id, string actionName, FocusMessageHook focusMessageHook, BrowserForm form);

        #endregion

        #region --- Public Methods ---

        public virtual void Initialize(OfficeModel officeModel)
        {
            this.officeModel = officeModel;
            enableRemoteWindows = officeModel.MetadataManager.GetObject<bool>(MetadataType.AppSetting, "EnableRemoteWindows");
        }

        /// <summary>
        /// Recreates the primary hook if DisposeManaged has nulled it, so creation still works
        /// afterwards.
        /// </summary>
        private FocusMessageHook EnsurePrimaryFocusHook()
        {
            if(primaryFocusMessageHook == null)
            {
                primaryFocusMessageHook = new FocusMessageHook();
            }
            return primaryFocusMessageHook;
        }

        /// <summary>
        /// The branch order sets priority. A task pane wins when a factory exists and
        /// PreferTaskPane is set. Next comes a remote form, which needs both enableRemoteWindows
        /// and action.Remote. Then a secondary-thread dialog, and otherwise a dialog on this
        /// thread. A null HostId gets a fresh unique id. Returns null when no host was built.
        /// </summary>
        public BrowserHost CreateHost(ActionDescriptor action, int hwndParent, string closeIpcEventName = null)
        {
            // The whole creation runs under the hosts lock. Nested locks on it from
            // GetOrCreateRemoteHost and GetHost re-enter on the same thread.
            lock(this.hosts)
            {
                String hostId = action.HostId ?? CommonUtilities.CreateUniqueId();
                var actionName = action.Name ?? String.Empty;

                // The two title strings differ only in whether the ampersand is doubled. The
                // doubled form goes to the task pane.
                DialogTitle = action.PreferTaskPane ? "Fabrikam && Partners Research Pro" : "Fabrikam & Partners Research Pro";

                IBrowser browser = null;
                // Syncs the background host's visibility before a new host is added.
                SetDefaultBackgroundHostVisibleAction();

                BrowserHost host;

                if(this.officeModel.TaskPaneFactory != null && action.PreferTaskPane)
                {
                    var taskPane = this.officeModel.TaskPaneFactory.CreateCTP("WELRINIX.Clients.Office.Common.Views.TaskPane", DialogTitle, this.GetWindowObject(hwndParent));
                    // The content control's COM reference is released in the finally block even
                    // when host creation throws.
                    var taskPaneProvider = (IBrowserProvider)taskPane.ContentControl;
                    try
                    {
                        browser = taskPaneProvider.Browser;

                        // Suffixing the parent handle lets one action own a task pane in several
                        // windows. For example, HostId "X" under handle 123 becomes "X:123", which
                        // GetHost("X", 123) rebuilds.
                        if(hwndParent != 0)
                        {
                            hostId = String.Format("{0}:{1}", hostId, hwndParent);
                        }

                        host = this.CreateTaskPaneBrowserHost(hostId, actionName, browser, this.EnsurePrimaryFocusHook(), taskPane); 
                        IList<BrowserHost> taskPaneHosts;

                        // Gets or creates the list of hosts for this parent window.
                        if(!this.taskPanes.TryGetValue(hwndParent, out taskPaneHosts))
                        {
                            taskPaneHosts = new List<BrowserHost>();
                            this.taskPanes.Add(hwndParent, taskPaneHosts);
                        }

                        taskPaneHosts.Add(host);
                    }
                    finally
                    {
                        Marshal.ReleaseComObject(taskPaneProvider);
                    }
                }
                else if(this.enableRemoteWindows && action.Remote)
                {
                    // Reuses a live remote host registered under the action's HostId or Name, or
                    // creates one.
                    var remoteHost = this.GetOrCreateRemoteHost(action);
                    var remoteHostStopWatch = Stopwatch.StartNew();
                    var form = this.CreateRemoteForm(hostId, actionName, remoteHost, action.UseWebview2);
                    // Closing the form removes it through RemoteFormClosed.
                    form.FormClosed += this.RemoteFormClosed;
                    host = form.BrowserHost;
                    // Dictionary.Add throws if a form with the same host id is already registered.
                    // The host is also added to hosts below, so remote hosts appear in both maps.
                    this.remoteForms.Add(host.Id, form);
                    remoteHostStopWatch.Stop();
                    Logger.Writer.WriteVerboseMessage("BrowserHostProvider ({0}): Initializing remote form took {1} ms", action.Name, remoteHostStopWatch.ElapsedMilliseconds);
                }
                else if(action.SecondaryUIThread)
                {
                    // Builds the form on the secondary thread. The browser comes back through the
                    // out parameter and may be null if creation failed there.
                    host = this.GetSecondaryThreadHost(hostId, actionName, action.UseWebview2, out browser);
                }
                else
                {
                    BrowserForm form;
                    if (action.UseWebview2)
                    {
                        form = new DialogFormChromium(WebView2.MIWebView2EnvironmentFactory.Create(null, officeModel.OfficeAppName), DialogTitle, true);
                    }
                    else
                    {
                        form = new DialogForm(DialogTitle);
                    }

                    // The form's own default applies unless the action marks the flag as
                    // specified. For example, DisableMaximumButton = true sets MaximizeBox to
                    // false.
                    if(action.DisableMaximumButtonSpecified)
                    {
                        form.MaximizeBox = !action.DisableMaximumButton;
                    }

                    if(action.DisableMinimumButtonSpecified)
                    {
                        form.MinimizeBox = !action.DisableMinimumButton;
                    }

                    browser = form.Browser;
                    host = this.CreateDialogFormBrowserHost(hostId, actionName, this.EnsurePrimaryFocusHook(), form);
                }

                // The remote path leaves browser null, so only task-pane and dialog browsers
                // receive the office model here. The call is routed through the host's
                // InvokeOnMainThread.
                if(browser != null && host != null)
                {
                    host.InvokeOnMainThread(() =>
                    {
                        var initBrowser = (IBrowserInit)browser;
                        initBrowser.Initialize(officeModel);
                    });
                }

                // This is reached, for example, when secondary-thread creation threw and only
                // logged the error.
                if(host == null)
                {
                    Logger.Writer.WriteInfoMessage("Host for \"" + actionName + "\" didn't initialize successfully and is null.");
                    return null;
                }

                // Stored so that RemoveHost can trigger this IPC event when the host is removed.
                host.CloseIpcEventName = closeIpcEventName;

                var useChildProcessTracker = officeModel.MetadataManager.GetObject<bool>(MetadataType.AppSetting, "UseChildProcessTracker");
                if(useChildProcessTracker)
                {
                    // Registers the host's process, looked up by its ProcessId, with
                    // ChildProcessTracker when the UseChildProcessTracker setting is on.
                    ChildProcessTracker.AddProcess(Process.GetProcessById(host.ProcessId));
                }

                // Add throws on a duplicate id. For example, a second CreateHost with the same
                // HostId before the first host is removed.
                this.hosts.Add(host.Id, host);
                return host;
            }
        }

        /// <summary>
        /// Double-checked locking: the unlocked read serves later calls cheaply, and the locked
        /// re-check keeps two first callers from starting two threads.
        /// </summary>
        public Dispatcher GetSecondaryThreadDispatcher()
        {
            if(this.secondaryThreadDispatcher != null)
            {
                return this.secondaryThreadDispatcher;
            }

            lock(this.syncLock)
            {
                if(this.secondaryThreadDispatcher != null)
                {
                    return this.secondaryThreadDispatcher;
                }
                else if(this.secondaryThread != null)
                {
                    // Also reached after DisposeManaged has cleared the dispatcher, because the
                    // thread field is never reset.
                    throw new InvalidOperationException("Secondary thread is already instantiated");
                }
                else
                {
                    var dispatcherCreated = new ManualResetEventSlim(false);
                    // The thread creates its dispatcher by reading CurrentDispatcher and signals
                    // the waiting caller. It then runs a Windows Forms message loop until
                    // Application.Exit is called.
                    this.secondaryThread = new Thread(() =>
                    {
                        var dispatcher = Dispatcher.CurrentDispatcher;
                        dispatcherCreated.Set();

                        if(this.secondaryFocusMessageHook == null)
                        {
                            this.secondaryFocusMessageHook = new FocusMessageHook();
                        }

                        System.Windows.Forms.Application.EnableVisualStyles();
                        System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
                        System.Windows.Forms.Application.Run();
                    });

                    // Windows Forms and COM-hosted browser controls require a single-threaded
                    // apartment.
                    this.secondaryThread.SetApartmentState(ApartmentState.STA);
                    this.secondaryThread.Start();
                    // The secondary thread publishes its dispatcher only once it runs, so this
                    // wait lets Dispatcher.FromThread find it.
                    dispatcherCreated.Wait(); // Give it some time to startup

                    this.secondaryThreadDispatcher = Dispatcher.FromThread(this.secondaryThread);

                    // Throws under the lock, so the thread field stays set and later calls throw
                    // too.
                    if(this.secondaryThreadDispatcher == null)
                    {
                        throw new InvalidOperationException("Secondary thread dispatcher is null");
                    }
                }

                return this.secondaryThreadDispatcher;
            }
        }

        /// <summary>
        /// The key is HostId, or Name when HostId is null; for example, Name "Search" with no
        /// HostId gives the key "Search". GetRemoteHost returns null for a missing host and also
        /// evicts one that no longer responds, so a replacement is created.
        /// </summary>
        public IRemoteHost GetOrCreateRemoteHost(ActionDescriptor action)
        {
            lock(this.hosts)
            lock(this.remoteHosts)
            {
                var appendHostId = action.HostId ?? action.Name;
                var remoteHost = this.GetRemoteHost(appendHostId);

                if(remoteHost != null)
                {
                    Logger.Writer.WriteVerboseMessage("BrowserHostProvider ({0}): found existing remote host", action.Name);
                    return remoteHost;
                }

                var remoteHostStopWatch = Stopwatch.StartNew();
                remoteHost = this.officeModel.RemoteHostProvider.Create(this.officeModel.CancellationToken);
                remoteHostStopWatch.Stop();
                Logger.Writer.WriteVerboseMessage("BrowserHostProvider ({0}): Initializing remote host took {1} ms", action.Name, remoteHostStopWatch.ElapsedMilliseconds);

                // Removes any stale entry first so that the Add below cannot throw on a duplicate
                // key.
                if(this.remoteHosts.ContainsKey(appendHostId))
                {
                    this.remoteHosts.Remove(appendHostId);
                }

                this.remoteHosts.Add(appendHostId, remoteHost);
                return remoteHost;
            }
        }

        /// <summary>
        /// C# lambdas cannot capture out parameters, so the form and browser are collected in
        /// locals and copied out afterwards. Exceptions thrown inside are logged and leave host
        /// null.
        /// </summary>
        private BrowserHost GetSecondaryThreadHost(string id, string actionName, bool useWebview2, out IBrowser browser)
        {
            var dispatcher = this.GetSecondaryThreadDispatcher();
            BrowserHost host = null;
            browser = null;
            IBrowser innerBrowser = null;

            CommonUtilities.InvokeOnThread(dispatcher, () => {
                try
                {
                    BrowserForm form;

                    if(useWebview2)
                    {
                        // Unlike the calling-thread path, this environment is created with the
                        // host id rather than null.
                        var createEnvTask = WebView2.MIWebView2EnvironmentFactory.Create(id, officeModel.OfficeAppName);
                        form = new DialogFormChromium(createEnvTask, DialogTitle, true);
                        Logger.Writer.WriteInfoMessage("Created dialog form with webview2 for : " + actionName);
                    }
                    else
                    {
                        form = new DialogForm(DialogTitle);
                    }

                    innerBrowser = form.Browser;
                    // Uses the focus hook that the secondary thread created for itself.
                    host = this.CreateDialogFormBrowserHost(id, actionName,
                        this.secondaryFocusMessageHook, form);
                }
                catch(Exception ex)
                {
                    Logger.Writer.WriteErrorMessage("Error creating secondary thread host for " + actionName, ex);
                }
            });

            browser = innerBrowser;
            return host;
        }

        /// <summary>
        /// Remote hosts are torn down through RemoveRemoteHost, which ignores the cancellation
        /// token and forceClose. Other hosts are disposed only when RemoveHost actually found them,
        /// so a second call does nothing.
        /// </summary>
        public void Dispose(BrowserHost host, CancellationToken cancellationToken, bool forceClose = false)
        {
            if(this.remoteForms.ContainsKey(host.Id))
            {
                this.RemoveRemoteHost(host.Id);
                return;
            }

            if(this.RemoveHost(host.Id))
            {
                host.Dispose(cancellationToken, forceClose);
            }
        }

        /// <summary>
        /// Detaches the handler and removes the form's host by its Id. An empty id is ignored.
        /// </summary>
        public void RemoteFormClosed(object sender, EventArgs e)
        {
            var form = sender as IRemoteForm;
            form.FormClosed -= this.RemoteFormClosed;

            if(form != null)
            {
                var id = form.Id;

                if(!String.IsNullOrEmpty(id))
                {
                    this.RemoveRemoteHost(id);
                }
            }
        }

        /// <summary>
        /// Rebuilds the task-pane key that CreateHost used. CreateHost adds no suffix for handle 0,
        /// so GetHost(id, 0) looks up "id:0" and misses such hosts.
        /// </summary>
        public BrowserHost GetHost(string id, int? taskPaneParentHwnd = null)
        {
            lock(this.hosts)
            {
                string key = id;
                if(taskPaneParentHwnd.HasValue)
                {
                    key = String.Format("{0}:{1}", id, taskPaneParentHwnd);
                }

                BrowserHost host;
                return hosts.TryGetValue(key, out host) ? host : null;
            }
        }

        /// <summary>
        /// A registered but unresponsive host is removed and disposed, and reported as null.
        /// </summary>
        public IRemoteHost GetRemoteHost(string id)
        {
            lock(this.hosts)
            lock(this.remoteHosts)
            {
                IRemoteHost remoteHost = null;
                this.remoteHosts.TryGetValue(id, out remoteHost);

                if(remoteHost == null)
                {
                    return null;
                }

                if(!this.IsRemoteHostAlive(remoteHost))
                {
                    this.RemoveRemoteHost(id);
                    return null;
                }
                return remoteHost;
            }
        }

        /// <summary>
        /// Reads remoteForms without taking a lock.
        /// </summary>
        public bool IsRemote(string id) => this.remoteForms.ContainsKey(id);

        /// <summary>
        /// The id must be the full key, including any ":hwnd" suffix, because GetHost is called
        /// without a handle. A RemotingException from the close event is swallowed so removal still
        /// completes. Returns true only if hosts held the id.
        /// </summary>
        public bool RemoveHost(string id)
        {
            lock(this.hosts)
            {
                var host = this.GetHost(id);

                if(host != null)
                {
                    try
                    {
                        if(!string.IsNullOrEmpty(host.CloseIpcEventName))
                        {
                            officeModel.TriggerIPCEvent(host.CloseIpcEventName);
                        }
                    }
                    catch(System.Runtime.Remoting.RemotingException)
                    {
                    }

                    // The host is removed from every window's list, since the hosts lock does not
                    // record which window owns it.
                    foreach(var taskPaneHosts in this.taskPanes.Values)
                    {
                        taskPaneHosts.Remove(host);
                    }
                }
                return this.hosts.Remove(id);
            }
        }

        /// <summary>
        /// The same id is looked up in both maps. The form's BrowserHost is disposed when
        /// remoteForms has the id, and the remote host only when remoteHosts has an entry under
        /// exactly that id. Returns whether remoteHosts held the id.
        /// </summary>
        public bool RemoveRemoteHost(string id)
        {
            lock(this.hosts)
            lock(this.remoteHosts)
            {
                if(this.remoteForms.ContainsKey(id))
                {
                    IRemoteForm form;
                    this.remoteForms.TryGetValue(id, out form);

                    if(form != null)
                    {
                        this.remoteForms.Remove(id);
                        try
                        {
                            form.BrowserHost.Dispose();
                        }
                        catch(Exception ex)
                        {
                            ex.HandleException(true, false);
                        }
                    }
                }

                IRemoteHost remoteHost = null;
                this.remoteHosts.TryGetValue(id, out remoteHost);
                this.DisposeRemoteHost(remoteHost);
                this.hosts.Remove(id);
                return this.RemoveFromRemoteHostsList(id);
            }
        }

        /// <summary>
        /// A null host is skipped through ?.. A cast failure or disposal error is caught and passed
        /// to HandleException.
        /// </summary>
        private void DisposeRemoteHost(IRemoteHost remoteHost)
        {
            try
            {
                ((IDisposable)remoteHost)?.Dispose();
            }
            catch(Exception ex)
            {
                ex.HandleException(true, false);
            }
        }

        /// <summary>
        /// Returns a copy so callers can iterate while hosts are removed. The result is null if no
        /// pane was ever created for the handle, and may be empty after removals.
        /// </summary>
        public IList<BrowserHost> GetTaskPaneHosts(int hwndParent)
        {
            lock(this.hosts)
            {
                IList<BrowserHost> hosts;

                if(this.taskPanes.TryGetValue(hwndParent, out hosts))
                {
                    return new List<BrowserHost>(hosts);
                }
            }

            return null;
        }

        #endregion

        #region --- Overrides ---

        /// <summary>
        /// The hosts are snapshotted with ToList because the map is cleared afterwards. Local hosts
        /// are queued for disposal through BeginInvokeOnMainThread, while remote ones are disposed
        /// inline with errors handled. The queued lambdas keep their own host references, so
        /// clearing the maps does not affect them.
        /// </summary>
        public override void DisposeManaged()
        {
            Logger.Writer.WriteInfoMessage("Disposing managed BrowserHostProvider");
            lock(this.hosts)
            {
                foreach(var host in this.hosts.Values.ToList())
                {
                    Logger.Writer.WriteInfoMessage("Host " + host.Id + " disposal... FINDING KEY");
                    if(!this.remoteForms.ContainsKey(host.Id))
                    {
                        Logger.Writer.WriteInfoMessage("Host " + host.Id + " main thread disposal... STARTED");
                        host.BeginInvokeOnMainThread(() =>
                        {
                            Logger.Writer.WriteInfoMessage("Host " + host.Id + " main thread disposal... ENTERING MAIN THREAD");
                            host.Dispose();
                            Logger.Writer.WriteInfoMessage("Host " + host.Id + " disposal... DONE");
                        });
                    }
                    else
                    {
                        Logger.Writer.WriteInfoMessage("Host " + host.Id + " same thread disposal... STARTED");
                        try
                        {
                            host.Dispose();
                            Logger.Writer.WriteInfoMessage("Host " + host.Id + " disposal... DONE");
                        }
                        catch(Exception ex)
                        {
                            ex.HandleException(true, false);
                        }
                    }
                }
            }

            lock(this.remoteHosts)
            {
                foreach(var kvp in this.remoteHosts.ToList())
                {
                    try
                    {
                        this.DisposeRemoteHost(kvp.Value);
                    }
                    catch(Exception ex)
                    {
                        //There can be a race condition where this object was disposed of by the IPCChannel so just log and continue to dispose of other objects
                        ex.HandleException(true, false);
                    }
                }
            }

            // The maps are cleared after the locks are released.
            this.remoteHosts.Clear();
            this.remoteForms.Clear();
            this.hosts.Clear();

            if(this.primaryFocusMessageHook != null)
            {
                this.primaryFocusMessageHook.Dispose();
                this.primaryFocusMessageHook = null;
            }

            try
            {
                // The secondary hook is disposed on the thread that created it. Application.Exit
                // there ends the Application.Run loop started by GetSecondaryThreadDispatcher.
                if(this.secondaryThreadDispatcher != null &&
                    this.secondaryFocusMessageHook != null)
                {
                    CommonUtilities.InvokeOnThread(this.secondaryThreadDispatcher, () =>
                    {
                        this.secondaryFocusMessageHook.Dispose();
                        Logger.Writer.WriteInfoMessage("Shutting down secondary UI thread.");
                        System.Windows.Forms.Application.Exit();
                        this.secondaryThreadDispatcher = null;
                        this.secondaryFocusMessageHook = null;
                    });
                }
            }
            catch(Exception)
            {
                // Shutdown failures are only logged, so base disposal still runs.
                Logger.Writer.WriteInfoMessage("Exception thrown during secondary thread dispatcher shutdown.");
            }

            Logger.Writer.WriteInfoMessage("Disposing managed BrowserHostProvider DONE");
            base.DisposeManaged();
        }
        #endregion

        #region --- Private Methods ---

        /// <summary>
        /// Removes the first entry whose value is this host, compared by reference.
        /// </summary>
        private void RemoveFromRemoteHostsList(IRemoteHost host)
        {
            var foundHostPair = this.remoteHosts.Where(_entry => _entry.Value == host);

            if(foundHostPair.Any())
            {
                this.remoteHosts.Remove(foundHostPair.First().Key);
            }
        }

        /// <summary>
        /// Guards against a null id, on which Dictionary.Remove would throw, and treats an empty id
        /// the same way.
        /// </summary>
        private bool RemoveFromRemoteHostsList(string hostId)
        {
            if(string.IsNullOrEmpty(hostId))
            {
                return false;
            }

            return this.remoteHosts.Remove(hostId);
        }

        /// <summary>
        /// A host counts as alive when it is non-null and not Disposing. A RemotingException from
        /// querying it counts as dead.
        /// </summary>
        private bool IsRemoteHostAlive(IRemoteHost remoteHost)
        {
            try
            {
                if(remoteHost != null && !remoteHost.Disposing)
                {
                    return true;
                }
            }
            catch(System.Runtime.Remoting.RemotingException)
            {
            }
            return false;
        }

        /// <summary>
        /// Only the action whose HostId equals the background key is used, and Visible is written
        /// only when it differs.
        /// </summary>
        private void SetDefaultBackgroundHostVisibleAction()
        {
            var host = this.GetHost(backgroundHostId);
            var action = this.officeModel.Actions.FirstOrDefault(x => x.HostId == backgroundHostId);

            if(host != null &&
                action != null &&
                host.Visible != action.Visible)
            {
                host.Visible = action.Visible;
            }
        }
        #endregion
    }
}
