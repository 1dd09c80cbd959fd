using System;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;
using FENDALIO.ExcelLinking.Api;
using FENDALIO.IPC.ServiceModel;
using FENDALIO.QuickKeys.ManageConfiguration;
using FENDALIO.Settings;
using FENDALIO.Utilities;
using FENDALIO.WordLinking;
using FENDALIO.WordWrappers;
using MITEZA.WordLinkingApi;
using MITEZA.WordCharting;
using MITEZA.Localization;
using MITEZA.Settings.QuickKeySettings;

namespace FENDALIO.Word
{
    /// <summary>
    /// Client side api wrapper that maps client api requests to server api (MITEZA)
    /// </summary>
    internal class WordApiServiceRepository
    {
        /// <summary>
        /// The s_instance.
        /// </summary>
        private static WordApiServiceRepository s_instance;

        /// <summary>
        /// The import and export information.
        /// </summary>
        private ImportAndExportInformation _ImportAndExportInformation;

        /// <summary>
        /// The export quick keys to excel.
        /// </summary>
        private ExportQuickKeysToExcel _exportQuickKeysToExcel;

        /// <summary>
        /// The auto back up settings info.
        /// </summary>
        private AutoBackupSettingsInformation _autoBackUpSettingsInfo;

        /// <summary>
        /// The word charting adapter.
        /// </summary>
        private WordChartingAdapter _wordChartingAdapter;

        /// <summary>
        /// The _application.
        /// </summary>
        private ApplicationWrapper _application;

        /// <summary>
        /// The initialized.
        /// </summary>
        private bool initialized = false;

        /// <summary>
        /// The sync lock.
        /// </summary>
        private static object syncLock = new object();

        /// <summary>
        /// Prevents a default instance of the <see cref="WordApiServiceRepository"/> class from being created.
        /// </summary>
        private WordApiServiceRepository()
        {
        }

        /// <summary>
        /// Gets the Instance.
        /// </summary>
        public static WordApiServiceRepository Instance
        {
            get
            {
                // Double-checked locking: the outer test skips the lock after creation, the inner
                // test stops two threads that both saw null from each creating an instance.
                if (s_instance == null)
                {
                    lock (syncLock)
                    {
                        if (s_instance == null)
                        {
                            s_instance = new WordApiServiceRepository();
                        }
                    }
                }

                return s_instance;
            }
        }

        /// <summary>
        /// Initializes the Repository
        /// </summary>
        /// <param name="ImportAndExportInformation">
        /// The import and export information.
        /// </param>
        /// <param name="ExportQuickKeysToExcel">
        /// The export quick keys to excel.
        /// </param>
        /// <param name="autoBackupSettingsInformation">
        /// The auto backup settings information.
        /// </param>
        /// <param name="application">
        /// The application Word application wrapper
        /// </param>
        /// <param name="wordChartingAdapter">
        /// The word charting Adapter.
        /// </param>
        public void Initialize(ImportAndExportInformation ImportAndExportInformation, ExportQuickKeysToExcel ExportQuickKeysToExcel, AutoBackupSettingsInformation autoBackupSettingsInformation, ApplicationWrapper application, WordChartingAdapter wordChartingAdapter)
        {
            // Only the first call takes effect; later calls with other arguments are ignored, and
            // there is no way to reinitialize.
            if (initialized)
            {
                return;
            }

            _ImportAndExportInformation = ImportAndExportInformation;
            _exportQuickKeysToExcel = ExportQuickKeysToExcel;
            _autoBackUpSettingsInfo = autoBackupSettingsInformation;
            _wordChartingAdapter = wordChartingAdapter;
            _application = application;
            initialized = true;
        }

