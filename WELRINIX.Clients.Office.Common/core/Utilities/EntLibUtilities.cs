/*
 * Builds Enterprise Library logging and exception handling in memory, adds it to a Unity
 * container, and supplies the constants and trace entry factories that the logging extensions use.
 * ConfigureEntLib reads the log level, file size and file count from metadata settings. It gives
 * each of the General, Macros and Error categories its own rolling file and text template, and
 * sets a Default exception policy that logs any Exception to the Error category. LogLevels is set
 * during that configuration and is read both by the file filters and by the LogWriter level check.
 */
using Microsoft.Practices.EnterpriseLibrary.Common.Instrumentation;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using Microsoft.Practices.EnterpriseLibrary.Logging.PolicyInjection;
using WELRINIX.Clients.Office.Common.Models.Metadata;
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using EntLibCommon = Microsoft.Practices.EnterpriseLibrary.Common;
using CommonConfiguration = Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using LoggingConfiguration = Microsoft.Practices.EnterpriseLibrary.Logging.Configuration;
using Microsoft.Practices.Unity;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Logging.TraceListeners;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration.Fluent;
using CommonConfigFluent = Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using ExceptionHandlingConfigFluent = Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.Configuration;
using LoggingConfigFluent = Microsoft.Practices.EnterpriseLibrary.Logging.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration.Unity;

namespace WELRINIX.Clients.Office.Common.Utilities
{
    /// <summary>
    /// Custom exception handler placed after the logging step of the Default policy; it returns the
    /// exception unchanged. The NameValueCollection constructor matches the shape Enterprise
    /// Library uses to create custom handlers, and the collection is ignored.
    /// </summary>
    public class AssertExceptionHandler : IExceptionHandler
    {
        public AssertExceptionHandler()
        {
        }

        public AssertExceptionHandler(System.Collections.Specialized.NameValueCollection unused)
        {
        }

        #region IExceptionHandler Members

        public Exception HandleException(Exception exception, Guid handlingInstanceId)
        {
            return exception;
        }

        public const string SuppressAssert = "SuppressAssertion";
        private static readonly object SuppressLock = new object();

        #endregion
    }

    public static class EntLibUtilities
    {
        public const int LowPriority = 0;
        public const int NormalPriority = 100;
        public const int HighPriority = 200;

        public const int GeneralEventId = 8000;
        public const int ErrorEventId = 8001;

        /// <summary>
        /// These names must match the categories configured in CreateEntLibConfiguration, because
        /// each one names both a log category and its file.
        /// </summary>
        public const string GeneralCategory = "General";
        public const string MacrosCategory = "Macros";
        public const string ErrorCategory = "Error";

        public const string ExceptionHandlingPolicy = "Default";

        public const string BeforeMessageFormat = "{0}[Begin]";
        public const string AfterMessageFormat = "{0}[End]";

        /// <summary>
        /// Stays zero (SourceLevels.Off) until CreateEntLibConfiguration assigns it from the
        /// LogLevel setting.
        /// </summary>
        public static SourceLevels LogLevels { get; private set; }

        /// <summary>
        /// Diagnostic entries are verbose and low priority in General. A null frame becomes
        /// StackFrame(1), which is the caller of this method.
        /// </summary>
        public static TraceLogEntry CreateDiagnosticTraceLogEntry(StackFrame frame = null)
        {
            return CreateTraceLogEntry(frame ?? new StackFrame(1), GeneralCategory, LowPriority, TraceEventType.Verbose);
        }

        public static TraceLogEntry CreateTraceLogEntry(StackFrame frame = null, string category = GeneralCategory, int? priority = NormalPriority,
            TraceEventType? severity = TraceEventType.Information, bool includeStackTrace = false)
        {
            var entry = new TraceLogEntry();

            entry.Categories.Add(category);
            // A null priority or severity falls back to normal priority and Information instead of
            // staying unset.
            entry.Priority = priority.HasValue ? priority.Value : NormalPriority;
            entry.Severity = severity.HasValue ? severity.Value : TraceEventType.Information;

            if (includeStackTrace)
            {
                entry.CallStack = Environment.StackTrace;
            }

            // Frame 1 from here is this method's direct caller, so callers that want their own
            // caller recorded pass a frame built one level up, as the LogWriter extensions do.
            frame = frame ?? new StackFrame(1);
            var methodBase = frame.GetMethod();
            // When the frame yields no method, both names become Unknown.
            if (methodBase != null)
            {
                var type = methodBase.ReflectedType;
                entry.TypeName = type.FullName;
                entry.MethodName = methodBase.Name;
            }
            else
            {
                entry.TypeName = "Unknown";
                entry.MethodName = "Unknown";
            }

            return entry;
        }

