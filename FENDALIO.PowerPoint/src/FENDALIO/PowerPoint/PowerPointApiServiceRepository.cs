using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using FENDALIO.ExcelLinking.Api;
using FENDALIO.Interfaces;
using FENDALIO.IPC.ServiceModel;
using MITEZA.Localization;
using FENDALIO.PowerPointWrappers;
using FENDALIO.QuickKeys.ManageConfiguration;
using FENDALIO.Settings;
using FENDALIO.Utilities;
using MITEZA.PowerPoint;
using MITEZA.PowerPointLayoutApi;
using FENDALIO.PowerPointLinking;
using MITEZA.PowerPointLinkingApi;
using MITEZA.PowerPointCharting;
using MITEZA.EmpowerApi;

namespace FENDALIO.PowerPoint
{
    /// <summary>
    /// Provides API services for all features.
    /// </summary>
    internal class PowerPointApiServiceRepository
    {
        /// <summary>
        /// The singleton instance of the <see cref="PowerPointApiServiceRepository"/> class.
        /// </summary>
        private static PowerPointApiServiceRepository s_instance;

        /// <summary>
        /// The lock object guarding creation of the singleton instance.
        /// </summary>
        private static object syncLock = new object();

        /// <summary>
        /// The ImportAndExportInformation object instance.
        /// </summary>
        private ImportAndExportInformation _ImportAndExportInformation;

        /// <summary>
        /// The Application object instance.
        /// </summary>
        private ApplicationWrapper _application;

        /// <summary>
        /// The ExportQuickKeysToExcel object instance.
        /// </summary>
        private ExportQuickKeysToExcel _exportQuickKeysToExcel;

        /// <summary>
        /// The AutoBackupSettingsInformation object instance.
        /// </summary>
        private AutoBackupSettingsInformation _autoBackUpSettingsInfo;

        /// <summary>
        /// The quickKeyAutomationActionMap object instance.
        /// </summary>
        private PowerpointQuickKeyAutomationActionMap _quickKeyAutomationActionMap;

        /// <summary>
        /// The PowerPointChartingAdapter Object Instance
        /// </summary>
        private PowerPointChartingAdapter _powerPointChartingAdapter;

        /// <summary>
        /// The EmpowerAdapter Object Instance
        /// </summary>
        private EmpowerAdapter _empowerAdapter;

        /// <summary>
        /// Flag to store whether the repository has been initialized already.
        /// </summary>
        private bool initialized;

        /// <summary>
        /// Prevents a default instance of the <see cref="PowerPointApiServiceRepository"/> class from being created.
        /// </summary>
        private PowerPointApiServiceRepository()
        {
        }

        /// <summary>
        /// Gets a singleton instance of the <see cref="PowerPointApiServiceRepository"/> class.
        /// Clients must call <see cref="Initialize"/> after getting the instance.
        /// </summary>
        /// <value>The singleton instance of the <see cref="PowerPointApiServiceRepository"/> class.</value>
        public static PowerPointApiServiceRepository Instance
        {
            get
            {
                // Double-checked locking: the outer check avoids taking the lock once the instance
                // exists. The inner check stops two threads that both saw null from each creating
                // an instance.
                if (s_instance == null)
                {
                    lock (syncLock)
                    {
                        if (s_instance == null)
                        {
                            s_instance = new PowerPointApiServiceRepository();
                        }
                    }
                }

                return s_instance;
            }
        }

        /// <summary>
        /// Initializes the singleton instance of the repository.
        /// Instance objects must continue to be valid for the entire session.
        /// </summary>
        public void Initialize(ImportAndExportInformation ImportAndExportInformation, PowerpointQuickKeyAutomationActionMap quickKeyAutomationActionMap, ApplicationWrapper application, ExportQuickKeysToExcel ExportQuickKeysToExcel, AutoBackupSettingsInformation autoBackupSettingsInformation, PowerPointChartingAdapter powerPointChartingAdapter, EmpowerAdapter empowerAdapter)
        {
            // A second call is ignored, so objects supplied later never replace the first set.
            // Callers cannot rebind services within a session.
            if (initialized)
            {
                return;
            }

            this._quickKeyAutomationActionMap = quickKeyAutomationActionMap;
            this._ImportAndExportInformation = ImportAndExportInformation;
            this._exportQuickKeysToExcel = ExportQuickKeysToExcel;
            this._autoBackUpSettingsInfo = autoBackupSettingsInformation;
            this._powerPointChartingAdapter = powerPointChartingAdapter;
            this._empowerAdapter = empowerAdapter;
            this._application = application;
            // Set last, so the flag turns true only after every field has been assigned. Nothing
            // here stops Invoke from running before Initialize; in that case the injected fields
            // are null, and reflection on them throws and is returned as an error response.
            this.initialized = true;
        }

