/*
 * Hosts the PowerPoint side of the add-in. Startup first checks that the companion UI add-in is
 * connected. It then builds a Unity container and security provider, and brings up logging,
 * settings, quick keys, command routing, linking, notifications, charting and Empower in a fixed
 * order, finally handing the gathered adapters to PowerPointApiServiceRepository. Settings such as
 * the environment URI and configuration name are read from the UI add-in through COM on each call.
 * Ribbon and service calls arrive through the ICommandRouter members and go to
 * PowerPointCommandRouter, the quick-key manager or the service repository. Shutdown tears the
 * services down and drops the application wrapper last.
 */
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using Microsoft.Practices.ServiceLocation;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Unity.InterceptionExtension;
using Newtonsoft.Json;
using Microsoft.Office.Tools;
using WELRINIX.Clients.Office.Common;
using WELRINIX.Clients.Office.Common.Models.Metadata;
using WELRINIX.Clients.Office.Common.Security;
using WELRINIX.Clients.Office.Common.Utilities;
using FENDALIO.Automation;
using FENDALIO.Exceptions;
using FENDALIO.Events;
using FENDALIO.Interfaces;
using FENDALIO.Interfaces.Empower;
using FENDALIO.IPC.SharedMemory;
using FENDALIO.Linking;
using FENDALIO.Logging;
using FENDALIO.Notification;
using FENDALIO.Notification.ProgressDialogue;
using FENDALIO.Notification.ToastNotification;
using FENDALIO.PowerPointLinking;
using FENDALIO.PowerPointWrappers;
using FENDALIO.QuickKeys.ManageConfiguration;
using FENDALIO.Settings;
using MITEZA.Settings.QuickKeySettings;
using FENDALIO.UIHelper;
using FENDALIO.UsageTracking;
using FENDALIO.Utilities;
using FENDALIO.Utilities.Helper;
using FENDALIO.SystemConfiguration;
using MITEZA.Empower;
using MITEZA.EmpowerApi;
using MITEZA.Localization;
using MITEZA.OfficeAutomation;
using MITEZA.OfficeToolsTaskPane;
using MITEZA.PowerPoint;
using MITEZA.PowerPointCharting;
using MITEZA.PowerPointLayoutApi;
using MITEZA.PowerPointLinkingApi;
using MITEZA.PowerPointOfficeToolsManagerApi;
using MITEZA.UiOfficeComBridge;
using MITEZA.Utilities.Helper;
using MITEZA.SharedSettings;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using FENDALIO.Utilities.Enums;

