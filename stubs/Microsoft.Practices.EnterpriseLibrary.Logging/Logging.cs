// Stand-in for the Enterprise Library 5 Logging block (Microsoft.Practices.EnterpriseLibrary.Logging):
// log entries, the static Logger facade and the LogWriter that routes each entry by category to
// the listeners that the configuration names.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Logging.TraceListeners;

namespace Microsoft.Practices.EnterpriseLibrary.Logging
{
    public class LogEntry
    {
        public LogEntry()
        {
            TimeStamp = DateTime.UtcNow;
            Severity = TraceEventType.Information;
            Priority = -1;
        }

        public string Message { get; set; }
        public ICollection<string> Categories { get; set; } = new List<string>();
        public int Priority { get; set; }
        public int EventId { get; set; }
        public TraceEventType Severity { get; set; }
        public string Title { get; set; } = string.Empty;
        public DateTime TimeStamp { get; set; }
    }

    /// <summary>Writes entries to the listeners of their categories. Built only from a logging configuration.</summary>
    public abstract class LogWriter : IDisposable
    {
        internal LogWriter()
        {
        }

        public abstract void Write(LogEntry log);

        public abstract bool IsLoggingEnabled();

        public void Write(object message, string category, int priority, int eventId, TraceEventType severity)
        {
            var entry = new LogEntry { Message = message?.ToString(), Priority = priority, EventId = eventId, Severity = severity };
            entry.Categories.Add(category);
            Write(entry);
        }

        public void Write(object message, string category)
        {
            var entry = new LogEntry { Message = message?.ToString() };
            entry.Categories.Add(category);
            Write(entry);
        }

        public virtual void Dispose()
        {
        }
    }

    internal class CategoryLogWriter : LogWriter
    {
        private readonly Dictionary<string, List<RollingFlatFileTraceListener>> listenersByCategory;

        public CategoryLogWriter(Dictionary<string, List<RollingFlatFileTraceListener>> listenersByCategory)
        {
            this.listenersByCategory = listenersByCategory;
        }

        public override bool IsLoggingEnabled() => true;

        public override void Write(LogEntry log)
        {
            var listeners = log.Categories
                .SelectMany(c => listenersByCategory.TryGetValue(c, out var l) ? l : Enumerable.Empty<RollingFlatFileTraceListener>())
                .Distinct();
            foreach (var listener in listeners)
                listener.Write(log);
        }
    }

    /// <summary>Static facade over the LogWriter registered with <see cref="EnterpriseLibraryContainer.Current"/>.</summary>
    public static class Logger
    {
        public static LogWriter Writer => EnterpriseLibraryContainer.Current.GetInstance<LogWriter>();

        public static void Write(object message, string category) => Writer.Write(message, category);

        public static bool IsLoggingEnabled() => Writer.IsLoggingEnabled();
    }
}

namespace Microsoft.Practices.EnterpriseLibrary.Logging.PolicyInjection
{
    /// <summary>An entry that also says which method it traces and how long the call took.</summary>
    public class TraceLogEntry : LogEntry
    {
        public string TypeName { get; set; }
        public string MethodName { get; set; }
        public string CallStack { get; set; }
        public TimeSpan? CallTime { get; set; }
    }
}