        /// <summary>
        /// Service invokation method.
        /// </summary>
        /// <param name="serviceName">The service name.</param>
        /// <param name="action">The method to invoke.</param>
        /// <param name="parameters">The parameters to pass to the method.</param>
        /// <returns>ApiResponse object.</returns>
        public ApiResponse Invoke(string serviceName, string action, object[] parameters)
        {
            // Service names are matched without regard to case, but with a mix of
            // invariant-culture and ordinal comparisons. For the ASCII names in
            // WellKnownServiceNames these give the same result.
            if (string.Equals(WellKnownServiceNames.CoreSettings, serviceName, StringComparison.InvariantCultureIgnoreCase))
            {
                if (string.Equals("GetQuickKeyBindingsJson", action, StringComparison.InvariantCultureIgnoreCase))
                {
                    // This is the only route through InvokeJsonReturningMethod. The method is
                    // expected to return a JSON string already, so the string is passed through
                    // without being serialized again.
                    return this.InvokeJsonReturningMethod(CoreSettings.Instance, "GetPowerPointKeyBindingsJsonForUI", parameters);
                }
                else if (string.Equals("InvalidateBindings", action, StringComparison.InvariantCultureIgnoreCase))
                {
                    return this.InvokeMethod(MITEZA.Settings.QuickKeySettings.PowerPointQuickKeyManager.Instance, "InvalidateBindings", parameters);
                }
                else if (string.Equals("UpdateQuickKeyBindings", action, StringComparison.InvariantCultureIgnoreCase))
                {
                    return this.InvokeMethod(CoreSettings.Instance, "UpdatePowerPointQuickKeyBindings", parameters);
                }
                else if (string.Equals("GetDefaultKeyBindings", action, StringComparison.InvariantCultureIgnoreCase))
                {
                    return this.InvokeMethod(MITEZA.Settings.QuickKeySettings.PowerPointQuickKeyManager.Instance, "GetDefaultKeyBindings", parameters);
                }
                else if (string.Equals("SetOfficeApplicationLanguage", action, StringComparison.InvariantCultureIgnoreCase))
                {
                    return this.InvokeMethod(CoreSettings.Instance, "SetCultureInfo", parameters);
                }

                // Actions without an alias are passed through unchanged, so any public instance
                // method of CoreSettings can be called by its exact name. The aliases above exist
                // because the public action names differ from the method names.
                return this.InvokeMethod(CoreSettings.Instance, action, parameters);
            }
            else if (string.Equals(WellKnownServiceNames.LinkManagerService, serviceName, StringComparison.InvariantCultureIgnoreCase))
            {
                ApiResponse response = new ApiResponse();

                // Exceptions here come back with Success false and no Message, unlike the other
                // services, which carry the exception text through HandleException.
                try
                {
                    if (string.Equals("GetLinkAdapter", action, StringComparison.InvariantCultureIgnoreCase))
                    {
                        response.Success = true;
                        response.ResultType = ResultType.COM;
                        response.ResultCom = new ApiPptLinkAdapter();
                    }
                    else if (string.Equals("GetLinkValidationAdapter", action, StringComparison.InvariantCultureIgnoreCase))
                    {
                        response.Success = true;
                        response.ResultType = ResultType.COM;
                        response.ResultCom = new ApiLinkValidationAdapter(ApiPptLinksManager.Instance);
                    }
                    else if (string.Equals("GetChangeSourceAdapter", action, StringComparison.InvariantCultureIgnoreCase))
                    {
                        response.Success = true;
                        response.ResultType = ResultType.COM;
                        // The false argument is passed straight to PopulateAndGetLinkDestinations.
                        // The destinations are collected once, when the adapter is created, not
                        // each time it is used.
                        response.ResultCom = new ApiChangeSourceAdapter(ApiPptLinksManager.Instance.PopulateAndGetLinkDestinations(false));
                    }
                }
                catch (Exception)
                {
                    response.Success = false;
                    response.ResultType = ResultType.COM;
                }

                return response;
            }
            else if (serviceName.Equals(WellKnownServiceNames.ImportAndExportInformation, StringComparison.OrdinalIgnoreCase))
            {
                // Only these two action names are routed. Any other action leaves this branch and
                // gets the service-not-found response, even though the service name matched.
                if (action.Equals("SetImportInformation", StringComparison.OrdinalIgnoreCase))
                {
                    return this.InvokeMethod(this._ImportAndExportInformation, action, parameters);
                }

                if (action.Equals("SetExportInformation", StringComparison.OrdinalIgnoreCase))
                {
                    return this.InvokeMethod(this._ImportAndExportInformation, action, parameters);
                }
            }
            else if (serviceName.Equals(WellKnownServiceNames.PresentationTools, StringComparison.InvariantCultureIgnoreCase))
            {
                // This match is case-sensitive and ordinal, unlike the case-insensitive service
                // name match above it. Other casings of the action fall through to reflection,
                // which looks it up as a method name on a disposable adapter.
                if (action.Equals("GetPresentationToolsAdapter"))
                {
                    return new ApiResponse
                    {
                        Success = true,
                        ResultType = ResultType.COM,
                        ResultCom = new PresentationToolsAdapter(_application)
                    };
                }
                // Any action other than GetPresentationToolsAdapter runs on a fresh adapter that
                // is disposed as soon as the call returns. A COM result taken from it may
                // therefore outlive its adapter, while the GetPresentationToolsAdapter branch
                // hands out an adapter that is never disposed here.
                using(PresentationToolsAdapter ptAdapter = new PresentationToolsAdapter(_application))
                {
                    return this.InvokeMethod(ptAdapter, action, parameters);
                }
            }
            else if (serviceName.Equals(WellKnownServiceNames.ExportQuickKeysToExcel, StringComparison.OrdinalIgnoreCase))
            {
                // These services forward the action name unchanged as the method name on the
                // object supplied to Initialize.
                return this.InvokeMethod(this._exportQuickKeysToExcel, action, parameters);
            }
            else if (serviceName.Equals(WellKnownServiceNames.AutoBackupSettingsInformation, StringComparison.OrdinalIgnoreCase))
            {
                return this.InvokeMethod(this._autoBackUpSettingsInfo, action, parameters);
            }
            else if (serviceName.Equals(WellKnownServiceNames.QuickKeyAutomationActionMap, StringComparison.OrdinalIgnoreCase))
            {
                return this.InvokeMethod(this._quickKeyAutomationActionMap, action, parameters);
            }
            else if (string.Equals(WellKnownServiceNames.PowerPointChartingAdapter, serviceName, StringComparison.InvariantCultureIgnoreCase))
            {
                return this.InvokeMethod(this._powerPointChartingAdapter, action, parameters);
            }
            else if (serviceName.Equals(WellKnownServiceNames.EmpowerAdapter, StringComparison.OrdinalIgnoreCase))
            {
                return this.InvokeMethod(this._empowerAdapter, action, parameters);
            }

            // Reached for unknown service names and for ImportAndExportInformation actions that
            // were not routed. Either way the message names only the service.
            return this.HandleException(new NotSupportedException(string.Format(CultureInfo.CurrentCulture, ResourceStrings.API_ServiceNotFound, serviceName)));
        }

