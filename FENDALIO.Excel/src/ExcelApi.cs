/*
 * Sets up the Excel side of the add-in as a COM-visible object that other components call into.
 * Startup first checks that the companion UI COM add-in is connected. It then builds a Unity
 * container, reads settings from that add-in, and initializes a long, fixed sequence of singletons
 * and adapters against one shared Application wrapper. Most later calls delegate to those
 * singletons, chiefly ExcelCommandRouter, ExcelApiServiceRepository and CoreSettings; this
 * includes ribbon commands, quick-key undo, service invocations and color queries. Login and
 * logout overrides turn multi-step undo on and off, guarded by a completion flag and a static
 * lock. Shutdown releases many of the same pieces and clears the Application reference last, so
 * members that use _application must not run after it.
 */
using LanbeLio.Excel;
using LanbeLio.OfficeFormulas;
using LanbeLio.OfficeFormulas.FormulaBuilder;
using LanbeLio.OfficeFormulas.RefData;
using FENDALIO.Automation;
using FENDALIO.Exceptions;
using FENDALIO.ExcelWrappers;
using FENDALIO.ExcelUndo;
using FENDALIO.Interfaces;
using FENDALIO.Linking.NamedRange;
using FENDALIO.Logging;
using FENDALIO.Notification.ProgressDialogue;
using FENDALIO.Notification.ToastNotification;
using FENDALIO.OfficeWrappers;
using FENDALIO.Settings;
using FENDALIO.SystemConfiguration;
using FENDALIO.Utilities;
using FENDALIO.Utilities.Helper;
using FENDALIO.QuickKeys.ManageConfiguration;
using FENDALIO.UsageTracking;
using Microsoft.Practices.EnterpriseLibrary.Common;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using Microsoft.Practices.Prism;
using Microsoft.Practices.ServiceLocation;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Unity.InterceptionExtension;
using Microsoft.Win32;
using Newtonsoft.Json;
using WELRINIX.Clients.Office.Common;
using WELRINIX.Clients.Office.Common.Models.Metadata;
using WELRINIX.Clients.Office.Common.Security;
using WELRINIX.Clients.Office.Common.Utilities;
using MITEZA.Excel;
using MITEZA.ExcelCharting;
using MITEZA.ExcelFormattingApi;
using MITEZA.ExcelOfficeToolsManagerApi;
using MITEZA.LegacyMelmefenMigrationApi;
using MITEZA.ExcelUndoCustom;
using MITEZA.ExcelUndoCustomUI;
using MITEZA.ExcelWrappers;
using MITEZA.Localization;
using MITEZA.OfficeAutomation;
using MITEZA.OfficeToolsTaskPane;
using MITEZA.OfficeWrappers;
using MITEZA.PubSub;
using MITEZA.ScenariosApi;
using MITEZA.Settings.QuickKeySettings;
using MITEZA.SharedSettings;
using MITEZA.StylesAndCyclesApi;
using MITEZA.Trace;
using MITEZA.TraceUi;
using MITEZA.UiOfficeComBridge;
using MITEZA.Utilities.Helper;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Drawing;
using MITEZA.QuickKeys;
using Application = FENDALIO.ExcelWrappers.Application;
using Constants = FENDALIO.Utilities.Helper.Constants;
using ThemeWrapper = MITEZA.OfficeWrappers.ThemeWrapper;
using OfficeWrapperEnums = FENDALIO.OfficeWrappers.OfficeWrapperEnums;

