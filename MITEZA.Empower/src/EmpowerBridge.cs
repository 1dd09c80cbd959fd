/*
 * Locates the Empower COM add-in among PowerPoint's add-ins, obtains its interop object and
 * forwards calls to it. Each instance owns one interop reference, which Dispose releases, so
 * callers create a bridge per operation inside a using block. Methods that exist only in Empower
 * 20.10 and later check the version setting and do nothing on older versions. A few calls are
 * adapted: allowed formats are cached through EmpowerAllowedFormatsCallback, and the edition is
 * fixed for older versions.
 */
using FENDALIO.ComWrappers;
using FENDALIO.Interfaces.Empower;
using FENDALIO.Logging;
using FENDALIO.PowerPointWrappers;
using FENDALIO.Settings;
using System;
using System.Reflection;
using System.Runtime.InteropServices;

namespace MITEZA.Empower
{
    /// <summary>
    /// Used to send messages to Empower Slides through Interop commands.
    /// </summary>
    public class EmpowerBridge : IEmpowerSlidesInterop, IDisposable
    {
        /// <summary>
        /// Compared case-insensitively with each add-in's Guid.
        /// </summary>
        private static readonly string MIO_EMPOWER_GUID = "{A6EAC3D6-1940-4212-A97F-D6CBD7628C9C}";
        /// <summary>
        /// Null when the add-in was not found, retrieval failed, the parameterless constructor was
        /// used, or Dispose has run. IsEnabled reports this.
        /// </summary>
        private IEmpowerSlidesInterop _interop;

        /// <summary>
        /// Parameterless constructor to support back compat for Slides V1 Customization
        /// </summary>
        public EmpowerBridge()
        {
        }

        /// <summary>
        /// The add-in lookup runs on every construction, so each bridge makes its own COM calls.
        /// </summary>
        public EmpowerBridge(ApplicationWrapper app)
        {
            _interop = GetEmpowerInterop(app);
        }

        /// <summary>
        /// Forwarding methods use the interop directly, so callers check this first, as
        /// UnregisterAuthenticationCallback and Initialized do.
        /// </summary>
        public bool IsEnabled
        {
            get { return _interop != null; }
        }

        /// <summary>
        /// <see cref="FENDALIO.Interfaces.Empower.IEmpowerSlidesInterop.RegisterRibbonStateCallback(FENDALIO.Interfaces.Empower.IRibbonStateCallback)"/>
        /// </summary>
        /// <param name="callback"></param>
        public void RegisterRibbonStateCallback(IRibbonStateCallback callback)
        {
            _interop.RegisterRibbonStateCallback(callback);
        }

        /// <summary>
        /// <see cref="FENDALIO.Interfaces.Empower.IEmpowerSlidesInterop.UnregisterRibbonStateCallback(FENDALIO.Interfaces.Empower.IRibbonStateCallback)"/>
        /// </summary>
        /// <param name="callback"></param>
        public void UnregisterRibbonStateCallback(IRibbonStateCallback callback)
        {
            _interop.UnregisterRibbonStateCallback(callback);
        }

        /// <summary>
        /// <see cref="FENDALIO.Interfaces.Empower.IEmpowerSlidesInterop.OpenLibrary"/>
        /// </summary>
        /// <param name="libraryView"></param>
        public void OpenLibrary(LibraryView libraryView)
        {
            _interop.OpenLibrary(libraryView);
        }

        /// <summary>
        /// <see cref="FENDALIO.Interfaces.Empower.IEmpowerSlidesInterop.OpenCdCheck"/>
        /// </summary>
        public void OpenCdCheck()
        {
            _interop.OpenCdCheck();
        }

        /// <summary>
        /// <see cref="FENDALIO.Interfaces.Empower.IEmpowerSlidesInterop.OpenAgenda"/>
        /// </summary>
        public void OpenAgenda()
        {
            _interop.OpenAgenda();
        }

        /// <summary>
        /// <see cref="FENDALIO.Interfaces.Empower.IEmpowerSlidesInterop.OpenCustomizing"/>
        /// </summary>
        public void OpenCustomizing()
        {
            _interop.OpenCustomizing();
        }

