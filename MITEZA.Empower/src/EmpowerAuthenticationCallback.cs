/*
 * Counts Empower's requests for an authentication token and answers each one, up to a limit, by
 * sending a fresh token through EmpowerAuthenticationHelper. Initialize must run first, because it
 * stores the application used for every send and clears the counter and flags. Once the limit is
 * passed, it unregisters itself, marks Empower as not initialized and shows a failure toast on the
 * UI thread.
 */
using FENDALIO.Interfaces.Empower;
using FENDALIO.Logging;
using FENDALIO.Notification.ToastNotification;
using FENDALIO.PowerPointWrappers;
using FENDALIO.UIHelper;
using MITEZA.Localization;
using MITEZA.SharedSettings;

namespace MITEZA.Empower
{
    public class EmpowerAuthenticationCallback : IAuthenticationCallback
    {
        private static readonly object _syncLock = new object();
        private static readonly int MAX_AUTHENTICATION_RETRY_COUNT = 10;

        private static EmpowerAuthenticationCallback _instance;
        private ApplicationWrapper _app;

        /// <summary>
        /// Static, and cleared only by Initialize and by the error branch, so it counts every token
        /// request since then.
        /// </summary>
        private static int _authenticationRetryCount;

        public static EmpowerAuthenticationCallback Instance
        {
            get
            {
                if (_instance == null)
                {
                    lock (_syncLock)
                    {
                        if (_instance == null)
                        {
                            _instance = new EmpowerAuthenticationCallback();
                        }
                    }
                }
                return _instance;
            }
        }

        public void Initialize(ApplicationWrapper app)
        {
            IsAuthenticated = false;
            IsAuthenticationCallbackRegistered = false;
            _app = app;
            _authenticationRetryCount = 0;

            //Reset Group values
            SharedSettingsManager.Instance.ResetCachedGroups();
        }

        public bool IsAuthenticated { get; set; }

        public bool IsAuthenticationCallbackRegistered { get; set; }

        public void AuthenticationTokenRequired()
        {
            // The limit is 10 and the count starts at 0, so tokens are sent while the count is 0
            // through 10. That makes 11 sends, and the 12th request takes the error branch.
            if (_authenticationRetryCount <= MAX_AUTHENTICATION_RETRY_COUNT)
            {
                EmpowerAuthenticationHelper.SendAuthenticationToken(_app);
                _authenticationRetryCount++;
            }
            else
            {
                //Error States
                if (IsAuthenticationCallbackRegistered)
                {
                    EmpowerAuthenticationHelper.UnregisterAuthenticationCallback(_app);
                }

                // Clearing these makes IsEmpowerReady false until Empower reports initialization
                // again.
                EmpowerInitializedCallback.Instance.EmpowerInitialized = false;
                IsAuthenticated = false;
                _authenticationRetryCount = 0;

                MainUiThreadInvoker.Default.BeginInvoke(() =>
                {
                    ToastNotificationManager.Instance.Show(ResourceStrings.EmpowerAuthenticationErrorMessage, FENDALIO.Interfaces.ToastNotificationType.Failure);
                });
            }
        }
    }
}