        /// <summary>
        /// Invokes a method which has a string result.
        /// </summary>
        /// <param name="obj">The object to invoke the method on.</param>
        /// <param name="action">The method to invoke.</param>
        /// <param name="parameters">The parameters to pass to the method.</param>
        /// <returns>ApiResponse object with string result.</returns>
        private ApiResponse InvokeJsonReturningMethod(object obj, string action, object[] parameters)
        {
            // Setup the mask which specifies how the method will find the call
            BindingFlags mask = BindingFlags.Instance | BindingFlags.Public;
            try
            {
                // Get the method based on the specified action
                MethodInfo methodInfo = obj.GetType().GetMethod(action, mask);
                if (methodInfo == null)
                {
                    throw new NotSupportedException(string.Format(CultureInfo.CurrentCulture, ResourceStrings.API_MethodNotFound, action));
                }

                // Call the method with the specified parameters
                string jsonResult = methodInfo.Invoke(obj, parameters) as string;

                // Return the result wrapped in an ApiResponse object
                return new ApiResponse
                {
                    Success = true,
                    Message = null,
                    ResultJson = jsonResult,
                    ResultCom = null,
                    ResultType = ResultType.JSON
                };
            }
            catch (Exception ex)
            {
                // Errors never escape to the caller. Every failure becomes a response with Success
                // false and the exception message.
                return this.HandleException(ex);
            }
        }

