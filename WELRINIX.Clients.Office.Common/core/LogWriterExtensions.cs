/*
 * Extension methods on an Enterprise Library LogWriter that build trace entries or plain messages
 * and pass them to Write. The begin, end and diagnostic methods get a TraceLogEntry from
 * EntLibUtilities and pass StackFrame(1), so the entry records the method that called the
 * extension. They then wrap the text in the Begin or End format. The WriteMessage overloads test
 * the level against EntLibUtilities.LogLevels before building any text, so they depend on
 * ConfigureEntLib having run; until then LogLevels is zero and they write nothing.
 */
using Microsoft.Practices.EnterpriseLibrary.Logging;
using WELRINIX.Clients.Office.Common.Utilities;
using System;
using System.Diagnostics;
using System.Globalization;

namespace WELRINIX.Clients.Office.Common
{
    public static class LogWriterExtensions
    {
        /// <summary>
        /// Logs at Information and normal priority in the General category. A null message gives
        /// just "[Begin]", while "Load" gives "Load[Begin]".
        /// </summary>
        public static void WriteBeforeTraceMessage(this LogWriter logWriter, Object message = null)
        {
            // Get trace entry
            var entry = EntLibUtilities.CreateTraceLogEntry(new StackFrame(1),
                EntLibUtilities.GeneralCategory,
                EntLibUtilities.NormalPriority, TraceEventType.Information, false);

            entry.Message = StringUtilities.Format(EntLibUtilities.BeforeMessageFormat, message);

            // Trace
            logWriter.Write(entry);
        }

        public static void WriteAfterTraceMessage(this LogWriter logWriter, Object message = null, TimeSpan? timeSpan = default(TimeSpan?))
        {
            // Get trace entry
            var entry = EntLibUtilities.CreateTraceLogEntry(new StackFrame(1),
                EntLibUtilities.GeneralCategory,
                EntLibUtilities.NormalPriority, TraceEventType.Information, false);

            entry.Message = StringUtilities.Format(EntLibUtilities.AfterMessageFormat, message);

            // Trace
            logWriter.Write(entry);
        }

        public static void WriteBeforeDiagnosticTraceMessage(this LogWriter logWriter, Object message = null)
        {
            // Get trace entry
            var entry = EntLibUtilities.CreateDiagnosticTraceLogEntry(new StackFrame(1));

            entry.Message = StringUtilities.Format(EntLibUtilities.BeforeMessageFormat, message);

            // Trace
            logWriter.Write(entry);
        }

        /// <summary>
        /// Same as the diagnostic begin message, but it ends with [End] and stores timeSpan, which
        /// may be null, in the entry's CallTime property.
        /// </summary>
        public static void WriteAfterDiagnosticTraceMessage(this LogWriter logWriter, Object message = null, TimeSpan? timeSpan = default(TimeSpan?))
        {
            // Get trace entry
            var entry = EntLibUtilities.CreateDiagnosticTraceLogEntry(new StackFrame(1));

            entry.Message = StringUtilities.Format(EntLibUtilities.AfterMessageFormat, message);

            // Add TimeSpan
            entry.CallTime = timeSpan;

            // Trace
            logWriter.Write(entry);
        }

        /// <summary>
        /// Formatting is deferred into a lambda that uses the invariant culture, so format and args
        /// are combined only when the level passes the filter; a bad format surfaces only then.
        /// </summary>
        public static void WriteMessage(this LogWriter logWriter, string category, TraceEventType type, string format, params object[] args)
        {
            logWriter.WriteMessage(category, type, () => String.Format(CultureInfo.InvariantCulture, format, args));
        }

        public static void WriteMessage(this LogWriter logWriter, string category, TraceEventType type, Func<string> messageAccessor)
        {
            // TraceEventType values are single bits and SourceLevels values are masks of them, so
            // this tests whether the level is enabled. With LogLevels set to Information (15),
            // Verbose (16) gives 15 & 16 = 0, and the accessor never runs.
            if (((int)type & (int)EntLibUtilities.LogLevels) != 0)
            {
                var message = messageAccessor();
                logWriter.Write(message, category, EntLibUtilities.NormalPriority, EntLibUtilities.GeneralEventId, type);
            }
        }

        public static void WriteInfoMessage(this LogWriter logWriter, string message, params object[] args)
        {
            logWriter.WriteMessage(EntLibUtilities.GeneralCategory, TraceEventType.Information, message, args);
        }

        public static void WriteVerboseMessage(this LogWriter logWriter, string format, params object[] args)
        {
            logWriter.WriteMessage(EntLibUtilities.GeneralCategory, TraceEventType.Verbose, format, args);
        }

        public static void WriteVerboseMessage(this LogWriter logWriter, Func<string> messageAccessor)
        {
            logWriter.WriteMessage(EntLibUtilities.GeneralCategory, TraceEventType.Verbose, messageAccessor);
        }

        /// <summary>
        /// A null format returns before any entry is built. A formatting exception, such as fewer
        /// args than placeholders, is swallowed, and the entry is still written without the
        /// formatted text.
        /// </summary>
        public static void WriteDiagnosticMessage(this LogWriter logWriter, string messageFormat = default(string), params object[] args)
        {
            if (messageFormat == null)
            {
                return;
            }

            // Get trace entry
            var entry = EntLibUtilities.CreateDiagnosticTraceLogEntry(new StackFrame(1));

            // Safeguard to avoid tracing issues
            try
            {
                entry.Message = StringUtilities.Format(messageFormat, args);
            }
            catch (Exception)
            {
            }

            // Trace
            logWriter.Write(entry);
        }

        /// <summary>
        /// Writes straight to the Error category at high priority, skipping the LogLevels check
        /// that the format overload below goes through.
        /// </summary>
        public static void WriteErrorMessage(this LogWriter logWriter, object message)
        {
            logWriter.Write(message, EntLibUtilities.ErrorCategory, EntLibUtilities.HighPriority, EntLibUtilities.ErrorEventId, TraceEventType.Error);
        }

        public static void WriteErrorMessage(this LogWriter logWriter, string format, params object[] args)
        {
            logWriter.WriteMessage(EntLibUtilities.ErrorCategory, TraceEventType.Error, format, args);
        }
    }
}
