/*
 * Routes ILogging calls to the synchronization context captured at construction, so calls made on
 * other threads run on that context instead of on the caller's thread.
 */
using FENDALIO.Logging;
using FENDALIO.UsageTracking.Interfaces;
using System;
using System.Threading;

namespace FENDALIO.UsageTracking.Helpers
{
    internal class SynchronizedLoggingWrapper : ILogging
    {
        private ILogger _logger;
        private SynchronizationContext _callbackSyncContext;

        internal ILogger Logger { get => _logger; }

        internal SynchronizedLoggingWrapper(ILogger logger)
        {
            _logger = logger;
            // If this is null, calls run directly on the calling thread.
            _callbackSyncContext = SynchronizationContext.Current;
        }

        public void Log(string message)
        {
            InvokeSynchronized((_) => {
                if (_logger != null)
                {
                    // Informational messages go to TraceLogger's Service category; _logger is only
                    // checked for null here, not written to.
                    TraceLogger.Instance.Get(TraceCategory.Service).TraceInformation(message);
                }
            });
        }
        public void LogError(string message)
        {
            InvokeSynchronized((_) => {
                if (_logger != null)
                {
                    _logger.Error(message);
                }
            });
        }
        public void LogError(string message, Exception ex)
        {
            InvokeSynchronized((_) => {
                if (_logger != null)
                {
                    _logger.Error(ex, message);
                }
            });
        }

        private void InvokeSynchronized(SendOrPostCallback action)
        {
            // From a different context the action is queued with Post and this method returns
            // before it runs; on the same context, or with none captured, it runs inline.
            if (_callbackSyncContext != null && SynchronizationContext.Current != _callbackSyncContext)
            {
                _callbackSyncContext.Post(action, null);
                return;
            }
            action(null);
        }
    }
}