        /// <summary>
        /// <see cref="FENDALIO.Interfaces.Empower.IEmpowerSlidesInterop.GetEmpowerAllowedFormats"/>
        /// </summary>
        public string GetEmpowerAllowedFormats()
        {
            // For 20.10 and later, return the cached value
            if (CoreSettings.Instance.IsEmpowerVersion20_10_OrLater)
            {
                // On 20.10 and later, the formats arrive asynchronously. A null cache starts a
                // request, and the fall-through call to GetAllowedFormats then returns null, so
                // this call yields null. A later call returns the value once SendResult has stored
                // it. EmpowerRibbonStateCallback.AllowedFormatsChanged clears the cache to null,
                // which starts the cycle again.
                if (EmpowerAllowedFormatsCallback.Instance.EmpowerAllowedFormats != null)
                {
                    return EmpowerAllowedFormatsCallback.Instance.EmpowerAllowedFormats;
                }
                else
                {
                    // Request the latest value
                    GetAllowedFormats(EmpowerAllowedFormatsCallback.Instance);
                }
            }
            // For 20.7 and prior, call GetAllowedFormats directly and return the result.
            return GetAllowedFormats();
        }

        /// <summary>
        /// <see cref="FENDALIO.Interfaces.Empower.IEmpowerSlidesInterop.GetAllowedFormats()"/>
        /// </summary>
        public string GetAllowedFormats()
        {
            // This function is deprecated in 20.10 and later, and returns null.
            if (CoreSettings.Instance.IsEmpowerVersion20_10_OrLater)
            {
                return null;
            }
            // Reached only on versions before 20.10, where the interop returns the formats
            // synchronously.
            return _interop.GetAllowedFormats();
        }

        /// <summary>
        /// <see cref="FENDALIO.Interfaces.Empower.IEmpowerSlidesInterop.GetAllowedFormats(FENDALIO.Interfaces.Empower.IGetAllowedFormatsCallback)"/>
        /// </summary>
        public void GetAllowedFormats(IGetAllowedFormatsCallback callback)
        {
            // Not version-gated. GetEmpowerAllowedFormats calls it only on 20.10 and later.
            _interop.GetAllowedFormats(callback);
        }

        /// <summary>
        /// <see cref="FENDALIO.Interfaces.Empower.IEmpowerSlidesInterop.RegisterInitializedCallback(FENDALIO.Interfaces.Empower.IInitializedCallback)"/>
        /// </summary>
        public void RegisterInitializedCallback(IInitializedCallback callback)
        {
            _interop.RegisterInitializedCallback(callback);
        }

        /// <summary>
        /// <see cref="FENDALIO.Interfaces.Empower.IEmpowerSlidesInterop.UnregisterInitializedCallback(FENDALIO.Interfaces.Empower.IInitializedCallback)"/>
        /// </summary>
        /// <param name="callback"></param>
        public void UnregisterInitializedCallback(IInitializedCallback callback)
        {
            _interop.UnregisterInitializedCallback(callback);
        }

        /// <summary>
        /// <see cref="FENDALIO.Interfaces.Empower.IEmpowerSlidesInterop.IsInitialized"/>
        /// </summary>
        /// <returns></returns>
        public bool IsInitialized()
        {
            return _interop.IsInitialized();
        }

        /// <summary>
        /// <see cref="IEmpowerSlidesInterop.GetEdition"/>
        /// </summary>
        public Edition GetEdition()
        {
            if (CoreSettings.Instance.IsEmpowerVersion20_10_OrLater)
            {
                return _interop.GetEdition();
            }
            else
            {
                // 20.7 and earlier only had the Enterprise Edition
                return Edition.Enterprise;
            }
        }

        public void Dispose()
        {
            if (_interop != null)
            {
                // Setting the field to null makes a second Dispose do nothing and makes IsEnabled
                // false afterwards.
                _interop.SafeComRelease();
                _interop = null;
            }
        }

        private IEmpowerSlidesInterop GetEmpowerInterop(ApplicationWrapper app)
        {
            IEmpowerSlidesInterop interop = null;
            // Both the collection and each add-in wrapper are disposed within the loop.
            using (COMAddIns comAddIns = app.COMAddIns)
            {
                foreach (COMAddIn comAddIn in comAddIns)
                {
                    // Each add-in wrapper is disposed after its check, whether or not it matched.
                    // If several add-ins match, the last match decides the result.
                    using (comAddIn)
                    {
                        //Look for MIO Empower addin using its GUID string
                        if (String.Equals(comAddIn.Guid, MIO_EMPOWER_GUID, StringComparison.InvariantCultureIgnoreCase))
                        {
                            object comObject = null;
                            try
                            {
                                comObject = comAddIn.Object;
                                // The add-in's Object is late-bound, so the connection method is
                                // invoked by name through reflection and the result is cast to the
                                // interface. A result of another type becomes null.
                                interop = comObject.GetType().InvokeMember("GetSlidesV1InteropConnection", BindingFlags.InvokeMethod, null, comObject, null) as IEmpowerSlidesInterop;
                                if (comObject == null || interop == null)
                                {
                                    //This is a serious enough problem to log as error.
                                    Logger.Default.Error("MIO Empower addin found, but interop returned as null");
                                }
                            }
                            catch (Exception e)
                            {
                                Logger.Default.Error(e, "MIO Empower addin found, but could not retrieve interop.");
                            }
                            finally
                            {
                                // The add-in's Object is released whether or not the call
                                // succeeded. Only the interop obtained from it is kept.
                                if (comObject != null)
                                {
                                    comObject.SafeComRelease();
                                    comObject = null;
                                }
                            }
                        }
                    }
                }
            }
            // Logged for every null result, including an add-in that was found but whose interop
            // could not be obtained.
            if (interop == null)
            {
                Logger.Default.Error("MIO Empower addin not found.");
            }
            return interop;
        }