        private static string GetLogFilePath(string applicationName, string categoryName)
        {
            // For example, application "Excel" and category "Error" give
            // <LocalAppData>\MITEZA\Office\Excel\Error.txt.
            return Path.Combine(GetRootLogPath(), applicationName, String.Format("{0}.txt", categoryName));
        }

        public static string GetRootLogPath()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "MITEZA", "Office");
        }

        /// <summary>
        /// Each category gets a text formatter and a rolling file listener named after itself,
        /// writing to GetLogFilePath. When a roll file already exists, a number is appended, and
        /// archives beyond maxFileCount are removed. The empty header and footer leave only
        /// templated lines in the file.
        /// </summary>
        private static void ConfigureLoggingCategory(this ILoggingConfigurationStart logging, string applicationName, string categoryName, string template, int rollAfterSize, int maxFileCount)
        {
            var formattingBuilder = new CommonConfiguration.FormatterBuilder().TextFormatterNamed(categoryName).UsingTemplate(template);
            logging.LogToCategoryNamed(categoryName)
                .WithOptions.SendTo.RollingFile(categoryName)
                .RollAfterSize(rollAfterSize)
                .WhenRollFileExists(RollFileExistsBehavior.Increment)
                .CleanUpArchivedFilesWhenMoreThan(maxFileCount)
                .Filter(LogLevels)
                .WithHeader(string.Empty)
                .WithFooter(string.Empty)
                .FormatWith(formattingBuilder)
                .ToFile(GetLogFilePath(applicationName, categoryName));
        }

        private static DictionaryConfigurationSource CreateEntLibConfiguration(string applicationName, MetadataManager metadataManager,
            Action<IExceptionConfigurationForExceptionTypeOrPostHandling> postHandlingAction = null)
        {
            var builder = new ConfigurationSourceBuilder();

            // Assigned before the category setup below, because each category's filter is built
            // from the value LogLevels holds at that moment.
            LogLevels = metadataManager.GetObject<SourceLevels>(MetadataType.Settings, "LogLevel");
            var maxLogFileSize = metadataManager.GetObject<int>(MetadataType.Settings, "MaxLogFileSize");
            var maxLogFileCount = metadataManager.GetObject<int>(MetadataType.Settings, "MaxLogFileCount");

            var logging = builder.ConfigureLogging();
            logging.ConfigureLoggingCategory(applicationName, GeneralCategory, "[{timestamp(MM-dd-yyyy HH:mm:ss.fff)}][{category}]{message}", maxLogFileSize, maxLogFileCount);
            // Only the Macros template prints the TypeName, MethodName and CallTime properties of
            // a TraceLogEntry.
            logging.ConfigureLoggingCategory(applicationName, MacrosCategory, "[{timestamp(MM-dd-yyyy HH:mm:ss.fff)}][{category}][{property(TypeName)}::{property(MethodName)}][{property(CallTime)}]{newline}{message}", maxLogFileSize, maxLogFileCount);
            logging.ConfigureLoggingCategory(applicationName, ErrorCategory, "[{timestamp(MM-dd-yyyy HH:mm:ss.fff)}][{category}]{message}{newline}", maxLogFileSize, maxLogFileCount);

            // Every Exception under the Default policy is logged to Error with high priority and
            // Error severity, then passed to AssertExceptionHandler. The optional callback can
            // extend this chain before ThenDoNothing, which tells the policy not to rethrow after
            // handling.
            var finalPostHandlingConfiguration = builder.ConfigureExceptionHandling()
                                                        .GivenPolicyWithName(ExceptionHandlingPolicy)
                                                        .ForExceptionType<Exception>()
                                                        .LogToCategory(ErrorCategory)
                                                        .WithPriority(HighPriority)
                                                        .WithSeverity(TraceEventType.Error)
                                                        .HandleCustom(typeof(AssertExceptionHandler));
            if (postHandlingAction != null)
            {
                postHandlingAction(finalPostHandlingConfiguration);
            }
            finalPostHandlingConfiguration.ThenDoNothing();

            var config = new DictionaryConfigurationSource();
            // The configuration exists only in a DictionaryConfigurationSource, so no application
            // config file is read or written.
            builder.UpdateConfigurationWithReplace(config);

            return config;
        }

        public static void ConfigureEntLib(this IUnityContainer container, string name, MetadataManager metadataManager,
            Action<IExceptionConfigurationForExceptionTypeOrPostHandling> postHandlingAction = null)
        {
            // Adding the extension makes Enterprise Library objects such as LogWriter resolvable
            // from this container. It also sets LogLevels as a side effect, so it must run before
            // any logging.
            container.AddExtension(new EnterpriseLibraryCoreExtension(CreateEntLibConfiguration(name, metadataManager, postHandlingAction)));
        }
    }
}