        /// <summary>
        /// Invokes the specified service with specified method using the specified parameters
        /// </summary>
        /// <param name="serviceName">The entry point service name</param>
        /// <param name="action">Name of the action/method to invoke</param>
        /// <param name="parameters">Parameters to pass for specified action/method</param>
        /// <returns>Response for the call</returns>
        public ApiResponse Invoke(string serviceName, string action, object[] parameters)
        {
            // Core settings matching is case-insensitive; UI action names are mapped here onto the
            // Word-specific method names they must reach.
            if (string.Equals(WellKnownServiceNames.CoreSettings, serviceName, StringComparison.InvariantCultureIgnoreCase))
            {
                // Core Settings returns JSON instead of COM - Handle it
                if (string.Equals("GetQuickKeyBindingsJson", action, StringComparison.InvariantCultureIgnoreCase))
                {
                    // This path returns the method's string as JSON as is, without the
                    // serialization that InvokeMethod would apply to a string result.
                    return InvokeJsonReturningMethod(CoreSettings.Instance, "GetWordKeyBindingsJsonForUI", parameters);
                }
                else if (string.Equals("InvalidateBindings", action, StringComparison.InvariantCultureIgnoreCase))
                {
                    // Swap out the execution target here as this one is in the MITEZA.Settings - not CoreSettings
                    return InvokeMethod(WordQuickKeyManager.Instance, "InvalidateBindings", parameters);
                }
                else if (string.Equals("UpdateQuickKeyBindings", action, StringComparison.InvariantCultureIgnoreCase))
                {
                    return InvokeMethod(CoreSettings.Instance, "UpdateWordQuickKeyBindings", parameters);
                }
                else if (string.Equals("GetDefaultKeyBindings", action, StringComparison.InvariantCultureIgnoreCase))
                {
                    return InvokeMethod(WordQuickKeyManager.Instance, "GetDefaultKeyBindings", parameters);
                }
                else if (string.Equals("SetOfficeApplicationLanguage", action, StringComparison.InvariantCultureIgnoreCase))
                {
                    return InvokeMethod(CoreSettings.Instance, "SetCultureInfo", parameters);
                }

                // Any other action name goes straight to a public method of the same name on
                // CoreSettings, so renaming such a method changes the API the UI sees.
                return InvokeMethod(CoreSettings.Instance, action, parameters);
            }
            else if (string.Equals(WellKnownServiceNames.LinkManagerService, serviceName, StringComparison.InvariantCultureIgnoreCase))
            {
                // Unlike other services, link manager actions are hand-built; an unknown action
                // here still returns a response with Success left at its default, not an error.
                ApiResponse response = new ApiResponse();

                try
                {
                    if (string.Equals("GetLinkAdapter", action, StringComparison.InvariantCultureIgnoreCase))
                    {
                        response.Success = true;
                        response.ResultType = ResultType.Com;
                        response.ResultCom = new ApiWordLinkAdapter();
                    }
                    else if (string.Equals("GetLinkValidationAdapter", action, StringComparison.InvariantCultureIgnoreCase))
                    {
                        response.Success = true;
                        response.ResultType = ResultType.Com;
                        response.ResultCom = new ApiLinkValidationAdapter(WordLinking.ApiWordLinksManager.Instance);
                    }
                    else if (string.Equals("GetChangeSourceAdapter", action, StringComparison.InvariantCultureIgnoreCase))
                    {
                        response.Success = true;
                        response.ResultType = ResultType.Com;
                        // Link destinations are populated when the adapter is requested, so the
                        // adapter sees them as of this call.
                        response.ResultCom = new ApiChangeSourceAdapter(WordLinking.ApiWordLinksManager.Instance.PopulateAndGetLinkDestinations(false));
                    }
                }
                catch (Exception)
                {
                    // The exception message is dropped here, unlike HandleException, so the caller
                    // gets no reason for the failure.
                    response.Success = false;
                    response.ResultType = ResultType.Com;
                }

                return response;
            }
            else if (serviceName.Equals(WellKnownServiceNames.ImportAndExportInformation, StringComparison.OrdinalIgnoreCase))
            {
                // Only these two actions are routed; any other action on this service falls
                // through to the service-not-found response below.
                if (action.Equals("SetImportInformation", StringComparison.OrdinalIgnoreCase))
                {
                    return this.InvokeMethod(_ImportAndExportInformation, action, parameters);
                }
                else if (action.Equals("SetExportInformation", StringComparison.OrdinalIgnoreCase))
                {
                    return this.InvokeMethod(_ImportAndExportInformation, action, parameters);
                }
            }
            else if (serviceName.Equals(WellKnownServiceNames.ExportQuickKeysToExcel, StringComparison.OrdinalIgnoreCase))
            {
                // These services expose every public instance method by name; if Initialize was
                // never called the target is null and the resulting error comes back as a failed
                // response.
                return this.InvokeMethod(_exportQuickKeysToExcel, action, parameters);
            }
            else if (serviceName.Equals(WellKnownServiceNames.AutoBackupSettingsInformation, StringComparison.OrdinalIgnoreCase))
            {
                return this.InvokeMethod(_autoBackUpSettingsInfo, action, parameters);
            }
            else if (string.Equals(WellKnownServiceNames.WordChartingAdapter, serviceName, StringComparison.InvariantCultureIgnoreCase))
            {
                return this.InvokeMethod(_wordChartingAdapter, action, parameters);
            }

            // Reached for unknown services and for unmatched actions of the import and export
            // service alike.
            return this.HandleException(new NotSupportedException(string.Format(CultureInfo.CurrentCulture, ResourceStrings.Word_ServiceNotFound, serviceName)));
        }