namespace FENDALIO.Excel
{
    /// <summary>
    /// With ClassInterfaceType.None, COM clients see only the interfaces the class implements, such
    /// as ICommandRouter, and no generated class interface.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class ExcelApi : OfficeApi, ICommandRouter
    {
        /// <summary>
        /// File name used both for the Excel options registry lookup and for the quoted add-in path
        /// that the registration helper writes.
        /// </summary>
        private const string PRESCENTER_ADDIN_FILE_NAME = "PresCenterAPI.xlam";
        /// <summary>
        /// Read by LogOfficeToolsAddinStatus: if Shutdown runs while this is still false, the
        /// shutdown is logged and stored as a manual disable of the add-in. Nothing in this class
        /// sets it, so whoever knows Excel is closing must set it before calling Shutdown.
        /// </summary>
        public bool isExcelClosing = false;
        /// <summary>
        /// Created and started in InitializeQuickKeys and cleared in ShutdownQuickKeys.
        /// ResumeCommandExecution and ResetResumeCommand dereference it without a null check, so
        /// they must only run between those two points.
        /// </summary>
        ExcelQuickKeyRouter _quickKeyRouter;
        /// <summary>
        /// Constructed in Startup well before its Initialize call, and disposed and cleared in
        /// ShutdownExcelEventRouter.
        /// </summary>
        ExcelApiEventRouter _excelEventRouter;
        /// <summary>
        /// Shared Excel wrapper passed to nearly every initializer; Shutdown sets it to null only
        /// after everything that needs it has been released.
        /// </summary>
        Application _application;
        /// <summary>
        /// ProgId of the UI COM add-in. It must be connected before Startup initializes anything,
        /// and it answers every GetSetting query in this class.
        /// </summary>
        readonly string MitezaOfficeAddin = Constants.ExcelAddinName;

        /// <summary>
        /// Built by CreateUnityContainer, which also installs it as the Enterprise Library
        /// container and service-locator provider. SetLegacyLanbeLioFormulasExpiredFlag resolves
        /// from it, and Shutdown disposes it.
        /// </summary>
        IUnityContainer _unityContainer;
        private ExcelQuickKeyAutomationActionMap _quickKeyAutomationActionMap;
        /// <summary>
        /// These cached singleton instances are kept mainly to be handed to
        /// ExcelApiServiceRepository.Initialize during Startup.
        /// </summary>
        ImportAndExportInformation _ImportAndExportInformation;
        private ExportQuickKeysToExcel _exportQuickKeysToExcel;

        /// <summary>
        /// Set by InitializeAutoBackupSettingsInformation after the default import flag is chosen,
        /// then passed to the service repository.
        /// </summary>
        AutoBackupSettingsInformation _autoBackupSettingsInfo;
        /// <summary>
        /// Both adapters are created late in Startup. The formatting adapter also answers the color
        /// dropdown queries at the end of this class, so those queries need Startup to have
        /// completed.
        /// </summary>
        private ExcelChartingAdapter _excelChartingAdapter;
        private ExcelFormattingAdapter _excelFormattingAdapter;

        /// <summary>
        /// Read from the application before registry settings are filled. The version string feeds
        /// the usage-tracking version name and the options registry lookup; the Mso version feeds
        /// the registry settings and ColorManager.
        /// </summary>
        string _excelVersion;
        MsoVersion _excelMsoVersion;
        MITEZA.ExcelUndoCustom.UndoEventManager _undoEventManager;
        /// <summary>
        /// Static, so login initialization is serialized across every ExcelApi instance in the
        /// process, not just this one.
        /// </summary>
        private static object _loginSyncLock = new object();
        /// <summary>
        /// Lets ExecuteOnLogin do its work once per login; ExecuteOnLogout clears it so the next
        /// login runs again.
        /// </summary>
        private bool _isExcelLoginComplete = false;

        /// <summary>
        /// Multi-step undo window. It exists only after multi-step undo starts and can stay null,
        /// which is why stopping uses null-conditional calls.
        /// </summary>
        private CustomUndoView undoView;
        /// <summary>
        /// Guards the broadcast subscription so repeated logins subscribe the handler only once.
        /// Nothing resets it, so the subscription lasts as long as this object.
        /// </summary>
        private bool isEnableQKsEventSubscribed = false;

        /// <summary>
        /// Does nothing but show an error box when the UI add-in is not connected. Otherwise the
        /// steps run in the order shown, because later initializers read state that earlier ones
        /// set up. Any exception is shown, logged with its stack trace and rethrown to the host.
        /// </summary>
        public void Startup(Application application, Microsoft.Office.Tools.CustomTaskPaneCollection OfficeToolsTaskPaneCollection)
        {
            try
            {
                _application = application;

                if (UserInterfaceAddInLoaded(_application))
                {
                    // Event hooks are turned on, with the throttle value read from the
                    // application, before any initializer below subscribes to application events.
                    int throttlingValue = ExcelApiHelper.GetThrottleValue(_application);
                    {
                        _application.EnableWrapperEventHooks(throttlingValue);
                    }
                    FENDALIO.UIHelper.MainUiThreadInvoker.Initialize();

                    // The container is created before the settings steps. Creating it also
                    // initializes the SecurityProvider and copies the logged-in state into
                    // IsLoggedIn, which InitializeUsageTracking checks a few steps later.
                    _unityContainer = CreateUnityContainer();

                    // Only constructed here; its Initialize call comes later in
                    // InitializeExcelEventRouter.
                    _excelEventRouter = new ExcelApiEventRouter(application);

                    // Call setups every startup. They handle pref or settings changes.
                    _excelVersion = _application.Version;
                    _excelMsoVersion = _application.MsoVersion;
                    // Registry settings must be filled in before the office API settings, logging
                    // and core settings. GetLanbeLiotHostName asks the UI add-in for the host
                    // name, so XMLRoot and URLRoot become null when that add-in does not answer.
                    this.InitializeRegistrySettings();

                    // moved this because coreSettings is not getting initialized in the logging preperation and application is getting crashed immediately
                    // if we remove this logging getting initializing first and CoreSettings getting initialize later (Giving NullReferenceException)

                    IntializeOfficeApiSettings();
                    // Logging and the add-in status check run on a thread-pool thread, so startup
                    // does not wait for log files to be created. Log calls made by the
                    // initializers that follow may run before the file log is configured.
                    // InitializeLogging reads CoreSettings.Instance.ObleViaClientVersion, so any
                    // settings it relies on must be set before this line.
                    Task.Run(() => { InitializeLogging(); LogOfficeToolsAddinStatus(); });
                    // Core settings, shared settings and auto-backup each ask the UI add-in for
                    // the environment URI separately. If that lookup fails, each receives null.
                    InitializeCoreSettings();
                    // Called with no security provider, so usage tracking starts here only when
                    // IsLoggedIn was already true after the container step.
                    InitializeUsageTracking();
                    InitializeQuickKeys();
                    InitializeExcelEventRouter();
                    // The command router singleton must be initialized here before any
                    // ExecuteById, ExecuteByName or ExecuteByFunction call can reach it.
                    InitializeCommandRouter();
                    InitializeNotification();
                    InitializeTraceManager();
                    InitializeImportAndExportInformation();
                    InitializeSharedSettings();
                    InitializeQuickKeyAutomationActionMap();
                    // Subscribes a static handler; Shutdown unsubscribes it by building an equal
                    // delegate.
                    InitializeSelectionChangeEventHandler();
                    InitializeUIAddinCallBack();
                    InitializeProgressBar();
                    InitializeExportQuickKeysToExcel();
                    InitializeAutoBackupSettingsInformation();
                    InitializeScenarioManagerPool();
                    InitializeNamedRangeManager();
                    InitializeScenarioAdapterFactory();
                    InitializeStylesAndCyclesAdapterFactory();
                    // The host's task pane collection is passed in here and is used nowhere else.
                    InitializeTaskPaneManager(OfficeToolsTaskPaneCollection);
                    InitializeExcelChartingAdapter();
                    InitializeExcelFormattingAdapter();
                    InitializeOfficeToolsManagerAdapterFactory();
                    // Needs the UI add-in to return a configuration name; a missing or unparseable
                    // name leaves the environment setting unchanged.
                    SetOfficeToolsEnvironment();
                    InitializeAutoColorOnEntryManager();

                    // WPF allows only one Application per AppDomain and throws if a second is
                    // constructed. One is created only when none exists, so the WPF-based pieces
                    // below have an application object to attach to.
                    if (System.Windows.Application.Current == null)
                    {
                        new System.Windows.Application();
                    }
                    Addin.InitializeDummyMELMEFENAddin(_application);
                    // The Prism bootstrapper runs only after the WPF application object exists.
                    Bootstrapper formulaBuilderBootstrapper = new PrismBootstrapper();
                    formulaBuilderBootstrapper.Run();
                    RefDataHelper.InitializeRefDataManager();
                    // The separators come from this Excel instance, so localized text handling
                    // follows the user's Excel list, decimal and thousands settings.
                    MITEZA.Localization.TextInfo.Initialize(Addin.Default.ExcelInfo.ListSeparator, Addin.Default.ExcelInfo.DecimalSeparator, Addin.Default.ExcelInfo.ThousandsSeparator);

                    // Gives the service repository, which InvokeService dispatches to, every
                    // cached singleton and adapter. It must come after each of those fields has
                    // been set above.
                    ExcelApiServiceRepository.Instance.Initialize(_application, _quickKeyAutomationActionMap, _ImportAndExportInformation, _exportQuickKeysToExcel, _autoBackupSettingsInfo, _excelChartingAdapter, _excelFormattingAdapter);
                    ExcelSettingsSynchronizer.Instance.InitializeSynchronizer(_application);
                    InstallGlobalUnhandledExceptionHandler();

                    // The default font and size are copied into core settings; if reading them
                    // fails, the previous values stay in place.
                    try
                    {
                        CoreSettings.Instance.ExcelApplicationDefaultFontSize = _application.StandardFontSize;
                        CoreSettings.Instance.ExcelApplicationDefaultFont = _application.StandardFont;
                    }
                    catch (Exception)
                    {
                        // Ignore any errors here, ok if we can't get
                    }

                    //Instance of module to clean up temporary file/folder created for retain formula feature.
                    TempFileManager.Instance.Cleanup();
                }
                else
                {
                    // In this branch Startup has only stored the application reference; nothing
                    // else is initialized.
                    MessageBox.Show(ResourceStrings.ObleVia_Excel_Missing, ResourceStrings.MITEZA_MsgBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                // The exception is rethrown after being shown and logged, so the host sees the
                // load fail.
                MessageBox.Show(ex.Message, "MELMEFEN Pro Excel Loading..", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.Default.Error(ex.Message + ": " + ex.StackTrace.ToString());
                throw;
            }
        }
        private void InitializeNamedRangeManager()
        {
            NamedRangeManager.Default.Initialize(_application);
        }

        /// <summary>
        /// Checks each registry prerequisite and logs the ones that are installed. It then throws a
        /// single PrerequisiteException listing every missing key joined by commas; for example,
        /// missing keys A and B give the message "A,B".
        /// </summary>
        [Obsolete("This method is not used anymore.")]
        private void PrerequisitesExist()
        {
            List<string> missingPredeqs = new List<string>();

            foreach (var item in Constants.Prerequisites_SubPath)
            {
                if (RegistryOfficeSettings.Default.PrerequisitesExisits(item.Key))
                {
                    Logger.Default.Info(string.Format("{0} is installed.Registry location - {1}", item.Key, item.Value));
                }
                else
                    missingPredeqs.Add(item.Key);
            }

            if (missingPredeqs.Count > 0)
                throw new PrerequisiteException(String.Join(",", missingPredeqs.ToArray()));
        }

        private void InitializeExcelChartingAdapter()
        {
            _excelChartingAdapter = new ExcelChartingAdapter(_application);
        }

        private void InitializeExcelFormattingAdapter()
        {
            _excelFormattingAdapter = new ExcelFormattingAdapter(_application);
        }

        /// <summary>
        /// The pool receives the application here, and Shutdown disposes all its scenario managers.
        /// </summary>
        private void InitializeScenarioManagerPool()
        {
            ScenarioManagerPool.Instance.Initialize(_application);
        }

        private void ShutdownScenarioManagerPool()
        {
            ScenarioManagerPool.Instance.DisposeOfAllScenarioManagers();
        }

        #region Unhandled Exceptions


        private void InstallGlobalUnhandledExceptionHandler()
        {
        }

        /// <summary>
        /// Shows the exception message, logs the full exception and raises a general error toast.
        /// </summary>
        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            MessageBox.Show(((Exception)e.ExceptionObject).Message);
            Logger.Default.Error((Exception)e.ExceptionObject);
            ToastNotificationManager.Instance.Show(MITEZA.Localization.ResourceStrings.OfficeTools_GeneralErrorMessage);
        }

        #endregion Unhandled Exceptions

        /// <summary>
        /// Fills the registry-backed settings singleton. The host name is requested from the UI
        /// add-in twice, once for each root.
        /// </summary>
        private void InitializeRegistrySettings()
        {
            RegistryOfficeSettings.Default.MsoVersion = _excelMsoVersion;
            RegistryOfficeSettings.Default.PluginType = FENDALIO.Utilities.Enums.OfficeApplicationId.Excel;
            RegistryOfficeSettings.Default.XMLRoot = GetLanbeLiotHostName();
            RegistryOfficeSettings.Default.URLRoot = GetLanbeLiotHostName();
        }

        /// <summary>
        /// Gets a JSON string from the UI add-in through a COM bridge, parses it into core settings
        /// and disposes the bridge. Any failure, whether in the bridge call or the parse, is logged
        /// and leaves OfficeApiSettings unchanged.
        /// </summary>
        private void IntializeOfficeApiSettings()
        {
            try
            {
                using (ExcelUiComBridge ExcelComBridge = new ExcelUiComBridge(_application))
                {
                    OfficeApiSettings officeApiSettings = JsonUtilities.ParseJson<OfficeApiSettings>((string)ExcelComBridge.OfficeApiSettings());
                    CoreSettings.Instance.OfficeApiSettings = officeApiSettings;
                }
            }
            catch (Exception)
            {
                Logger.Default.Error("ExcelCombridge is null. Can't get OfficeApiSettings From UI");
            }
        }

        private void InitializeNotification()
        {
            ToastNotificationManager.Instance.Initialize(_application);
        }

        private void InitializeProgressBar()
        {
            ProgressDialogueManager.Instance.Initialize(this._application.Handle);
        }

        private void InitializeCommandRouter()
        {
            ExcelCommandRouter.Instance.Initialize(_application);
        }

        /// <summary>
        /// Sets up the trace helpers, the color manager keyed by the Office version, and the trace
        /// events together.
        /// </summary>
        private void InitializeTraceManager()
        {
            TraceHelper.InitializeTraceHelpers(_application);
            ColorManager.Initialize(_excelMsoVersion);
            TraceEventManager.Initialize(_application);
        }

        private void InitializeQuickKeyAutomationActionMap()
        {
            _quickKeyAutomationActionMap = ExcelQuickKeyAutomationActionMap.Instance;
        }

        private void InitializeImportAndExportInformation()
        {
            _ImportAndExportInformation = ImportAndExportInformation.Instance;
        }
        
        private void InitializeSharedSettings()
        {
            SharedSettingsManager.Instance.Initialize(GetEnvironmentUri(_application));
        }

        private void InitializeCoreSettings()
        {
            CoreSettings.Instance.Initialize(GetEnvironmentUri(_application));
        }

        /// <summary>
        /// If no user profile exists yet, importing the latest auto-backup defaults to true before
        /// the backup settings load. Every startup then deletes all local auto-backup files.
        /// </summary>
        private void InitializeAutoBackupSettingsInformation()
        {
            if (CoreSettings.Instance.CurrentUserProfile == null)
                // set default value to true as register setting does not exits when ImportLatestAutobackupSetting=null
                CoreSettings.Instance.ImportLatestAutobackupSetting = true;

            _autoBackupSettingsInfo = AutoBackupSettingsInformation.Instance;
            _autoBackupSettingsInfo.Initialize(GetEnvironmentUri(_application));
            _autoBackupSettingsInfo.DeleteAllLocalAutobackupFiles();
        }

        private void InitializeSelectionChangeEventHandler()
        {
            // RangeFormatCycleAutomationAction.OnSelectionChange is static, so one handler serves
            // the application's stable selection-change event.
            _application.StableSelectionChangeEvent += new Application.SelectionChangeDelegate(RangeFormatCycleAutomationAction.OnSelectionChange);
        }

        private void InitializeUIAddinCallBack()
        {
            OfficeToolsUICallBack.Instance.Initialize(_application);
        }

        private void InitializeExportQuickKeysToExcel()
        {
            _exportQuickKeysToExcel =  ExportQuickKeysToExcel.Instance;
        }

        private void DisposeSelectionChangeEventHandler()
        {
            // Removal works because delegates to the same static method compare equal, even though
            // a new delegate object is built here.
            _application.StableSelectionChangeEvent -= new Application.SelectionChangeDelegate(RangeFormatCycleAutomationAction.OnSelectionChange);
        }

        /// <summary>
        /// Returns true only when the add-in is found, exposes an automation object and reports
        /// itself connected. Any COM error counts as not loaded.
        /// </summary>
        private bool UserInterfaceAddInLoaded(Application application)
        {
            bool isLoaded = false;
            try
            {
                // The COM wrappers sit in using blocks, so they are disposed even when the lookup
                // throws.
                using (COMAddIns addins = application.COMAddIns)
                {
                    using (COMAddIn fendalioExcelOfficeAddin = addins.GetByProgId(MitezaOfficeAddin))
                    {
                        if (fendalioExcelOfficeAddin != null)
                            if (fendalioExcelOfficeAddin.Object != null)
                                isLoaded = fendalioExcelOfficeAddin.Connected;
                    }
                }

            }
            catch (Exception)
            {
                isLoaded = false;
            }

            return isLoaded;
        }

        #region Overrides

        /// <summary>
        /// Turns interactivity back on before resuming queued commands. It then offers settings
        /// migration when all three legacy settings files exist.
        /// </summary>
        protected override void ResumeCommandExecution()
        {
            _quickKeyRouter.CommandRouter.SetApplicationInteractivityStatus(true);
            _quickKeyRouter.CommandRouter.ResumeCommandExecution();

            if (CheckToPromptToMigrateSettings())
            {
                var promptToMigrateMelmefenSettingsAutomationAction = new PromptToMigrateMelmefenSettingsAutomationAction(_application);
                promptToMigrateMelmefenSettingsAutomationAction.Execute();
            }
        }

        protected override void UpdateClassicMELMEFENUserStatus(bool value)
        {
            CoreSettings.Instance.UpdateClassicFormulaBuilderStatus(value);
        }

        /// <summary>
        /// Records a single login usage event. If tracking the success throws, a failure is
        /// recorded instead; clearing the token in finally only drops this local reference.
        /// </summary>
        protected override void LoginUsageTracking()
        {
            UsageTrackingToken usageTrackingToken = UsageTracking.UsageTracking.EnableUsageTracking("ExcelLogin", "CORE", true);
            try
            {
                UsageTracking.UsageTracking.TrackSuccess(usageTrackingToken);
            }
            catch
            {
                UsageTracking.UsageTracking.TrackFailure(usageTrackingToken);
            }
            finally
            {
                usageTrackingToken = null;
            }
        }

        protected override void SendEmpowerAuthentication()
        {
        }
        protected override void UnregisterEmpowerAuthentication()
        {
        }

        protected override void InvokeImportLatestAutobackup()
        {
        }

        /// <summary>
        /// A failure to open the trace pane is logged and does not reach the caller.
        /// </summary>
        protected override void InitializeTraceTaskPane()
        {
            try
            {
                TraceView.InitializeTraceView(TraceType.Core, _application.Handle.ToString());
            }
            catch (Exception ex)
            {
                Logger.Default.Error("Failed to initialize Trace Task Pane: " + ex.Message + ": " + ex.StackTrace.ToString());
            }
        }

        protected override void CheckEmpowerCustomization()
        {
        }

        #endregion Overrides

        /// <summary>
        /// Returns the add-in's automation object, or a boxed false when the ProgId is not found.
        /// Callers cast the result to ISNLOfficeExcel, so the false case throws
        /// InvalidCastException at the cast, and their catch blocks turn it into null. The inner
        /// catch rethrows unchanged.
        /// </summary>
        private object GetUserInterfaceAddIn(Application application)
        {
            using (COMAddIns addins = application.COMAddIns)
            {
                try
                {
                    using (COMAddIn fendalioExcelOfficeAddin = addins.GetByProgId(MitezaOfficeAddin))
                    {
                        if (fendalioExcelOfficeAddin == null)
                        {
                            return false;
                        }
                        else
                        {
                            return fendalioExcelOfficeAddin.Object;
                        }
                    }
                }
                catch (Exception)
                {
                    throw;
                }
            }
        }

        #region Shutdown

        /// <summary>
        /// Releases singletons and handlers and logs the add-in status as a shutdown. It then
        /// disposes the undo event manager, removes named ranges and finally disposes the
        /// container. The named range manager still needs the application, so the reference is
        /// cleared last.
        /// </summary>
        public void Shutdown()
        {
            Addin.Default.Dispose();
            ExcelSettingsSynchronizer.Instance.Dispose();
            ShutdownScenarioManagerPool();
            DisposeSelectionChangeEventHandler();
            ShutdownAutoColorOnEntryManager();
            ShutdownExcelEventRouter();
            ShutdownQuickKeys();
            ShutdownUsageTracking();
            ShutDownTaskPaneManager();
            // Passing true makes this call record a manual disable unless isExcelClosing was set
            // beforehand.
            LogOfficeToolsAddinStatus(true);
            MITEZA.ExcelUndoCustom.UndoEventManager.Instance.Dispose();
            NamedRangeManager.Default.Uninitialize(_application);

            // The null check and reset keep a second call from disposing the container again.
            if (_unityContainer != null)
            {
                _unityContainer.Dispose();
                _unityContainer = null;
            }

            _application = null;
        }

        private void InitializeQuickKeys()
        {
            // A new router is created on each Startup and started at once; ShutdownQuickKeys stops
            // it and clears the field.
            _quickKeyRouter = new ExcelQuickKeyRouter();
            _quickKeyRouter.Start();
        }
        /// <summary>
        /// Starts a session only when a security provider is given or the user is already logged
        /// in. If the Excel version name cannot be found, the name stays empty but the session
        /// still starts; any other failure is only logged.
        /// </summary>
        protected override void InitializeUsageTracking(SecurityProvider securityProvider = null)
        {
            if ((securityProvider != null) || IsLoggedIn)
            {
                try
                {
                    base.InitializeUsageTracking(securityProvider);
                    //May be possible that Version is not available

                    string versionName = string.Empty;
                    try
                    {
                        versionName = FENDALIO.SystemConfiguration.MsoVersionHelper.GetMsoVersionName(_excelVersion);
                    }
                    catch (Exception ex)
                    {
                        Logger.Default.Error("Excel Version is not available: " + ex.Message + ": " + ex.StackTrace.ToString());
                    }

                    UsageTracking.UsageTracking.Instance.StartSession(true, versionName, HostApplicationIds.Excel, userID, userIP);
                }
                catch (Exception ex)
                {
                    Logger.Default.Error("Failed To Start UT Process: " + ex.Message + ": " + ex.StackTrace.ToString());
                }

            }
        }
        /// <summary>
        /// Reads the logging URI from the UI add-in. A missing add-in, a missing setting (new Uri
        /// rejects null) or a malformed URI all give null.
        /// </summary>
        public override Uri GetLoggingServiceUri()
        {
            Uri loggingServiceUri = null;
            try
            {
                ISNLOfficeExcel officeExcel = (ISNLOfficeExcel)GetUserInterfaceAddIn(_application);
                if (officeExcel != null)
                {
                    loggingServiceUri = new Uri((string)officeExcel.GetSetting("LoggingServiceUri"));
                }
            }
            catch
            {
                loggingServiceUri = null;
            }
            return loggingServiceUri;
        }
        /// <summary>
        /// Follows the same pattern for the environment URI. Startup calls it three times, and each
        /// call queries the add-in again.
        /// </summary>
        private Uri GetEnvironmentUri(Application application)
        {
            Uri environmentUri = null;

            try
            {
                ISNLOfficeExcel officeExcel = (ISNLOfficeExcel)GetUserInterfaceAddIn(application);

                if (officeExcel != null)
                {
                    environmentUri = new Uri((string)officeExcel.GetSetting("environmentUri"));
                }
            }
            catch
            {
                environmentUri = null;
            }
            return environmentUri;
        }
        /// <summary>
        /// Unlike the URI getters, this returns the raw setting, so a missing setting gives null
        /// without an error. An error is logged only when the lookup throws.
        /// </summary>
        private string GetLanbeLiotHostName()
        {
            string captialIqtHostName = null;
            try
            {
                ISNLOfficeExcel officeExcel = (ISNLOfficeExcel)GetUserInterfaceAddIn(_application);

                if (officeExcel != null)
                {
                    captialIqtHostName = (string)officeExcel.GetSetting("LanbeLioHostName");
                    Logger.Default.Info("LanbeLioHostName =" + captialIqtHostName);
                }
            }
            catch
            {
                Logger.Default.Error("Could not get CommonConstants.LanbeLioHostName");
            }
            return captialIqtHostName;
        }

        /// <summary>
        /// Startup runs this on a thread-pool thread. It sets up the trace logger with the registry
        /// trace switch first, then the file logs, then writes system information.
        /// </summary>
        public void InitializeLogging()
        {
            string logPath = UserData.UserLocalAppDataDirectory;
            int rdSwitch = RegistryOfficeSettings.Default.TraceLog;

            string logFileName = System.Diagnostics.Process.GetCurrentProcess().ProcessName;
            string errorLogFileName = logFileName + "_Error";

            TraceLogger.Instance.Inilialize(logPath, rdSwitch);
            // Log files are named after the host process. For example, EXCEL gives EXCEL and
            // EXCEL_Error in the local app data folder, logging from level 5 (Debug).
            Log4netLogger.CreateFileLog(System.IO.Path.Combine(logPath, logFileName), errorLogFileName, 5);
            LoggingHelper.LogSystemInfo(Logger.Default, CoreSettings.Instance.ObleViaClientVersion);
        }

        #endregion Shutdown

        #region Initialization

        private void InitializeExcelEventRouter()
        {
            // Relies on the router constructed earlier in Startup; calling it before that would
            // dereference null.
            _excelEventRouter.Initialize();
        }

        #endregion Initialization

        #region Private Helpers

        /// <summary>
        /// The null check and reset make repeated shutdown calls harmless for the event router;
        /// ShutdownQuickKeys does the same for the quick-key router.
        /// </summary>
        private void ShutdownExcelEventRouter()
        {
            if (_excelEventRouter != null)
            {
                _excelEventRouter.Dispose();
                _excelEventRouter = null;
            }
        }

        private void ShutdownUsageTracking()
        {
            UsageTracking.UsageTracking.Instance.Shutdown();
        }

        private void ShutdownQuickKeys()
        {
            if (_quickKeyRouter != null)
            {
                _quickKeyRouter.Stop();
                _quickKeyRouter = null;
            }
        }

        private void ShutDownTaskPaneManager()
        {
            TaskPaneManager.Instance.Dispose();
        }

        /// <summary>
        /// Create registry enteries for PresCenter Excel addin
        /// </summary>
        [Obsolete("This method is obsolete. Logic moved to MELMEFEN Pro startup code.")]
        private void RegisterPresCenterExcelAddIn()
        {
            // Writes the quoted add-in path under the returned value name in the current-user
            // hive, but only when the options lookup finds no existing key and has supplied both
            // name and path. Errors are logged at info level rather than thrown.
            string openKeyName = null;
            string openKeyPath = null;

            if(!PresCenterOpenKeyExists(ref openKeyName, ref openKeyPath))
            {
                try
                {
                    if (openKeyPath != null && openKeyName != null)
                    {
                        using (RegistryKey subKey = Registry.CurrentUser.OpenSubKey(openKeyPath, true))
                        {
                            if (subKey != null)
                            {
                                // The combined path is wrapped in double quotes, for example
                                // "C:\dir\PresCenterAPI.xlam" including the quote characters.
                                string pptAddInFilePath = String.Format("\"{0}\"", Path.Combine(MachineInformation.GetClickOnceVstoInstallationDirectory(), PRESCENTER_ADDIN_FILE_NAME));
                                try
                                {
                                    subKey.SetValue(openKeyName, pptAddInFilePath);
                                }
                                catch (Exception ex)
                                {
                                    Logger.Default.Info(string.Format("Failed to create OPEN Key for {0} : {1}", PRESCENTER_ADDIN_FILE_NAME, ex.Message));
                                }

                                Logger.Default.Info(string.Format("Created ( {0} ) : {1}", openKeyName, PRESCENTER_ADDIN_FILE_NAME));
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    Logger.Default.Info(String.Format("Error getting Registry Key from {0}: ", openKeyPath));
                }
            }
        }

        /// <summary>
        /// True when the options registry lookup for this file and Excel version returns a key. The
        /// lookup may fill the ref name and path that registration then uses.
        /// </summary>
        private bool PresCenterOpenKeyExists(ref string openKeyName, ref string openKeyPath)
        {
            return RegistryOfficeSettings.GetExcelOptionsRegKey(PRESCENTER_ADDIN_FILE_NAME, _excelVersion, ref openKeyName, ref openKeyPath) != null;
        }

        #endregion Private Helpers

        #region ICommandRouter

        /// <summary>
        /// Command queries and execution go straight to the command router singleton. Executing by
        /// id or name first marks the current thread's trigger as a ribbon button, so downstream
        /// code treats the command as coming from the ribbon.
        /// </summary>
        public bool CanExecuteById(int commandId)
        {
            return ExcelCommandRouter.Instance.CanExecute(commandId);
        }

        public bool ExecuteById(int commandId)
        {
            EntryPointHelper.CurrentThreadTriggerType = TriggerTypes.RibbonButton;
            return ExcelCommandRouter.Instance.RouteCommand(commandId);
        }

        public bool CanExecuteByName(string commandName)
        {
            return ExcelCommandRouter.Instance.CanExecute(commandName);
        }

        public bool ExecuteByName(string commandName)
        {
            EntryPointHelper.CurrentThreadTriggerType = TriggerTypes.RibbonButton;
            return ExcelCommandRouter.Instance.RouteCommand(commandName);
        }
        
        public void ExecuteToastNotification(string message, ToastNotificationType notificationType)
        {
            ToastNotificationManager.Instance.Show(message, notificationType);
        }

        /// <summary>
        /// Runs the quick-key undo only when the registry mode is Off. In Multi mode,
        /// StartMultiStepUndoRedo remaps the undo keys to the multi-step framework instead.
        /// </summary>
        public void RunUndo()
        {
            if (RegistryOfficeSettings.Default.DisableQuickKeyUndoInExcel == RegistryOfficeSettings.DisableQuickKeyUndoInExcelEnum.Off)
            {
                UndoService.ExecuteUndo(_application);
            }
        }

        /// <summary>
        /// Passes parameters and reads results through the automation context, which is shared
        /// state on the router singleton. Parameters must therefore be set just before routing and
        /// the result read just after. A null result becomes an empty string; anything else becomes
        /// its ToString text.
        /// </summary>
        public string ExecuteByFunction(string command, object parameters) 
        {
            ExcelCommandRouter.Instance._automationContext.ContextParameters = parameters;

            ExcelCommandRouter.Instance.RouteCommand(command);

            object retData = ExcelCommandRouter.Instance._automationContext.ReturnData;

            if (retData == null)

            {
                return string.Empty;
            }
			
            return retData.ToString();
        }

        /// <summary>
        /// Returns object containing return parameters
        /// </summary>
        /// <param name="serviceName">OTM Service to use</param>
        /// <param name="action">Action to perform in the service</param>
        /// <param name="parameters">[in] Parameters to pass to the service/action. The first item is always the caption or  TabId corresponding to the open Task Pane.  Additional parameters are ignored.</param>
        /// <returns>Return parameters as defined in the service action implementation</returns>
        public object InvokeService(string serviceName, string action, [MarshalAs(UnmanagedType.SafeArray)] object[] parameters)
        {
            // The caller's SafeArray arrives as object[] and is passed through with the service
            // and action names.
            return ExcelApiServiceRepository.Instance.Invoke(serviceName, action, parameters);
        }

        public Dictionary<string, string> GetQuickKeys()
        {
            return ExcelQuickKeyManager.Instance.QuickKeys;
        }

        public Dictionary<string, string> GetDefaultSettings()
        {
            // Core settings supply the defaults as a JSON object string, which is deserialized
            // into a string-to-string map; for example {"a":"1"} gives one entry, a mapped to 1.
            return JsonConvert.DeserializeObject<Dictionary<string, string>>(CoreSettings.Instance.GetDefaultSettings());
        }

        #endregion ICommandRouter

        /// <summary>
        /// Installs the container as the Enterprise Library container and the global service
        /// locator, adds interception, registers storage and configures Enterprise Library. It then
        /// initializes the security provider and subscribes the base token handler.
        /// </summary>
        private IUnityContainer CreateUnityContainer()
        {
            IUnityContainer unityContainer;

            // prevent 'new' VSTO instances from overwriting 'old' registration
            unityContainer = new UnityContainer();
            EnterpriseLibraryContainer.Current = new UnityServiceLocator(unityContainer);
            ServiceLocator.SetLocatorProvider(() => EnterpriseLibraryContainer.Current);
            unityContainer.AddNewExtension<Interception>();

            string configurationName = GetConfigurationName();
            bool containerIsReadOnly = true;
            // The configuration name comes from the UI add-in. Any value other than exactly
            // "Debug", including null, keeps the container storage read-only.
            if (configurationName == "Debug")
            {
                containerIsReadOnly = false;
            }
            unityContainer.RegisterStorage(configurationName, containerIsReadOnly, false);
            EntLibUtilities.ConfigureEntLib(unityContainer, "ExcelApi", unityContainer.Resolve<MetadataManager>());
            var securityProvider = unityContainer.Resolve<SecurityProvider>();
            securityProvider.Initialize();
            IsLoggedIn = CoreSettings.Instance.IsLoggedIn;
            // Subscribes the base class handler so token acquisition reaches OfficeApi.
            securityProvider.TokenAcquired += base.TokenAcquired;

            return unityContainer;
        }
        public void SetOfficeToolsEnvironment()
        {
            OfficeToolsEnvironment result;
            // Enum.TryParse with no ignoreCase argument is case-sensitive, so the name must match
            // an OfficeToolsEnvironment member exactly; null simply fails to parse.
            if (Enum.TryParse(GetConfigurationName(), out result))
            {
                CoreSettings.Instance.OfficeToolsEnvironment = result;
            }
        }

        /// <summary>
        /// Queries the UI add-in on every call, in CreateUnityContainer and
        /// SetOfficeToolsEnvironment during Startup. Any error gives null.
        /// </summary>
        public override string GetConfigurationName()
        {
            string configurationName = null;

            try
            {
                ISNLOfficeExcel officeExcel = (ISNLOfficeExcel)GetUserInterfaceAddIn(_application);

                if (officeExcel != null)
                {
                    configurationName = (string)officeExcel.GetSetting("ConfigurationName");
                }
            }
            catch
            {
                configurationName = null;
            }

            return configurationName;
        }

        private void InitializeScenarioAdapterFactory()
        {
            ScenarioAdapterFactory.Instance.Initialize(_application);
        }

        //Legacy LanbeLio Web Formulas and Property Formulas (Call_LanbeLio and MELMEFEN)
        //Updated Flags to facilatate toastnotification and informationview.
        private void SetLegacyLanbeLioFormulasExpiredFlag()
        {
            // Resolves the security provider from the container, so this needs Startup to have
            // built it, and copies both expiry flags into core settings.
            SecurityProvider securityInitializor = _unityContainer.Resolve<SecurityProvider>();
            CoreSettings.Instance.LegacyLanbeLioFormulasExpired = securityInitializor.LegacyLanbeLioFormulasExpired;
            CoreSettings.Instance.LegacyLanbeLioPropFormulasExpired = securityInitializor.LegacyLanbeLioPropFormulasExpired;
        }

        /// <summary>
        /// Holds the static lock so concurrent login notifications run metadata initialization one
        /// at a time. It proceeds only for a logged-in, valid user: it updates the expiry flags and
        /// key bindings, then calls EnsureInitialized.
        /// </summary>
        protected override void EnsureMELMEFENInitializedOnLogin()
        {
            lock (_loginSyncLock)
            {
                if (CoreSettings.Instance.IsMELMEFENLoggedIn && CoreSettings.Instance.IsValidMELMEFENUser)
                {
                    SetLegacyLanbeLioFormulasExpiredFlag();

                    // Invalidating key bindings here as its properties (like IsConnected) are getting updated after OTM initializes itself
                    InvalidateKeyBindings();
                    Logger.Default.Info("EnsureInitialized is called to download metadata.");

                    InitializationManager.Default.EnsureInitialized();
                }
                else
                {
                    Logger.Default.Info("MELMEFEN Formula-Builder Refdata Initialization failed because User is not a valid MELMEFEN User (IsValidMELMEFENUser is false)");
                }
            }
        }

        /// <summary>
        /// The flag makes repeated login notifications run the base login work and start multi-step
        /// undo only once until the next logout.
        /// </summary>
        protected override void ExecuteOnLogin()
        {
            if (!_isExcelLoginComplete)
            {
                base.ExecuteOnLogin();

                StartMultiStepUndoRedo();

                _isExcelLoginComplete = true;
            }
        }

        /// <summary>
        /// Always runs the base logout and stops multi-step undo, then lets the next login run
        /// again.
        /// </summary>
        protected override void ExecuteOnLogout()
        {
            base.ExecuteOnLogout();

            StopMultiStepUndoRedo();
            _isExcelLoginComplete = false;
        }

        /// <summary>
        /// Subscribes to the quick-keys toggle broadcast on the first call. The undo window and
        /// manager start only when the registry mode is Multi and quick keys are enabled. Starting
        /// clears both stacks, so history never carries over from a previous session. When called
        /// from the broadcast handler, the window is unparented and kept on top.
        /// </summary>
        private void StartMultiStepUndoRedo(bool isOTMTheParentWindow = false)
        {
            if (!isEnableQKsEventSubscribed)
            {
                PubSubManager.SubscribeToBroadcast("ExcelUndoRedo:EnableFENDALIOQuickKeysUpdated", OnEnableFENDALIOQuickKeysUpdated);
                isEnableQKsEventSubscribed = true;
            }
            if (RegistryOfficeSettings.Default.DisableQuickKeyUndoInExcel == RegistryOfficeSettings.DisableQuickKeyUndoInExcelEnum.Multi && CoreSettings.Instance.EnableFENDALIOQuickKeys) //Code for triggering Multi-step undo feature
            {
                MITEZA.ExcelUndoCustom.UndoEventManager.Instance.Initialize(_application);
                UndoStackManager.Instance.ClearUndoAndRedoStacks();
                undoView = new CustomUndoView(new MITEZA.ExcelUndoCustom.CustomUndoAdapter());
                if (isOTMTheParentWindow)
                {
                    undoView.UnparentWindow();
                    undoView.ShowOnTop = true;
                }
                undoView.ShowOfficeForm();
                ExcelCommandRouter.Instance.RemapNativeUndoRedoQKsToMultiStepFramework();
            }
        }
        /// <summary>
        /// Teardown checks only the registry mode, not the quick-keys setting, and restores the
        /// native undo and redo keys last.
        /// </summary>
        private void StopMultiStepUndoRedo()
        {
            if (RegistryOfficeSettings.Default.DisableQuickKeyUndoInExcel == RegistryOfficeSettings.DisableQuickKeyUndoInExcelEnum.Multi)
            {
                undoView?.Close();
                undoView?.Dispose();
                MITEZA.ExcelUndoCustom.UndoEventManager.Instance.Dispose();
                UndoStackManager.Instance.ClearUndoAndRedoStacks();
                ExcelCommandRouter.Instance.RemapMultiStepFrameworkQKToNativeUndoRedo(); //Restoring back the Native Undo/Redo key functionality
            }
        }

        protected override void ResetResumeCommand()
        {
            _quickKeyRouter.CommandRouter.ResetResumeCommand();
        }
        protected override void InvalidateKeyBindings()
        {
            ExcelQuickKeyManager.Instance.InvalidateBindings();
        }

        private void InitializeTaskPaneManager(Microsoft.Office.Tools.CustomTaskPaneCollection OtTaskPaneCollection)
        {
            TaskPaneManager.Instance.Initialize(OtTaskPaneCollection, this._application);
        }

        private void InitializeAutoColorOnEntryManager()
        {
            AutoColorOnEntryManager.Initialize(_application);
        }

        private void ShutdownAutoColorOnEntryManager()
        {
            AutoColorOnEntryManager.Instance.Dispose();
        }

        private void InitializeStylesAndCyclesAdapterFactory()
        {
            StylesAndCyclesAdapterFactory.Instance.Initialize(_application);
        }

        private void InitializeOfficeToolsManagerAdapterFactory()
        {
            ExcelOfficeToolsManagerAdapterFactory.Instance.Initialize(_application);
        }

        /// <summary>
        /// Broadcast handler that follows the current quick-keys setting: it starts multi-step undo
        /// with the window unparented and on top when the setting is on, and stops it when off.
        /// </summary>
        private void OnEnableFENDALIOQuickKeysUpdated(object sender, EventArgs e)
        {
            if (CoreSettings.Instance.EnableFENDALIOQuickKeys)
            {
                StartMultiStepUndoRedo(isOTMTheParentWindow: true);
            }
            else
            {
                StopMultiStepUndoRedo();
            }
        }

        /// <summary>
        /// "<remarks>For Office 2013 or lower; once migration from Legacy-MELMEFEN UI to Modern-MELMEFEN UI has been completed, it will no longer prompt user to migrate </remarks>"
        /// Checks the presence of the following settings files for migration prompt
        /// 1) "User Settings- UserOfficeSettings.dic" file is located in the ApplicationData folder, which is
        ///                                                   typically %LocalAppData%\LanbeLio_Office_Tools
        /// 2) "Excel Quick Key Settings- ExcelQuickKeySettings.dic" file is located in the ApplicationData folder, which is
        ///                                                   typically %LocalAppData%\LanbeLio_Office_Tools
        /// 3) "PowerPoint Quick Key Settings-PptQuickKeySettings.dic" file is located in the ApplicationData folder, which is
        ///                                                   typically %LocalAppData%\LanbeLio_Office_Tools\
        /// </summary>
        private bool CheckToPromptToMigrateSettings()
        {
            // All three files must exist; if any one is missing, no prompt is shown.
            bool promptForMigration = false;
            if(File.Exists(Path.Combine(UserData.UserLocalAppDataDirectory, "UserOfficeSettings.dic")) &&
                File.Exists(Path.Combine(UserData.UserLocalAppDataDirectory, "ExcelQuickKeySettings.dic")) &&
                File.Exists(Path.Combine(UserData.UserLocalAppDataDirectory, "PptQuickKeySettings.dic")))
            {
                promptForMigration = true;
            }

            return promptForMigration;
        }

        #region Empower

        // Excel has no Empower: nothing is allowed, selected or set through it here.
        public List<string> GetEmpowerAllowedFontNames()
        {
            return null;
        }

        public string GetEmpowerAllowedFormats()
        {
            return null;
        }

        public int GetEmpowerUpdateSettings()
        {
            return 0;
        }

        public void SetEmpowerUpdateSettings(int settings)
        {
        }

        public bool IsEmpowerInEnterpriseMode()
        {
            return false;
        }

        public bool EnableEmpowerFontDropdown()
        {
            return false;
        }

        public string GetEmpowerDropdownSelection()
        {
            return null;
        }

        public int? GetEmpowerFontColorDropdownSelection()
        {
            return null;
        }

        public int? GetEmpowerFillColorDropdownSelection()
        {
            return null;
        }

        public int? GetEmpowerLineColorDropdownSelection()
        {
            return null;
        }

        public string GetCustomAllowedFormats()
        {
            string setting = string.Empty;

            // If any sheet is protected, a toast is shown and an empty string is returned.
            // Otherwise the workbook theme colors are collected in scheme order, starting at index
            // 1, and turned into custom colors.
            // With no workbook open, the workbook is null and an empty string is returned.
            Workbook workbook;
            _application.TryGetActiveWorkbook(out workbook);
            // A using statement over a null reference is allowed in C#; Dispose is simply skipped
            // when no workbook was found.
            using (workbook)
            {
                // Any checks every worksheet, so one protected sheet is enough to suppress the
                // colors.
                if (workbook != null && workbook.Worksheets.Any(e => e.IsProtected))
                {
                    ToastNotificationManager.Instance.Show(ResourceStrings.ProtectedWorksheetCustomToastNotificationMessage);
                } else

                if (workbook != null && _application.Workbooks.Count >= 1)
                {
                    List<NativeColor> nativeColors = new List<NativeColor>();
                    using (ThemeWrapper themeWrapper = workbook.ThemeWrapper)
                    {
                        using (ThemeColorScheme themeColorScheme = themeWrapper.ThemeColorScheme)
                        {
                            // Scheme indexes are 1-based: for a scheme of 12 colors, i runs from 1
                            // through 12, each cast to MsoThemeColorSchemeIndex.
                            for (int i = 1; i < themeColorScheme.Count + 1; i++)
                            {
                                using (ThemeColor themeColor = themeColorScheme.Colors((OfficeWrapperEnums.MsoThemeColorSchemeIndex)i))
                                {
                                    // The theme RGB is an OLE color in 0x00BBGGRR order, which
                                    // FromOle splits into channels; for example, 0x0000FF gives
                                    // red 255 with alpha 255.
                                    Color color = ColorTranslator.FromOle(themeColor.RGB);

                                    NativeColor nativeColor = new NativeColor()
                                    {
                                        A = color.A,
                                        R = color.R,
                                        B = color.B,
                                        G = color.G,
                                    };

                                    nativeColors.Add(nativeColor);
                                }
                            }
                            CorporateColorsAdapter customizationAdapter = new CorporateColorsAdapter(nativeColors);

                            setting = customizationAdapter.GetCustomColors();
                        }
                    }
                }
            }

            return setting;
        }

        /// <summary>
        /// These color queries need Startup to have created the formatting adapter.
        /// </summary>
        public int? GetExcelFontColorDropdownSelection()
        {
            return _excelFormattingAdapter.GetFontColor();
        }

        public int? GetExcelFillColorDropdownSelection()
        {
            return _excelFormattingAdapter.GetFillColor();
        }

        public int? GetExcelBorderColorDropdownSelection()
        {
            return _excelFormattingAdapter.GetBorderColor();
        }

        #endregion Empower

        // Log status of OfficeTools Addin
        public void LogOfficeToolsAddinStatus(bool shutDown = false)
        {
            // On a shutdown without isExcelClosing, a manual-disable flag is stored. Any other
            // call, including a shutdown while Excel is closing, reads LoadBehavior and stores a
            // manual-enable flag when the value is present and not 3.
            if (shutDown && !isExcelClosing)
            {
                Logger.Default.Info("OfficeTools add-in is disabled manually");

                StorageFolderWrapper.SetStorageItem("OfficetoolsAddinDisabledManually", true);
            }
            else
            {
                object LoadBehavior = GetAddinsLoadBehavior();
                // Check whether LoadBehavior Registry Key is not empty
                if (LoadBehavior != null)
                {
                    // Check whether LoadBehavior has default value.
                    // LoadBehavior has default value 3 unless it is disabled COM Add-in
                    // We will only log the status of OfficeTools Add-in when it is not Default Value.
                    if (Convert.ToInt32(LoadBehavior) != 3)
                    {
                        Logger.Default.Info("OfficeTools add-in is enabled manually");

                        StorageFolderWrapper.SetStorageItem("OfficetoolsAddinEnabledManually", true);
                    }
                }
            }
        }

        // Get LoadBehavior of OfficeTools Excel Add-in
        private object GetAddinsLoadBehavior()
        {
            // Tries the regular path before the WOW6432 path, and within each the current-user
            // hive before the machine hive. The first non-null value wins, so a current-user value
            // hides a machine-wide one.
            foreach (string officeToolsPath in new string[] { Constants.OFFICETOOLS_ADDINS_PATH, Constants.OFFICETOOLS_ADDINS_WOW6432PATH })
            {
                object LoadBehavior = RegistryOfficeSettings.ReadRegistryKey(Registry.CurrentUser, officeToolsPath, "LoadBehavior");

                if (LoadBehavior != null)
                    return LoadBehavior;

                LoadBehavior = RegistryOfficeSettings.ReadRegistryKey(Registry.LocalMachine, officeToolsPath, "LoadBehavior");

                if (LoadBehavior != null)
                    return LoadBehavior;
            }
            return null;
        }

        /// <summary>
        /// Explicit interface implementation: only callers using ICommandRouter reach the base
        /// login-dialog status notification through this member.
        /// </summary>
        void ICommandRouter.NotifyLoginDialogStatus(bool status)
        {
            base.NotifyLoginDialogStatus(status);
        }
    }
}