        /// <summary>
        /// This method and the ones after it exist only from 20.10 on. On older versions, each
        /// returns without calling the interop, so the passed callbacks are not invoked through
        /// this bridge.
        /// </summary>
        public void RegisterAuthenticationCallback(IAuthenticationCallback callback)
        {
            if (CoreSettings.Instance.IsEmpowerVersion20_10_OrLater)
            {
                _interop.RegisterAuthenticationCallback(callback);
            }
        }

        public void UnregisterAuthenticationCallback(IAuthenticationCallback callback)
        {
            if (CoreSettings.Instance.IsEmpowerVersion20_10_OrLater)
            {
                _interop.UnregisterAuthenticationCallback(callback);
            }
        }

        /// <summary>
        /// Used by EmpowerAuthenticationHelper. forceReauthenticate is true when the user's groups
        /// changed.
        /// </summary>
        public void SetAuthenticationToken(string token, bool forceReauthenticate)
        {
            if (CoreSettings.Instance.IsEmpowerVersion20_10_OrLater)
            {
                _interop.SetAuthenticationToken(token, forceReauthenticate);
            }
        }

        public void OpenPresentationSettings()
        {
            if (CoreSettings.Instance.IsEmpowerVersion20_10_OrLater)
            {
                _interop.OpenPresentationSettings();
            }
        }

        public void CheckForUpdates()
        {
            if (CoreSettings.Instance.IsEmpowerVersion20_10_OrLater)
            {
                _interop.CheckForUpdates();
            }
        }

        public void RegisterUpdateNotificationCallback(IUpdateNotificationCallback callback)
        {
            if (CoreSettings.Instance.IsEmpowerVersion20_10_OrLater)
            {
                _interop.RegisterUpdateNotificationCallback(callback);
            }
        }

        public void UnregisterUpdateNotificationCallback(IUpdateNotificationCallback callback)
        {
            if (CoreSettings.Instance.IsEmpowerVersion20_10_OrLater)
            {
                _interop.UnregisterUpdateNotificationCallback(callback);
            }
        }

        public void SetUpdateNotificationMode(UpdateNotificationMode updateNotificationMode)
        {
            if (CoreSettings.Instance.IsEmpowerVersion20_10_OrLater)
            {
                _interop.SetUpdateNotificationMode(updateNotificationMode);
            }
        }

        /// <summary>
        /// The result arrives later through the callback, not as a return value. On older versions,
        /// no call is made, so the callback is not run.
        /// </summary>
        public void GetUpdateNotificationMode(IGetUpdateNotificationModeCallback callback)
        {
            if (CoreSettings.Instance.IsEmpowerVersion20_10_OrLater)
            {
                _interop.GetUpdateNotificationMode(callback);
            }
        }

        public void StartSave()
        {
            if (CoreSettings.Instance.IsEmpowerVersion20_10_OrLater)
            {
                _interop.StartSave();
            }
        }

        public bool IsEmpowerReady()
        {
            // Checked left to right. IsEnabled comes first, so IsInitialized is never called on a
            // null interop, and the flag set by EmpowerInitializedCallback.Initialized avoids the
            // COM call until Empower has reported in.
            return IsEnabled && EmpowerInitializedCallback.Instance.EmpowerInitialized && IsInitialized();
        }

        /// <summary>
        /// EmpowerInitializedCallback passes an EmpowerCdAdminCallback here, which stores the
        /// result and invalidates the ribbon.
        /// </summary>
        public void GetIsCurrentUserCdAdmin(IGetIsCurrentUserCdAdminCallback callback)
        {
            if (CoreSettings.Instance.IsEmpowerVersion20_10_OrLater)
            {
                _interop.GetIsCurrentUserCdAdmin(callback);
            }
        }
    }
}
