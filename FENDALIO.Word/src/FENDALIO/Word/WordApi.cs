/*
 * Hosts the Word-side API that a companion UI add-in, found among Word's COM add-ins by ProgID,
 * drives through ICommandRouter. Startup first checks that this add-in is connected. It then
 * builds a Unity container that also backs ServiceLocator, and runs a fixed chain of initializers
 * that set up singletons and fill the fields later handed to WordApiServiceRepository. Several
 * steps read settings such as the environment URI or configuration name from the add-in's object.
 * Calls from the UI are mostly forwarded to WordCommandRouter, WordQuickKeyManager and other
 * singletons, and Shutdown tears down what Startup built.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using FENDALIO.Logging;
using FENDALIO.Exceptions;
using FENDALIO.Utilities.Helper;
using FENDALIO.Notification;
using FENDALIO.Notification.ToastNotification;
using FENDALIO.UIHelper;
using FENDALIO.Utilities;
using FENDALIO.SystemConfiguration;
using FENDALIO.Interfaces;
using MITEZA.OfficeAutomation;
using FENDALIO.OfficeWrappers;
using FENDALIO.Settings;
using FENDALIO.UsageTracking;
using FENDALIO.WordWrappers;

using Microsoft.Office.Tools;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using Microsoft.Practices.ServiceLocation;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Unity.InterceptionExtension;
using Newtonsoft.Json;
using FENDALIO.IPC;
using FENDALIO.Linking;
using FENDALIO.QuickKeys.ManageConfiguration;
using WELRINIX.Clients.Office.Common;
using WELRINIX.Clients.Office.Common.Models.Metadata;
using WELRINIX.Clients.Office.Common.Security;
using WELRINIX.Clients.Office.Common.Utilities;

using FENDALIO.WordLinking;
using MITEZA.Localization;
using MITEZA.Settings.QuickKeySettings;
using MITEZA.SharedSettings;
using MITEZA.Utilities.Helper;
using MITEZA.Word;
using MITEZA.UiOfficeComBridge;
using MITEZA.WordLinkingApi;
using MITEZA.OfficeToolsTaskPane;
using MITEZA.WordCharting;
using MITEZA.WordDocumentToolsApi;
using TextFormatManager = MITEZA.WordDocumentTools.TextFormatManager;

namespace FENDALIO.Word
{
    /// <summary>
    /// With ClassInterfaceType.None, COM clients reach this class only through the interfaces it
    /// implements; no class interface is generated for it.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class WordApi : OfficeApi, ICommandRouter

    {
        /// <summary>
        /// ProgID looked up in Word's COM add-ins both to test that the UI add-in is connected and
        /// to fetch its object as the source of settings.
        /// </summary>
        private const string MitezaOfficeAddin = "WELRINIX.Clients.Office.Word.WordAddIn";
        /// <summary>
        /// Set first in Startup because CreateUnityContainer and nearly every initializer read it;
        /// Shutdown clears it.
        /// </summary>
        private ApplicationWrapper _applicationWrapper;
        /// <summary>
        /// Null until InitializeQuickKeys runs and again after ShutdownQuickKeys;
        /// ResumeCommandExecution and ResetResumeCommand dereference it without a check.
        /// </summary>
        private WordQuickKeyRouter _quickKeyRouter;
        private WordApiEventRouter _eventRouter;
        private IUnityContainer _unityContainer;
        /// <summary>
        /// These four fields are filled by their initializers and passed together to
        /// WordApiServiceRepository near the end of Startup.
        /// </summary>
        private ImportAndExportInformation _ImportAndExportInformation;
        private ExportQuickKeysToExcel _exportQuickKeysToExcel;
        private AutoBackupSettingsInformation _autoBackUpSettingsInfo;
        private WordChartingAdapter _wordChartingAdapter;

        /// <summary>
        /// The initializer chain runs only when the UI add-in is connected; otherwise an error box
        /// is shown and the chain is skipped, but the deployment version check still runs. Any
        /// exception in the chain, such as a PrerequisiteException, stops the remaining steps, is
        /// shown and logged, then rethrown to the host.
        /// </summary>
        public void Startup(ApplicationWrapper appWrapper,CustomTaskPaneCollection OfficeToolsTaskPaneCollection)
        {
            try
            {
                _applicationWrapper = appWrapper;
                if (UserInterfaceAddInLoaded(_applicationWrapper))
                {
                    MainUiThreadInvoker.Initialize();

                    // The container must exist before InitializeUsageTracking, which resolves
                    // SecurityProvider through the ServiceLocator provider set up inside
                    // CreateUnityContainer.
                    _unityContainer = CreateUnityContainer();
                    _eventRouter = new WordApiEventRouter();
                    // Registry settings come before PrerequisitesExist and InitializeLogging,
                    // which both read RegistryOfficeSettings.Default.
                    InitializeRegistrySettings();
                    InitializeOfficeApiSettings();
                    InitializeLogging();
                    InitializeCoreSettings();
                    // Throws when any prerequisite is missing, so no later initializer runs.
                    PrerequisitesExist();
                    InitializeUsageTracking();
                    InitializeQuickKeys();
                    InitializeCommandRouter();
                    // The router built above subscribes to link clipboard changes only at this
                    // point.
                    InitializeEventRouter();
                    InitializeNotification();
                    InitializeLinkManager();
                    InitializeUIAddinCallBack();
                    InitializeProgressBar();
                    InitializeImportAndExportInformation();
                    InitializeSharedSettings();
                    InitializeExportQuickKeysToExcel();           
                    InitializeAutoBackupSettingsInformation();
                    InitializeWordLinkingAdapterFactory();
                    InitializeWordChartingAdapter();
                    InitializeTaskPaneManager(OfficeToolsTaskPaneCollection);
                    InitializeDocumentTools();

                    SetOfficeToolsEnvironment();

                    // Must follow the initializers that assign these fields; called earlier, it
                    // would receive nulls.
                    WordApiServiceRepository.Instance.Initialize(_ImportAndExportInformation,
                                                                       _exportQuickKeysToExcel,
                                                                       _autoBackUpSettingsInfo,
                                                                       _applicationWrapper,
                                                                       _wordChartingAdapter);

                    // Shutdown disposes this synchronizer before anything else.
                    MITEZA.Word.WordSettingsSynchronizer.Instance.InitializeSynchronizer(appWrapper);

                }
                else
                {
                    MessageBox.Show(ResourceStrings.ObleVia_Word_Missing, ResourceStrings.MITEZA_MsgBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                NewOfficeToolsVersionIsInstalled();

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, ResourceStrings.Word_MITEZAWordLoading, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.Default.Error(ex.Message+": "+ex.StackTrace.ToString());
                // Rethrown after the message box and log entry, so the host still sees the
                // failure.
                throw;
            }
        }

        /// <summary>
        /// Collects every missing prerequisite before throwing, so one exception names them all;
        /// for example, with keys A and B both absent the message is "A,B". Found ones are only
        /// logged.
        /// </summary>
        private void PrerequisitesExist()
        {
            var prerequisitesList = new List<string>();
            // Each entry's key is what the registry check takes; its value is used only in the log
            // text as the registry location.
            foreach (var prerequisite in Constants.Prerequisites_SubPath)
            {
                var isPrerequisitesExists = RegistryOfficeSettings.Default.PrerequisitesExisits(prerequisite.Key);

                if (isPrerequisitesExists)
                {
                    Logger.Default.Info(string.Format("{0} is installed.Registry location - {1}", prerequisite.Key, prerequisite.Value));
                }
                else
                {
                    prerequisitesList.Add(prerequisite.Key);
                }
            }
            if (prerequisitesList.Count > 0)
            {
                throw new PrerequisiteException(string.Join(",", prerequisitesList.ToArray()));
            }
        }
        /// <summary>
        /// True only when the add-in is found, exposes an Object and reports Connected; any COM
        /// exception reads as not loaded.
        /// </summary>
        private bool UserInterfaceAddInLoaded(ApplicationWrapper application)
        {
            bool result = false;
            try
            {
                // The using blocks release the COM wrappers even when a lookup throws.
                using (COMAddIns comAddIns = application.COMAddIns)
                {
                    using (COMAddIn comAddIn = comAddIns.GetByProgId(MitezaOfficeAddin))
                    {
                        if (comAddIn != null && comAddIn.Object != null)
                        {
                            result = comAddIn.Connected;
                        }
                    }
                }
            }
            catch (Exception)
            {
                result = false;
            }
            return result;
        }
        protected override void ResumeCommandExecution()
        {
            _quickKeyRouter.CommandRouter.ResumeCommandExecution();
        }

        /// <summary>
        /// These base hooks are left empty for Word, so calling them has no effect.
        /// </summary>
        protected override void LoginUsageTracking()
        {
            
        }

        protected override void SendEmpowerAuthentication()
        {
           
        }

        protected override void UnregisterEmpowerAuthentication()
        {
           
        }

        protected override void CheckEmpowerCustomization()
        {
            
        }

        /// <summary>
        /// Delegates to the quick key manager, which owns the key bindings.
        /// </summary>
        protected override void InvalidateKeyBindings()
        {
            WordQuickKeyManager.Instance.InvalidateBindings();
        }
       
        private void InitializeImportAndExportInformation()
        {
            _ImportAndExportInformation = ImportAndExportInformation.Instance;
        }
        private void InitializeCoreSettings()
        {
            // GetEnvironmentUri yields null when the add-in or its setting is unavailable, and
            // that null is passed on as is; the same holds in InitializeSharedSettings and
            // InitializeAutoBackupSettingsInformation.
            CoreSettings.Instance.Initialize(GetEnvironmentUri(_applicationWrapper));
        }
        private void InitializeSharedSettings()
        {
            SharedSettingsManager.Instance.Initialize(GetEnvironmentUri(_applicationWrapper));
        }
        private void InitializeExportQuickKeysToExcel()
        {
             _exportQuickKeysToExcel=ExportQuickKeysToExcel.Instance;
        }
        private void InitializeAutoBackupSettingsInformation()
        {
            _autoBackUpSettingsInfo = AutoBackupSettingsInformation.Instance;
            _autoBackUpSettingsInfo.Initialize(GetEnvironmentUri(_applicationWrapper));
				            // Every startup removes all local autobackup files, after the settings
				            // object has been initialized with the environment URI.
				            _autoBackUpSettingsInfo.DeleteAllLocalAutobackupFiles();
        }
        private void InitializeRegistrySettings()
        {
            RegistryOfficeSettings.Default.MsoVersion = _applicationWrapper.MsoVersion;
            RegistryOfficeSettings.Default.PluginType = FENDALIO.Utilities.Enums.OfficeApplicationId.Word;
        }
        private void InitializeOfficeApiSettings()
        {
            try
            {
                // The bridge is disposed as soon as the settings string has been read and parsed.
                using (WordUiComBridge bridge = new WordUiComBridge(_applicationWrapper))
                {
                    OfficeApiSettings officeApiSettings = JsonUtilities.ParseJson<OfficeApiSettings>((string)bridge.OfficeApiSettings());
                    CoreSettings.Instance.OfficeApiSettings = officeApiSettings;
                }
            }
            catch (Exception)
            {
                // On any failure CoreSettings.OfficeApiSettings keeps its previous value and
                // startup continues.
                Logger.Default.Error("WordUiComBridge is null. Can't get OfficeApiSettings From UI");
            }
           
        }
        private void InitializeNotification()
        {
            ToastNotificationManager.Instance.Initialize(_applicationWrapper);
           
            
        }

        private void InitializeProgressBar()
        {
            // The progress dialog manager receives Word's window handle from the wrapper.
            FENDALIO.Notification.ProgressDialogue.ProgressDialogueManager.Instance.Initialize(_applicationWrapper.Handle);
        }

       
        private void InitializeLinkManager()
        {
            ApiWordLinksManager.Instance.Initialize(_applicationWrapper);
        }
        private void InitializeCommandRouter()
        {
            WordCommandRouter.Instance.Initialize(_applicationWrapper);
        }
        /// <summary>
        /// Failures anywhere in here are logged and swallowed, so usage tracking can never abort
        /// Startup.
        /// </summary>
        protected override void InitializeUsageTracking(SecurityProvider secProvider = null)
        {
            // We need an Anonymous User Profile to start to UT process
            try
            {
               
                UserProfile profile = CoreSettings.Instance.CurrentUserProfile;
                int kou;
                string clientIP;

                // Without a profile the session starts under the anonymous KOU and client IP
                // constants, and ImportLatestAutobackupSetting is switched on.
                if (profile == null)
                {
                    CoreSettings.Instance.ImportLatestAutobackupSetting = true;
                    kou = Constants.ANONYMOUS_USER_KOU;
                    clientIP = Constants.ANONYMOUS_USER_CLIENT_IP;
                    Logger.Default.Error(string.Format("Error in Initializing UT process : {0} Using KOU = {1}",
                                                          ResourceStrings.ErrorCreatingUserProfile, kou));

                }
                else
                {
                    kou = profile.KeyOnlineUser;
                    clientIP = profile.ClientIPAddress;
                }
                                  
                UsageTracking.UsageTracking.Instance.LoggingServiceUri = GetLoggingServiceUri(_applicationWrapper);
                UsageTracking.UsageTracking.Instance.ConfigurationName = GetConfigurationName(_applicationWrapper);
                // SecurityProvider comes from the container registered in CreateUnityContainer;
                // its access token and proxy are handed to the logging service.
                var securityProvider = ServiceLocator.Current.GetInstance<SecurityProvider>();
                UsageTracking.UsageTracking.Instance.AccessToken = securityProvider.AccessToken;
                UsageTracking.UsageTracking.Instance.LoggingServiceWebProxy = securityProvider.DefaultProxy;

                // Stays empty when the version name lookup throws, and the session still starts
                // with the empty name.
                var versionName = string.Empty;

                try
                {
                    versionName = MsoVersionHelper.GetMsoVersionName(_applicationWrapper.Version);
                }
                catch (Exception ex)
                {
                    Logger.Default.Error("Word Version is not available: "+ex.Message+": "+ex.StackTrace.ToString());
                }

                //Workaround for window forms apps that cannot find the sync context
                System.Threading.SynchronizationContext.SetSynchronizationContext(new
                                                               System.Threading.SynchronizationContext());

                UsageTracking.UsageTracking.Instance.Logger = Logger.Default;
                UsageTracking.UsageTracking.Instance.StartSession(true,
                    versionName,
                    HostApplicationIds.Word, kou, clientIP);
            }
            catch (Exception ex)
            {
                // Error Initializing Usage Tracking, something we can't fail because of usage tracking
                Logger.Default.Error("Failed To Start UT Process: "+ex.Message+": "+ex.StackTrace.ToString());
            }
        }
        public override Uri GetLoggingServiceUri()
        {
            return GetLoggingServiceUri(_applicationWrapper);
        }

        /// <summary>
        /// Returns null when the add-in is missing, the setting is absent, or the string is not a
        /// valid absolute URI, because the Uri constructor throws on null or malformed input and
        /// the catch turns that into null.
        /// </summary>
        private Uri GetLoggingServiceUri(ApplicationWrapper application)
        {
            Uri uri=null;
            try
            {
                var settingsProviderWord = (IGObleViaWord)GetUserInterfaceAddIn(application);
                if (settingsProviderWord != null)
                {
                    uri = new Uri((string)settingsProviderWord.GetSetting("LoggingServiceUri"));
                }
            }
            catch
            {
                uri = null;
            }
            return uri;
        }
        
        /// <summary>
        /// Same pattern as GetLoggingServiceUri, reading the "environmentUri" setting; any failure
        /// gives null.
        /// </summary>
        private Uri GetEnvironmentUri(ApplicationWrapper application)
        {
            Uri uri = null;
            try
            {
                var settingsProviderWord = (IGObleViaWord)GetUserInterfaceAddIn(application);
                if (settingsProviderWord != null)
                {
                    uri = new Uri((string)settingsProviderWord.GetSetting("environmentUri"));
                }
            }
            catch
            {
                uri = null;
            }
            return uri;
            
        }

        /// <summary>
        /// Returns the add-in's Object, or a boxed false when the ProgID lookup finds nothing;
        /// callers cast the result to IGObleViaWord inside their own try, so that false ends as a
        /// null setting there. Exceptions are rethrown to the caller.
        /// </summary>
        private object GetUserInterfaceAddIn(ApplicationWrapper application)
        {
            using (COMAddIns addIns = application.COMAddIns)
            {
                try
                {
                    using (COMAddIn item = addIns.GetByProgId(MitezaOfficeAddin))
                    {
                        if (item != null)
                        {
                            return item.Object;
                        }

                        return false;
                    }
                }
                catch (Exception)
                {
                    throw;
                }

            }
        }
       
        private void InitializeLogging()
        {
            // For Word the process name is typically WINWORD, giving a log folder named WINWORD
            // under the local app data directory and an error file named WINWORD_Error.
            string logDirectory = UserData.UserLocalAppDataDirectory;                      
            int isTraceLogOn = RegistryOfficeSettings.Default.TraceLog;
            var officeApplication = Process.GetCurrentProcess().ProcessName;           
            var errorFile = officeApplication + "_Error";
           
            // The trace log switch read from the registry is handed to the trace logger as is.
            TraceLogger.Instance.Inilialize(logDirectory, isTraceLogOn);
            Log4netLogger.CreateFileLog(Path.Combine(logDirectory, officeApplication), errorFile, 5);
            LoggingHelper.LogSystemInfo(Logger.Default, CoreSettings.Instance.ObleViaClientVersion);          
        }
        private void InitializeQuickKeys()
        {
            // The router is started here and stopped in ShutdownQuickKeys.
            _quickKeyRouter = new WordQuickKeyRouter();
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

        /// <summary>
        /// The null checks let the event router, quick keys and container be skipped when Startup
        /// never created them; the synchronizer, usage tracking and task pane manager are shut down
        /// without a check.
        /// </summary>
        public void Shutdown()
        {

            WordSettingsSynchronizer.Instance.Dispose();

            ShutdownEventRouter();
            ShutdownUsageTracking();
            ShutdownQuickKeys();
            ShutDownTaskPaneManager();
           
            if (_unityContainer != null)
            {
                _unityContainer.Dispose();
                _unityContainer = null;
            }
            // Dropping the wrapper last keeps it available to every teardown step above.
            _applicationWrapper = null;
        }

        private void ShutDownTaskPaneManager()
        {
            TaskPaneManager.Instance.Dispose();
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

        private void ShutdownEventRouter()
        {
            if (_eventRouter != null)
            {
                _eventRouter.Dispose();
                _eventRouter = null;
            }

        }

        #region ICommandRouter Members

        /// <summary>
        /// Only asks the command router whether the command can run; nothing is executed.
        /// </summary>
        public bool CanExecuteById(int commandId)
        {
            return WordCommandRouter.Instance.CanExecute(commandId);
        }

        public bool ExecuteById(int commandId)
        {
            // Tags the current thread's trigger as RibbonButton before routing; nothing here
            // resets the tag afterwards.
            EntryPointHelper.CurrentThreadTriggerType = TriggerTypes.RibbonButton;
            return WordCommandRouter.Instance.RouteCommand(commandId, false);
        }

        public bool CanExecuteByName(string commandName)
        {
            return WordCommandRouter.Instance.CanExecute(commandName);
        }

        public bool ExecuteByName(string commandName)
        {
            // Same tagging as ExecuteById, before routing by name.
            EntryPointHelper.CurrentThreadTriggerType = TriggerTypes.RibbonButton;
            return WordCommandRouter.Instance.RouteCommand(commandName);
        }
        public void ExecuteToastNotification(string message, ToastNotificationType toastNotificationType)
        {
            ToastNotificationManager.Instance.Show(message, toastNotificationType);
        }

        public object InvokeService(string serviceName, string action, object[] parameters)
        {
            // Dispatches to the repository that Startup filled with the import/export, quick key
            // export, autobackup, wrapper and charting objects.
            return WordApiServiceRepository.Instance.Invoke(serviceName, action, parameters);
        }
        
        public Dictionary<string, string> GetQuickKeys()
        {
            return WordQuickKeyManager.Instance.QuickKeys;
        }

        public Dictionary<string, string> GetDefaultSettings()
        {
            // CoreSettings supplies the defaults as a JSON object, which is converted into a
            // string-to-string dictionary here.
            return JsonConvert.DeserializeObject<Dictionary<string, string>>(CoreSettings.Instance.GetDefaultSettings());
        }

        /// <summary>
        /// Word's own undo of the last step in the active document; the Word actions record their
        /// edits as one custom undo step.
        /// </summary>
        public void RunUndo()
        {
            // The document wrapper is disposed right after the undo.
            using (DocumentWrapper document = _applicationWrapper.ActiveDocument)
            {
                document.Undo();
            }
        }

        /// <summary>
        /// Routes the command by name; no Word command hands data back, so the result is empty.
        /// </summary>
        public string ExecuteByFunction(string functionName, object parameters)
        {
            // Unlike ExecuteByName, this leaves the thread's trigger type untouched and discards
            // the router's boolean result.
            WordCommandRouter.Instance.RouteCommand(functionName);
            return string.Empty;
        }

        // Empower and the Excel formatting dropdowns are tools of the PowerPoint and Excel hosts;
        // Word has none of them, so there is nothing to list, select or change here.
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

        public string GetCustomAllowedFormats()
        {
            return null;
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

        #endregion

        #region Unity initialization

        /// <summary>
        /// Builds the container and makes it the source for both EnterpriseLibraryContainer.Current
        /// and ServiceLocator.Current, so later ServiceLocator lookups resolve from it. It reads
        /// the configuration name, so _applicationWrapper must already be set.
        /// </summary>
        private IUnityContainer CreateUnityContainer()
        {
            var container = new UnityContainer();
            EnterpriseLibraryContainer.Current = new UnityServiceLocator(container);
            ServiceLocator.SetLocatorProvider(() => EnterpriseLibraryContainer.Current);
            // Interception is added before storage and Enterprise Library are configured, so those
            // registrations can use it.
            container.AddNewExtension<Interception>();
            string configuration = GetConfigurationName(_applicationWrapper);
            // A null configuration name does not equal "Debug", so caching stays on in that case.
            var useCache = true;
            // Can't cache settings when in debug configuration
            if (configuration == "Debug")
            {
                useCache = false;
            }
            WELRINIX.Clients.Office.Common.UnityContainerExtensions.RegisterStorage(container, configuration, useCache, false);
            EntLibUtilities.ConfigureEntLib(container, "WordApi", container.Resolve<MetadataManager>(), null);

            // The security provider is initialized here and the base IsLoggedIn flag is copied
            // from CoreSettings before TokenAcquired is hooked up.
            var service = container.Resolve<SecurityProvider>();
            service.Initialize();
            IsLoggedIn = CoreSettings.Instance.IsLoggedIn;
            service.TokenAcquired += TokenAcquired;
            return container;
        }

        public void SetOfficeToolsEnvironment()
        {
            OfficeToolsEnvironment configurationType;
            // Enum.TryParse is case-sensitive here; a null or unmatched name leaves
            // CoreSettings.OfficeToolsEnvironment unchanged.
            if (Enum.TryParse(GetConfigurationName(_applicationWrapper), out configurationType))
            {
                CoreSettings.Instance.OfficeToolsEnvironment = configurationType;
            }
        }
        public override string GetConfigurationName()
        {
            return GetConfigurationName(_applicationWrapper);
        }

        private string GetConfigurationName(ApplicationWrapper application)
        {
            string configurationName = null;
            try
            {
                var settingsProviderWord = (IGObleViaWord)GetUserInterfaceAddIn(application);
                if (settingsProviderWord != null)
                {
                    // Reads the "ConfigurationName" setting; any failure, including a missing
                    // add-in, yields null.
                    configurationName = (string)settingsProviderWord.GetSetting("ConfigurationName");
                }
            }
            catch
            {
                configurationName = null;
            }
            return configurationName;
        }

        private void NewOfficeToolsVersionIsInstalled()
        {
            // CurrentDeployment throws outside a ClickOnce network deployment, hence the guard;
            // IsFirstRun is true only on the first run after an install or update, so the version
            // is logged once per deployment.
            if (System.Deployment.Application.ApplicationDeployment.IsNetworkDeployed)
            {
                var ad = System.Deployment.Application.ApplicationDeployment.CurrentDeployment;
                if (ad.IsFirstRun)
                {
                    Logger.Default.Info("Current Word OfficeTools Version : " + ad.CurrentVersion);
                }
            }
        }
        #endregion
        protected override void ResetResumeCommand()
        {
            // Like ResumeCommandExecution, this needs InitializeQuickKeys to have run.
            _quickKeyRouter.CommandRouter.ResetResumeCommand();
        }
        private void InitializeWordLinkingAdapterFactory()
        {
            WordLinkingAdapterFactory.Instance.Initialize(_applicationWrapper);
        }
        private void InitializeWordChartingAdapter()
        {
            // Kept in a field because Startup passes it to WordApiServiceRepository.
            _wordChartingAdapter = new WordChartingAdapter(_applicationWrapper);
        }

        private void InitializeTaskPaneManager(CustomTaskPaneCollection OtTaskPaneCollection)
        {
            // Paired with TaskPaneManager.Instance.Dispose in Shutdown.
            TaskPaneManager.Instance.Initialize(OtTaskPaneCollection,_applicationWrapper);
        }

        private void InitializeDocumentTools()
        {
            DocumentToolsAdapterFactory.Instance.Initialize(_applicationWrapper);
            // TextFormatManager here is the document-tools class selected by the using alias at
            // the top.
            TextFormatManager.Instance.Initialize(_applicationWrapper);
        }

        void ICommandRouter.NotifyLoginDialogStatus(Boolean status)
        { 
            // The explicit interface member only forwards the status to the base implementation.
            base.NotifyLoginDialogStatus(status);
        }
    }

}
