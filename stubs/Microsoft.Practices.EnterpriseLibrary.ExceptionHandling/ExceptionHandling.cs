// Stand-in for the Enterprise Library 5 Exception Handling block
// (Microsoft.Practices.EnterpriseLibrary.ExceptionHandling): policies by name, each a list of exception
// types with their handler chains and post-handling action; the static ExceptionPolicy facade; the
// handler that writes the exception to a logging category.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Linq;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using Microsoft.Practices.Unity;

namespace Microsoft.Practices.EnterpriseLibrary.ExceptionHandling
{
    public interface IExceptionHandler
    {
        Exception HandleException(Exception exception, Guid handlingInstanceId);
    }

    [Serializable]
    public class ExceptionHandlingException : Exception
    {
        public ExceptionHandlingException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }

    /// <summary>Handles exceptions by policy name. Built only from an exception handling configuration.</summary>
    public abstract class ExceptionManager
    {
        internal ExceptionManager()
        {
        }

        /// <summary>Runs the policy's handlers for the exception; true means the caller should rethrow.</summary>
        public abstract bool HandleException(Exception exceptionToHandle, string policyName);
    }

    public static class ExceptionPolicy
    {
        public static bool HandleException(Exception exceptionToHandle, string policyName)
            => EnterpriseLibraryContainer.Current.GetInstance<ExceptionManager>().HandleException(exceptionToHandle, policyName);
    }

    internal enum PostHandlingAction
    {
        NotifyRethrow,
        None,
    }

    internal class ExceptionPolicyEntry
    {
        public Type ExceptionType;
        public List<Func<IUnityContainer, IExceptionHandler>> HandlerFactories = new List<Func<IUnityContainer, IExceptionHandler>>();
        public PostHandlingAction PostHandlingAction = PostHandlingAction.NotifyRethrow;
    }

    internal class PolicyExceptionManager : ExceptionManager
    {
        private readonly Dictionary<string, List<ExceptionPolicyEntry>> policies;
        private readonly Dictionary<ExceptionPolicyEntry, List<IExceptionHandler>> handlers;

        /// <summary>Each handler is built once, here, for the container the configuration goes to.</summary>
        public PolicyExceptionManager(Dictionary<string, List<ExceptionPolicyEntry>> policies, IUnityContainer container)
        {
            this.policies = policies;
            handlers = policies.Values.SelectMany(e => e).ToDictionary(e => e, e => e.HandlerFactories.Select(f => f(container)).ToList());
        }

        public override bool HandleException(Exception exceptionToHandle, string policyName)
        {
            if (exceptionToHandle == null) throw new ArgumentNullException(nameof(exceptionToHandle));
            if (policyName == null || !policies.TryGetValue(policyName, out var entries))
                throw new ArgumentException(string.Format("The exception handling policy \"{0}\" is not configured.", policyName), nameof(policyName));

            // The entry for the closest type in the exception's hierarchy applies.
            ExceptionPolicyEntry entry = null;
            for (var type = exceptionToHandle.GetType(); type != null && entry == null; type = type.BaseType)
                entry = entries.FirstOrDefault(e => e.ExceptionType == type);
            if (entry == null)
                return true;

            var handlingInstanceId = Guid.NewGuid();
            var current = exceptionToHandle;
            try
            {
                foreach (var handler in handlers[entry])
                    current = handler.HandleException(current, handlingInstanceId);
            }
            catch (Exception ex)
            {
                throw new ExceptionHandlingException(string.Format("Unable to handle exception: '{0}'.", exceptionToHandle.GetType().Name), ex);
            }
            return entry.PostHandlingAction == PostHandlingAction.NotifyRethrow;
        }
    }

    /// <summary>Writes the exception to a logging category of the LogWriter in the same container.</summary>
    internal class LoggingExceptionHandler : IExceptionHandler
    {
        private readonly string category;
        private readonly int priority;
        private readonly TraceEventType severity;
        private readonly Func<LogWriter> writer;

        public LoggingExceptionHandler(string category, int priority, TraceEventType severity, Func<LogWriter> writer)
        {
            this.category = category;
            this.priority = priority;
            this.severity = severity;
            this.writer = writer;
        }

        public Exception HandleException(Exception exception, Guid handlingInstanceId)
        {
            var entry = new LogEntry
            {
                Message = string.Format("HandlingInstanceID: {0}{1}{2}", handlingInstanceId, Environment.NewLine, exception),
                Priority = priority,
                Severity = severity,
                EventId = 100,
                Title = "Enterprise Library Exception Handling",
            };
            entry.Categories.Add(category);
            writer().Write(entry);
            return exception;
        }
    }
}

namespace Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.Configuration
{
    /// <summary>Marks a handler type that is built with a NameValueCollection of attributes.</summary>
    public class CustomHandlerData
    {
    }

    /// <summary>The exception handling section: its policies, registered in the container as the ExceptionManager.</summary>
    public class ExceptionHandlingSettings : IContainerConfigurationSection
    {
        public const string SectionName = "exceptionHandling";

        internal Dictionary<string, List<ExceptionPolicyEntry>> Policies { get; } = new Dictionary<string, List<ExceptionPolicyEntry>>();

        public void RegisterIn(IUnityContainer container)
        {
            container.RegisterInstance<ExceptionManager>(new PolicyExceptionManager(Policies, container));
        }
    }
}