namespace FENDALIO.PowerPoint
{
    /// <summary>
    /// Exposed to COM with no generated class interface, so COM clients reach it only through the
    /// interfaces it implements, such as ICommandRouter.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class PowerPointApi: OfficeApi, ICommandRouter
    {
        #region Fields
        /// <summary>
        /// ProgId used to look up the companion UI add-in in the host's COMAddIns; the loaded check
        /// and every setting read go through it.
        /// </summary>
        private const string MitezaOfficeAddin = "WELRINIX.Clients.Office.PowerPoint.PowerPointAddIn";
        
        ApplicationWrapper _applicationWrapper;
        PowerPointQuickKeyRouter _quickKeyRouter;
        PowerPointApiEventRouter _eventRouter;
        /// <summary>
        /// Owned by this class: created in Startup and disposed and nulled in Shutdown.
        /// </summary>
        private IUnityContainer _unityContainer;
        /// <summary>
        /// These singletons and adapters are captured during Startup so they can be passed together
        /// to PowerPointApiServiceRepository.Initialize.
        /// </summary>
        private ImportAndExportInformation _ImportAndExportInformation;
        private ExportQuickKeysToExcel _exportQuickKeysToExcel;
        private AutoBackupSettingsInformation _autoBackUpSettingsInfo;
        private PowerpointQuickKeyAutomationActionMap _quickKeyAutomationActionMap;
        private QuickKeySettings _quickKeySettings;
        private PowerPointChartingAdapter _powerPointChartingAdapter;
        private EmpowerAdapter _empowerAdapter;
        private EmpowerAllowedFormatsCallback _empowerAllowedFormats;
        /// <summary>
        /// Kept so CheckEmpowerCustomization can reach the initialized-callback singleton without
        /// looking it up again.
        /// </summary>
        private EmpowerInitializedCallback _empowerInitialized;
        #endregion Fields

        #region Public Property

        /// <summary>
        /// Lazily caches the cycle settings from PowerpointCycleManager; while that returns null,
        /// the lookup is repeated on every read.
        /// </summary>
        public QuickKeySettings QuickKeySettings
        {
            get
            {
                if (_quickKeySettings == null)
                {
                    _quickKeySettings = PowerpointCycleManager.Instance.CycleSettings;
                }

                return _quickKeySettings;
            }
        }
        #endregion Public Property

        #region Public Methods
        /// <summary>
        /// Runs when the host loads. If the UI add-in is not connected, nothing is initialized and
        /// only an error box is shown. Any exception is shown to the user, logged with its stack
        /// trace and rethrown to the host.
        /// </summary>
        public void Startup(ApplicationWrapper appWrapper, CustomTaskPaneCollection OfficeToolsTaskPaneCollection)
        {
            try
            {
                _applicationWrapper = appWrapper;
                if (UserInterfaceAddInLoaded(_applicationWrapper))
                {
                    MainUiThreadInvoker.Initialize();
                    // Created before the other services because it initializes the
                    // SecurityProvider and sets IsLoggedIn, which InitializeUsageTracking and the
                    // login check at the end both read.
                    _unityContainer = CreateUnityContainer();
                    // Only constructed here; it subscribes to the clipboard and selection events
                    // later, in InitializeEventRouter.
                    _eventRouter = new PowerPointApiEventRouter(_applicationWrapper);
                    // Stamps the registry settings with host version and plugin type;
                    // InitializeLogging, two steps later, reads TraceLog from the same settings
                    // object.
                    InitializeRegistrySettings();
                    InitializeOfficeApiSettings();
                    InitializeLogging();
                    // CoreSettings receives the environment URI read from the UI add-in, which is
                    // null when the add-in doesn't supply a valid one.
                    InitializeCoreSettings();
                    InitializeUsageTracking();
                    InitializeQuickKeys();
                    InitializeCommandRouter();
                    InitializeEventRouter();
                    InitializeNotification();
                    InitializeLinking();
                    InitializeUIAddinCallBack();
                    InitializeProgressBar();
                    InitializeImportAndExportInformation();
                    InitializeSharedSettings();
                    InitializeExportQuickKeysToExcel();
                    InitializeQuickKeyAutomationActionMap();
                    InitializeAutoBackupSettingsInformation();
                    InitializePresentationToolsAdapterFactory();
                    InitializePowerPointLinkingAdapterFactory();
                    InitializePowerPointChartingAdapter();
                    InitializeOfficeToolsManagerAdapterFactory();
                    InitializeEmpower();
                    SetOfficeToolsEnvironment();
                    InitializeTaskPaneManager(OfficeToolsTaskPaneCollection);
                    CheckExcelRegistry();
                    // Must follow every Initialize call above, because it takes the singletons and
                    // adapters those calls stored in fields.
                    PowerPointApiServiceRepository.Instance.Initialize(_ImportAndExportInformation, _quickKeyAutomationActionMap, _applicationWrapper, _exportQuickKeysToExcel,
                        _autoBackUpSettingsInfo, _powerPointChartingAdapter, _empowerAdapter);
                    PowerPointSettingsSynchronizer.Instance.InitializeSynchronizer(_applicationWrapper);
                    // Login state was copied from CoreSettings in CreateUnityContainer; when the
                    // user is already logged in, the Empower token is sent during startup.
                    if (IsLoggedIn)
                    {
                        SendEmpowerAuthentication();
                    }
                }
                else
                {
                    MessageBox.Show(ResourceStrings.ObleVia_PowerPoint_Missing, ResourceStrings.MITEZA_MsgBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, ResourceStrings.ObleVia_PowerPoint_Loading, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.Default.Error($"{ex.Message}: {ex.StackTrace.ToString()}");
                // Rethrown after reporting, so the host still sees the load as failed.
                throw;
            }
        }

        [Obsolete("This method is not used anymore.")]
        private void PrerequisitesExist()
        {
            // Collects every prerequisite whose registry check fails and throws one
            // PrerequisiteException naming them comma-separated, e.g. two missing items A and B
            // give "A,B"; found ones are only logged.
            List<string> prerequisites = new List<string>();
            foreach (var item in Constants.Prerequisites_SubPath)
            {
                if (RegistryOfficeSettings.Default.PrerequisitesExisits(item.Key))
                {
                    Logger.Default.Info($"{item.Key} is installed." + $"Registry location - {item.Value}");
                    continue;
                }
                prerequisites.Add(item.Key);
            }

            if (prerequisites.Count > 0)
            {
                throw new PrerequisiteException(string.Join(",", prerequisites.ToArray()));
            }
        }

        /// <summary>
        /// True only when the UI add-in is registered, exposes a COM object and is connected; a
        /// missing add-in or any COM error gives false.
        /// </summary>
        private bool UserInterfaceAddInLoaded(ApplicationWrapper application)
        {
            bool loaded = false;
           
            try
            {
                // Both COM wrappers are disposed by the using blocks, including when the lookup
                // throws.
                using (COMAddIns comAddIns = application.COMAddIns)
                using (COMAddIn userInterfaceAddIn = comAddIns.GetByProgId(MitezaOfficeAddin))
                {
                    if (userInterfaceAddIn != null && userInterfaceAddIn.Object != null)
                    {
                        loaded = userInterfaceAddIn.Connected;
                    }
                }
            }
            catch (Exception)
            {
                loaded = false;
            }
            return loaded;
        }

        /// <summary>
        /// Forwarded to the command router owned by the quick-key router, so it relies on
        /// InitializeQuickKeys having created _quickKeyRouter.
        /// </summary>
        protected override void ResumeCommandExecution()
        {
            _quickKeyRouter.CommandRouter.ResumeCommandExecution();
        }

        /// <summary>
        /// Sends the token when Empower hasn't reported initialization yet, or when it has and runs
        /// the enterprise edition; an initialized non-enterprise Empower gets nothing.
        /// </summary>
        protected override void SendEmpowerAuthentication()
        {
            if (!EmpowerInitializedCallback.Instance.EmpowerInitialized)
            {
                SetupEnterpriseAuthentication();
            }
            else
            if (EmpowerInitializedCallback.Instance.EmpowerEdition == Edition.enterprise)
            {
                SetupEnterpriseAuthentication();
            }
        }

        /// <summary>
        /// IsAuthenticated makes this one-shot per login. The flag is set even when the bridge was
        /// disabled and no callback got registered.
        /// </summary>
        private void SetupEnterpriseAuthentication()
        {
            if (!EmpowerAuthenticationCallback.Instance.IsAuthenticated)
            {
                RegisterAuthenticationCallback();
                EmpowerAuthenticationHelper.SendAuthenticationToken(_applicationWrapper);
                EmpowerAuthenticationCallback.Instance.IsAuthenticated = true;
            }
        }

        /// <summary>
        /// Acts only after logout while still marked authenticated; clearing the flag lets
        /// SetupEnterpriseAuthentication send a token again at the next login.
        /// </summary>
        protected override void UnregisterEmpowerAuthentication()
        {
            if (!CoreSettings.Instance.IsLoggedIn && EmpowerAuthenticationCallback.Instance.IsAuthenticated)
            {
                if (EmpowerAuthenticationCallback.Instance.IsAuthenticationCallbackRegistered)
                {
                    EmpowerAuthenticationHelper.UnregisterAuthenticationCallback(_applicationWrapper);
                }

                EmpowerAuthenticationCallback.Instance.IsAuthenticated = false;
            }
        }

        /// <summary>
        /// Registers the shared callback only when the bridge reports it is enabled, and records
        /// that so logout and shutdown know to unregister it; the bridge is disposed either way.
        /// </summary>
        private void RegisterAuthenticationCallback()
        {
            using (var empowerBridge = new EmpowerBridge(_applicationWrapper))
            {
                if (empowerBridge != null && empowerBridge.IsEnabled)
                {
                    empowerBridge.RegisterAuthenticationCallback(EmpowerAuthenticationCallback.Instance);
                    EmpowerAuthenticationCallback.Instance.IsAuthenticationCallbackRegistered = true;
                }
            }
        }
        
        protected override void LoginUsageTracking()
        {
            
        }

        protected override void InvalidateKeyBindings()
        {
            PowerPointQuickKeyManager.Instance.InvalidateBindings();
        }

        private void InitializeExportQuickKeysToExcel()
        {
            _exportQuickKeysToExcel = ExportQuickKeysToExcel.Instance;

        }

        private void InitializeImportAndExportInformation()
        {
            _ImportAndExportInformation = ImportAndExportInformation.Instance;            
        }

        private void InitializeSharedSettings()
        {
            SharedSettingsManager.Instance.Initialize(GetEnvironmentUri(_applicationWrapper));
        }
        
        /// <summary>
        /// The import flag is raised only when no user profile is loaded, while local autobackup
        /// files are deleted on every startup once the singleton knows the environment URI.
        /// </summary>
        private void InitializeAutoBackupSettingsInformation()
        {
            if(CoreSettings.Instance.CurrentUserProfile == null)
            {
                CoreSettings.Instance.ImportLatestAutobackupSetting = true;
            }
            _autoBackUpSettingsInfo = AutoBackupSettingsInformation.Instance;
            _autoBackUpSettingsInfo.Initialize(GetEnvironmentUri(_applicationWrapper));
            _autoBackUpSettingsInfo.DeleteAllLocalAutobackupFiles();
        }
        private void InitializeRegistrySettings()
        {
            RegistryOfficeSettings.Default.MsoVersion = _applicationWrapper.MsoVersion;
            RegistryOfficeSettings.Default.PluginType = OfficeApplicationId.PowerPoint;
        }

        private void InitializeQuickKeyAutomationActionMap()
        {
            _quickKeyAutomationActionMap = PowerpointQuickKeyAutomationActionMap.Instance;
        }

        /// <summary>
        /// Pulls a JSON string from the UI add-in's COM bridge and stores it, parsed, in
        /// CoreSettings; on any failure the error is logged and CoreSettings keeps its previous
        /// value.
        /// </summary>
        private void InitializeOfficeApiSettings()
        {
            try
            {
                using (var powerPointUiComBridge = new PowerPointUiComBridge(_applicationWrapper))
                {
                    OfficeApiSettings officeApiSettings = JsonUtilities.ParseJson<OfficeApiSettings>((string)powerPointUiComBridge.OfficeApiSettings());
                    CoreSettings.Instance.OfficeApiSettings = officeApiSettings;
                    powerPointUiComBridge.Dispose();
                }
            }
            catch (Exception)
            {
                Logger.Default.Error("PowerPointUiComBridge is null. Can't get OfficeApiSettings From UI");
            }
        }
        private void InitializeNotification()
        {
            ToastNotificationManager.Instance.Initialize(_applicationWrapper);
        }

        private void InitializeProgressBar()
        {
            ProgressDialogueManager.Instance.Initialize(_applicationWrapper.Handle);
        }

        private void InitializeCommandRouter()
        {
            PowerPointCommandRouter.Instance.Initialize(_applicationWrapper);
    }

        private void InitializeLinking()
        {
            ApiPptLinksManager.Instance.Initialize(_applicationWrapper);
            InlineTextLinkManager.Default.Init(_applicationWrapper);
        }

        private void ShutdownLinking()
        {
            InlineTextLinkManager.Default.UnInit(_applicationWrapper);
        }

        /// <summary>
        /// Startup calls this without arguments, so there it relies on IsLoggedIn set in
        /// CreateUnityContainer; a non-null provider passes the check regardless of that flag.
        /// </summary>
        protected override void InitializeUsageTracking(SecurityProvider securityProvider = null)
        {
            if (securityProvider != null || IsLoggedIn)
            {

                try
                {
                    base.InitializeUsageTracking();

                    string clientVersion = string.Empty;
                    // A failed version lookup only leaves clientVersion empty; the session is
                    // still started.
                    try
                    {
                        clientVersion = MsoVersionHelper.GetMsoVersionName(_applicationWrapper.Version);
                    }
                    catch (Exception usageException)
                    {
                        Logger.Default.Error("PowerPoint Version is not available: " + usageException.Message + ": " + usageException.StackTrace.ToString());
                    }

                    UsageTracking.UsageTracking.Instance.StartSession(true, clientVersion, HostApplicationIds.PowerPoint, userID, userIP);
                }
                catch (Exception x)
                {
                    // Any failure to start tracking is logged and swallowed, so startup continues
                    // without usage tracking.
                    Logger.Default.Error($"{ResourceStrings.FailedToStartUTProcess}" + ": " + x.Message + ": " + x.StackTrace.ToString());
                }
            }
        }

        /// <summary>
        /// Reads LoggingServiceUri from the UI add-in; a missing add-in, a missing setting or a
        /// malformed URI all end in null instead of an exception.
        /// </summary>
        public override Uri GetLoggingServiceUri()
        {
            Uri loggingServiceUri = null;
            try
            {
                // When no add-in has the ProgId, GetUserInterfaceAddIn returns a boxed false, this
                // cast throws, and the catch turns that into null.
                IGObleViaPowerPoint userInterfaceAddIn = (IGObleViaPowerPoint)GetUserInterfaceAddIn(_applicationWrapper);

                if (userInterfaceAddIn != null)
                {
                    loggingServiceUri = new Uri((string)userInterfaceAddIn.GetSetting("LoggingServiceUri"));
                }
            }
            catch
            {
                loggingServiceUri = null;
            }

            return loggingServiceUri;
        }

        /// <summary>
        /// Same lookup as GetLoggingServiceUri but for the environmentUri setting; core settings,
        /// shared settings and autobackup all get their URI from here.
        /// </summary>
        private Uri GetEnvironmentUri(ApplicationWrapper application)
        {
            Uri loggingServiceUri = null;
            try
            {
                IGObleViaPowerPoint userInterfaceAddIn = (IGObleViaPowerPoint)GetUserInterfaceAddIn(application);
                if (userInterfaceAddIn != null)
                {
                    loggingServiceUri = new Uri((string)userInterfaceAddIn.GetSetting("environmentUri"));
                }
            }
            catch
            {
                loggingServiceUri = null;
            }

            return loggingServiceUri;
        }

        /// <summary>
        /// Returns the ConfigurationName setting or null; CreateUnityContainer and
        /// SetOfficeToolsEnvironment each query the add-in afresh.
        /// </summary>
        public override string GetConfigurationName()
        {
            string configName = null;
            try
            {
                IGObleViaPowerPoint userInterfaceAddIn = (IGObleViaPowerPoint)GetUserInterfaceAddIn(_applicationWrapper);
                if (userInterfaceAddIn != null)
                {
                    configName = (string)userInterfaceAddIn.GetSetting("ConfigurationName");
                }
            }
            catch
            {
                configName = null;
            }

            return configName;
        }

        public void SetOfficeToolsEnvironment()
        {
            // A null name or one matching no OfficeToolsEnvironment member fails the parse,
            // leaving CoreSettings unchanged.
            if (Enum.TryParse(GetConfigurationName(), out OfficeToolsEnvironment officeToolsEnv))
            {
                CoreSettings.Instance.OfficeToolsEnvironment = officeToolsEnv;
            }
        }

        /// <summary>
        /// Returns the add-in's automation object, or false boxed as an object when no add-in has
        /// that ProgId; callers cast the result to IGObleViaPowerPoint.
        /// </summary>
        private object GetUserInterfaceAddIn(ApplicationWrapper application)
        {
            using (COMAddIns comAddIns = application.COMAddIns)
            using (COMAddIn userInterfaceAddIn = comAddIns.GetByProgId(MitezaOfficeAddin))
            {
                return userInterfaceAddIn != null ? userInterfaceAddIn.Object : false;
            }
        }
        /// <summary>
        /// Log files go to the user's local app-data directory and are named after the process. For
        /// example, a process named POWERPNT logs to POWERPNT, with errors in POWERPNT_Error. The
        /// trace logger takes its level from the TraceLog registry value.
        /// </summary>
        private void InitializeLogging()
        {
            string directoryPath = UserData.UserLocalAppDataDirectory;
            int traceLogValue =  RegistryOfficeSettings.Default.TraceLog;
            string fileNameWithoutExtension = System.Diagnostics.Process.GetCurrentProcess().ProcessName;
            string errorFilename = fileNameWithoutExtension + "_Error";
            FENDALIO.Logging.TraceLogger.Instance.Inilialize(directoryPath, traceLogValue);
            Log4netLogger.CreateFileLog(System.IO.Path.Combine(directoryPath, fileNameWithoutExtension), errorFilename, 5);

            LoggingHelper.LogSystemInfo(Logger.Default, CoreSettings.Instance.ObleViaClientVersion);
        }
        /// <summary>
        /// The router is kept so ResumeCommandExecution and ResetResumeCommand can reach its
        /// CommandRouter and Shutdown can stop it.
        /// </summary>
        private void InitializeQuickKeys()
        {
            _quickKeyRouter = new PowerPointQuickKeyRouter();
            _quickKeyRouter.Start();

        }

        private void InitializeEventRouter()
        {
            _eventRouter.Initialize();
        }

        private void InitializeUIAddinCallBack()
        {
            OfficeToolsUICallBack.Instance.Initialize(_applicationWrapper);
        }

        private void CheckExcelRegistry()
        {
            // Writes the flag only when it is off, so startups with it already set leave the
            // registry untouched.
            if (!RegistryOfficeSettings.Default.PluginEnabledForUpdateLinks)
            {
                RegistryOfficeSettings.Default.PluginEnabledForUpdateLinks = true;
            }

        }
        #region Shut Down Event

        /// <summary>
        /// The services are stopped one after another, and _applicationWrapper is cleared only at
        /// the end because ShutdownLinking and ShutdownEmpower still pass it on.
        /// </summary>
        public void Shutdown()
        {
            PowerPointSettingsSynchronizer.Instance.Dispose();
            ShutdownLinking();
            ShutdownEventRouter();
            ShutdownUsageTracking();
            ShutdownQuickKeys();
            ShutDownTaskPaneManager();
            ShutdownCommandRouter();
            ShutdownEmpower();
            // Null-checked because Startup skips creating the container when the UI add-in isn't
            // connected; the event router and quick-key router are guarded for the same reason.
            if (_unityContainer != null)
            {
                _unityContainer.Dispose();
                _unityContainer = null;
            }

            _applicationWrapper = null;
        }

        private void ShutdownEmpower()
        {
            if (_empowerAdapter != null)
            {
                _empowerAdapter.Dispose();
            }

            // Unregisters whenever a callback was recorded as registered, whatever the login
            // state, unlike UnregisterEmpowerAuthentication.
            if (EmpowerAuthenticationCallback.Instance.IsAuthenticationCallbackRegistered)
            {
                EmpowerAuthenticationHelper.UnregisterAuthenticationCallback(_applicationWrapper);
            }
        }
        private void ShutdownCommandRouter()
        {
            PowerPointCommandRouter.Instance.Dispose();
        }

        private void ShutdownUsageTracking()
        {
            UsageTracking.UsageTracking.Instance.Shutdown();
        }

        private void ShutDownTaskPaneManager()
        {
            TaskPaneManager.Instance.Dispose();
        }

        private void ShutdownQuickKeys()
        {
            // Cleared after stopping, so a second Shutdown does nothing here.
            if (_quickKeyRouter != null)
            {
                _quickKeyRouter.Stop();
                _quickKeyRouter = null;
            }
        }

        private void ShutdownEventRouter()
        {
            if (_eventRouter != null)
            {
                _eventRouter.Dispose();
                _eventRouter = null;
            }
        }

        #endregion Shut Down Event
        #endregion Public Methods

        #region Implements ICommandRouter
        public bool CanExecuteById(int commandId)
        {
            return PowerPointCommandRouter.Instance.CanExecute(commandId);
        }

        public bool CanExecuteByName(string commandName)
        {
            return PowerPointCommandRouter.Instance.CanExecute(commandName);
        }

        public bool ExecuteById(int commandId)
        {
            // Marks this thread's trigger as a ribbon button before routing, so the routed command
            // sees where it came from; ExecuteByName does the same.
            EntryPointHelper.CurrentThreadTriggerType = TriggerTypes.RibbonButton;
            return PowerPointCommandRouter.Instance.RouteCommand(commandId, false);
        }

        public bool ExecuteByName(string commandName)
        {
            EntryPointHelper.CurrentThreadTriggerType = TriggerTypes.RibbonButton;
            return PowerPointCommandRouter.Instance.RouteCommand(commandName);
        }

        public void ExecuteToastNotification(string message, ToastNotificationType notificationType)
        {
            ToastNotificationManager.Instance.Show(message, notificationType);
        }

        public object InvokeService(string serviceName, string action, object[] parameters)
        {
            // Dispatches by service and action name to the repository filled at the end of
            // Startup, so it depends on Startup having completed.
            return PowerPointApiServiceRepository.Instance.Invoke(serviceName, action, parameters);
        }

        void ICommandRouter.NotifyLoginDialogStatus(bool status)
        {
            base.NotifyLoginDialogStatus(status);
        }

        public Dictionary<string, string> GetQuickKeys()
        {
            return PowerPointQuickKeyManager.Instance.QuickKeys;
        }

        public Dictionary<string, string> GetDefaultSettings()
        {
            // CoreSettings supplies the defaults as a JSON object string, deserialized into string
            // pairs; e.g. {"a":"b"} becomes one entry with key a and value b.
            return JsonConvert.DeserializeObject<Dictionary<string, string>>(CoreSettings.Instance.GetDefaultSettings());
        }

        #endregion Implements ICommandRouter

        #region Private Methods
        private IUnityContainer CreateUnityContainer()
        {
            IUnityContainer unityContainer = new UnityContainer();

            // Points Enterprise Library and the common ServiceLocator at this container, so static
            // lookups elsewhere resolve from it.
            EnterpriseLibraryContainer.Current = new UnityServiceLocator(unityContainer);
            ServiceLocator.SetLocatorProvider(() => EnterpriseLibraryContainer.Current);

            unityContainer.AddNewExtension<Interception>();

            string configName = GetConfigurationName();
            bool repositoryExist = true;
            // Only the exact name "Debug" registers storage without a repository; any other name,
            // including null, registers it with one.
            if (configName == "Debug")
            {
                repositoryExist = false;
            }
            unityContainer.RegisterStorage(configName, repositoryExist);
            EntLibUtilities.ConfigureEntLib(unityContainer, "PowerPointApi", unityContainer.Resolve<MetadataManager>());

            // Resolved from the container configured above; its login state is copied into
            // IsLoggedIn, and TokenAcquired is handled for later token acquisitions.
            SecurityProvider sec = unityContainer.Resolve<SecurityProvider>();
            sec.Initialize();
            IsLoggedIn = CoreSettings.Instance.IsLoggedIn;
            sec.TokenAcquired += TokenAcquired;

            return unityContainer;
        }

        private void InitializePresentationToolsAdapterFactory()
        {
            PresentationToolsAdapterFactory.Instance.Initialize(_applicationWrapper);
        }

        private void InitializePowerPointLinkingAdapterFactory()
        {
            PowerPointLinkingAdapterFactory.Instance.Initialize(_applicationWrapper);
        }

        protected override void ResetResumeCommand()
        {
            // Like ResumeCommandExecution, this needs _quickKeyRouter from InitializeQuickKeys.
            _quickKeyRouter.CommandRouter.ResetResumeCommand();
        }

        private void InitializeTaskPaneManager(CustomTaskPaneCollection OtTaskPaneCollection)
        {
            TaskPaneManager.Instance.Initialize(OtTaskPaneCollection, _applicationWrapper);
        }

        private void InitializeCoreSettings()
        {
            CoreSettings.Instance.Initialize(GetEnvironmentUri(_applicationWrapper));
        }

        private void InitializePowerPointChartingAdapter()
        {
            _powerPointChartingAdapter = new PowerPointChartingAdapter(_applicationWrapper);
        }

        private void InitializeEmpower()
        {
            _empowerAllowedFormats = EmpowerAllowedFormatsCallback.Instance;
            _empowerInitialized = EmpowerInitializedCallback.Instance;
            // The adapter created here backs every Empower getter below, so those getters need
            // Startup to have reached this step.
            _empowerAdapter = new EmpowerAdapter(_applicationWrapper);
            EmpowerInitializedCallback.Instance.Initialize(_applicationWrapper);
            EmpowerAuthenticationCallback.Instance.Initialize(_applicationWrapper);
        }

        private void InitializeOfficeToolsManagerAdapterFactory()
        {
            PowerPointOfficeToolsManagerAdapterFactory.Instance.Initialize(_applicationWrapper);
        }

        public string GetEmpowerAllowedFormats()
        {
            return _empowerAdapter.GetEmpowerAllowedFormats();
        }

        public string GetCustomAllowedFormats()
        {
            // Returns the custom colors from a fresh presentation tools adapter, which is disposed
            // after the call.
            using (var adapter = (PresentationToolsAdapter)PresentationToolsAdapterFactory.Instance.CreateAdapter())
            {
                return adapter.GetCustomColors();
            }
        }

        public bool IsEmpowerInEnterpriseMode()
        {
            return _empowerAdapter.IsEmpowerInEnterpriseMode();
        }

        public int GetEmpowerUpdateSettings()
        {
            // Converts the UpdateNotificationMode to its int value for COM callers;
            // SetEmpowerUpdateSettings casts an int back the same way.
            return (int)_empowerAdapter.GetEmpowerUpdateSettings();
        }

        public void SetEmpowerUpdateSettings(int setting)
        {
            _empowerAdapter.SetEmpowerUpdateSettings((UpdateNotificationMode)setting);
        }

        protected override void InvokeImportLatestAutobackup()
        {
            // Creates a fresh automation action on each call and executes it.
            new ImportLatestAutobackupFromServerAutomationAction().Execute();
        }

        protected override void InitializeTraceTaskPane()
        {
        }

        protected override void CheckEmpowerCustomization()
        {
            // Uses the callback singleton captured in InitializeEmpower.
            _empowerInitialized.CheckEmpowerCustomization();
        }

        public List<string> GetEmpowerAllowedFontNames()
        {
            return _empowerAdapter.GetEmpowerAllowedFontNames();
        }

        public bool EnableEmpowerFontDropdown()
        {
            return _empowerAdapter.EnableEmpowerFontDropdown();
        }

        public string GetEmpowerDropdownSelection()
        {
            return _empowerAdapter.GetEmpowerDropdownSelection();
        }

        public int? GetEmpowerFontColorDropdownSelection()
        {
            return _empowerAdapter.GetEmpowerFontColorDropdownSelection();
        }

        public int? GetEmpowerFillColorDropdownSelection()
        {
            return _empowerAdapter.GetEmpowerFillColorDropdownSelection();
        }

        public int? GetEmpowerLineColorDropdownSelection()
        {
            return _empowerAdapter.GetEmpowerLineColorDropdownSelection();
        }

        /// <summary>
        /// PowerPoint's own undo, as its Undo button runs it.
        /// </summary>
        public void RunUndo()
        {
            // The CommandBars wrapper is disposed right after the Undo command runs.
            using (FENDALIO.OfficeWrappers.CommandBars commandBars = _applicationWrapper.CommandBars)
            {
                commandBars.ExecuteMso("Undo");
            }
        }

        /// <summary>
        /// Routes the command by name; no PowerPoint command hands data back, so the result is empty.
        /// </summary>
        public string ExecuteByFunction(string functionName, object parameters)
        {
            // Only the name reaches the router; neither parameters nor the routing result affects
            // what is returned.
            PowerPointCommandRouter.Instance.RouteCommand(functionName);
            return string.Empty;
        }

        // The Excel formatting dropdowns are tools of the Excel host; PowerPoint has none of them.
        public int? GetExcelFontColorDropdownSelection()
        {
            return null;
        }

        public int? GetExcelFillColorDropdownSelection()
        {
            return null;
        }

        public int? GetExcelBorderColorDropdownSelection()
        {
            return null;
        }

        #endregion'Private Methods
    }
}
