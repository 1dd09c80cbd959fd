using System;
using System.Net;
using System.Runtime.InteropServices;
using System.Threading;
using Microsoft.Practices.ServiceLocation;
using MITEZA.Localization;
using FENDALIO.Logging;
using WELRINIX.Clients.Office.Common.Security;
using FENDALIO.Settings;
using FENDALIO.UIHelper;
using FENDALIO.Utilities.Helper;
using FENDALIO.UsageTracking;

namespace MITEZA.OfficeAutomation
{
    /// <summary>
    /// Contains all of the supported APIs which are exposed via the Shared Portal Lib Ribbons.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public abstract class OfficeApi
    {
        /// <summary>
        /// Last login state this object has handled. TokenAcquired compares it with CoreSettings to
        /// run login or logout steps only on a change.
        /// </summary>
        protected bool IsLoggedIn;
        bool _isLoginDialogOpen;
        protected int userID;
        protected string userIP;
        /// <summary>
        /// Read as milliseconds and sent once as the startup-time usage event; it stays unsent
        /// while it is null.
        /// </summary>
        public static long? StartupTimeInMilliseconds = null;
        public static bool HasStartupTimeBeenTracked = false;

        /// <summary>
        /// Gets the name of the production Telemetry server configuration.
        /// </summary>
        /// <returns>The configuration name.</returns>
        public abstract string GetConfigurationName();

        /// <summary>
        /// Gets the URI of the production Telemetry server.
        /// </summary>
        /// <returns>The server URI.</returns>
        public abstract Uri GetLoggingServiceUri();

        #region Construct and Login

        /// <summary>
        /// Initializes a new instance of the OfficeApi class and sets the security protocols for outgoing requests.
        /// </summary>
        public OfficeApi()
        {
            InitializeTLS();
        }

        /// <summary>
        /// Ribbon adds the access token to the tokenAcquired event in a custom ribbon class,
        /// it initializes the SecurityProvider in the FENDALIO.Settings class which is used by other OLDI
        /// offerings to manage token authentication and session handling for the entire application.
        /// </summary>
        /// <param name="sender">The emitting object of a ribbon that contains the security provider needed for the FENDALIO Settings to store.</param>
        /// <param name="e">Unused.</param>
        protected void TokenAcquired(object sender, EventArgs e)
        {
            // Any other sender skips the token handling but still goes through the login-state
            // check below.
            if (sender is SecurityProvider)
            {
                var securityProvider = (SecurityProvider)sender;

                if (securityProvider.AccessToken != null)
                {
                    CoreSettings.Instance.SecurityProvider = securityProvider;
                    Logger.Default.Info("MELMEFEN Pro Access Token Exists");
                    ReInitializeUsageTracking(securityProvider);
                }
                else
                {
                    Logger.Default.Info("MELMEFEN Pro Access Token is null");
                }
                
                Logger.Default.Info(string.Format("MELMEFEN Access Token exists: {0}",
                    !string.IsNullOrEmpty(CoreSettings.Instance.MelmefenAccessToken)));
            }

            // Only a change of state triggers work, so repeated token events while logged in do
            // not run the login steps again.
            if (IsLoggedIn != CoreSettings.Instance.IsLoggedIn)
            {
                IsLoggedIn = CoreSettings.Instance.IsLoggedIn;

                // Posted to the UI thread without waiting, so ExecuteCommandOnLogin below can
                // start before the culture reset and the logout hook run.
                MainUiThreadInvoker.Default.BeginInvoke(() =>
                {
                    // Regardless of loggedIn/loggedout status, clear the culture info
                    // as we want to fallback to the default language.
                    CoreSettings.Instance.SetCultureInfo(string.Empty);

                    if (!CoreSettings.Instance.IsLoggedIn)
                    {
                        ExecuteOnLogout();
                    }
                });

                ExecuteCommandOnLogin();
            }

            // Checks both the cached flag and the live setting, so startup time is recorded only
            // while logged in.
            if (!HasStartupTimeBeenTracked && IsLoggedIn && CoreSettings.Instance.IsLoggedIn)
            {
                AddinStartupTimeUsageTracking();
            }

        }
        /// <summary>
        /// Static, so every OfficeApi instance in the process shares one lock over the login steps.
        /// </summary>
        private static readonly object _loginSyncLock = new object();
        private void ExecuteCommandOnLogin()
        {
            lock (_loginSyncLock)
            {
                // While the login dialog is open, the full login sequence is held back.
                // NotifyLoginDialogStatus calls this method again when the dialog state changes.
                if (!_isLoginDialogOpen)
                {
                    if (IsLoggedIn)
                    {
                        InvalidateKeyBindings();

                        CoreSettings.Instance.ClearCachedData();

                        // This order sets up usage tracking before the later steps. The base
                        // versions of several of these steps throw NotImplementedException, so a
                        // derived class must override each one it reaches.
                        MainUiThreadInvoker.Default.BeginInvoke(() =>
                        {
                            ResumeCommandExecution();
                            ReInitializeUsageTracking();
                            EnsureMELMEFENInitializedOnLogin();
                            SendEmpowerAuthentication();
                            InitializeTraceTaskPane();
                            CheckEmpowerCustomization();
                            CheckNewClassicMELMEFENUserLogin();
                            InvokeImportLatestAutobackup();
                            AddinStartupTimeUsageTracking();
                            ExecuteOnLogin();
                        });
                    }
                    else
                    {
                        UnregisterEmpowerAuthentication();
                        ResetResumeCommand();
                    }
                }
                else
                {
                    // capture the usage tracking for failed login
                    if (IsLoggedIn)
                    {
                        MainUiThreadInvoker.Default.BeginInvoke(() =>
                        {
                            ReInitializeUsageTracking();
                            LoginUsageTracking();
                            AddinStartupTimeUsageTracking();
                        });
                    }
                }
            }

        }
        private void AddinStartupTimeUsageTracking()
        {
            if (!HasStartupTimeBeenTracked)
            {
                // Converts the long through its text form, so a value that does not fit in an int,
                // or a null, is simply skipped.
                if (int.TryParse(StartupTimeInMilliseconds?.ToString(), out int initTime))
                {
                    UsageTrackingToken token = FENDALIO.UsageTracking.UsageTracking.EnableUsageTracking(
                           "OfficeToolsStartupTime", "PERFORMANCE", true);
                    token.TotalDuration = initTime;
                    try
                    {
                        if (RegistryOfficeSettings.Default.IsLoggingPerformanceStatistics)
                        {
                            Logger.Default.Info($"[Performance Log] Uploading UsageTracking details: OfficeToolsStartupTime [{initTime} ms]");
                        }
                        FENDALIO.UsageTracking.UsageTracking.TrackSuccess(token);
                        // Set only after TrackSuccess returns, so a failed upload is tried again
                        // on the next login event.
                        HasStartupTimeBeenTracked = true;
                    }
                    catch
                    {
                        Logger.Default.Error("Error tracking startup ");
                    }
                    finally
                    {
                        token = null;
                    }
                }
            }
        }
        protected virtual void EnsureMELMEFENInitializedOnLogin() {}

        /// <summary>
        /// Allows for custom ribbon actions to execute after successfully logging in.
        /// </summary>
        protected virtual void ExecuteOnLogin() { }

        /// <summary>
        /// Allows for custom ribbon actions to execute after successfully logging out.
        /// </summary>
        protected virtual void ExecuteOnLogout() { }

        /// <summary>
        /// Initializes the usage tracking if it has not been started, or re-initializes it
        /// when it was started for the anonymous user.
        /// </summary>
        private void ReInitializeUsageTracking(SecurityProvider securityProvider = null)
        {
            // Restarts only when tracking runs under the anonymous KOU, so events from before
            // login are not linked to the real user.
            if (!FENDALIO.UsageTracking.UsageTracking.Instance.IsStarted)
            {
                InitializeUsageTracking(securityProvider);
                Logger.Default.Info($"Initializing UT process using KOU = {FENDALIO.UsageTracking.UsageTracking.Instance.KOU}");
            }
            else if (FENDALIO.UsageTracking.UsageTracking.Instance.KOU == Constants.ANONYMOUS_USER_KOU)
            {
                FENDALIO.UsageTracking.UsageTracking.Instance.Shutdown();
                InitializeUsageTracking(securityProvider);
                Logger.Default.Info($"Re-initializing UT process using KOU = {FENDALIO.UsageTracking.UsageTracking.Instance.KOU}");
            }
        }

        /// <summary>
        /// Allows for custom ribbon actions call empower authentication.
        /// </summary>
        protected virtual void SendEmpowerAuthentication()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Invokes import latest autobackup action.
        /// </summary>
        protected virtual void InvokeImportLatestAutobackup()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Allows for custom Trace side ribbon action to initialize trace task pane on logIn.
        /// </summary>
        protected virtual void InitializeTraceTaskPane()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Allows for custom Trace side ribbon action to call database calls.
        /// </summary>
        protected virtual void CheckEmpowerCustomization()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Allows for custom ribbon actions to unregister empower authentication.
        /// </summary>
        protected virtual void UnregisterEmpowerAuthentication()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Allows for custom ribbon actions to login usage tracking for failed login.
        /// </summary>
        protected virtual void LoginUsageTracking()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Initializes the usage tracking.
        /// </summary>
        protected virtual void InitializeUsageTracking(SecurityProvider secProvider = null)
        {
            var profile = CoreSettings.Instance.CurrentUserProfile;
            // Without a profile, the anonymous KOU and IP are used, and ReInitializeUsageTracking
            // will restart tracking once a real profile exists.
            if (profile is null)
            {
                userID = Constants.ANONYMOUS_USER_KOU;
                userIP = Constants.ANONYMOUS_USER_CLIENT_IP;
                Logger.Default.Error($"Error in Initializing UT process : {ResourceStrings.ErrorCreatingUserProfile} Using KOU = {userID}");
            }
            else
            {
                userID = profile.KeyOnlineUser;
                userIP = profile.ClientIPAddress;
            }

            FENDALIO.UsageTracking.UsageTracking.Instance.LoggingServiceUri = GetLoggingServiceUri();
            FENDALIO.UsageTracking.UsageTracking.Instance.ConfigurationName = GetConfigurationName();

            // A null secProvider falls back to the SecurityProvider from the service locator.
            var ssp = secProvider ?? ServiceLocator.Current.GetInstance<SecurityProvider>();

            FENDALIO.UsageTracking.UsageTracking.Instance.AccessToken = ssp.AccessToken;
            FENDALIO.UsageTracking.UsageTracking.Instance.LoggingServiceWebProxy = ssp.DefaultProxy;
            Logger.Default.Info("DefaultProxy: " + ssp.DefaultProxy);


            // Replaces the synchronization context of the calling thread, which is the UI thread
            // when reached from the login sequence, only while the logger is set, then restores it.
            var previousContext = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
            try
            {
                FENDALIO.UsageTracking.UsageTracking.Instance.Logger = Logger.Default;
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(previousContext);
            }
        }
        public void NotifyLoginDialogStatus(bool status)
        {
            // Not taken under _loginSyncLock, but the check in ExecuteCommandOnLogin reads it
            // under the lock.
            _isLoginDialogOpen = status;
            ExecuteCommandOnLogin();
        }

        /// <summary>
        /// Resets the resume command after click login dialog close.
        /// </summary>
        protected virtual void ResetResumeCommand()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Resume the execution of command after successful login.
        /// </summary>
        protected virtual void ResumeCommandExecution()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Invalidates the Custom KeyBindings for the office application.
        /// </summary>
        protected virtual void InvalidateKeyBindings()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Check if user is already in cache, else update UserContainsClassicMELMEFEN value
        /// </summary>
        private void CheckNewClassicMELMEFENUserLogin()
        {
            var profile = CoreSettings.Instance.CurrentUserProfile;
            if (!(profile is null))
            {
                bool IsClassicMELMEFENUserInCache = CoreSettings.Instance.ClassicMELMEFENUsersCachedDic.ContainsKey(profile.KeyOnlineUser);
                UpdateClassicMELMEFENUserStatus(IsClassicMELMEFENUserInCache);
            }
        }

        /// <summary>
        /// Updates the ClassicMELMEFEN User status.
        /// </summary>
        protected virtual void UpdateClassicMELMEFENUserStatus(bool value)
        {
            // Implementation to be written in the derived instance
        }

        /// <summary>
        /// Enables the TLS 1.2 protocol for all outgoing http requests.
        /// </summary>
        private void InitializeTLS()
        {
            // Assigns the value rather than adding to it, so every other protocol is turned off
            // for the whole process.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
        }
        #endregion
    }
}
