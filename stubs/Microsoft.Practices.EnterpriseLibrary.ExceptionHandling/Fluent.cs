// Stand-in for the Enterprise Library 5 Exception Handling block's fluent configuration
// (ConfigureExceptionHandling().GivenPolicyWithName(..).ForExceptionType<T>().LogToCategory(..)
// .HandleCustom(..).ThenDoNothing()).
using System;
using System.Collections.Specialized;
using System.Diagnostics;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration.Fluent;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using Microsoft.Practices.Unity;

namespace Microsoft.Practices.EnterpriseLibrary.Common.Configuration
{
    public static class ExceptionHandlingConfigurationSourceBuilderExtensions
    {
        public static ExceptionHandlingConfigurationBuilder ConfigureExceptionHandling(this ConfigurationSourceBuilder builder)
            => new ExceptionHandlingConfigurationBuilder(builder.GetOrAddSection<ExceptionHandlingSettings>(ExceptionHandlingSettings.SectionName));
    }
}

namespace Microsoft.Practices.EnterpriseLibrary.Common.Configuration.Fluent
{
    public interface IExceptionConfigurationForExceptionTypeOrPostHandling
    {
        IExceptionConfigurationForExceptionTypeOrPostHandling HandleCustom(Type customHandlerType);

        void ThenDoNothing();
    }

    public class ExceptionHandlingConfigurationBuilder
    {
        private readonly ExceptionHandlingSettings settings;

        internal ExceptionHandlingConfigurationBuilder(ExceptionHandlingSettings settings)
        {
            this.settings = settings;
        }

        public ExceptionPolicyBuilder GivenPolicyWithName(string name)
        {
            if (!settings.Policies.TryGetValue(name, out var entries))
                settings.Policies[name] = entries = new System.Collections.Generic.List<ExceptionPolicyEntry>();
            return new ExceptionPolicyBuilder(entries);
        }
    }

    public class ExceptionPolicyBuilder
    {
        private readonly System.Collections.Generic.List<ExceptionPolicyEntry> entries;

        internal ExceptionPolicyBuilder(System.Collections.Generic.List<ExceptionPolicyEntry> entries)
        {
            this.entries = entries;
        }

        public ExceptionTypeBuilder ForExceptionType<TException>() where TException : Exception
        {
            var entry = new ExceptionPolicyEntry { ExceptionType = typeof(TException) };
            entries.RemoveAll(e => e.ExceptionType == entry.ExceptionType);
            entries.Add(entry);
            return new ExceptionTypeBuilder(entry);
        }
    }

    /// <summary>Adds handlers, in order, to one exception type of a policy and fixes its post-handling action.</summary>
    public class ExceptionTypeBuilder : IExceptionConfigurationForExceptionTypeOrPostHandling
    {
        private readonly ExceptionPolicyEntry entry;

        internal ExceptionTypeBuilder(ExceptionPolicyEntry entry)
        {
            this.entry = entry;
        }

        public LoggingHandlerBuilder LogToCategory(string categoryName)
        {
            var logging = new LoggingHandlerBuilder(entry, categoryName);
            entry.HandlerFactories.Add(container =>
                new LoggingExceptionHandler(logging.Category, logging.Priority, logging.Severity, () => container.Resolve<LogWriter>()));
            return logging;
        }

        public IExceptionConfigurationForExceptionTypeOrPostHandling HandleCustom(Type customHandlerType)
        {
            entry.HandlerFactories.Add(container =>
            {
                // Enterprise Library needs a custom handler to have a constructor that takes a
                // NameValueCollection. This stub falls back to the parameterless constructor when
                // that one is missing, and it always passes an empty collection.
                var withAttributes = customHandlerType.GetConstructor(new[] { typeof(NameValueCollection) });
                return (IExceptionHandler)(withAttributes != null
                    ? withAttributes.Invoke(new object[] { new NameValueCollection() })
                    : Activator.CreateInstance(customHandlerType));
            });
            return this;
        }

        public void ThenDoNothing()
        {
            entry.PostHandlingAction = PostHandlingAction.None;
        }
    }

    public class LoggingHandlerBuilder : ExceptionTypeBuilder
    {
        internal LoggingHandlerBuilder(ExceptionPolicyEntry entry, string category) : base(entry)
        {
            Category = category;
        }

        internal string Category { get; }
        internal int Priority { get; private set; }
        internal TraceEventType Severity { get; private set; } = TraceEventType.Error;

        public LoggingHandlerBuilder WithPriority(int priority) { Priority = priority; return this; }

        public LoggingHandlerBuilder WithSeverity(TraceEventType severity) { Severity = severity; return this; }
    }
}
