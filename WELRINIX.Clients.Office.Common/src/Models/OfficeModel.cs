/*
 * Shared base model for an Office add-in. It turns menu metadata into action descriptors and
 * ribbon control models, builds the ribbon XML, and sends ribbon clicks, API calls and commands to
 * browser-hosted windows. Control flows through a chain of deferred promises. Background
 * initialization gates control wiring and every action and command. Security initialization sends
 * a command through the background host and then gates the access-token promise, which every
 * action that does not allow anonymous use waits on; a login dialog opens when no token exists.
 * Start must run once, with the Office application object, before actions can work.
 */
using Microsoft.Office.Core;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using Microsoft.Practices.ServiceLocation;
using Microsoft.Practices.Unity;
using Microsoft.VisualBasic.Devices;
using Microsoft.Win32;
using Newtonsoft.Json;
using WELRINIX.Clients.Office.Common.Activities;
using WELRINIX.Clients.Office.Common.AppCache;
using WELRINIX.Clients.Office.Common.Async;
using WELRINIX.Clients.Office.Common.Exceptions;
using WELRINIX.Clients.Office.Common.FeatureFlags;
using WELRINIX.Clients.Office.Common.Interop;
using WELRINIX.Clients.Office.Common.IPC;
using WELRINIX.Clients.Office.Common.Legacy;
using WELRINIX.Clients.Office.Common.LegacyStorage;
using WELRINIX.Clients.Office.Common.Modeling;
using WELRINIX.Clients.Office.Common.Models.Actions;
using WELRINIX.Clients.Office.Common.Models.CommandBar;
using WELRINIX.Clients.Office.Common.Models.Controls;
using WELRINIX.Clients.Office.Common.Models.Legacy;
using WELRINIX.Clients.Office.Common.Models.Messages;
using WELRINIX.Clients.Office.Common.Models.Metadata;
using WELRINIX.Clients.Office.Common.Models.Registry;
using IRegistryProvider = WELRINIX.Clients.Office.Common.Models.Registry.IRegistryProvider;
using WELRINIX.Clients.Office.Common.Net;
using WELRINIX.Clients.Office.Common.Remote;
using WELRINIX.Clients.Office.Common.Security;
using WELRINIX.Clients.Office.Common.ServiceProxies;
using WELRINIX.Clients.Office.Common.Storage;
using WELRINIX.Clients.Office.Common.Storage.Folder;
using WELRINIX.Clients.Office.Common.Utilities;
using WELRINIX.Clients.Office.Common.Views;
using WELRINIX.Services.Common.Client.Health;
using WELRINIX.Services.Common.Client.Json;
using WELRINIX.Services.Common.Client.Xml;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.Eventing.Reader;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Management;
using System.Reflection;
using System.Runtime.Remoting;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Windows.Threading;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace WELRINIX.Clients.Office.Common.Models
{
    public abstract partial class OfficeModel : ObservableBase, IOfficeModel, IWin32Window, IDisposable
    {
        #region Constructor/Destructor

        /// <summary>
        /// Holds the current launch time as 14 digits in yyyyMMddHHmmss form. Only the protected
        /// constructor sets it. GetEventViewerLogs parses it with the same format and then stores
        /// it as the baseline for the next launch.
        /// </summary>
        public string CurrentExcelLaunchTime = null;
        /// <summary>
        /// Runs on a pool thread. It reads the previous launch time from the office settings folder
        /// and turns the gap to the current launch into milliseconds. It queries the Windows
        /// Application log with that window, writes each matching record to the error log, and then
        /// saves the current launch time as the new baseline. Any exception is logged as a message
        /// only, and the baseline is then left unchanged. That includes an unparsable stored value,
        /// an unreadable log, or a failure while reading records.
        /// </summary>
        public async Task GetEventViewerLogs()
        {
            // This log name is passed to EventLogQuery with PathType.LogName. The XML query below
            // also names the Application path in its Query and Select elements.
            string targetLog = "Application";

            try
            {
                await Task.Run(() =>
                {
                    // The setting is missing on first run, or after ResetLocalStorage clears the
                    // office settings folder. In that case the empty-string default leads into the
                    // fallback below.
                    string storedExcelLaunchTime = OfficeSettingsFolder.GetStoreItemValue<string>("excelLaunchTime", string.Empty);
                    if (string.IsNullOrEmpty(storedExcelLaunchTime))
                    {
                        // With no stored baseline, the window starts 24 hours before the current
                        // time, so the first run covers one day of events.
                        DateTime previousValue = DateTime.Now;
                        previousValue = previousValue.AddHours(-24);
                        storedExcelLaunchTime = previousValue.ToString("yyyyMMddHHmmss");
                    }

                    // ParseExact needs exactly the yyyyMMddHHmmss layout. A stored value in any
                    // other form throws FormatException here, and the outer catch only logs it.
                    DateTime stored_ExcelLaunchTime = DateTime.ParseExact(storedExcelLaunchTime.ToString(), "yyyyMMddHHmmss", null);
                    DateTime current_ExcelLaunchTime = DateTime.ParseExact(CurrentExcelLaunchTime.ToString(), "yyyyMMddHHmmss", null);
                    // For example, if the previous launch was stored two hours before this one,
                    // diff is 2 hours and diffInMilliseconds is 7,200,000. In the query,
                    // timediff(@SystemTime) is the age of an event in milliseconds measured from
                    // the moment the query runs.
                    var diff = current_ExcelLaunchTime - stored_ExcelLaunchTime;
                    double diffInMilliseconds = diff.TotalMilliseconds;

                    // XPath event query embedded in XML, so "<=" has to be written as "&lt;=".
                    string query = string.Format($"<QueryList>\r\n" +
                        $"                                            <Query Id=\"0\" Path=\"Application\">\r\n" +
                        $"                                            <Select Path=\"Application\">*[System[(Level=1  or Level=2) \r\n" +
                        $"                                            and (EventID=1000 or EventID=1002 or EventID=1026 or EventID=10006 or EventID=2000 or EventID=2001)\r\n" +
                        $"                                            and TimeCreated[timediff(@SystemTime) &lt;= {diffInMilliseconds}]\r\n" +
                        $"                                            or *[EventData[Data='EXCEL.EXE']]\r\n" +
                        $"                                            and (*[EventData[Data='EXCEL.EXE']] or *[EventData[Data='welrinix.clients.office.excel.exceladdin']] or *[EventData[Data='MITEZA.OfficeToolsDeployment']]\r\n" +
                        $"\t                                             or *[EventData[Data='MITEZA.ExcelOfficeTools']] or *[EventData[Data='WELRINIX.Clients.Office.Host.exe']] or  *[EventData[Data='oblevia excel compatibility add-in']])]]\r\n" +
                        $"                                            </Select>\r\n" +
                        $"                                            </Query>\r\n" +
                        $"                                            </QueryList>");

                    EventLogQuery eventLogQuery = new EventLogQuery(targetLog, PathType.LogName, query);

                    // ReadEvent returns null after the last matching record, which ends the loop.
                    // The using block disposes the reader even when a read throws.
                    using (EventLogReader logReader = new EventLogReader(eventLogQuery))
                    {
                        for (EventRecord eventInstance = logReader.ReadEvent(); eventInstance != null; eventInstance = logReader.ReadEvent())
                        {
                            //EventRecordId, which is a read only property, is the unique identifier for an event. It is unique in a sense that it's not repeated in the lifetime of a channel.
                            string eventId;
                            string eventSource;
                            string eventDescription;
                            DateTime eventCreationTime;
                            Int64 eventUniqueId;

                            // Each field is read into a local first, so the log line below is
                            // built from plain values rather than from the EventRecord.
                            eventId = eventInstance.Id.ToString();
                            eventSource = eventInstance.ProviderName;
                            eventDescription = eventInstance.FormatDescription();
                            // TimeCreated is nullable. A record without it is logged with
                            // default(DateTime) instead of failing.
                            eventCreationTime = eventInstance.TimeCreated ?? default(DateTime);
                            // RecordId is nullable. Reading Value on a record without one throws.
                            // That ends the loop, and the outer catch skips the baseline update.
                            eventUniqueId = eventInstance.RecordId.Value;

                            Logger.Writer.WriteErrorMessage(
                                $"EventRecordId : {eventUniqueId} \n" +
                                $"Timestamp: {eventCreationTime} \n" +
                                "  Event ID: " + eventId + " \n Source: " + eventSource + " \n Description: " + eventDescription);
                            // Keeps the RecordId of the last record read, so after the loop it
                            // holds the id of the final matching event.
                            EventUniqueId = eventUniqueId;
                        }
                        // The baseline is written only after the reader has been read to the end.
                        // If the method fails, the next launch queries the longer window from the
                        // older baseline.
                        OfficeSettingsFolder.SetStoreItemValue("excelLaunchTime", CurrentExcelLaunchTime);
                    }
                });
            }
            catch (Exception ex)
            {
                // Only ex.Message is logged here, not the stack trace.
                Logger.Writer.WriteErrorMessage("Error from EventViewer Logs: " + ex.Message);
            }
        }
        /// <summary>
        /// Set by GetEventViewerLogs to the RecordId of the last event it logged. It stays 0 when
        /// no event matched.
        /// </summary>
        long EventUniqueId = 0;
        /// <summary>
        /// Supplied by each concrete model. StartInternal calls it once the access-token promise
        /// completes, right before the unparented-process check and the event-log scan.
        /// </summary>
        public abstract void GetCurrentProcess();

        /// <summary>
        /// Only assigns registryProvider. The collections, dispatcher, cancellation source and
        /// deferred chain stay unset, so on such an instance only members that use registryProvider
        /// alone can run.
        /// </summary>
        public OfficeModel(IRegistryProvider regProvider)
        {
            registryProvider = regProvider;
        }
        /// <summary>
        /// Must run on the thread that owns the Office UI. Dispatcher.CurrentDispatcher captures
        /// the calling thread's dispatcher, and later InvokeOnMainThread, UpdateControls and the
        /// login-status calls all marshal back to it.
        /// </summary>
        protected OfficeModel()
        {
            Logger.Writer.WriteInfoMessage("Application Launch Start");
            Logger.Writer.WriteInfoMessage("Local System Date Time is: " + DateTime.Now);
            
            // Uses the same yyyyMMddHHmmss layout that GetEventViewerLogs parses. Changing one
            // format without the other makes that parse throw.
            CurrentExcelLaunchTime = DateTime.Now.ToString("yyyyMMddHHmmss");
            
            // Captured once at construction. UpdateApplicationLanguage later changes only the UI
            // culture, so this value does not follow the add-in's language setting.
            DataLocaleName = System.Globalization.CultureInfo.CurrentCulture.Name;

            controls = new Dictionary<string, ControlModel>();
            actions = new Dictionary<string, ActionDescriptor>();
            mainThreadDispatcher = Dispatcher.CurrentDispatcher;
            // Starts as true. SetClientCodesAreValid(false) makes the login-host close path in
            // DestroyHost resolve the token promise with false even when a token is present.
            clientCodesAreValid = true;

            cancellationTokenSource = new CancellationTokenSource();
            comObjectCache = new ComObjectCache();
            MessageBroker = new MessageBroker(this);

            // The provider assigned here is the one that the context-menu and refresh-indicator
            // registry methods use.
            registryProvider = new RegistryProvider();
            // Persistent
            backgroundInitializedDeferred = new Deferred<object>(CancellationToken);
            // When BackgroundInitializationComplete resolves the deferred, controls are wired on
            // the main thread. InvokeAction, InvokeCommand and PromptForProxyCredentials all
            // continue from this same task, so none of them run before the background host reports
            // ready. Because the token passed is CancellationToken, DisposeManaged cancels
            // continuations that have not started yet.
            backgroundInitialized = backgroundInitializedDeferred.Promise.ContinueWith(t =>
                {
                    InvokeOnMainThread(() => InitializeActionsAndControls());
                },
                CancellationToken,
                TaskContinuationOptions.None,
                TaskScheduler.Default
            ).HandleExceptions(false);  // Clients may not await.

            // Persistent
            securityInitializedDeferred = new Deferred<object>(CancellationToken);
            // The Lazy makes InitializeSecurity run at most once, on the first read of Value. That
            // read comes from InvokeWithAccessToken or from the access-token Lazy built in
            // ResetAccessTokenAcquired. isThreadSafe stops two threads from starting it twice.
            securityInitialized = new Lazy<Task>(InitializeSecurity, isThreadSafe: true);

            // Persistent
            preInitCompletedDeferred = new Deferred<object>(CancellationToken);

            // Persistent
            preLoadCompletedDeferred = new Deferred<object>(CancellationToken);

            // Resettable
            ResetAccessTokenAcquired();

            // Resettable
            ResetSecuritySync();
        }
        #endregion

        #region Action Invocations

        /// <summary>
        /// Returns the dictionary's live Values view rather than a copy. Enumerating it while
        /// InitializeMenu is still adding actions would throw.
        /// </summary>
        public IEnumerable<ActionDescriptor> Actions
        {
            get
            {
                return actions.Values;
            }
        }

        /// <summary>
        /// Looks up the action by the ribbon control's Id. It returns null when no action has that
        /// name, because TryGetValue leaves the out value at its default.
        /// </summary>
        public ActionDescriptor GetAction(IRibbonControl control)
        {
            ActionDescriptor action;
            actions.TryGetValue(control.Id, out action);
            return action;
        }
        #endregion

        #region IOfficeModel Members

        /// <summary>
        /// Set once in StartInternal, through comObjectCache, so that DisposeComObjectCache
        /// releases the Office application object together with other cached COM objects.
        /// </summary>
        public object Application { get; private set; }

        [Dependency]
        public ActivityManager ActivityManager { get; set; }

        [Dependency]
        public BrowserHostProvider BrowserHostProvider { get; set; }



        /// <summary>
        /// Cancelled by DisposeManaged. Every continuation registered with this token and not yet
        /// started is then cancelled instead of running against disposed hosts.
        /// </summary>
        public CancellationToken CancellationToken
        {
            get
            {
                return cancellationTokenSource.Token;
            }
        }

        /// <summary>
        /// 64 or 32, taken from the add-in process in StartInternal. It is not taken from the
        /// operating system, which OperatingSystemBitness reports.
        /// </summary>
        public int Bitness { get; private set; }

        [Dependency]
        public LanbeLioSettingsProvider LanbeLioSettingsProvider { get; set; }

        [Dependency]
        public ProductQueryServiceClientFactoryContext ClientFactoryContext { get; set; }

        public string ClientVersion { get; protected set; }

        [Dependency]
        public IErrorManager ErrorManager { get; set; }

        [Dependency]
        public FakeAppCache FakeAppCache { get; set; }

        public virtual string DataLocaleName
        { get; private set; }

        /// <summary>
        /// The checks run in order. First, a non-zero ForceLocalQueries DWORD under the
        /// machine-wide Office key wins. Next, a saveSetting value of localOnly forces local
        /// queries. Otherwise a user profile with SavedSearchEnabled true gives false. Example:
        /// registry 0, saveSetting empty (so serverOnly) and no profile gives false. Any exception
        /// is handled and also gives false.
        /// </summary>
        public bool ForceLocalQueries
        {
            get
            {
                try
                {
                    bool forceLocalQueries = GetForceLocalQueries();
                    if (!forceLocalQueries)
                    {
                        // The profile is read before the saved-setting check but only used when
                        // that setting is not localOnly. A null profile falls through to the
                        // registry result.
                        UserProfile userProfile = LoginSessionFolder.GetStoreItemValue<UserProfile>("userProfile");
                        if (GetOfficeSavedSettings() == "localOnly")
                            return true;
                        else if (userProfile != null)
                            return !userProfile.SavedSearchEnabled;
                    }
                    return forceLocalQueries;
                }
                catch (Exception ex)
                {
                    ex.HandleException(true, false);
                }
                return false;
            }
        }

        /// <summary>
        /// A fixed display string, separate from ClientVersion, which the concrete model sets.
        /// </summary>
        public string FriendlyClientVersion
        {
            get { return "25.01"; }
        }

        public abstract string OfficeLocaleName
        {
            get;
        }

        public abstract string OfficeTemplateId
        {
            get;
        }

        [Dependency]
        public HostModel HostModel { get; set; }

        public string MachineId { get; private set; }

        [Dependency]
        public MetadataManager MetadataManager { get; set; }

        [Dependency("local")]
        public IStorageProvider LocalStorageProvider { get; set; }

        [Dependency("security\\loginSession")]
        public StorageFolder LoginSessionFolder { get; set; }

        [Dependency]
        public LogWriter LogWriter { get; set; }

        public MessageBroker MessageBroker
        { get; private set; }

        public string OfficeVersion
        {
            get;
            protected set; 
        }

        /// <summary>
        /// No setter exists, so in this class the value is always false. GetPerformanceMetrics
        /// reports it under MELMEFENEnabled.
        /// </summary>
        public virtual bool MELMEFENAddinEnabled
        {
            get;
        }

        /// <summary>
        /// Always true in this class. GetMELMEFENProComAddinEnabledStatus consults it only when the
        /// CheckForMELMEFENProComAddin DWORD is exactly 1.
        /// </summary>
        public virtual bool IsMelmefenProComAddinRunning
        {
            get { return true; }
        }

        public abstract bool IsOfficeToolsRunning
        {
            get;
        }
        public abstract bool IsMioRunning
        {
            get;
        }

        /// <summary>
        /// Set in StartInternal from InitializeContextMenuRegistrySettings and changed by
        /// SetContextMenuVisiblity. It is one of the three gates in GetContextControlVisible.
        /// </summary>
        public bool EnableOfficeCustomRightClickMenu
        {
            get;
            private set;
        }

        /// <summary>
        /// Stays false until UpdateEnableContextMenuFflag runs. That happens only after a token is
        /// confirmed, either in InvokeWithAccessToken or when the login host closes with a token.
        /// </summary>
        public bool FflagEnableContextMenu
        {
            get;
            private set;
        }

        public string OperatingSystemBitness
        {
            get { return Environment.Is64BitOperatingSystem ? "64-bit" : "32-bit"; }
        }

        public string OperatingSystemVersion
        {
            get { return Environment.OSVersion.VersionString; }
        }

        [Dependency]
        public OfficeLegacyRequestManager LegacyRequestManager { get; set; }

        /// <summary>
        /// Fills the cache from OfficeModelingApiProvider on first read. The cache is cleared by
        /// the InvalidateQuickKey action id and by any storage folder item change. An empty
        /// collection from the provider leaves Count at 0, so every read fetches it again.
        /// </summary>
        public Dictionary<string, string> QuickKeyBindings
        {
            get
            {
                if (_quickKeyList.Count == 0)
                {
                    _quickKeyList = OfficeModelingApiProvider.GetQuickKeysCollection();
                }

                return _quickKeyList;
            }
        }

        [Dependency]
        public OfficeModelingApiProvider OfficeModelingApiProvider { get; set; }


        [Dependency("settings\\office")]
        public StorageFolder OfficeSettingsFolder { get; set; }

        public string OfficeAppName
        {
            get;
            protected set;
        }

        public string OfficeAppBuild
        {
            get;
            protected set;
        }

        public string OfficeAppFullName
        {
            get;
            protected set;
        }

        [Dependency("office\\state")]
        public StorageFolder OfficeStateFolder { get; set; }

        [Dependency]
        public ProductQueryServiceClientFactory ProductQueryServiceClientFactory { get; set; }

        [Dependency]
        public RegistryProvider RegistryProvider { get; set; }

        [Dependency]
        public RemoteHostProvider RemoteHostProvider { get; set; }

        public IRibbonUI RibbonUI
        { get; set; }

        public string ScriptVersion
        { get; set; }

        [Dependency("security\\local")]
        public StorageFolder SecurityLocalFolder { get; set; }

        [Dependency]
        public SecurityProvider SecurityProvider { get; set; }

        [Dependency]
        public SharedMemoryClipboardProvider SharedMemoryClipboardProvider { get; set; }

        [Dependency]
        public IStorageFolderProvider StorageFolderProvider { get; set; }

        /// <summary>
        /// The folder path of the local storage provider injected under the name local.
        /// </summary>
        public string StorageLocation
        {
            get { return LocalStorageProvider.StorageLocation; }
        }

        public ICTPFactory TaskPaneFactory
        { get; set; }

        [Dependency]
        private CommonDomain CommonDomain { get; set; }

        [Dependency]
        public IFeatureFlagService FeatureFlagService { get; set; }

        /// <summary>
        /// Resolving this deferred lets InitializeActionsAndControls run on the main thread. It
        /// also lets every queued InvokeAction and InvokeCommand continue, and lets
        /// InitializeSecurity send its command.
        /// </summary>
        public void BackgroundInitializationComplete()
        {
            Logger.Writer.WriteInfoMessage("BackgroundInitializationComplete");
            backgroundInitializedDeferred.Resolve(null);
        }

        /// <summary>
        /// The command id is compared ordinally and ignoring case. Only a failed security-init
        /// command is treated specially. Cancelling its deferred ends the wait in
        /// InitializeSecurity, which otherwise blocks on that deferred's Promise.Result.
        /// </summary>
        public bool CommandFailed(string actionId, string commandId)
        {
            Logger.Writer.WriteInfoMessage("CommandFailed {0} {1}", actionId, commandId);

            if (initSecurityCommand.Equals(commandId, StringComparison.OrdinalIgnoreCase))
            {
                // Security initialization failed - abandon security
                securityInitializedDeferred.Cancel();
                return false;
            }

            // Don't retry
            return true;
        }

        /// <summary>
        /// Registers the object in comObjectCache and returns what the cache returns, so that
        /// DisposeComObjectCache releases it.
        /// </summary>
        public T AddComObject<T>(T comObject)
        {
            return comObjectCache.Add(comObject);
        }

        /// <summary>
        /// The background action re-evaluates its WebView2 flag just before its host is created.
        /// After creation, pendingBackgroundProcessor is cleared. From then on
        /// BackgroundHostFaulted and EnsureErroredBackgroundHostVisible treat a missing background
        /// host as a fault instead of as still starting.
        /// </summary>
        public IBrowserHost CreateHost(ActionDescriptor action, int hwndParent, string closeIpcEventName = null)
        {
            if (action.Name == backgroundActionName)
            {
                action.UpdateWebview2Enabled(this);
            }
            BrowserHost host = BrowserHostProvider.CreateHost(action, hwndParent, closeIpcEventName);

            if (action.Name == backgroundActionName)
            {
                pendingBackgroundProcessor = false;
            }

            return host;
        }

        /// <summary>
        /// Same as DestroyHost2 without forcing the close.
        /// </summary>
        public void DestroyHost(string id)
        {
            DestroyHost2(id);
        }
        /// <summary>
        /// Unknown ids do nothing. If tearing down the host throws RemotingException, the host is
        /// only removed from the provider. The dimension saving, audit bookkeeping and login
        /// resolution in the main overload are then skipped.
        /// </summary>
        public void DestroyHost2(string id, bool forceClose = false)
        {
            BrowserHost host = BrowserHostProvider.GetHost(id);

            if (host != null)
            {
                try
                {
                    DestroyHost(host, forceClose);
                }
                catch (RemotingException)
                {
                    BrowserHostProvider.RemoveHost(id);
                }
            }
        }

        /// <summary>
        /// Before disposing, copies the window's position and size back into its action so the next
        /// open reuses them. It then runs the follow-up work for backup, audit and charting. After
        /// disposing, a closed login host resolves the access-token promise. Host properties are
        /// read before BrowserHostProvider.Dispose for that reason.
        /// </summary>
        public void DestroyHost(BrowserHost host, bool forceClose = false)
        {
            Logger.Writer.WriteInfoMessage("DestroyHost invoked [{0}]", host.Id);

            ActionDescriptor action;
            // The action is found by the host's exact action name first. Cloned audit windows are
            // named auditData or miAuditData followed by a GUID in CreateAuditWindow, so the
            // StartsWith checks map them back to the template descriptor. Their geometry is then
            // saved onto that shared template.
            if ((!string.IsNullOrEmpty(host.ActionName) && this.actions.TryGetValue(host.ActionName, out action)) || (host.ActionName.StartsWith(auditData) && this.actions.TryGetValue(auditData, out action)) || (host.ActionName.StartsWith(miAuditData) && this.actions.TryGetValue(miAuditData, out action)))
            {
                // Each coordinate is saved only when it differs from -32000, and its Specified
                // flag is set so SetHostMetaData applies it next time.
                if (host.Left != -32000)
                {
                    action.Left = host.Left;
                    action.LeftSpecified = true;
                }
                if (host.Top != -32000)
                {
                    action.Top = host.Top;
                    action.TopSpecified = true;
                }
                // A fixed-size host never stores a size: its action goes back to the defaults
                // recorded by SaveDefaultDimensions. A resizable host keeps whatever size the user
                // left it at.
                if (!host.Resizable)
                {
                    action.Width = action.DefaultWidth;
                    action.WidthSpecified = action.DefaultWidthSpecified;
                    action.Height = action.DefaultHeight;
                    action.HeightSpecified = action.DefaultHeightSpecified;
                }
                else
                {
                    action.Width = host.Width;
                    action.WidthSpecified = true;
                    action.Height = host.Height;
                    action.HeightSpecified = true;
                }

                // Closing the officeToolsManager, settings or either logout window sends the
                // backup API command.
                if (action.Name.Equals(OTMActionName) || action.Name.Equals(SettingsLogoutMenuActionName) || action.Name.Equals(settingsActionName) || action.Name.Equals(SettingsLogoutActionName))
                {
                    InvokeAutomaticBackupAction();
                }

                // The counter goes down for any host whose action name contains auditData,
                // ignoring case, which also covers miAuditData and auditDataReact clones.
                // IsAnyUiWindowOpen reports true while the counter is above zero.
                if (supportsMultipleAuditWindows && host.ActionName.IndexOf(auditData, StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    auditHostId--;
                    GetAuditDataSelection(host.Id, true);
                }

                // The charting notification is guarded so that an exception from it cannot stop
                // the host from being disposed below.
                try
                {
                    Logger.Writer.WriteInfoMessage("----------Before OfficeModel.cs:: InvokeDialogCloseEventForCharting----------");
                    this.InvokeDialogCloseEventForCharting(action.Name);
                    Logger.Writer.WriteInfoMessage("----------After OfficeModel.cs:: InvokeDialogCloseEventForCharting----------");
                }
                catch (Exception e)
                {
                    Logger.Writer.WriteInfoMessage("InvokeDialogCloseEventForCharting Exception -- " + e.Message + e.StackTrace);
                }
            }

            BrowserHostProvider.Dispose(host, CancellationToken, forceClose);

            CommonUtilities.CompactMemory();

            // Closing the login host decides the login result. A token counts only while client
            // codes are valid. On false, a fresh deferred is created so that the next token-gated
            // call shows the login again. The final status change on the main thread pairs with
            // the true sent by InvokeAction when the login host opened.
            if (host.Id == loginHostId)
            {
                bool hasAccessToken = SecurityProvider.AccessToken != null && clientCodesAreValid;
                Logger.Writer.WriteInfoMessage(string.Format("Resolving accessTokenAcquired w/ {0}", hasAccessToken));
                accessTokenAcquiredDeferred.Resolve(hasAccessToken);

                if (hasAccessToken)
                    UpdateEnableContextMenuFflag();
                else
                    ResetAccessTokenAcquired();

                CommonUtilities.InvokeOnThread(mainThreadDispatcher, () =>
                {
                    OfficeModelingApiProvider.TriggerLoginDialogStatusChange(false);
                });
            }
        }

        /// <summary>
        /// Sends API command 197 to OfficeModelingApiProvider on the main thread. DestroyHost calls
        /// it when a settings, logout or office-tools-manager window closes.
        /// </summary>
        private void InvokeAutomaticBackupAction()
        {
            int autoBackUpCommandId = 197;

            CommonUtilities.InvokeOnThread(mainThreadDispatcher,
                 () => OfficeModelingApiProvider.InvokeApiCommand(autoBackUpCommandId));
        }

        /// <summary>
        /// The import is queued on the access-token deferred that is current at call time.
        /// ContinueWith with no options runs when that promise completes in any state. The call
        /// itself is marshalled to the main thread.
        /// </summary>
        public void InvokeLegacyQuickKeyImport(string excelQuickKeySetting, string powerpointQuickKeySetting)
        {
            string serviceName = "CoreSettings";
            string methodName = "ImportLegacyQuickKeySettingsFromMelmefenToMI";
            object[] parameters = new object[] { excelQuickKeySetting, powerpointQuickKeySetting };

            accessTokenAcquiredDeferred.Promise.ContinueWith(t =>
            {
                CommonUtilities.InvokeOnThread(this.mainThreadDispatcher,
                   () => OfficeModelingApiProvider.Invoke(serviceName, methodName, parameters));
            }
            );
        }

        /// <summary>
        /// Same queuing as InvokeLegacyQuickKeyImport, but passes the user settings JSON first,
        /// followed by both quick-key settings.
        /// </summary>
        public void InvokePromptMelmefenToMigrateSettings(string userSettings,string excelQuickKeySetting, string powerpointQuickKeySetting)
        {
            string serviceName = "CoreSettings";
            string methodName ="InvokePromptMelmefenToMigrateSettings";
            object[] parameters = new object[] { userSettings, excelQuickKeySetting, powerpointQuickKeySetting };

            accessTokenAcquiredDeferred.Promise.ContinueWith(t =>
            {
                CommonUtilities.InvokeOnThread(this.mainThreadDispatcher,
                   () => OfficeModelingApiProvider.Invoke(serviceName, methodName, parameters));
            }
            );
        }

        /// <summary>
        /// Unlike the neighbouring CoreSettings calls, this one does not wait for an access token.
        /// It goes straight to the main thread.
        /// </summary>
        public void InvokeMELMEFENProActiveStatusChange(bool status)
        {
            string serviceName = "CoreSettings";
            string methodName = "InvokeMELMEFENProActiveStatusChange";
            object[] parameters = new object[] { status };
            CommonUtilities.InvokeOnThread(this.mainThreadDispatcher,
                   () => OfficeModelingApiProvider.Invoke(serviceName, methodName, parameters));
        }

        /// <summary>
        /// Only the three chart action names send the notification; every other action name is
        /// ignored. The parameter array holds a single null element.
        /// </summary>
        public void InvokeDialogCloseEventForCharting(string actionName)
        {
            string serviceName = "ChartingAdapter";
            string methodName = "DialogCloseEvent";
            object[] parameters = new object[1];
            if (actionName.Equals(InsertChartActionName) || actionName.Equals(InsertTaskPaneChartActionName) || actionName.Equals(OpenInwebChartActionName))
            {
                CommonUtilities.InvokeOnThread(this.mainThreadDispatcher,
                () =>
                {
                    Logger.Writer.WriteInfoMessage($"OfficeModelingApiProvider-- {serviceName}, {methodName}, {parameters}");
                    OfficeModelingApiProvider.Invoke(serviceName, methodName, parameters);
                });
            }
        }

        /// <summary>
        /// Each Empower and Excel-formatting method below only builds a service name, method name
        /// and argument array. It then hands them to InvokeOfficeModelingApiPoviderAction, so the
        /// call waits for an access token.
        /// </summary>
        public void InvokeEmpowerDropdownSetFontAction(string fontName)
        {
            string serviceName = "EmpowerAdapter";
            string methodName = "EmpowerSetFont";
            object[] parameters = new object[] { fontName };
            InvokeOfficeModelingApiPoviderAction(serviceName, methodName, parameters);
        }

        /// <summary>
        /// oleColor is passed through as an int. isEmpowerColor travels with it as the second
        /// argument to EmpowerSetFontColor.
        /// </summary>
        public void InvokeEmpowerDropdownSetFontColorAction(int oleColor, bool isEmpowerColor)
        {
            string serviceName = "EmpowerAdapter";
            string methodName = "EmpowerSetFontColor";
            object[] parameters = new object[] { oleColor, isEmpowerColor };
            InvokeOfficeModelingApiPoviderAction(serviceName, methodName, parameters);
        }

        /// <summary>
        /// Fill and line colour calls send three arguments, with the transparency flag between the
        /// colour and isEmpowerColor.
        /// </summary>
        public void InvokeEmpowerDropdownSetFillColorAction(int oleColor, bool isTransparent, bool isEmpowerColor)
        {
            string serviceName = "EmpowerAdapter";
            string methodName = "EmpowerSetFillColor";
            object[] parameters = new object[] { oleColor, isTransparent, isEmpowerColor };
            InvokeOfficeModelingApiPoviderAction(serviceName, methodName, parameters);
        }

        public void InvokeEmpowerDropdownSetLineColorAction(int oleColor, bool isTransparent, bool isEmpowerColor)
        {
            string serviceName = "EmpowerAdapter";
            string methodName = "EmpowerSetLineColor";
            object[] parameters = new object[] { oleColor, isTransparent, isEmpowerColor };
            InvokeOfficeModelingApiPoviderAction(serviceName, methodName, parameters);

        }

        /// <summary>
        /// The Excel formatting calls send only the colour, as a one-element array, to the
        /// ExcelFormattingAdapter service.
        /// </summary>
        public void InvokeApplyCustomFontColorActionExcel(int oleColor)
        {
            string serviceName = "ExcelFormattingAdapter";
            string methodName = "ApplyFontColor";
            object[] parameters = new object[] { oleColor };
            InvokeOfficeModelingApiPoviderAction(serviceName, methodName, parameters);
        }
        public void InvokeApplyCustomFillColorActionExcel(int oleColor)
        {
            string serviceName = "ExcelFormattingAdapter";
            string methodName = "ApplyFillColor";
            object[] parameters = new object[] { oleColor };
            InvokeOfficeModelingApiPoviderAction(serviceName, methodName, parameters);
        }
        public void InvokeApplyCustomBorderColorActionExcel(int oleColor)
        {
            string serviceName = "ExcelFormattingAdapter";
            string methodName = "ApplyBorderColor";
            object[] parameters = new object[] { oleColor };
            InvokeOfficeModelingApiPoviderAction(serviceName, methodName, parameters);
        }

        /// <summary>
        /// Shared by the formatting methods. It waits on the current access-token deferred, then
        /// runs the call on the main thread.
        /// </summary>
        private void InvokeOfficeModelingApiPoviderAction(string serviceName, string methodName, object[] parameters)
        {
            accessTokenAcquiredDeferred.Promise.ContinueWith(t =>
            {
                CommonUtilities.InvokeOnThread(this.mainThreadDispatcher,
                   () => OfficeModelingApiProvider.Invoke(serviceName, methodName, parameters));
            }
            );
        }
        /// <summary>
        /// The value is in bytes, as reported by the Visual Basic ComputerInfo class.
        /// </summary>
        public ulong GetAvailablePhysicalMemory()
        {
            ComputerInfo ci = new ComputerInfo();
            return ci.AvailablePhysicalMemory;
        }

        /// <summary>
        /// Never returns null: an unknown id gets a new, empty ControlModel that is stored and
        /// returned. Later reads therefore see the same object. The lock matches the one in
        /// SetControlProperty.
        /// </summary>
        public IControlModel GetControl(string id)
        {
            lock (controls)
            {
                ControlModel control;
                if (!controls.TryGetValue(id, out control))
                {
                    control = new ControlModel();
                    controls.Add(id, control);
                }

                return control;
            }
        }

        /// <summary>
        /// Expects a JSON array such as [{"Name":"refresh","Prop":"Enabled","Value":"false"}]. Type
        /// is missing there, so it defaults to boolean and Enabled becomes false. The ribbon is not
        /// invalidated here; the invalidateRibbon action id does that.
        /// </summary>
        public void SyncControlProps(string ctrls)
        {
            ControlsMap[] map = JsonConvert.DeserializeObject<ControlsMap[]>(ctrls);

            foreach (var control in map)
            {
                SetControlProperty(control);
            }
        }

        /// <summary>
        /// One entry of the JSON passed to SyncControlProps. Value is always text and is converted
        /// according to Type.
        /// </summary>
        private class ControlsMap
        {
            public string Name { get; set; }
            public string Value { get; set; }
            public string Prop { get; set; }
            /// <summary>
            /// Entries that leave Type out are treated as boolean.
            /// </summary>
            public string Type { get; set; } = "boolean";
        }

        // Set Control dynamic property
        private void SetControlProperty(ControlsMap controlMap)
        {
            // Entries without a name are skipped. Unlike GetControl, an unknown name is not
            // created, so entries for missing controls are ignored.
            if (string.IsNullOrEmpty(controlMap.Name))
                return;

            lock (controls)
            {
                ControlModel control;
                if (controls.TryGetValue(controlMap.Name, out control))
                {
                    // Only boolean and string are handled; other Type values are ignored. A
                    // boolean is true only for the exact lowercase text true, so True or 1 sets
                    // false. Prop is found by reflection, so a name with no matching property
                    // makes GetProperty return null and the SetValue call throws.
                    switch (controlMap.Type)
                    {
                        case "boolean":
                            control.GetType().GetProperty(controlMap.Prop).SetValue(control, (controlMap.Value == "true"));
                            break;
                        case "string":
                            control.GetType().GetProperty(controlMap.Prop).SetValue(control, controlMap.Value.ToString());
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// When the control is flagged to take its enabled state from an API command, the answer
        /// comes from InvokeCanExecuteApiCommand for that action. The result is false whenever
        /// office tools are not running. Otherwise the stored Enabled value is returned.
        /// </summary>
        public bool GetControlEnabled(string id)
        {
            IControlModel control = GetControl(id);

            //For OfficeTools (MI) Buttons, invoke OfficeToolsActionCondition API and update the control Enabled status
            if (control.IsApiCommandEnableSet)
            {
                if (IsOfficeToolsRunning)
                {
                    ActionDescriptor descriptor;
                    actions.TryGetValue(id, out descriptor);
                    return OfficeModelingApiProvider.InvokeCanExecuteApiCommand(descriptor.ApiCommandAsInt);
                }
                else
                    return false;
            }
            return control.Enabled;
        }

        /// <summary>
        /// Same rule as GetControlEnabled. A flagged control's visibility is the CanExecute answer
        /// of its action's API command, and is false when office tools are not running.
        /// </summary>
        public bool GetControlVisible(string id)
        {
            IControlModel control = GetControl(id);

            //For OfficeTools (MI) Buttons, invoke OfficeToolsActionCondition API and update the control visible status
            if (control.IsApiCommandVisibleSet)
            {
                if (IsOfficeToolsRunning)
                {
                    ActionDescriptor descriptor;
                    actions.TryGetValue(id, out descriptor);
                    return OfficeModelingApiProvider.InvokeCanExecuteApiCommand(descriptor.ApiCommandAsInt);
                }
                else
                    return false;
            }
            return control.Visible;
        }

        /// <summary>
        /// A context-menu control is shown only when all three gates pass and
        /// EvaluateHiddenControlCondition also allows it.
        /// </summary>
        public bool GetContextControlVisible(string id)
        {
            //Set to false if user logged out or if feature flag is disabled or if visibility changed to false using UI option
            bool IsValidUser = SecurityProvider.AccessToken != null;
            if (!IsValidUser || !EnableOfficeCustomRightClickMenu || !FflagEnableContextMenu)
                return false;

            IControlModel control = GetControl(id);
            return EvaluateHiddenControlCondition(control.Name);
        }

        /// <summary>
        /// Reads Win32_LogicalDisk for drive C through WMI. It returns FreeSpace in bytes, as text.
        /// </summary>
        public string GetFreeDiskSpace()
        {
            var disk = new ManagementObject("win32_logicaldisk.deviceid=\"c:\"");
            disk.Get();
            return disk["FreeSpace"].ToString();
        }

        /// <summary>
        /// Looks up an existing host by id without a task-pane window handle.
        /// </summary>
        public IBrowserHost GetHost(string id)
        {
            return BrowserHostProvider.GetHost(id);
        }
        /// <summary>
        /// The optional handle picks the task-pane host that belongs to a given Office window.
        /// </summary>
        public IBrowserHost GetHost(string id, int? taskPaneHwndParent = null)
        {
            return BrowserHostProvider.GetHost(id, taskPaneHwndParent);
        }

        public IBrowserHost GetHost2(string id, int? taskPaneHwndParent = null)
        {
            return this.GetHost(id, taskPaneHwndParent);
        }

        /// <summary>
        /// Cuts the path of the executing assembly at its last backslash. For example, a path
        /// ending in \bin\addin.dll gives the path ending in \bin.
        /// </summary>
        public string GetInstallPath()
        {
            string path = Assembly.GetExecutingAssembly().Location;
            int last = path.LastIndexOf('\\');
            return path.Remove(last);
        }

        /// <summary>
        /// Returns null both when no legacy settings exist and when serializing them throws, so
        /// callers cannot tell the two apart.
        /// </summary>
        public string GetLegacySettings()
        {
            ShimmedLegacySettings shim = new ShimmedLegacySettings(new SettingsProvider());

            if (shim.Exists)
            {
                try
                {
                    string json = shim.ToJson(true, false);
                    return json;
                }
                catch
                {
                    return null;
                }
            }

            return null;
        }

        /// <summary>
        /// Falls back to the empty JSON object {} when the provider or serialization fails.
        /// </summary>
        public string DefaultOfficeSettings()
        {
            try
            {
                return OfficeModelingApiProvider.GetDefaultOfficeSettings().ToJson(true, false);
            }
            catch
            {
                return "{}";
            }
        }

        /// <summary>
        /// Log files go into a subfolder named after OfficeAppName under the root log path.
        /// </summary>
        public string GetLogDirectory()
        {
            return Path.Combine(EntLibUtilities.GetRootLogPath(), OfficeAppName);
        }

        /// <summary>
        /// Only the position inside the current minute is returned, in the range 0 to 59999. At
        /// 12.345 seconds past the minute the result is 12345, and it wraps to 0 each minute.
        /// </summary>
        public int GetTicks()
        {
            return (DateTime.Now.Second * 1000) + DateTime.Now.Millisecond;
        }

        public ulong GetTotalPhysicalMemory()
        {
            ComputerInfo ci = new ComputerInfo();
            return ci.TotalPhysicalMemory;
        }

        /// <summary>
        /// Same as InvokeActionAsync3 without parameters.
        /// </summary>
        public bool InvokeActionAsync2(string id, string closeIpcEventName)
        {
            return InvokeActionAsync3(id, closeIpcEventName, null);
        }

        public bool InvokeActionAsync(string id)
        {
            return InvokeActionAsync3(id, null, null);
        }

        /// <summary>
        /// Two ids are handled here and never reach the action table: invalidateRibbon and
        /// InvalidateQuickKey. Other ids return false when no action has that name. Otherwise true
        /// is returned once the action is queued, not when it finishes.
        /// </summary>
        public bool InvokeActionAsync3(string id, string closeIpcEventName, string parametersJson)
        {
            if (id == "invalidateRibbon")
            {
                UpdateControls();
                return true;
            }
            else if (id == "InvalidateQuickKey")
            {
                _quickKeyList.Clear();
                return true;
            }

            ActionDescriptor action;
            if (actions.TryGetValue(id, out action))
            {
                // Handle login request
                if (id == "login")
                {
                    // For login, the close event name is kept so that InvokeWithAccessToken picks
                    // showLogin2 and signals this event once a token exists.
                    apiLoginEventName = closeIpcEventName;
                }

                // Non-blank parametersJson is passed as a one-element argument array. Blank values
                // become null.
                InvokeAction(action, null, string.IsNullOrWhiteSpace(parametersJson) ? null : new[] { parametersJson }, !string.IsNullOrWhiteSpace(closeIpcEventName) ? closeIpcEventName : null);
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Runs the command on a pool thread. InvokeCommand itself then waits for background
        /// initialization before sending it.
        /// </summary>
        public void InvokeCommandAsync(string command)
        {
            Task.Factory.StartNew(() => InvokeCommand(command), CancellationToken, TaskCreationOptions.None, TaskScheduler.Default);
        }

        /// <summary>
        /// Waits for background initialization, then on the main thread marks the stored proxy
        /// credentials invalid, records the proxy host and opens the settings action.
        /// CancellationToken.None lets this run even after the model's token is cancelled.
        /// </summary>
        public void PromptForProxyCredentials(Uri destinationUri)
        {
            backgroundInitialized.ContinueWith(t =>
            {
                InvokeOnMainThread(() =>
                {
                    Logger.Writer.WriteInfoMessage("Prompting for proxy credentials");
                    OfficeSettingsFolder.SetStoreItemValue("proxyCredentialsValid", false);
                    OfficeSettingsFolder.SetStoreItemValue("proxyHost", destinationUri.Host);
                    InvokeAction(actions[settingsActionName]);
                });
            },
                CancellationToken.None,
                TaskContinuationOptions.None,
                TaskScheduler.Default
            ).HandleExceptions(false);  // Clients may not await.
        }

        /// <summary>
        /// The office settings folder is cleared before the local provider is reset. On failure the
        /// exception is handled and then rethrown, so true means both steps succeeded.
        /// </summary>
        public bool ResetLocalStorage()
        {
            try
            {
                OfficeSettingsFolder.Clear();
                LocalStorageProvider.Reset();
                return true;
            }
            catch (Exception ex)
            {
                ex.HandleException(false, false);
                throw;
            }
        }

        /// <summary>
        /// Resolving this ends the wait inside InitializeSecurity, which lets the access-token Lazy
        /// continue.
        /// </summary>
        public void SecurityInitializationComplete()
        {
            Logger.Writer.WriteInfoMessage("SecurityInitializationComplete");
            securityInitializedDeferred.Resolve(null);
        }

        /// <summary>
        /// Resolving this makes SynchronizeSecurity resolve the access-token promise with whether a
        /// token now exists.
        /// </summary>
        public void SecuritySynchronizationComplete()
        {
            Logger.Writer.WriteInfoMessage("SecuritySynchronizationComplete");
            securitySynchronizationDeferred.Resolve(null);
        }

        public void SetClientCodesAreValid(bool valid)
        {
            clientCodesAreValid = valid;
        }

        /// <summary>
        /// Does nothing until Office supplies RibbonUI. BeginInvoke queues Invalidate on the main
        /// dispatcher without waiting for it.
        /// </summary>
        public virtual void UpdateControls()
        {
            if (RibbonUI != null)
            {
                mainThreadDispatcher.BeginInvoke(new Action(() => RibbonUI.Invalidate()));
            }
        }

        /// <summary>
        /// Opens or creates a named manual-reset event and sets it, which wakes whatever is waiting
        /// on that name. The handle is closed right away, so a signal only reaches waiters that
        /// already hold a handle to the event.
        /// </summary>
        public void TriggerIPCEvent(string closeIpcEventName)
        {
            using (EventWaitHandle closeEvent = new EventWaitHandle(false, EventResetMode.ManualReset, closeIpcEventName))
            {
                closeEvent.Set();
            }
        }

        public void LogMessage(string message)
        {
            Logger.Writer.WriteInfoMessage(message);
        }

        /// <summary>
        /// First surfaces a failed background host. It then tells the API about an opening login
        /// dialog and chains InvokeActionDirect after background initialization. Unwrap turns the
        /// Task of Task into one task. When InvokeActionDirect returns null for a disabled action,
        /// Unwrap yields a cancelled task.
        /// </summary>
        public Task InvokeAction(ActionDescriptor action, string actionLabel = null, object[] actionArguments = null, string closeIpcEventName = null)
        {
            EnsureErroredBackgroundHostVisible();

            TaskContinuationOptions continuationOptions = TaskContinuationOptions.None;
            if (action.Modal)
            {
                // Modal actions run their continuation synchronously on the thread that completes
                // background initialization, rather than being scheduled separately.
                continuationOptions = TaskContinuationOptions.ExecuteSynchronously;
            }

            if (action.HostId == loginHostId)
            {
                CommonUtilities.InvokeOnThread(mainThreadDispatcher, () =>
                {
                    OfficeModelingApiProvider.TriggerLoginDialogStatusChange(true);
                });
            }

            return backgroundInitialized.ContinueWith(t => InvokeActionDirect(action, actionLabel, false, actionArguments, closeIpcEventName),
                CancellationToken,
                continuationOptions,
                TaskScheduler.Default
            ).Unwrap().HandleExceptions(false);  // Clients may not await.
        }

        public void InvokeOnMainThread(Action action)
        {
            CommonUtilities.InvokeOnThread(mainThreadDispatcher, action);
        }
        /// <summary>
        /// The first call per instance writes a file-time stamp to initializeDefaultsTrigger, so
        /// the setting changes once. The autobackup import runs on every call while office tools
        /// are running.
        /// </summary>
        private void TriggerInitSettings()
        {
            if (!initializedSettings)
            {
                OfficeSettingsFolder.SetStoreItemValue("initializeDefaultsTrigger", DateTime.Now.ToFileTimeUtc());
                initializedSettings = true;
            }
            if (IsOfficeToolsRunning)
            {
                InvokeImportLatestAutobackupSettingsFromServer();
            }
        }

        /// <summary>
        /// Starts two chains. The first waits for the access-token result and then runs the action
        /// with it, also waiting for legacy authentication when that is possible. The second waits
        /// for security initialization and then either launches the login dialog or resolves the
        /// token promise with true. The returned task belongs to the first chain.
        /// </summary>
        public Task InvokeWithAccessToken(Action<bool> action, bool invokeOnMainThread = true)
        {
            Task continuationTask = accessTokenAcquired.Value.ContinueWith(t =>
            {
                // With a token and a legacy manager able to authenticate, the action runs only
                // after legacy authentication completes, in a continuation attached to this one.
                if (t.Result && LegacyRequestManager.CanAuthenticate)
                {
                    LegacyRequestManager.AuthenticationAcquired.Value.ContinueWith(t2 =>
                    {
                        TriggerInitSettings();

                        if (invokeOnMainThread)
                        {
                            InvokeOnMainThread(() => action.Invoke(t.Result));
                        }
                        else
                        {
                            action.Invoke(t.Result);
                        }
                    },
                    CancellationToken,
                    TaskContinuationOptions.AttachedToParent,
                    TaskScheduler.Default);
                }
                else
                {
                    // Without a token, the action still runs and receives false, but settings
                    // initialization is skipped.
                    if (t.Result)
                    {
                        TriggerInitSettings();
                    }
                    if (invokeOnMainThread)
                    {
                        InvokeOnMainThread(() => action.Invoke(t.Result));
                    }
                    else
                    {
                        action.Invoke(t.Result);
                    }
                }
            }).HandleExceptions(false);  // Clients may not await.


            // This chain runs once security initialization finishes. It is what actually prompts
            // for a login or confirms an existing token.
            securityInitialized.Value.ContinueWith(t =>
            {
                if (SecurityProvider.AccessToken == null)
                {
                    Logger.Writer.WriteInfoMessage("Launching log-in dialog");

                    // An API-initiated login, identified by a pending close event name, uses
                    // showLogin2; a normal login uses showLogin.
                    ActionDescriptor loginAction = this.actions[string.IsNullOrEmpty(apiLoginEventName) ? showLoginActionName : showLoginActionName2];
                    string saml = GetSAMLUrl();

                    // A SAML URL from the registry replaces the login action's URI. The login size
                    // changes only where the registry holds a positive DWORD; a missing or zero
                    // height or width keeps the action's own size.
                    if (!String.IsNullOrEmpty(saml))
                    {
                        loginAction.Uri = saml;
                        loginAction.Height = (GetSAMLLoginHeight() > 0 ? GetSAMLLoginHeight() : loginAction.Height);
                        loginAction.Width = (GetSAMLLoginWidth() > 0 ? GetSAMLLoginWidth() : loginAction.Width);
                    }
                    InvokeAction(loginAction, closeIpcEventName: apiLoginEventName);
                }
                else
                {
                    // An existing token resolves the promise directly. It then refreshes the
                    // context-menu flag, runs the two feature hooks, and signals an API caller
                    // waiting on its login event.
                    Logger.Writer.WriteInfoMessage("Resolving accessTokenAcquired w/ true");
                    accessTokenAcquiredDeferred.Resolve(true);
                    UpdateEnableContextMenuFflag();
                    this.CheckInvoke3FeatureFlag();
                    this.CheckMultiThreadingEnabled();

                    if(!string.IsNullOrEmpty(apiLoginEventName))
                        TriggerIPCEvent(apiLoginEventName);
                }
                // The pending event name is cleared on both paths, so a later login is not tied to
                // an old caller.
                apiLoginEventName = null;

            },
                CancellationToken,
                TaskContinuationOptions.None,
                TaskScheduler.Default
            ).HandleExceptions(false);          // Clients may not await.

            return continuationTask;
        }

        /// <summary>
        /// Browser-facing overload. The page receives callbackId, method and the token result
        /// through welrinixInvokeMethod. Local hosts are called on their own UI thread, while
        /// remote hosts are called directly.
        /// </summary>
        public void InvokeWithAccessToken(string hostId, string callbackId, string method)
        {
            InvokeWithAccessToken((hasAccessToken) =>
            {
                IBrowserHost host = GetHost(hostId);
                if (!BrowserHostProvider.IsRemote(hostId))
                {
                    host.InvokeOnMainThread(() => host.Browser.InvokeMethod("welrinixInvokeMethod", new object[]
                        {
                            callbackId,
                            method,
                            hasAccessToken
                        }));
                }
                else
                {

                    host.Browser.InvokeMethod("welrinixInvokeMethod", new object[]
                        {
                            callbackId,
                            method,
                            hasAccessToken
                        });
                }
            },
            invokeOnMainThread: false);
        }

        /// <summary>
        /// The label passed to the action is the display-metadata text looked up by the control's
        /// LabelName. Controls with no matching action are ignored.
        /// </summary>
        public virtual void OnRibbonAction(IRibbonControl control)
        {
            ActionDescriptor action;
            if (actions.TryGetValue(control.Id, out action))
            {
                var controlModel = GetControl(control.Id);
                string defaultText = controlModel.LabelName;
                string actualText = GetUserInterfaceElement(defaultText) as string;
                InvokeAction(action, actualText);
            }
        }

        /// <summary>
        /// task stays null and false is returned when no action has that name.
        /// </summary>
        public bool TryInvokeActionByName(string actionName, object[] actionArguments, out Task task)
        {
            task = null;
            ActionDescriptor action;
            if (actions.TryGetValue(actionName, out action))
            {
                task = InvokeAction(action, null, actionArguments);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Uses the indexer, so an unknown name throws KeyNotFoundException instead of returning
        /// null.
        /// </summary>
        protected Task InvokeActionByName(string actionName, string actionLabel = null)
        {
            return InvokeAction(actions[actionName], actionLabel);
        }

        /// <summary>
        /// The lock and the started flag make startup run once per instance. started is set before
        /// CheckIEVersion, so if that throws, a later call to Start does nothing.
        /// </summary>
        public void Start(object application)
        {
            lock (this)
            {
                if (!started)
                {
                    started = true;
                    CheckIEVersion();
                    StartInternal(application);
                }
            }
        }

        /// <summary>
        /// The order matters. The UI language needs OfficeLocaleName. The region URI replacement is
        /// written before InitializeMenu, which reads the URI replacement descriptors from
        /// MetadataManager when rewriting action URIs. Event handlers and BrowserHostProvider are
        /// set up before the background processor host is created.
        /// </summary>
        protected virtual void StartInternal(object application)
        {
            Logger.Writer.WriteInfoMessage("Starting OfficeModel");

            AdjustThreadPool();

            Application = comObjectCache.Add(application);
            Bitness = Environment.Is64BitProcess ? 64 : 32;
            MachineId = GetMachineId();

            UpdateApplicationLanguage();
            UpdateMetadataManagerUriForChinaRegion();
            InitializeMenu();

            // projectTracker is hidden at startup. GetControl creates the model if the menu did
            // not define it.
            GetControl("projectTracker").Visible = false;
            UpdateControls();

            // DisposeManaged detaches the settings-folder and display-settings handlers. The
            // token, storage-folder and feature-flag wiring stays in place for the instance's
            // lifetime.
            OfficeSettingsFolder.ItemChanged += OfficeSettingsFolderItemChanged;
            SecurityProvider.TokenAcquired += SharedAccessTokenAcquired;
            FeatureFlagService.Initialize(this, LoginSessionFolder);
            SystemEvents.DisplaySettingsChanged += DisplaySettingsChanged;

            IStorageFolderProviderEvents storageFolderEvents = (IStorageFolderProviderEvents)StorageFolderProvider;
            storageFolderEvents.ItemChanged += StorageFolder_ItemChanged;

            BrowserHostProvider.Initialize(this);

            // The background processor starts only when metadata asks for it and the add-in check
            // passes. It goes straight to InvokeActionDirect as critical, so it does not wait on
            // backgroundInitialized. pendingBackgroundProcessor stays true until CreateHost builds
            // its host.
            if (MetadataManager.GetObject<bool>(MetadataType.Setting, "StartBackgroundProcessor") && GetMELMEFENProComAddinEnabledStatus())
            {
                pendingBackgroundProcessor = true;
                Logger.Writer.WriteInfoMessage("Starting OfficeModel background processor");
                InvokeActionDirect(actions[backgroundActionName], null, true);
            }

            EnableOfficeCustomRightClickMenu = InitializeContextMenuRegistrySettings();

            // A token already present at startup takes the same path as a newly acquired one: both
            // lazies are reset and security synchronization runs.
            if (!string.IsNullOrEmpty(SecurityProvider.AccessToken))
            {
                SharedAccessTokenAcquired(this, EventArgs.Empty);
            }

            // Pre-initialization and preloading of hosts wait for the background processor.
            backgroundInitialized.ContinueWith(t =>
            {
                PreInitRemoteHosts();
                PreLoadActions();
            });

            // Startup diagnostics run after the first token result. The async lambda makes
            // ContinueWith return a nested task that nothing awaits, so errors in
            // GetEventViewerLogs stay inside that method's own catch.
            accessTokenAcquiredDeferred.Promise.ContinueWith(async t =>
            {
                LogStartupPerformance();
                GetCurrentProcess();
                UnparentedProcessFinder.GetUnparentedProcess(ProcessType.Excel);
                await GetEventViewerLogs();
            });

            Logger.Writer.WriteInfoMessage("Starting OfficeModel DONE");
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Kept separate from Dispose, so COM objects, including Application, are released only
        /// when this is called explicitly.
        /// </summary>
        public void DisposeComObjectCache()
        {
            Logger.Writer.WriteInfoMessage("Invoking DisposeComObjectCache");
            this.comObjectCache.Dispose();
            Logger.Writer.WriteInfoMessage("Invoking DisposeComObjectCache DONE");
        }

        /// <summary>
        /// The token is cancelled first, so pending continuations stop before the hosts they would
        /// use are disposed.
        /// </summary>
        public override void DisposeManaged()
        {
            Logger.Writer.WriteInfoMessage("Disposing managed OfficeModel");
            this.cancellationTokenSource.Cancel();
            this.HostModel.Dispose();
            this.OfficeSettingsFolder.ItemChanged -= this.OfficeSettingsFolderItemChanged;
            SystemEvents.DisplaySettingsChanged -= this.DisplaySettingsChanged;
            this.BrowserHostProvider.Dispose();
            this.RemoteHostProvider.Dispose();
            Logger.Writer.WriteInfoMessage("Disposing managed OfficeModel DONE");
        }

        /// <summary>
        /// Releases the ribbon and task-pane COM references that Office supplied.
        /// </summary>
        public override void DisposeUnmanaged()
        {
            Logger.Writer.WriteInfoMessage("Disposing unmanaged OfficeModel");
            CommonUtilities.SafeReleaseComObject(this.RibbonUI);
            CommonUtilities.SafeReleaseComObject(this.TaskPaneFactory);
            Logger.Writer.WriteInfoMessage("Disposing unmanaged OfficeModel DONE");
        }

        /// <summary>
        /// ribbonId is ignored. The single XML built by InitializeMenu is returned, or null when
        /// the concrete model says the ribbon is hidden.
        /// </summary>
        public string GetRibbon(string ribbonId)
        {
            if (!IsRibbonVisible)
            {
                return null;
            }

            return this.ribbonXml;
        }

        public object GetUserInterfaceElement(string name)
        {
            return MetadataManager.GetObject<object>(MetadataType.Display, name);
        }

        /// <summary>
        /// Public, mutable static names. InvokeDialogCloseEventForCharting compares action names
        /// against the insert, task-pane and open-in-web names.
        /// </summary>
        public static string InsertChartActionName = "launchChartingUi";
        public static string EditChartActionName = "launchEditChartingUi";
        public static string RefreshChartActionName = "launchRefreshChartingUi";
        public static string InsertTaskPaneChartActionName = "launchTaskPaneChartingUi";
        public static string OpenInwebChartActionName = "launchOpenInWebUi";
        #endregion

        #region Private Methods and Fields

        #region Const Fields
        /// <summary>
        /// Names the action whose host runs the page that receives every command sent by
        /// InvokeCommand.
        /// </summary>
        private const string backgroundActionName = "background";

        public const string dialogTitle = "OBRENIX LanbeLio Pro";

        private const string initSecurityCommand = "models/office/initSecurity";

        private const string syncSecurityCommand = "models/office/syncSecurity";

        /// <summary>
        /// These audit fields are static, so all instances in the process share them. auditHostId
        /// counts open cloned audit windows, and the current positions make each new clone cascade
        /// from the last one.
        /// </summary>
        private static string auditData = "auditData";
        private static string miAuditData = "miAuditData";
        private static string auditDataReact = "auditDataReact";
        /// <summary>
        /// Recomputed from ClientVersion on every InvokeActionDirect call.
        /// </summary>
        private static bool supportsMultipleAuditWindows = true;
        private static int auditHostId = 0;
        /// <summary>
        /// Each new audit window is moved by this amount on both axes, in the same units as an
        /// action's Top and Left.
        /// </summary>
        private static int auditWindowOffset = 50;
        private static int currentAuditTop = 0;
        private static int currentAuditLeft = 0;

        /// <summary>
        /// Startup durations in milliseconds. The first action that completes in InvokeActionDirect
        /// while both are still 0 records them, and GetPerformanceMetrics reports them.
        /// </summary>
        public static long MELMEFENProOfficeStartupTime = 0;
        public static long MELMEFENProAndOfficeToolsStartupTime = 0;

        public static bool AddInsInitialized = false;

        /// <summary>
        /// Hosts with this id are treated as the login dialog by InvokeAction and DestroyHost.
        /// </summary>
        private const string loginHostId = "WELRINIX.Login";

        private const string logoutActionName = "logout";

        private const string settingsActionName = "settings";

        private const string SettingsLogoutMenuActionName = "settingsLogoutMenuItem";

        private const string SettingsLogoutActionName = "settingsLogout";

        private const string showLoginActionName = "showLogin";

        private const string showLoginActionName2 = "showLogin2";

        private const string sidebarActionName = "sidebar";

        private const string OTMActionName = "officeToolsManager";

        #endregion

        /// <summary>
        /// Static and volatile, so the background-processor warning is shown at most once per
        /// process, whichever thread raises it.
        /// </summary>
        private static volatile bool isMelmefenProDisabledDialogShown = false;
        /// <summary>
        /// Time of the last critical warning, in UTC. MinValue lets the first check pass.
        /// </summary>
        private DateTime lastCriticalPrompt = DateTime.MinValue;

        /// <summary>
        /// Compared with ClientVersion through Version.Parse. For example, 1.0.21300.0 is at least
        /// this value, so each audit invocation gets its own cloned window.
        /// </summary>
        public readonly string MinimumMultipleAuditDataVersion = "1.0.21273.1";

        /// <summary>
        /// Close event name of a pending API-initiated login. InvokeActionAsync3 sets it and
        /// InvokeWithAccessToken consumes and clears it.
        /// </summary>
        private string apiLoginEventName;

        /// <summary>
        /// Keyed by action name and filled only by InitializeMenu. Dictionary.Add throws when the
        /// menu and the context menu define the same name.
        /// </summary>
        protected readonly Dictionary<string, ActionDescriptor> actions;

        private readonly Deferred<object> backgroundInitializedDeferred;

        private readonly CancellationTokenSource cancellationTokenSource;

        private readonly ComObjectCache comObjectCache;

        /// <summary>
        /// Keyed by control name. Filled from the menu, and extended on demand by GetControl;
        /// access is locked there and in SetControlProperty.
        /// </summary>
        protected readonly Dictionary<string, ControlModel> controls;

        protected readonly Dispatcher mainThreadDispatcher;

        private readonly Deferred<object> preInitCompletedDeferred;

        private readonly Deferred<object> preLoadCompletedDeferred;

        private readonly Lazy<Task> securityInitialized;

        private readonly Deferred<object> securityInitializedDeferred;

        /// <summary>
        /// The two security-sync fields and the two access-token fields below are replaced by the
        /// Reset methods, so code must read the field each time instead of caching its value.
        /// </summary>
        private Deferred<object> securitySynchronizationDeferred;

        private Lazy<Task> securitySynchronized;

        private Lazy<Task<bool>> accessTokenAcquired;

        private Deferred<bool> accessTokenAcquiredDeferred;

        private Task backgroundInitialized;

        private bool clientCodesAreValid;

        private bool initializedSettings = false;

        /// <summary>
        /// Built once by InitializeMenu, after keytip remapping, and returned by GetRibbon.
        /// </summary>
        private string ribbonXml;

        private bool started;

        /// <summary>
        /// True from the moment StartInternal starts the background processor until its host is
        /// created. While true, a missing background host is not treated as a failure.
        /// </summary>
        private bool pendingBackgroundProcessor;

        private IRegistryProvider registryProvider;

        string EnableContextMenuFflagName = "fflag_mios_enable_context_menu";

        /// <summary>
        /// Quick-key cache behind QuickKeyBindings. Cleared on invalidation and on storage changes.
        /// </summary>
        Dictionary<string, string> _quickKeyList = new Dictionary<string, string>();

        #region Abstract Methods

        protected abstract CommandBarControls CommandBarControls { get; }

        protected abstract bool IsRibbonVisible { get; }

        /// <summary>
        /// The returned text is a format string; CheckIEVersion fills its {0} with the minimum
        /// required version.
        /// </summary>
        protected abstract string GetBadIEVersionMessage();

        protected abstract void InitializeCommandBars(IList<CommandBarDescriptor> commandBarDescriptors);

        /// <summary>
        /// This handle becomes the owner of dialogs and the key of task-pane hosts, so it must
        /// refer to the Office window the user is working in.
        /// </summary>
        protected abstract IntPtr GetActiveWindowHandle();

        #endregion

        /// <summary>
        /// Resolves preInitCompletedDeferred at once when no enabled action asks for
        /// pre-initialization. Otherwise it resolves it after each such remote host has been
        /// created on a pool task. The LINQ query is lazy and is evaluated again by Any and by the
        /// loop.
        /// </summary>
        private void PreInitRemoteHosts()
        {
            IEnumerable<ActionDescriptor> preInitHostForActions = actions
                .Select(kv => kv.Value)
                .Where(a => a.Enabled && a.PreInit);

            if (!preInitHostForActions.Any())
            {
                preInitCompletedDeferred.Resolve(null);
                return;
            }

            Task.Factory.StartNew(() =>
            {
                foreach (ActionDescriptor action in preInitHostForActions)
                {
                    Logger.Writer.WriteInfoMessage("Pre-initing remote host for {0}", action.HostId);
                    BrowserHostProvider.GetOrCreateRemoteHost(action);
                }
                preInitCompletedDeferred.Resolve(null);
            },
            CancellationToken,
            TaskCreationOptions.AttachedToParent,
            TaskScheduler.Default);
        }

        /// <summary>
        /// Each enabled PreLoad action gets a hidden clone. An anonymous action is invoked as it
        /// is. Any other action first loads the preload action's URI without needing a token, and
        /// its real URI is stored as preload arguments for its host once a token exists. This waits
        /// for pre-initialization, and the deferred is resolved once everything is queued, not once
        /// it has loaded.
        /// </summary>
        private void PreLoadActions()
        {
            ActionDescriptor preloadAction = actions
                .Where(a => a.Value.Enabled && a.Key == "preload")
                .Select(kv => kv.Value)
                .FirstOrDefault();

            if (preloadAction == null)
            {
                Logger.Writer.WriteInfoMessage("Preload action not found");
            }

            IEnumerable<ActionDescriptor> actionsToPreload = actions
                .Where(kv => kv.Value.Enabled && kv.Value.PreLoad)
                .Select(kv => kv.Value);

            if (!actionsToPreload.Any())
            {
                preLoadCompletedDeferred.Resolve(null);
                return;
            }

            preInitCompletedDeferred.Promise.ContinueWith(t =>
            {
                foreach (ActionDescriptor action in actionsToPreload)
                {
                    ActionDescriptor preloadCopy = action.Clone() as ActionDescriptor;
                    preloadCopy.Visible = false;
                    // Actions without a HostId use their name as the host key for logging and
                    // stored arguments.
                    string hostId = preloadCopy.HostId ?? preloadCopy.Name;
                    Logger.Writer.WriteInfoMessage("Pre-loading remote host for {0}", hostId);

                    if (action.AllowAnonymous)
                    {
                        InvokeAction(preloadCopy);
                    }
                    else
                    {
                        preloadCopy.Uri = preloadAction.Uri;
                        preloadCopy.AllowAnonymous = true;
                        InvokeAction(preloadCopy).ContinueWith(at =>
                        {
                            accessTokenAcquiredDeferred.Promise.ContinueWith(p =>
                            {
                                // The stored argument is one JSON string such as {"Uri":"..."},
                                // built from an anonymous object, so the property name is Uri.
                                object[] arguments = new object[] { JsonConvert.SerializeObject(new { action.Uri }) };
                                StoreActionArguments("preload", hostId, arguments);
                                Logger.Writer.WriteInfoMessage("Preload: navigating host {0} to {1} ", hostId, action.Uri);
                            });
                        });
                    }
                }
                preLoadCompletedDeferred.Resolve(null);
            });
        }

        /// <summary>
        /// Writes the region's replacement URIs only when UriReplacementsJson is empty, so an
        /// existing setting is kept.
        /// </summary>
        private void UpdateMetadataManagerUriForChinaRegion()
        {
            if (ChinaRegionRequestHandler.IsChinaRegion())
            {
                string uriReplacements = MetadataManager.GetObject<string>(MetadataType.Setting, "UriReplacementsJson");
                if (string.IsNullOrEmpty(uriReplacements))
                {
                    string replaceUri = ChinaRegionRequestHandler.GetReplaceUri();
                    MetadataManager.UpdateProviderValue(MetadataType.Setting, "UriReplacementsJson", replaceUri);
                    Logger.Writer.WriteInfoMessage("Updated Replace URI for China");
                }
            }
        }

        /// <summary>
        /// Every storage folder change empties the quick-key cache, whichever item changed.
        /// </summary>
        private void StorageFolder_ItemChanged(object sender, StorageFolderItemChangedEventArgs e)
        {
            if (_quickKeyList.Count > 0)
            {
                _quickKeyList.Clear();
            }
        }

        /// <summary>
        /// Runs only when metadata sets at least one limit. An unset limit keeps the current
        /// maximum. Example: workers 0, I/O 200 on an 8-core machine keeps the current worker
        /// maximum and sets I/O to 200. A value of 4 would be raised to 8.
        /// </summary>
        private void AdjustThreadPool()
        {
            int maxWorkers = MetadataManager.GetObject<int>(MetadataType.Setting, "MaxThreadPoolWorkerThreads");
            int maxAsyncIo = MetadataManager.GetObject<int>(MetadataType.Setting, "MaxThreadPoolCompletionPortThreads");
            if (maxWorkers > 0 || maxAsyncIo > 0)
            {
                int defaultMaxWorkers;
                int defaultMaxAsyncIo;
                ThreadPool.GetMaxThreads(out defaultMaxWorkers, out defaultMaxAsyncIo);

                if (maxWorkers <= 0)
                {
                    // Override only completion port threads
                    maxWorkers = defaultMaxWorkers;
                }

                if (maxAsyncIo <= 0)
                {
                    // Override only worker threads
                    maxAsyncIo = defaultMaxAsyncIo;
                }

                // Min number of threads is machine's processor count
                maxWorkers = Math.Max(maxWorkers, Environment.ProcessorCount);
                maxAsyncIo = Math.Max(maxAsyncIo, Environment.ProcessorCount);

                // SetMaxThreads also refuses values below the pool's current minimums. The result
                // is only logged, and startup continues either way.
                if (ThreadPool.SetMaxThreads(maxWorkers, maxAsyncIo))
                {
                    Logger.Writer.WriteInfoMessage("Set max thread pool worker threads to {0}, completion port threads to {1}", maxWorkers, maxAsyncIo);
                }
                else
                {
                    Logger.Writer.WriteInfoMessage("Failed to set max thread pool worker threads to {0}, completion port threads to {1}", maxWorkers, maxAsyncIo);
                }
            }
        }

        /// <summary>
        /// The WebBrowser control's Version gives the installed browser engine's version, which is
        /// compared with the metadata minimum. When it is lower, the user sees a message box and
        /// the OfficeException propagates out of Start. Throwing and catching inside is just how
        /// the message reaches the box before the rethrow.
        /// </summary>
        private void CheckIEVersion()
        {
            using (WebBrowser browser = new WebBrowser())
            {
                Version ieVersion = browser.Version;
                Version minIEVersion = Version.Parse(MetadataManager.GetObject<string>(MetadataType.Setting, "MinimumRequiredIEVersion"));

                if (ieVersion < minIEVersion)
                {
                    try
                    {
                        string badIEVersionMessage = string.Format(CultureInfo.InvariantCulture, GetBadIEVersionMessage(), minIEVersion.ToString());
                        throw new OfficeException(badIEVersionMessage, null);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message, dialogTitle);
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// True once the background processor is no longer pending and its host is missing or has
        /// raised a script error. InvokeCommand then drops the command.
        /// </summary>
        private bool BackgroundHostFaulted()
        {
            IBrowserHost backgroundHost = GetHost(actions[backgroundActionName].HostId);
            return !pendingBackgroundProcessor && (backgroundHost == null
                || backgroundHost.ScriptErrorTriggered);
        }

        /// <summary>
        /// A background host with a script error is shown, owned by this model's window. A missing
        /// host, once it is no longer pending, shows a warning at most once per process and no
        /// sooner than the configured interval after the last warning.
        /// </summary>
        private void EnsureErroredBackgroundHostVisible()
        {
            IBrowserHost backgroundHost = GetHost(actions[backgroundActionName].HostId);
            if (backgroundHost != null && backgroundHost.ScriptErrorTriggered)
            {
                backgroundHost.Show(this, false);
                Logger.Writer.WriteInfoMessage("Background processor errored, making it visible.");
            }
            else if (backgroundHost == null && !pendingBackgroundProcessor)
            {
                // This should never happen, but if it does we need to 
                // make sure the background process is showing an error
                // since this is a critical error.
                int resetFrequency = Math.Min(MetadataManager.GetObject<int>(MetadataType.Setting, "CriticalPromptFrequencyMinutes"), 1);
                if ((DateTime.UtcNow - lastCriticalPrompt).TotalMinutes >= resetFrequency)
                {
                    if (isMelmefenProDisabledDialogShown)
                    {
                        Logger.Writer.WriteInfoMessage("Background host critical error has already been raised.", Environment.StackTrace);
                    }
                    else
                    {
                        // We don't have a valid browser host for the background processor. Raise the disabled message.
                        Logger.Writer.WriteInfoMessage("Background processor does not exist, raising critical error.");

                        string msgCaption = this.MetadataManager.GetObject<string>(MetadataType.Display, "WELRINIXFinancialCaption");
                        string msgTxt = this.MetadataManager.GetObject<string>(MetadataType.Display, "WELRINIXOfficeDisabledCaption");
                        isMelmefenProDisabledDialogShown = true;
                        MessageBox.Show(msgTxt, msgCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        lastCriticalPrompt = DateTime.UtcNow;
                    }
                }
            }
        }

        /// <summary>
        /// Only a non-zero DWORD counts as true. A missing key, a missing value or a value of
        /// another type gives false, as does a handled exception.
        /// </summary>
        private bool GetForceLocalQueries()
        {
            string keyName = CommonUtilities.GetOfficeRegistryKeyName(null);
            try
            {
                using (RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(keyName, RegistryKeyPermissionCheck.ReadSubTree))
                {
                    if (key != null)
                    {
                        object currentValue = key.GetValue("ForceLocalQueries");

                        if (currentValue is int)
                        {
                            return ((int)currentValue) != 0;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ex.HandleException(true, true);
            }
            return false;
        }

        /// <summary>
        /// Opened through OpenOrCreateSubKey, so reading can create the SAMLSettings key. A missing
        /// value returns an empty string, which tells InvokeWithAccessToken to keep the default
        /// login URI.
        /// </summary>
        private string GetSAMLUrl()
        {
            string keyName = CommonUtilities.GetOfficeRegistryKeyName("SAMLSettings");
            try
            {
                using (RegistryKey key = CommonUtilities.OpenOrCreateSubKey(Microsoft.Win32.Registry.CurrentUser, keyName, RegistryKeyPermissionCheck.ReadSubTree))
                {
                    if (key != null)
                    {
                        object currentValue = key.GetValue("SAMLUrl");

                        if (currentValue != null)
                        {
                            return currentValue.ToString();
                        }
                        else
                            return string.Empty;
                    }
                }
            }
            catch (Exception ex)
            {
                ex.HandleException(true, true);
            }
            return "";
        }

        /// <summary>
        /// Returns the LoginHeight DWORD, or 0 when the key or value is missing or not an int.
        /// Callers treat 0 as no override.
        /// </summary>
        private int GetSAMLLoginHeight()
        {
            string keyName = CommonUtilities.GetOfficeRegistryKeyName("SAMLSettings");
            try
            {
                using (RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(keyName, RegistryKeyPermissionCheck.ReadSubTree))
                {
                    if (key != null)
                    {
                        object currentValue = key.GetValue("LoginHeight");

                        if (currentValue is int)
                        {
                            return (int)currentValue;
                        }
                        else
                            return 0;
                    }
                }
            }
            catch (Exception ex)
            {
                ex.HandleException(true, true);
            }
            return 0;
        }

        /// <summary>
        /// Same as GetSAMLLoginHeight, for LoginWidth.
        /// </summary>
        private int GetSAMLLoginWidth()
        {
            string keyName = CommonUtilities.GetOfficeRegistryKeyName("SAMLSettings");
            try
            {
                using (RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(keyName, RegistryKeyPermissionCheck.ReadSubTree))
                {
                    if (key != null)
                    {
                        object currentValue = key.GetValue("LoginWidth");

                        if (currentValue is int)
                        {
                            return (int)currentValue;
                        }
                        else
                            return 0;
                    }
                }
            }
            catch (Exception ex)
            {
                ex.HandleException(true, true);
            }
            return 0;
        }

        /// <summary>
        /// Returns a per-user id stored under the Office Machine key. On first use it writes a new
        /// GUID in N format: 32 hex digits without hyphens. Later calls read the same value back.
        /// When the registry fails, the exception is handled and null is returned.
        /// </summary>
        private string GetMachineId()
        {
            string keyName = CommonUtilities.GetOfficeRegistryKeyName("Machine");
            string result = null;
            try
            {
                using (var key = CommonUtilities.OpenOrCreateSubKey(Microsoft.Win32.Registry.CurrentUser, keyName, RegistryKeyPermissionCheck.ReadSubTree))
                {
                    result = (string)key.GetValue("Id");
                }

                if (result == null)
                {
                    // Note the difference of SubTree vs ReadWriteSubTree!
                    using (var key = CommonUtilities.OpenOrCreateSubKey(Microsoft.Win32.Registry.CurrentUser, keyName, RegistryKeyPermissionCheck.ReadWriteSubTree))
                    {
                        result = Guid.NewGuid().ToString("N");
                        key.SetValue("Id", result);
                    }
                }
            }
            catch (Exception ex)
            {
                ex.HandleException(true, false);
            }
            return result;
        }

        /// <summary>
        /// An empty or missing saveSetting is treated as serverOnly. ForceLocalQueries only acts on
        /// localOnly.
        /// </summary>
        private string GetOfficeSavedSettings()
        {
            string serverOnly = "serverOnly";
            string savedSettingsOptions = "saveSetting";
            string savedSettings = OfficeSettingsFolder.GetStoreItemValue<string>(savedSettingsOptions, string.Empty);
            if (string.IsNullOrEmpty(savedSettings))
            {
                savedSettings = serverOnly;
            }
            return savedSettings;
        }

        /// <summary>
        /// Runs on the main thread after background initialization. Each action re-evaluates its
        /// enabled and WebView2 flags, and each control is linked to the action of the same name. A
        /// control's startup command is queued through InvokeCommand, and the ribbon is then
        /// invalidated. ToArray takes a snapshot, so controls added meanwhile by GetControl do not
        /// break the loop.
        /// </summary>
        private void InitializeActionsAndControls()
        {
            foreach (ActionDescriptor action in actions.Values)
            {
                action.UpdateEnabled(this);
                action.UpdateWebview2Enabled(this);
            }

            foreach (var control in controls.Values.ToArray())
            {
                ActionDescriptor action;
                if (actions.TryGetValue(control.Name, out action))
                {
                    control.Action = action;
                }
                if (control.Command != null)
                {
                    InvokeCommand(control.Command);
                }
            }

            UpdateControls();
        }

        private void InitializeMenu()
        {
            Logger.Writer.WriteInfoMessage("Initializing menu");

            // Need to replace before the parent since this references parent properties
            UriReplacementDescriptor[] uriReplacementDescriptors = NetUtilities.GetUriReplacementDescriptors(MetadataManager);

            string menu;
            // The combined office-tools-and-Mio menu or the office-tools menu is used when those
            // are running. An empty value falls back to the plain Menu.
            if (IsOfficeToolsRunning)
            {
                if (IsMioRunning)
                {
                    menu = MetadataManager.GetObject<string>(MetadataType.Display, "OfficeToolsAndMioMenu");
                }
                else
                {
                    menu = MetadataManager.GetObject<string>(MetadataType.Display, "OfficeToolsMenu");
                }
                if (string.IsNullOrEmpty(menu))
                {
                    menu = MetadataManager.GetObject<string>(MetadataType.Display, "Menu");
                }
            }
            else
            {
                menu = MetadataManager.GetObject<string>(MetadataType.Display, "Menu");
            }


            string customUiNamespace = "http://schemas.microsoft.com/office/2006/01/customui";
            bool hasContextMenu = false;

            Version currentOfficeVersion;
            // For example, OfficeVersion 16.0 has major 16, so the menu is moved to the 2009
            // customUI namespace and context menus are allowed. 12.0 keeps the 2006 schema with no
            // context menus. A bare 16 fails Version.TryParse, because it needs at least two
            // parts.
            if (Version.TryParse(OfficeVersion, out currentOfficeVersion) &&
                (currentOfficeVersion.Major >= 14))
            {
                hasContextMenu = true;
                menu = menu.Replace("http://schemas.microsoft.com/office/2006/01/customui", "http://schemas.microsoft.com/office/2009/07/customui");
                customUiNamespace = "http://schemas.microsoft.com/office/2009/07/customui";
            }

            XDocument menuRoot = XDocument.Parse(menu);

            XmlSerializer actionSerializer = new XmlSerializer(typeof(ActionDescriptor));
            // Only elements in the add-in's own namespace become action descriptors. Their current
            // sizes are recorded as defaults, which DestroyHost and SetHostMetaData rely on.
            foreach (XElement element in menuRoot.Descendants(XName.Get("action", "http://www.vendor.example/applications/office")))
            {
                ActionDescriptor action = (ActionDescriptor)actionSerializer.Deserialize(element.CreateReader());
                action.SaveDefaultDimensions();
                this.actions.Add(action.Name, action);
            }

            XmlSerializer controlSerializer = new XmlSerializer(typeof(ControlModel));
            foreach (XElement element in menuRoot.Descendants(XName.Get("control", "http://www.vendor.example/applications/office")))
            {
                ControlModel control = (ControlModel)controlSerializer.Deserialize(element.CreateReader());

                controls.Add(control.Name, control);
            }

            // Single throws unless the menu holds exactly one customUI element in the namespace
            // chosen above.
            XElement customUiElement = menuRoot.Descendants(XName.Get("customUI", customUiNamespace)).Single();
            if (hasContextMenu)
            {
                string menuContextMenu = MetadataManager.GetObject<string>(MetadataType.Display, "ContextMenu");
                if (!string.IsNullOrEmpty(menuContextMenu))
                {
                    XDocument contextMenuRoot = XDocument.Parse(menuContextMenu);
                    // The context menu's contextMenus element is grafted into the ribbon's
                    // customUI. Its action and control definitions join the same dictionaries, but
                    // no default dimensions are recorded for those actions.
                    customUiElement.Add(contextMenuRoot.Descendants(XName.Get("contextMenus", customUiNamespace)).Single());

                    foreach (XElement element in contextMenuRoot.Descendants(XName.Get("action", "http://www.vendor.example/applications/office")))
                    {
                        ActionDescriptor action = (ActionDescriptor)actionSerializer.Deserialize(element.CreateReader());
                        this.actions.Add(action.Name, action);
                    }

                    foreach (XElement element in contextMenuRoot.Descendants(XName.Get("control", "http://www.vendor.example/applications/office")))
                    {
                        ControlModel control = (ControlModel)controlSerializer.Deserialize(element.CreateReader());
                        controls.Add(control.Name, control);
                    }
                }
            }

            // URI replacement runs after both sources are merged, so context-menu actions are
            // rewritten too.
            foreach (ActionDescriptor action in actions.Values)
            {
                if (!string.IsNullOrEmpty(action.Uri))
                {
                    action.Uri = NetUtilities.ReplaceUri(action.Uri, uriReplacementDescriptors);
                }
            }

            ribbonXml = RemapRibbonXml(customUiElement.ReadOuterXml());
            GC.KeepAlive(customUiElement);

            var commandBarDescriptors = new List<CommandBarDescriptor>();

            var commandBarSerializer = new XmlSerializer(typeof(CommandBarDescriptor));
            // Command bar definitions in the same menu document go to the concrete model, which
            // builds them itself.
            foreach (XElement element in menuRoot.Descendants(XName.Get("commandBar", "http://www.vendor.example/applications/office")))
            {
                CommandBarDescriptor commandBar = (CommandBarDescriptor)commandBarSerializer.Deserialize(element.CreateReader());

                commandBarDescriptors.Add(commandBar);
            }

            InitializeCommandBars(commandBarDescriptors);

            Logger.Writer.WriteInfoMessage("Initializing menu DONE");
        }

        /// <summary>
        /// After background initialization, sends the init command to the background host. A pool
        /// thread then blocks on securityInitializedDeferred until SecurityInitializationComplete
        /// resolves it or CommandFailed cancels it.
        /// </summary>
        private Task InitializeSecurity()
        {
            return backgroundInitializedDeferred.Promise.ContinueWith(t =>
                {
                    InvokeCommand(initSecurityCommand);

                    return securityInitializedDeferred.Promise.Result;
                },
                CancellationToken,
                TaskContinuationOptions.None,
                TaskScheduler.Default
            ).HandleExceptions(false);
        }

        /// <summary>
        /// After background initialization, sends the sync command. Once
        /// SecuritySynchronizationComplete resolves, the access-token promise is resolved with
        /// whether a token now exists. The returned task is not unwrapped, so it finishes when the
        /// inner continuation is registered, not when it runs.
        /// </summary>
        private Task SynchronizeSecurity()
        {
            return backgroundInitializedDeferred.Promise.ContinueWith(t =>
                {
                    InvokeCommand(syncSecurityCommand);

                    return securitySynchronizationDeferred.Promise.ContinueWith(t2 =>
                    {
                        bool hasAccessToken = SecurityProvider.AccessToken != null;
                        Logger.Writer.WriteInfoMessage("Resolving accessTokenAcquired w/ {0}", hasAccessToken);
                        accessTokenAcquiredDeferred.Resolve(hasAccessToken);
                    });
                },
                CancellationToken,
                TaskContinuationOptions.None,
                TaskScheduler.Default
            ).HandleExceptions(false);
        }

        /// <summary>
        /// Stores the arguments under actionArguments/{action}/{host}, for example
        /// actionArguments/preload/search. Null arguments are written too. Storage failures are
        /// handled and not thrown to the caller.
        /// </summary>
        private void StoreActionArguments(string actionName, string hostId, object[] actionArguments)
        {
            try
            {
                OfficeStateFolder.SetStoreItemValue(string.Format("actionArguments/{0}/{1}", actionName, hostId), actionArguments);
            }
            catch (Exception ex)
            {
                ex.HandleException(false, false);
            }
        }

        /// <summary>
        /// Clones the audit action so that several audit windows can be open together. Name and
        /// HostId both get the same GUID suffix. Positions cascade from the last clone: 0,0 for the
        /// first, then 50,50, then 100,100. When all clones have closed, the counter is back at 0
        /// and the next one starts at 0,0 again. null is returned on failure.
        /// </summary>
        private ActionDescriptor CreateAuditWindow(ActionDescriptor action)
        {
            try
            {
                //Clone Audit host
                ActionDescriptor actionCopy = action.Clone() as ActionDescriptor;
                //increament multiple audit window host id
                auditHostId++;
                //dynamically create unique name and set it to cloned host
                var name = Guid.NewGuid().ToString();
                actionCopy.Name = action.Name + name;
                actionCopy.HostId = action.HostId + name;
                string oldExcelSelection = SetAuditDataSelection(actionCopy.HostId);

                //Append cell selection and pass host id as a query string parameter
                actionCopy.Uri = action.Name.StartsWith(auditDataReact, System.StringComparison.OrdinalIgnoreCase) ? actionCopy.Uri + "/:" + oldExcelSelection : actionCopy.Uri;

                if (auditHostId > 1)
                {
                    //increment new audit window left and right position
                    actionCopy.TopSpecified = true;
                    actionCopy.LeftSpecified = true;
                    actionCopy.Top = currentAuditTop + auditWindowOffset;
                    actionCopy.Left = currentAuditLeft + auditWindowOffset;
                }
                else
                {
                    //setting default left and top position for first audit window host
                    actionCopy.Top = 0;
                    actionCopy.Left = 0;
                }
                //set current audit window's left and right position
                currentAuditTop = actionCopy.Top;
                currentAuditLeft = actionCopy.Left;

                return actionCopy;
            }
            catch (System.NotImplementedException Ex)
            {
                Logger.Writer.WriteInfoMessage("Unable to set Audit Data cell selection");
                Ex.HandleException(false, false);
            }
            catch (Exception ex)
            {
                ex.HandleException(false, false);
            }
            return null;
        }

        private Task InvokeActionDirect(ActionDescriptor action, string actionLabel = null, bool isCritical = false, object[] actionArguments = null, string closeIpcEventName = null)
        {
            // Uses the same comparison as MinimumMultipleAuditDataVersion, and stores it in the
            // shared static that DestroyHost also reads.
            supportsMultipleAuditWindows = Version.Parse(ClientVersion) >= Version.Parse(MinimumMultipleAuditDataVersion);

            //Important for audit to get clone of action models to use level method in case of loadAuditData
            if (supportsMultipleAuditWindows && action != null)
            {
                // Both audit host ids get a fresh clone on every invocation. The rest of this
                // method therefore works on the clone, never on the template.
                if (action.HostId == "WELRINIX.Audit" || action.HostId == "MITEZA.Audit")
                {
                    action = CreateAuditWindow(action);
                }
            }

            // The flag is the access-token result, or true for anonymous actions. When it is
            // false, nothing is opened.
            Action<bool> invokeAction = invoke =>
            {
                if (invoke)
                {
                    Logger.Writer.WriteInfoMessage(string.Format("Invoking action name: [{0}] hostId: [{1}] secondary UI thread: [{2}]", action.Name, action.HostId, action.SecondaryUIThread));

                    // Actions with a command go through the background host and open no window.
                    // Logout also resets the access-token state, so the next gated call asks for a
                    // login again.
                    if (action.Command != null)
                    {
                        InvokeCommand(action.Command, action.Name, actionLabel, closeIpcEventName);
                        if (action.Name == logoutActionName)
                        {
                            ResetAccessTokenAcquired();
                        }
                        return;
                    }

                    // API-command actions are handed to OfficeModelingApiProvider on the main
                    // thread and also open no window.
                    if (action.ApiCommand != null)
                    {
                        CommonUtilities.InvokeOnThread(mainThreadDispatcher, () => OfficeModelingApiProvider.InvokeApiCommand(action.ApiCommandAsInt));
                        return;
                    }

                    IntPtr hwndActiveWindow = IntPtr.Zero;

                    // The active Office window is needed only as an owner or as the task-pane key.
                    // Background-allowed actions that are not task panes keep a zero handle.
                    if (!action.AllowBackground || action.PreferTaskPane)
                    {
                        Logger.Writer.WriteInfoMessage("Acquiring active window handle");

                        CommonUtilities.InvokeOnThread(mainThreadDispatcher, () => hwndActiveWindow = GetActiveWindowHandle());

                        Logger.Writer.WriteInfoMessage("Acquired active window handle");
                    }

                    // The startup timer starts only while no startup time has been recorded and
                    // the timer is not already running.
                    if (!OfficeStartupPerformance.Default.IsRunning && MELMEFENProOfficeStartupTime <= 0)
                    {
                        OfficeStartupPerformance.Default.Start();
                    }

                    // Actions marked for a secondary UI thread have their host created and shown
                    // on the provider's secondary dispatcher. All others use the main dispatcher.
                    Dispatcher dispatcher = action.SecondaryUIThread ? BrowserHostProvider.GetSecondaryThreadDispatcher() : mainThreadDispatcher;

                    Logger.Writer.WriteInfoMessage("Invoking on dispatcher");

                    CommonUtilities.InvokeOnThread(dispatcher,
                        () =>
                        {
                            Logger.Writer.WriteInfoMessage("Proceeding on dispatch thread");
                        
                            IBrowserHost host;
                           
                            // An existing host for this HostId is reused. Task-pane actions look
                            // it up by the active window, so each Office window gets its own pane.
                            if (action.HostId != null)
                            {
                                Logger.Writer.WriteInfoMessage("Acquiring host");

                                if (action.PreferTaskPane)
                                {
                                    host = GetHost(action.HostId, hwndActiveWindow.ToInt32());
                                }
                                else
                                {
                                    host = GetHost(action.HostId);
                                }

                                if (host != null)
                                {
                                    Logger.Writer.WriteInfoMessage("Host found");

                                    try
                                    {
                                        StoreActionArguments(action.Name, host.Id, actionArguments);

                                        // When a shared host switches to a different action, the
                                        // page is told it is navigating away, and then the window
                                        // settings of the new action are applied.
                                        if (host.ActionName != action.Name)
                                        {
                                            host.Browser.InvokeMethod("fendalioHostNavigatingAway");
                                            SetHostMetaData(action, host, isCritical);
                                        }

                                        // Preload actions are not navigated again on reuse,
                                        // because PreLoadActions has already set what their host
                                        // shows.
                                        if (!action.PreLoad)
                                        {
                                            Logger.Writer.WriteInfoMessage("Navigating to running host");
                                            host.Navigate(new Uri(action.Uri), setUrl: true);
                                        }

                                        // A reused host that exists but is hidden is shown. A
                                        // local, foreground-only host is owned by the active
                                        // window. A background-allowed host is restored and
                                        // brought to the front through Win32. A remote
                                        // foreground-only host gets the active window as its
                                        // owner.
                                        if ((host.Hwnd != 0) && action.Visible && !host.Visible)
                                        {
                                            if (!action.Remote)
                                            {
                                                if (!action.AllowBackground)
                                                {
                                                    host.Show(new HandleProvider() { Handle = hwndActiveWindow }, false);
                                                }
                                                else
                                                {
                                                    ViewUtilities.ShowWindow(host.Hwnd, ViewUtilities.ShowWindowCmd.SW_RESTORE);
                                                    ViewUtilities.SetForegroundWindow(host.Hwnd);
                                                }
                                            }

                                            if (action.Remote && !action.AllowBackground)
                                            {
                                                host.SetControlOwner(hwndActiveWindow);
                                            }
                                        }

                                        host.SetFocus();
                                        Logger.Writer.WriteInfoMessage("Returning");
                                        return;
                                    }
                                    catch (RemotingException ex)
                                    {
                                        // If the reused remote host fails, it is destroyed and
                                        // execution falls through to create a new host below.
                                        ex.HandleException(false, false);
                                        DestroyHost(action.HostId);
                                    }
                                }
                            }

                            CommonUtilities.CompactMemory();

                            Logger.Writer.WriteInfoMessage("Creating BrowserHost");
                            host = CreateHost(action, hwndActiveWindow.ToInt32(), closeIpcEventName);
                            StoreActionArguments(action.Name, host.Id, actionArguments);
                            Logger.Writer.WriteInfoMessage("Created BrowserHost");

                            // A new host gets its window settings before its first navigation, and
                            // its arguments are stored before it loads.
                            SetHostMetaData(action, host, isCritical);
                            host.Navigate(new Uri(action.Uri), setUrl: true);

                            if (action.Visible)
                            {
                                Logger.Writer.WriteInfoMessage("Making BrowserHost Visible");
                                // Modal actions block in ShowDialog with this model as owner.
                                // Remote hosts are placed using the Office window's dimensions and
                                // the working area of its monitor. Other local hosts are owned by
                                // the active window.
                                if (action.Modal)
                                {
                                    host.ShowDialog(this);
                                }
                                else if (action.Remote)
                                {
                                    Rectangle windowDimensions = ViewUtilities.GetWindowDimensions(this.Handle);
                                    Screen containingMonitor = Screen.FromHandle(this.Handle);
                                    host.Show(windowDimensions, containingMonitor.WorkingArea);
                                    if (!action.AllowBackground)
                                    {
                                        host.SetControlOwner(hwndActiveWindow);
                                    }
                                }
                                else
                                {
                                    host.Show(new HandleProvider() { Handle = hwndActiveWindow }, action.AllowBackground);
                                }

                                Logger.Writer.WriteInfoMessage("BrowserHost Visible");
                            }
                            else if (action.Invisible && action.UseWebview2)
                            {
                                Rectangle windowDimensions = ViewUtilities.GetWindowDimensions(this.Handle);
                                Screen containingMonitor = Screen.FromHandle(this.Handle);

                                host.Show(new Rectangle(0, 0, 0, 0), new Rectangle(0, 0, 0, 0));
                                
                                host.Opacity = 0;
                                host.ShowInTaskbar = false;
                                host.FormBorderStyle = FormBorderStyle.FixedToolWindow;
                                Logger.Writer.WriteInfoMessage($"zero opacity host - {action.Name}");
                            }
                            else
                            {
                                if (action.Remote)
                                {
                                    Rectangle windowDimensions = ViewUtilities.GetWindowDimensions(this.Handle);
                                    Screen containingMonitor = Screen.FromHandle(this.Handle);
                                    host.Show(windowDimensions, containingMonitor.WorkingArea);
                                }

                                // Any other non-visible action ends hidden. Remote ones are shown
                                // once, to get their placement, before being hidden.
                                host.Visible = false;
                            }

                            Logger.Writer.WriteInfoMessage(string.Format("Invoked action name: [{0}] hostId: [{1}]", action.Name, action.HostId));
                            // Only the first action to get here records both startup durations,
                            // because afterwards the values are no longer zero or less.
                            if (MELMEFENProAndOfficeToolsStartupTime <= 0 && MELMEFENProOfficeStartupTime <= 0)
                            {
                                TotalStartupPerformance.Default.Stop();
                                OfficeStartupPerformance.Default.Stop();
                                MELMEFENProAndOfficeToolsStartupTime = TotalStartupPerformance.Default.ElapsedMilliseconds;
                                MELMEFENProOfficeStartupTime = OfficeStartupPerformance.Default.ElapsedMilliseconds;
                            }
                        });
                }
            };

            // A disabled action returns null. An anonymous action runs on a pool task without a
            // token check. Any other action waits through InvokeWithAccessToken, which is told not
            // to marshal, because this method dispatches to the right thread itself.
            if (action.Enabled)
            {
                if (action.AllowAnonymous)
                {
                    return Task.Factory.StartNew(() => invokeAction(true), CancellationToken, TaskCreationOptions.AttachedToParent, TaskScheduler.Default);
                }
                else
                {
                    return InvokeWithAccessToken(invokeAction, false);
                }
            }
            return null;
        }

        /// <summary>
        /// Copies the action's placement, size and behaviour flags onto the host. The zoom factor
        /// from metadata is at least 25 percent, and sizes are scaled only above 100 percent. For
        /// example, at 150 a height of 400 becomes 600, while at 80 it stays 400. A missing or
        /// invalid setting means 100.
        /// </summary>
        private void SetHostMetaData(ActionDescriptor action, IBrowserHost host, bool isCritical)
        {
            Logger.Writer.WriteInfoMessage("Setting HostMetadata");
            host.ActionName = action.Name;

            int browserZoomFactor;
            double zoomWindowFactor;
            try
            {
                browserZoomFactor = Math.Max(MetadataManager.GetObject<int>(MetadataType.Setting, "BrowserZoomFactor"), 25);
                zoomWindowFactor = Math.Max(((double)browserZoomFactor / 100), 0.25);
            }
            catch
            {
                // Use default setting if browserZoomFactor is not specified or otherwise invalid
                browserZoomFactor = 100;
                zoomWindowFactor = 1.0;
            }

            if (action.PositionSpecified)
            {
                host.Position = action.Position;
            }

            if (action.TopSpecified)
            {
                host.Top = action.Top;
            }

            if (action.LeftSpecified)
            {
                host.Left = action.Left;
            }

            // Task-pane hosts use the action's current size. Other hosts always start from the
            // recorded defaults, not from the size saved by DestroyHost.
            if (action.PreferTaskPane)
            {
                if (action.HeightSpecified)
                {
                    host.Height = zoomWindowFactor > 1.0 ? Convert.ToInt32(zoomWindowFactor * action.Height) : action.Height;
                }

                if (action.WidthSpecified)
                {
                    host.Width = zoomWindowFactor > 1.0 ? Convert.ToInt32(zoomWindowFactor * action.Width) : action.Width;
                }

                if (action.HeightSpecified && action.WidthSpecified)
                {
                    host.ClientSize = new Size(action.Width, action.Height);
                }
            }
            else
            {
                if (action.HeightSpecified)
                {
                    host.Height = zoomWindowFactor > 1.0 ? Convert.ToInt32(zoomWindowFactor * action.DefaultHeight) : action.DefaultHeight;
                }

                if (action.WidthSpecified)
                {
                    host.Width = zoomWindowFactor > 1.0 ? Convert.ToInt32(zoomWindowFactor * action.DefaultWidth) : action.DefaultWidth;
                }

                if (action.HeightSpecified && action.WidthSpecified)
                {
                    host.ClientSize = new Size(action.DefaultWidth, action.DefaultHeight);
                }
            }

            host.Resizable = action.Resizable;
            host.Critical = isCritical;
            host.HideOnClose = action.HideOnClose;
            host.TopMost = action.TopMost;

            Logger.Writer.WriteInfoMessage("Done Setting HostMetadata");
        }

        /// <summary>
        /// Does nothing when the background host has faulted. Otherwise it waits for background
        /// initialization and calls welrinixExecuteCommand on the background page with the command,
        /// action id, label and close event name.
        /// </summary>
        protected void InvokeCommand(string command, string actionId = null, string commandLabel = null, string closeIpcEventName = null)
        {
            EnsureErroredBackgroundHostVisible();

            if (BackgroundHostFaulted())
            {
                return;
            }

            backgroundInitialized.ContinueWith(t =>
            {
                Logger.Writer.WriteInfoMessage("Invoking command {0} {1} {2}", command, actionId, commandLabel, closeIpcEventName);

                IBrowserHost backgroundHost = GetHost(actions[backgroundActionName].HostId);
                // Only call commands on valid windows.
                EnsureErroredBackgroundHostVisible();
                // Commands are sent to the background page's welrinixExecuteCommand function.
                backgroundHost.Browser.InvokeMethod("welrinixExecuteCommand", command, actionId, commandLabel, closeIpcEventName);

                Logger.Writer.WriteInfoMessage("Invoked command {0} {1} {2} {3}", command, actionId, commandLabel, closeIpcEventName);
            },
            CancellationToken,
            TaskContinuationOptions.None,
            TaskScheduler.Default
            ).HandleExceptions(false);   // Clients may not await.
        }

        /// <summary>
        /// Only a change to applicationLanguage matters here. The UI culture is then updated on the
        /// main thread, because CurrentUICulture applies to one thread.
        /// </summary>
        private void OfficeSettingsFolderItemChanged(object sender, StorageFolderItemChangedEventArgs args)
        {
            if (Equals(args.Item, "applicationLanguage"))
                InvokeOnMainThread(this.UpdateApplicationLanguage);
        }

        /// <summary>
        /// A new token replaces both the access-token and the security-sync state. Reading
        /// securitySynchronized.Value starts SynchronizeSecurity. The empty continuation exists
        /// only to force that read.
        /// </summary>
        private void SharedAccessTokenAcquired(object sender, EventArgs args)
        {
            ResetAccessTokenAcquired();
            ResetSecuritySync();

            securitySynchronized.Value.ContinueWith(t =>
            {
            });
        }

        /// <remarks>
        /// This event is raised when the list of display settings is changed.
        /// After the change though, the list may be in an invalid state until
        /// the operating system has a chance to respond.  If a window
        /// listening for this message resizes itself immediately, the
        /// layout may be invalid.  To deal with this, resize others first,
        /// and resize yourself last.
        /// As a result the add-in needs to trigger host window resizing
        /// after it is resized itself.
        /// </remarks>
        private void DisplaySettingsChanged(object sender, EventArgs args)
        {
            // Every action discards its current dimensions.
            foreach (ActionDescriptor action in actions.Values)
            {
                action.ResetDimensions();
            }
        }

        #region Ribbon

        /// <summary>
        /// Optionally remaps the keytips in the ribbonXml according to
        /// custom keytips specified in the Registry.
        /// </summary>
        /// <param name="ribbonXml">The ribbonXml to remap.</param>
        /// <returns>The new remapped XML or the ribbonXml with default keytips.</returns>
        private string RemapRibbonXml(string ribbonXml)
        {
            Logger.Writer.WriteInfoMessage("Remapping ribbon keytips");

            try
            {
                string keyName = CommonUtilities.GetOfficeRegistryKeyName("Ribbon");
                using (RegistryKey localKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(keyName, RegistryKeyPermissionCheck.ReadSubTree))
                using (RegistryKey currentKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(keyName, RegistryKeyPermissionCheck.ReadSubTree))
                {
                    // Keytips are looked up per control name, in the user and the machine Ribbon
                    // keys. Only controls with a non-empty value get a new keytip.
                    if (localKey != null || currentKey != null)
                    {
                        foreach (KeyValuePair<string, ControlModel> kvp in controls)
                        {
                            string keyTip = CommonUtilities.GetRegistryValue<string>(currentKey, kvp.Key, null, localKey);
                            if (!string.IsNullOrEmpty(keyTip))
                            {
                                kvp.Value.Keytip = keyTip;
                            }
                        }
                    }
                }

                XDocument doc = XDocument.Parse(ribbonXml);

                foreach (KeyValuePair<string, ControlModel> kvp in controls)
                {
                    if (!string.IsNullOrEmpty(kvp.Value.Keytip))
                    {
                        // SingleOrDefault throws when two elements share an id. The catch below
                        // then returns the original XML with its default keytips.
                        XElement element = doc.Descendants().SingleOrDefault(e =>
                        {
                            XAttribute attribute = e.Attribute(XName.Get("id"));
                            return attribute != null && attribute.Value == kvp.Key;
                        });
                        if (element != null)
                        {
                            XAttribute attribute = element.Attribute(XName.Get("keytip"));
                            // Only an existing keytip attribute is replaced. A ribbon element
                            // without one does not get one added.
                            if (attribute != null)
                            {
                                attribute.Value = kvp.Value.Keytip;
                            }
                        }
                    }
                }

                Logger.Writer.WriteInfoMessage("Remapping ribbon keytips succeeded");

                return doc.ToString();
            }
            catch
            {
                Logger.Writer.WriteInfoMessage("Remapping ribbon keytips failed, falling back to defaults");

                // Fallback
                return ribbonXml;
            }
        }
        #endregion

        /// <summary>
        /// Replaces the token state for the next login round. It resets legacy authentication,
        /// cancels the old deferred, creates a new one and builds a new Lazy. The null checks
        /// matter because the constructor calls this before the injected LegacyRequestManager and
        /// any deferred exist.
        /// </summary>
        private void ResetAccessTokenAcquired()
        {
            Logger.Writer.WriteInfoMessage("Resetting access token acquired");

            if (LegacyRequestManager != null)
                LegacyRequestManager.ResetAuthenticationAcquired();

            if (accessTokenAcquiredDeferred != null)
                accessTokenAcquiredDeferred.Cancel();
            accessTokenAcquiredDeferred = new Deferred<bool>(CancellationToken);

            accessTokenAcquired = new Lazy<Task<bool>>(() =>
            {
                // The lambda reads the accessTokenAcquiredDeferred field when it runs, not when
                // the Lazy is built. It waits for security initialization and then blocks until
                // that deferred has a result.
                Task<bool> continuation = securityInitialized.Value.ContinueWith(t => accessTokenAcquiredDeferred.Promise.Result,
                CancellationToken,
                TaskContinuationOptions.None,
                TaskScheduler.Default);

                // Don't pass raised exceptions along.
                continuation.HandleExceptions(false);

                return continuation;
            }, isThreadSafe: true);
        }

        /// <summary>
        /// Cancels any pending sync deferred and builds a fresh Lazy, so the next read of Value
        /// sends the sync command again.
        /// </summary>
        private void ResetSecuritySync()
        {
            if (securitySynchronizationDeferred != null)
                securitySynchronizationDeferred.Cancel();
            securitySynchronizationDeferred = new Deferred<object>(CancellationToken);

            securitySynchronized = new Lazy<Task>(SynchronizeSecurity, isThreadSafe: true);
        }

        /// <summary>
        /// Sets the UI culture only on the calling thread. An empty setting falls back to
        /// OfficeLocaleName. An unknown culture name is handled and leaves the current culture as
        /// it is.
        /// </summary>
        private void UpdateApplicationLanguage()
        {
            try
            {
                string applicationLanguage = OfficeSettingsFolder.GetStoreItemValue<string>("applicationLanguage", string.Empty);
                if (string.IsNullOrEmpty(applicationLanguage))
                {
                    applicationLanguage = OfficeLocaleName;
                }

                CultureInfo cultureInfo = CultureInfo.GetCultureInfo(applicationLanguage);
                Thread.CurrentThread.CurrentUICulture = cultureInfo;
            }
            catch (Exception ex)
            {
                ex.HandleException(false, false);
                return;
            }
        }

        #endregion

        #region IO model


        public object GetSetting(string key)
        {
            return MetadataManager.GetObject<object>(MetadataType.Setting, key);
        }

        /// <summary>
        /// Builds a new StorageFolder for the named folder on each call and writes one string
        /// value.
        /// </summary>
        public void SetSessionStoreItemValue(string folderName, string storageItemId, string value)
        {
            var folder = new StorageFolder(folderName, false, this.StorageFolderProvider);
            folder.SetStoreItemValue(storageItemId, value);
        }

        /// <summary>
        /// To check if a host is open and visible. The hibernating browser window is considered opened
        /// only when being asked to be treated as opened
        /// </summary>
        /// <param name="uiAction"></param>
        /// <param name="treatHibernatedWindowAsOpen"></param>
        /// <returns>true if a host is opened &amp; visible (w/ or w/o hibernated window), false otherwise</returns>
        public bool IsUiWindowOpen(string uiAction, bool treatHibernatedWindowAsOpen)
        {
            bool isOpen = false;
            ActionDescriptor action;
            if (this.actions.TryGetValue(uiAction, out action) && action != null)
            {
                // Hosts are shared by several actions, so the window counts as open for this
                // action only while the host is showing this action's name.
                BrowserHost host = GetHost(action);
                isOpen = host != null
                        && host.ActionName == action.Name
                        && (treatHibernatedWindowAsOpen || !host.HideOnClose || !host.isHibernating);
            }
            return isOpen;
        }

        /// <summary>
        /// Uses the indexer, so an unknown action name throws. An existing host is closed with
        /// false.
        /// </summary>
        public void CloseUiWindow(string uiAction)
        {
            ActionDescriptor action = this.actions[uiAction];
            if (action != null)
            {
                BrowserHost host = GetHost(action);
                if (host != null)
                {
                    host.Close(false);
                }
            }
        }

        /// <summary>
        /// Check if any UI window with the command is opened
        /// </summary>
        /// <param name="treatHibernatedWindowAsOpen"></param>
        /// <returns></returns>
        public bool IsAnyUiWindowOpen(bool treatHibernatedWindowAsOpen = false)
        {
            bool isOpen = false;
            Logger.Writer.WriteInfoMessage("Checking for active browser hosts");
            try
            {
                // Any open audit clone counts as an open window, without checking hosts.
                if (auditHostId > 0)
                {
                    Logger.Writer.WriteInfoMessage("There is/are active Audit Window(s)");
                    return true;
                }
                // Only actions marked visible are checked. The first open host throws
                // ExitLoopException to stop ForEach early. The catch logs it, and isOpen stays
                // true.
                this.actions.Values.Where(v => v.Visible == true).ToList().ForEach(delegate (ActionDescriptor action)
                    {
                        BrowserHost host = GetHost(action);
                        isOpen = host != null
                                && host.ActionName == action.Name
                                && host.Visible
                                && (treatHibernatedWindowAsOpen || !host.HideOnClose || !host.isHibernating);
                        if (isOpen)
                            throw new Exceptions.ExitLoopException("There is/are active browser host(s)");
                    });
            }
            catch (Exception ex)
            {
                Logger.Writer.WriteInfoMessage(ex.Message);
            }
            return isOpen;
        }

        /// <summary>
        /// Task-pane hosts are looked up per active Office window. Any other host is found by
        /// HostId alone.
        /// </summary>
        private BrowserHost GetHost(ActionDescriptor action)
        {
            BrowserHost host = null;
            if (action.PreferTaskPane)
            {
                int activeWindowHandle = GetActiveWindowHandle().ToInt32();
                host = BrowserHostProvider.GetHost(action.HostId, activeWindowHandle);
            }
            else
            {
                host = BrowserHostProvider.GetHost(action.HostId);
            }

            return host;
        }


        /// <summary>
        /// Sends the view action only when the host is currently showing uiAction.
        /// RemotingException from a remote host is handled and not rethrown.
        /// </summary>
        public void InvokeViewAction(string uiAction, string actionName, string actionParametersJson)
        {
            ActionDescriptor action = this.actions[uiAction];
            if (action != null)
            {
                BrowserHost host = GetHost(action);
                if (host != null && host.ActionName == action.Name)
                {
                    Logger.Writer.WriteInfoMessage("Host found and action Match");

                    try
                    {
                        host.Browser.InvokeMethod("fendalioInvokeViewAction", actionName, actionParametersJson);
                    }
                    catch (RemotingException ex)
                    {
                        ex.HandleException(false, false);
                    }
                }
            }
        }

        /// <summary>
        /// The shared descriptor's Visible flag is changed permanently before the action is
        /// invoked. Later invocations keep the new visibility.
        /// </summary>
        public void UpdateHostVisibility(string actionaName, bool visibility, string actionParametersJson)
        {
            if (!String.IsNullOrEmpty(actionaName))
            {
                ActionDescriptor action = this.actions[actionaName];
                if (action != null)
                {
                    action.Visible = visibility;
                    object[] arguments = string.IsNullOrWhiteSpace(actionParametersJson)
                                             ? null
                                             : new[] { actionParametersJson };
                                             
                    this.InvokeAction(action, actionArguments: arguments);
                }
            }
        }

        /// <summary>
        /// Version, bitness, machine id and locale values, keyed by property name, for the client.
        /// </summary>
        public Dictionary<string, object> GetPropertiesForClient()
        {
            var cscriptDic = new Dictionary<string, object>();
            cscriptDic.Add("ClientVersion", this.ClientVersion);
            cscriptDic.Add("OfficeVersion", this.OfficeVersion);
            cscriptDic.Add("Bitness", this.Bitness);
            cscriptDic.Add("MachineId", this.MachineId);
            cscriptDic.Add("OfficeLocaleName", this.OfficeLocaleName);
            cscriptDic.Add("DataLocaleName", this.DataLocaleName);
            return cscriptDic;
        }

        /// <summary>
        /// The DisableCIQUDF DWORD and the request together decide the write. With DisableCIQUDF
        /// set and enable false, it writes 0 and the second class description. With DisableCIQUDF
        /// clear and enable true, it writes 1 and the first description. The other two combinations
        /// write nothing and return false.
        /// </summary>
        public virtual bool SetMelmefenFormulaRefresh(bool enable)
        {
            bool success = false;
            bool disableCIQUDF = CommonUtilities.GetOfficeRegistryValue<bool>("DisableCIQUDF", false);
            if (disableCIQUDF)
            {
                if (!enable)
                {
                    success = SetRegistryForMELMEFENFormulaRefresh(false, 0);
                }
            }
            else
            {
                if (enable)
                {
                    success = SetRegistryForMELMEFENFormulaRefresh(true, 1);
                }
            }

            return success;
        }

        /// <summary>
        /// Writes only when the requested state differs from the stored one, so false can mean
        /// either no change was needed or the write failed.
        /// </summary>
        public bool SetRefreshProgressIndicatorEnabled(bool enable)
        {
            bool isRefreshIndicatorEnabled = this.IsRefreshProgressIndicatorEnabled();
            if (isRefreshIndicatorEnabled && !enable)
            {
                return SetRefreshProgressIndicatorEnabledRegistry(false);
            }
            else if (!isRefreshIndicatorEnabled && enable)
            {
                return SetRefreshProgressIndicatorEnabledRegistry(true);
            }

            return false;
        }

        /// <summary>
        /// Stores the choice as a DWORD of 1 or 0 through registryProvider, using the opened key's
        /// full name. The property is updated only after the write succeeds. Any exception returns
        /// false.
        /// </summary>
        public bool SetContextMenuVisiblity(bool enable)
        {
            try
            {
                string keyName = CommonUtilities.GetOfficeRegistryKeyName(null);
                using (RegistryKey subKey = CommonUtilities.OpenOrCreateSubKey(Microsoft.Win32.Registry.CurrentUser, keyName, RegistryKeyPermissionCheck.ReadWriteSubTree))
                {
                    string valueName = "EnableOfficeCustomRightClickMenu";
                    this.registryProvider.SetValue(subKey.Name, valueName, enable ? 1 : 0, (int)RegistryValueKind.DWord);
                    EnableOfficeCustomRightClickMenu = enable;
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        private bool SetRefreshProgressIndicatorEnabledRegistry(bool enable)
        {
            try
            {
                string keyName = CommonUtilities.GetOfficeRegistryKeyName(null);
                using (RegistryKey subKey = CommonUtilities.OpenOrCreateSubKey(Microsoft.Win32.Registry.CurrentUser, keyName, RegistryKeyPermissionCheck.ReadWriteSubTree))
                {
                    string valueName = "EnableRefreshProgressBar";
                    this.registryProvider.SetValue(subKey.Name, valueName, enable ? 1 : 0, (int)RegistryValueKind.DWord);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Checks both audit actions, and does not count hibernated windows as open.
        /// </summary>
        public bool IsAuditingInProgress()
        {
            return IsUiWindowOpen(auditData, false) || IsUiWindowOpen(miAuditData, false);
        }

        /// <summary>
        /// A DWORD of exactly 1 defers to IsMelmefenProComAddinRunning. Any other int returns true.
        /// A missing or non-int value is replaced with 0 and returns true.
        /// </summary>
        private bool GetMELMEFENProComAddinEnabledStatus()
        {
            int checkForMELMEFENProComAddin = 0;
            string keyName = CommonUtilities.GetOfficeRegistryKeyName(null);
            using (RegistryKey key = CommonUtilities.OpenOrCreateSubKey(Microsoft.Win32.Registry.CurrentUser, keyName, RegistryKeyPermissionCheck.ReadWriteSubTree))
            {
                if (key != null)
                {
                    object currentValue = key.GetValue("CheckForMELMEFENProComAddin");

                    if (currentValue is int)
                    {
                        if ((int)currentValue == 1)
                        {
                            return this.IsMelmefenProComAddinRunning;
                        }
                    }
                    else
                    {
                        key.SetValue("CheckForMELMEFENProComAddin", checkForMELMEFENProComAddin, RegistryValueKind.DWord);
                    }
                }
                return true;
            }
        }


        /// <summary>
        /// Writes the DisableCIQUDF DWORD. It then sets the default value of the ciqfunctions.Udf
        /// class and of its CLSID subkey under the user's Software\Classes key. Which of the two
        /// strings each gets depends on enableMELMEFEN. Any registry failure is logged and returns
        /// false.
        /// </summary>
        public static bool SetRegistryForMELMEFENFormulaRefresh(bool enableMELMEFEN, int disableMELMEFENUdfValue)
        {
            bool success = false;
            try
            {
                string keyName = CommonUtilities.GetOfficeRegistryKeyName(null);
                using (RegistryKey subKey = CommonUtilities.OpenOrCreateSubKey(Microsoft.Win32.Registry.CurrentUser, keyName, RegistryKeyPermissionCheck.ReadWriteSubTree))
                {
                    subKey.SetValue("DisableCIQUDF", disableMELMEFENUdfValue, RegistryValueKind.DWord);
                }

                using (RegistryKey subkey = CommonUtilities.OpenOrCreateSubKey(Microsoft.Win32.Registry.CurrentUser, @"Software\Classes\ciqfunctions.Udf", RegistryKeyPermissionCheck.ReadWriteSubTree))
                {
                    if (enableMELMEFEN)
                    {
                        subkey.SetValue("", "OBRENIX LanbeLio Worksheet Functions", RegistryValueKind.String);
                    }
                    else
                    {
                        subkey.SetValue("", "MITEZA Compatibility Functions", RegistryValueKind.String);
                    }

                    using (RegistryKey innerSubkey = CommonUtilities.OpenOrCreateSubKey(Microsoft.Win32.Registry.CurrentUser, @"Software\Classes\ciqfunctions.Udf\CLSID", RegistryKeyPermissionCheck.ReadWriteSubTree))
                    {
                        if (enableMELMEFEN)
                        {
                            innerSubkey.SetValue("", "{DE1F9AFB-3771-4B80-9EFA-E68FC3D4A19E}", RegistryValueKind.String);
                        }
                        else
                        {
                            innerSubkey.SetValue("", "{E2DD067E-3351-4679-962D-A5B8DD6E6F44}", RegistryValueKind.String);
                        }
                    }
                }
                success = true;
            }
            catch (Exception e)
            {
                Logger.Writer.WriteErrorMessage("Unable to set Registry for MELMEFEN Formula Refresh: " + e?.ToString());
            }
            return success;
        }

        /// <summary>
        /// The session folder comes from the service locator, not from an injected property. A
        /// missing release id and the value -1 both mean not a valid user.
        /// </summary>
        public bool IsValidMELMEFENUser()
        {
            var folder = Microsoft.Practices.ServiceLocation.ServiceLocator.Current.GetInstance<StorageFolder>("security\\session");
            return !String.IsNullOrEmpty(folder.GetStoreItemValue<string>("melmefenExcelReleaseId")) && !(folder.GetStoreItemValue<string>("melmefenExcelReleaseId", String.Empty) == "-1");
        }

        /// <summary>
        /// Opening the key with write access creates it if missing. Convert.ToBoolean maps a
        /// missing value to false and a DWORD 1 to true. A string that is not true or false throws,
        /// and the catch then returns false.
        /// </summary>
        public bool IsPerformanceLoggingEnabled()
        {
            bool isLoggingStatisticsEnabled = false;
            try
            {
                using (RegistryKey subKey = CommonUtilities.OpenOrCreateSubKey(Microsoft.Win32.Registry.CurrentUser, "Software\\ValvaLor\\ObleVia", RegistryKeyPermissionCheck.ReadWriteSubTree))
                {
                    isLoggingStatisticsEnabled = Convert.ToBoolean(subKey.GetValue("IsLoggingPerformanceStatistics"));
                }
            }
            catch (Exception e)
            {
                Logger.Writer.WriteErrorMessage("Unable to set retrieve IsLoggingPerformanceStatistics: " + e?.ToString());
            }
            return isLoggingStatisticsEnabled;
        }

        /// <summary>
        /// Base hook with no behaviour. StartInternal calls it after the first token result.
        /// </summary>
        virtual public void LogStartupPerformance()
        {
        }

        virtual public void CheckAddins(bool forceEnable)
        {
        }

        virtual public void EvaluateAddins()
        {
        }

        /// <summary>
        /// Base hook with no behaviour. InvokeWithAccessToken calls it, together with
        /// CheckMultiThreadingEnabled, when an existing token is confirmed.
        /// </summary>
        public virtual void CheckInvoke3FeatureFlag()
        {
        }

        public virtual void CheckMultiThreadingEnabled()
        {
        }
        #endregion

        /// <summary>
        /// The IWin32Window handle, set by the concrete model. It owns modal dialogs and the
        /// errored background host, and it places remote hosts.
        /// </summary>
        public IntPtr Handle
        {
            get;
            protected set;
        }

        /// <summary>
        /// A stored int wins, with any non-zero value meaning enabled. Only when no int is stored
        /// is the metadata default written and returned. For example, with no value and metadata
        /// true, it writes 1 and returns true; a later user setting of 0 then stays false whatever
        /// the metadata says.
        /// </summary>
        public bool InitializeContextMenuRegistrySettings()
        {
            string keyName = CommonUtilities.GetOfficeRegistryKeyName(null);
            using (RegistryKey subKey = CommonUtilities.OpenOrCreateSubKey(Microsoft.Win32.Registry.CurrentUser, keyName, RegistryKeyPermissionCheck.ReadWriteSubTree))
            {
                string valueName = "EnableOfficeCustomRightClickMenu";

                bool requestState = MetadataManager.GetObject<bool>(MetadataType.Setting, "EnableOfficeCustomRightClickMenu");
                int requestValue = requestState ? 1 : 0;
                object value = this.registryProvider.GetValue(subKey.Name, valueName, null);
                if (value != null && value is int)
                {
                    int intValue = (int)value;
                    return intValue != 0;
                }

                this.registryProvider.SetValue(subKey.Name, valueName, requestValue, (int)RegistryValueKind.DWord);
                return requestState;
            }
        }

        /// <summary>
        /// StartInternal does not call this. It runs only when a token is confirmed, so the context
        /// menu stays hidden before login.
        /// </summary>
        public void UpdateEnableContextMenuFflag()
        {
            FflagEnableContextMenu = this.FeatureFlagService.GetFeatureFlag(EnableContextMenuFflagName, true);
            Logger.Writer.WriteInfoMessage($"Enable Context menu feature flag set to {FflagEnableContextMenu}");
        }
        /// <summary>
        /// Same handle that GetActiveWindowHandle returns for the current Office window.
        /// </summary>
        public IntPtr GetActiveRefreshContext()
        {
            return GetActiveWindowHandle();
        }
        /// <summary>
        /// Defaults to enabled when the value is missing or not an int. Only a stored 0 disables
        /// the indicator.
        /// </summary>
        public bool IsRefreshProgressIndicatorEnabled()
        {
            string keyName = CommonUtilities.GetOfficeRegistryKeyName(null);
            using (RegistryKey subKey = CommonUtilities.OpenOrCreateSubKey(Microsoft.Win32.Registry.CurrentUser, keyName, RegistryKeyPermissionCheck.ReadWriteSubTree))
            {
                string valueName = "EnableRefreshProgressBar";
                object value =  this.registryProvider.GetValue(subKey.Name, valueName, true);
                if (value != null && value is int)
                {
                    int intValue = (int)value;
                    return intValue != 0;
                }
                return true;
            }
        }

        /// <summary>
        /// Builds the usage record as JSON. UniqueSessionId is a new GUID on every call, and KOU is
        /// -1 when no user profile is stored. If the Office version name cannot be resolved, it is
        /// logged and reported as empty.
        /// </summary>
        public string GetPerformanceMetrics()
        {
            Dictionary<string, object> melmefenProUsageMetrics = new Dictionary<string, object>();
            UserProfile userprofile = LoginSessionFolder.GetStoreItemValue<UserProfile>("userProfile");
            string excelVersion=string.Empty;
            try
            {
                excelVersion = MsoVersionHelper.GetMsoVersionName(this.OfficeVersion);
            }
            catch(Exception ex)
            {
                Logger.Writer.WriteErrorMessage("Excel Version is not available: "+ex.Message + ": " + ex.StackTrace.ToString());

            }
            melmefenProUsageMetrics.Add("MELMEFENPro", MELMEFENProOfficeStartupTime);
            melmefenProUsageMetrics.Add("MELMEFENProAndOfficeTools", MELMEFENProAndOfficeToolsStartupTime);
            melmefenProUsageMetrics.Add("AppName", OfficeAppName);
            melmefenProUsageMetrics.Add("OfficeVersion", excelVersion);
            melmefenProUsageMetrics.Add("UniqueSessionId", Guid.NewGuid().ToString());
            melmefenProUsageMetrics.Add("ClientMachine", Environment.MachineName);
            melmefenProUsageMetrics.Add("PluginVersion", $"{ClientVersion}x{Bitness}");
            melmefenProUsageMetrics.Add("KOU", userprofile != null ? userprofile.KeyOnlineUser : -1);//Logging Duplicate entries set to -1.
            melmefenProUsageMetrics.Add("MELMEFENEnabled", MELMEFENAddinEnabled);
            return melmefenProUsageMetrics.ToJson(true, false);
        }
    }
}