        /// <summary>
        /// Invokes the json returning method.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="action">The action.</param>
        /// <param name="parameters">The parameters.</param>
        /// <returns>The response.</returns>
        private ApiResponse InvokeJsonReturningMethod(object obj, string action, object[] parameters)
        {
            BindingFlags binding_flags = BindingFlags.Public | BindingFlags.Instance;
            try
            {
                // GetMethod by name alone throws AmbiguousMatchException for overloaded names;
                // that lands in the catch as a failed response.
                MethodInfo methodInfo = obj.GetType().GetMethod(action, binding_flags);
                if (methodInfo == null)
                {
                    throw new NotSupportedException(string.Format(CultureInfo.CurrentCulture, ResourceStrings.Word_MethodNotFound, action));
                }

                // A non-string result becomes null JSON instead of an error.
                string result = methodInfo.Invoke(obj, parameters) as string;
                return new ApiResponse() { Success = true, Message = null, ResultJson = result, ResultCom = null, ResultType = ResultType.Json };
            }
            catch (Exception e)
            {
                return this.HandleException(e);
            }
        }

        /// <summary>
        /// Invokes the specified method in the specified object instance with the parameters
        /// </summary>
        /// <param name="obj">Object instance whose method has to be invoked</param>
        /// <param name="action">Method name in the object to invoke</param>
        /// <param name="parameters">Parameters to pass to the method</param>
        /// <returns>Response for the call</returns>
        private ApiResponse InvokeMethod(object obj, string action, object[] parameters)
        {
            BindingFlags binding_flags = BindingFlags.Public | BindingFlags.Instance;
            try
            {
                MethodInfo methodInfo = obj.GetType().GetMethod(action, binding_flags);
                if (methodInfo == null)
                {
                    throw new NotSupportedException(string.Format(CultureInfo.CurrentCulture, ResourceStrings.Word_MethodNotFound, action));
                }

                // Exceptions thrown by the target arrive wrapped in TargetInvocationException, so
                // the returned message is the wrapper's, not the inner one's.
                object result = methodInfo.Invoke(obj, parameters);
                // Null and COM objects are returned as COM so they are never passed to JSON
                // serialization; everything else is serialized.
                ResultType resultType = result != null && !Marshal.IsComObject(result) ? ResultType.Json : ResultType.Com;

                return new ApiResponse()
                {
                    Success = true,
                    Message = null,
                    ResultType = resultType,
                    ResultJson = resultType == ResultType.Json ? JsonUtilities.ToJson(result, true, false) : null,
                    ResultCom = resultType == ResultType.Com ? result : null
                };
            }
            catch (Exception e)
            {
                return this.HandleException(e);
            }
        }

        /// <summary>
        /// Handles the specified exception by returning an error response carrying its message
        /// </summary>
        /// <param name="ex">Exception to handle</param>
        /// <returns>Error response</returns>
        private ApiResponse HandleException(Exception ex)
        {
            // ResultType is left at its default on errors, so callers should check Success first.
            return new ApiResponse()
            {
                Success = false,
                Message = ex.Message,
                ResultCom = null,
                ResultJson = null
            };
        }

        /// <summary>
        /// Lists of well-known service names within Word
        /// </summary>
        private static class WellKnownServiceNames
        {
            /// <summary>
            /// The link Manager service
            /// </summary>
            public const string LinkManagerService = "LinkManager";

            /// <summary>
            /// The core Settings
            /// </summary>
            public const string CoreSettings = "CoreSettings";

            /// <summary>
            /// The import and export information.
            /// </summary>
            public const string ImportAndExportInformation = "ImportAndExportInformation";

            /// <summary>
            /// The export quick keys to excel.
            /// </summary>
            public const string ExportQuickKeysToExcel = "ExportQuickKeysToExcel";

            /// <summary>
            /// The auto backup settings information.
            /// </summary>
            public const string AutoBackupSettingsInformation = "AutoBackupSettingsInformation";

            /// <summary>
            /// The word charting adapter.
            /// </summary>
            public const string WordChartingAdapter = "ChartingAdapter";
        }
    }
}