        /// <summary>
        /// Invokes a generic method which could return JSON or COM.
        /// </summary>
        /// <param name="obj">The object instance to operate on.</param>
        /// <param name="action">The name of the action to invoke.</param>
        /// <param name="parameters">The parameters to pass to the action.</param>
        /// <returns>ApiResponse object with specified result type and message.</returns>
        private ApiResponse InvokeMethod(object obj, string action, object[] parameters)
        {
            // Setup the mask which specifies how the method will find the call
            BindingFlags mask = BindingFlags.Instance | BindingFlags.Public;
            try
            {
                // Get the method based on the specified action
                MethodInfo methodInfo = obj.GetType().GetMethod(action, mask);
                // GetMethod with a name alone throws AmbiguousMatchException when the type has
                // overloads. That exception is caught below and returned as an error response.
                if (methodInfo == null)
                {
                    throw new NotSupportedException(string.Format(CultureInfo.CurrentCulture, ResourceStrings.API_MethodNotFound, action));
                }

                // Call the method with the specified parameters
                object result = methodInfo.Invoke(obj, parameters);
                // A null result is reported as COM, so void methods and methods returning null
                // come back with ResultCom null rather than a serialized JSON null. Any non-COM
                // object, including strings and numbers, goes through JsonUtilities.ToJson.
                ResultType resultType = result != null && !Marshal.IsComObject(result) ? ResultType.JSON : ResultType.COM;

                // Return the result wrapped in an ApiResponse object
                return new ApiResponse
                {
                    Success = true,
                    Message = null,
                    ResultType = resultType,
                    ResultJson = resultType == ResultType.JSON ? JsonUtilities.ToJson(result, true, false) : null,
                    ResultCom = resultType == ResultType.COM ? result : null
                };
            }
            catch (Exception ex)
            {
                return this.HandleException(ex);
            }
        }

        /// <summary>
        /// Handles the exception by returning an error response.
        /// </summary>
        /// <param name="ex">The exception.</param>
        /// <returns>ApiResponse object.</returns>
        private ApiResponse HandleException(Exception ex)
        {
            // Return a response that carries the exception message
            return new ApiResponse
            {
                Success = false,
                Message = ex.Message,
                ResultCom = null,
                ResultJson = null
            };
        }

        /// <summary>
        /// Well-known services that can be invoked via the API (not a Unity Injection Pattern)
        /// </summary>
        private static class WellKnownServiceNames
        {
            /// <summary>
            /// The Service Name of the Link Manager Parent
            /// </summary>
            public const string LinkManagerService = "LinkManager";

            /// <summary>
            /// The Service Name of the Core Settings Manager
            /// </summary>
            public const string CoreSettings = "CoreSettings";

            /// <summary>
            /// The Service Name of the ImportAndExportInformation
            /// </summary>
            public const string ImportAndExportInformation = "ImportAndExportInformation";

            /// <summary>
            /// The Service Name of the PresentationTools
            /// </summary>
            public const string PresentationTools = "PresentationTools";

            /// <summary>
            /// The Service Name of the ExportQuickKeysToExcel
            /// </summary>
            public const string ExportQuickKeysToExcel = "ExportQuickKeysToExcel";

            /// <summary>
            /// The Service Name of the AutoBackupSettingsInformation
            /// </summary>
            public const string AutoBackupSettingsInformation = "AutoBackupSettingsInformation";

            /// <summary>
            /// The Service Name of the quickKeyAutomationActionMap
            /// </summary>
            public const string QuickKeyAutomationActionMap = "QuickKeyAutomationActionMap";

            /// <summary>
            /// The Service Name of the PowerPoint ChartingAdapter
            /// </summary>
            public const string PowerPointChartingAdapter = "ChartingAdapter";
            /// <summary>
            /// The Service Name of the EmpowerAdapter
            /// </summary>
            public const string EmpowerAdapter = "EmpowerAdapter";
        }
    }
}
