/*
 * Serves API calls that arrive as a service name plus an action, routing each one to settings,
 * quick-key and Excel adapter objects held in a process-wide singleton. Initialize must run once
 * before Invoke, because most routes use the objects and application it stores; a second call
 * throws. Invoke picks a route by comparing names, runs a few actions directly, and otherwise
 * calls a public instance method named by the action through reflection. Reflective results come
 * back in an ApiResponse: COM objects and null as COM, anything else serialized to JSON, and
 * caught exceptions as a failed response carrying the message.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;

using FENDALIO.Automation;
using FENDALIO.ExcelLinking;
using FENDALIO.ExcelWrappers;
using FENDALIO.IPC.ServiceModel;
using FENDALIO.QuickKeys.ManageConfiguration;
using FENDALIO.Settings;
using FENDALIO.Utilities;

using MITEZA.ExcelCharting;
using MITEZA.ExcelFormatting;
using MITEZA.ExcelFormattingApi;
using MITEZA.ExcelLinking.Api;
using MITEZA.LegacyMelmefenMigrationApi;
using MITEZA.OfficeAutomation;
using MITEZA.ScenariosApi;
using MITEZA.Settings.QuickKeySettings;

namespace FENDALIO.Excel
{
    internal class ExcelApiServiceRepository
    {
        /// <summary>
        /// Created lazily by Instance; _syncLock serializes the first creation so that concurrent
        /// callers receive the same object.
        /// </summary>
        private static ExcelApiServiceRepository _instance;
        private static object _syncLock = new object();

        #region WellKnownServiceNames
        /// <summary>
        /// These are the keys that Invoke compares against the incoming serviceName.
        /// </summary>
        private static class WellKnownServiceNames
        {
            public const string ExcelChartingAdapter = "ChartingAdapter";
            public const string ExcelFormattingAdapter = "ExcelFormattingAdapter";
            public const string LinkManagerService = "LinkManager";
            public const string QuickKeyAutomationActionMap = "QuickKeyAutomationActionMap";
            public const string TracePrecedentsManager = "TracePrecedentsManager";
            public const string TraceDependentsManager = "TraceDependentsManager";
            public const string ScenarioManager = "ScenarioManager";
            public const string CoreSettings = "CoreSettings";
            public const string ImportAndExportInformation = "ImportAndExportInformation";
            public const string ExportQuickKeysToExcel = "ExportQuickKeysToExcel";
            public const string AutoBackupSettingsInformation = "AutoBackupSettingsInformation";
        }
        #endregion

        private ExcelQuickKeyAutomationActionMap _quickKeyAutomationActionMap;
        private ImportAndExportInformation _importAndExportInformation;
        private ExportQuickKeysToExcel _exportQuickKeysToExcel;
        private AutoBackupSettingsInformation _autoBackUpSettingsInfo;
        private MITEZA.ExcelCharting.ExcelChartingAdapter _excelChartingAdapter;
        private MITEZA.ExcelFormattingApi.ExcelFormattingAdapter _excelFormattingAdapter;
        /// <summary>
        /// Set once by Initialize and never cleared, so the repository can be initialized only once
        /// per process.
        /// </summary>
        private bool _initialized;

        private Application _application;

        private ExcelApiServiceRepository()
        {
        }

        public static ExcelApiServiceRepository Instance
        {
            get
            {
                // Double-checked creation: the outer test skips the lock once the instance exists,
                // and the inner test stops a thread that waited on the lock from creating a second
                // instance.
                if (_instance == null)
                {
                    lock (_syncLock)
                    {
                        if (_instance == null)
                        {
                            _instance = new ExcelApiServiceRepository();
                        }
                    }
                }

                return _instance;
            }
        }

        public void Initialize(
            Application application,
            ExcelQuickKeyAutomationActionMap quickKeyAutomationActionMap,
            ImportAndExportInformation ImportAndExportInformation,
            ExportQuickKeysToExcel ExportQuickKeysToExcel,
            AutoBackupSettingsInformation autoBackupSettingsInfo,
            MITEZA.ExcelCharting.ExcelChartingAdapter excelChartingAdapter,
            MITEZA.ExcelFormattingApi.ExcelFormattingAdapter excelFormattingAdapter)
        {
            // Throws instead of silently replacing the services that earlier callers were given.
            if (_initialized)
            {
                throw new Exception("Attempting to initialize the ExcelApiServiceRepository while it is already initialized.");
            }

            _application = application;
            _quickKeyAutomationActionMap = quickKeyAutomationActionMap;
            _importAndExportInformation = ImportAndExportInformation;
            _exportQuickKeysToExcel = ExportQuickKeysToExcel;
            _autoBackUpSettingsInfo = autoBackupSettingsInfo;
            _excelChartingAdapter = excelChartingAdapter;
            _excelFormattingAdapter = excelFormattingAdapter;
            _initialized = true;
        }

        public ApiResponse Invoke(string serviceName, string action, object[] parameters)
        {
            // Most CoreSettings actions map a UI action name onto a differently named method; for
            // example, SetOfficeApplicationLanguage calls SetCultureInfo on CoreSettings.Instance.
            // Any action not listed falls through to a CoreSettings method with the same name as
            // the action.
            if (string.Equals(WellKnownServiceNames.CoreSettings, serviceName, StringComparison.InvariantCultureIgnoreCase))
            {
                if (string.Equals("GetQuickKeyBindingsJson", action, StringComparison.InvariantCultureIgnoreCase))
                {
                    // This method already returns a JSON string, and InvokeMethod would serialize
                    // it again into a quoted JSON string, so the JSON-returning path is used.
                    return InvokeJsonReturningMethod(CoreSettings.Instance, "GetExcelKeyBindingsJsonForUI", parameters);
                }
                else if (string.Equals("InvalidateBindings", action, StringComparison.InvariantCultureIgnoreCase))
                {
                    return InvokeMethod(ExcelQuickKeyManager.Instance, "InvalidateBindings", parameters);
                }
                else if (string.Equals("UpdateQuickKeyBindings", action, StringComparison.InvariantCultureIgnoreCase))
                {
                    return InvokeMethod(CoreSettings.Instance, "UpdateExcelQuickKeyBindings", parameters);
                }
                else if (string.Equals("GetDefaultKeyBindings", action, StringComparison.InvariantCultureIgnoreCase))
                {
                    return InvokeMethod(ExcelQuickKeyManager.Instance, "GetDefaultKeyBindings", parameters);
                }
                else if (string.Equals("ValidateCustomNumberFormatString", action, StringComparison.InvariantCultureIgnoreCase))
                {
                    return InvokeMethod(CustomNumberFormatValidator.Instance, "ValidateNumberFormat", parameters);
                }
                else if (string.Equals("SetOfficeApplicationLanguage", action, StringComparison.InvariantCultureIgnoreCase))
                {
                    return InvokeMethod(CoreSettings.Instance, "SetCultureInfo", parameters);
                }
                else if (string.Equals("ImportLegacyQuickKeySettingsFromMelmefenToMI", action, StringComparison.InvariantCultureIgnoreCase))
                {
                    // Parameters are cast by position and two strings are expected; a missing or
                    // non-string argument throws, and Invoke itself does not catch it.
                    new MigrateLegacyQuickKeysAutomationAction((string)parameters[0], (string)parameters[1], _application).Execute();
                    return new ApiResponse { Success = true, ResultType = ResultType.Com };
                }
                else if (string.Equals("InvokePromptMelmefenToMigrateSettings", action, StringComparison.InvariantCultureIgnoreCase))
                {
                    // The migration prompt runs first, then the latest auto-backup is imported
                    // from the server, in that order and in the same call.
                    new PromptToMigrateMelmefenSettingsAutomationAction(_application, (string)parameters[0], (string)parameters[1], (string)parameters[2]).Execute();
                    new ImportLatestAutobackupFromServerAutomationAction().Execute();
                    return new ApiResponse { Success = true, ResultType = ResultType.Com };
                }
                else if (string.Equals("InvokeMELMEFENProActiveStatusChange", action, StringComparison.InvariantCultureIgnoreCase))
                {
                    // parameters[0] must be a boxed bool. True re-enables the wrapper event hooks
                    // using the throttle read by ExcelApiHelper, and false disables them.
                    var isActive = (bool)parameters[0];
                    UpdateEventHooks(isActive);
                    return new ApiResponse { Success = true, ResultType = ResultType.Com };
                }
                else
                {
                    return InvokeMethod(CoreSettings.Instance, action, parameters);
                }
            }
            else if (string.Equals(WellKnownServiceNames.ExcelChartingAdapter, serviceName, StringComparison.InvariantCultureIgnoreCase))
            {
                return InvokeMethod(_excelChartingAdapter, action, parameters);
            }
            else if (string.Equals(WellKnownServiceNames.ExcelFormattingAdapter, serviceName, StringComparison.InvariantCultureIgnoreCase))
            {
                return InvokeMethod(_excelFormattingAdapter, action, parameters);
            }
            else if (serviceName.Equals(WellKnownServiceNames.QuickKeyAutomationActionMap, StringComparison.OrdinalIgnoreCase))
            {
                return InvokeMethod(_quickKeyAutomationActionMap, action, parameters);
            }
            else if (serviceName.Equals(WellKnownServiceNames.ExportQuickKeysToExcel, StringComparison.OrdinalIgnoreCase))
            {
                return InvokeMethod(_exportQuickKeysToExcel, action, parameters);
            }
            else if(serviceName.Equals(WellKnownServiceNames.ImportAndExportInformation, StringComparison.OrdinalIgnoreCase))
            {
                // Only these two actions are routed; any other action for this service leaves the
                // if chain and ends in the Service not found response.
                if(action.Equals("SetImportInformation", StringComparison.OrdinalIgnoreCase))
                {
                    return InvokeMethod(_importAndExportInformation, action, parameters);
                }
                if (action.Equals("SetExportInformation", StringComparison.OrdinalIgnoreCase))
                {
                    return InvokeMethod(_importAndExportInformation, action, parameters);
                }
            }            
            else if (serviceName.Equals(WellKnownServiceNames.AutoBackupSettingsInformation, StringComparison.OrdinalIgnoreCase))
            {
                return InvokeMethod(_autoBackUpSettingsInfo, action, parameters);
            }
            else if (string.Equals(WellKnownServiceNames.ScenarioManager, serviceName, StringComparison.InvariantCultureIgnoreCase)
                     && action.Equals("GetScenarioManagerAdapter"))
            {
                return new ApiResponse
                {
                    Success = true,
                    ResultType = ResultType.Com,
                    ResultCom = new ScenarioAdapter(_application)
                };
            }

            // Reached for unknown services and for unmatched ImportAndExportInformation or
            // ScenarioManager actions; the message names the service even when only the action
            // failed to match.
            return this.HandleException(new NotSupportedException(string.Format(CultureInfo.CurrentCulture, "Service not found '{0}'.", serviceName)));
        }

        private void UpdateEventHooks(bool status)
        {
            if(status)
            {
                var throttle = ExcelApiHelper.GetThrottleValue(_application);
                _application.EnableWrapperEventHooks(throttle);
            }
            else
            {
                _application.DisableWrapperEventHooks();
            }
        }

        private ApiResponse InvokeMethod(object obj, string action, object[] parameters)
        {
            const BindingFlags bindingFlags = BindingFlags.Instance | BindingFlags.Public;

            try
            {
                // Only public instance methods are found by name; an overloaded name makes
                // GetMethod throw AmbiguousMatchException, which the catch turns into a failed
                // response.
                MethodInfo method = obj.GetType().GetMethod(action, bindingFlags);

                if (method == null)
                {
                    throw new NotSupportedException(string.Format(CultureInfo.CurrentCulture, "Method not found '{0}'.", action));
                }

                // Exceptions thrown by the target method arrive wrapped in
                // TargetInvocationException, so the response message is that wrapper's text.
                object result = method.Invoke(obj, parameters);

                // Example: a string or a plain settings object gives Json and is serialized. A COM
                // object gives Com and is passed through unchanged. A null result, including one
                // from a void method, is also marked Com, with ResultCom null.
                ResultType resultType = result != null && (Marshal.IsComObject(result) == false) ? ResultType.Json : ResultType.Com;

                return new ApiResponse()
                {
                    Success = true,
                    Message = null,
                    ResultType = resultType,
                    ResultJson = resultType == ResultType.Json ? JsonUtilities.ToJson(result, true, false) : null,
                    ResultCom = resultType == ResultType.Com ? result : null
                };
            }
            catch (Exception ex)
            {
                return this.HandleException(ex);
            }
        }

        private ApiResponse InvokeJsonReturningMethod(object obj, string action, object[] parameters)
        {
            const BindingFlags bindingFlags = BindingFlags.Instance | BindingFlags.Public;

            try
            {
                MethodInfo method = obj.GetType().GetMethod(action, bindingFlags);

                if (method == null)
                {
                    throw new NotSupportedException(string.Format(CultureInfo.CurrentCulture, "Method not found '{0}'.", action));
                }

                // The "as string" cast turns a non-string result into null rather than throwing,
                // so the response still reports success, with null JSON.
                string result = method.Invoke(obj, parameters) as string;

                return new ApiResponse()
                {
                    Success = true,
                    Message = null,
                    ResultJson = result,
                    ResultCom = null,
                    ResultType = ResultType.Json
                };
            }
            catch (Exception ex)
            {
                return this.HandleException(ex);
            }
        }

        private ApiResponse HandleException(Exception ex)
        {
            // ResultType is not set here, so it keeps its default value.
            return new ApiResponse
            {
                Success = false,
                Message = ex.Message,
                ResultCom = null,
                ResultJson = null
            };
        }
    }
}
