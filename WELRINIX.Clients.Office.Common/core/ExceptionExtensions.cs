/*
 * Sends exceptions to the Enterprise Library exception policy named "Default" and steers its
 * handling through flags stored in Exception.Data. The flags are SuppressReport, SuppressAssertion
 * and RetryOperation, which handlers can read. Cancellations are filtered out before the policy
 * runs. An aggregate exception gets suppression flags that are set only when every inner exception
 * asks for them. Task failures can be routed the same way through a continuation.
 */
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using Microsoft.Practices.ServiceLocation;
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading;
using System.Threading.Tasks;

namespace WELRINIX.Clients.Office.Common
{
    public static class ExceptionExtensions
    {
        /// <summary>
        /// When this key is absent, RetryOperation treats the exception as retryable.
        /// </summary>
        public const string RetryOperationData = @"RetryOperation";
        private const string SuppressReportKey = @"SuppressReport";
        private const string SuppressAssertionKey = @"SuppressAssertion";
        private const string DefaultPolicyName = @"Default";

        public static bool HandleException(this Exception ex,
            bool suppressAssert = false,
            bool suppressReport = false)
        {
            if (IsOperationCanceled(ex))
                return false;

            // An aggregate's flags are computed only when the aggregate does not already carry
            // them. Each is true only if every flattened inner exception has that flag set to
            // true. For example, with one inner flagged and one unflagged, SuppressReport becomes
            // false.
            var aggregateEx = ex as AggregateException;
            if (aggregateEx != null)
            {
                var flatEx = aggregateEx.Flatten();
                if (!ex.Data.Contains(SuppressReportKey))
                {
                    bool allSuppressed = flatEx.InnerExceptions.All(e => e.Data.Contains(SuppressReportKey) &&
                        (bool)e.Data[SuppressReportKey]);
                    ex.Data.Add(SuppressReportKey, allSuppressed);
                }

                if (!ex.Data.Contains(SuppressAssertionKey))
                {
                    bool allSuppressed = flatEx.InnerExceptions.All(e => e.Data.Contains(SuppressAssertionKey) &&
                        (bool)e.Data[SuppressAssertionKey]);
                    ex.Data.Add(SuppressAssertionKey, allSuppressed);
                }
            }

            // Caller-supplied flags can only force a value to true. Passing false leaves any
            // existing flag as it is.
            if (suppressAssert)
            {
                if (ex.Data.Contains(SuppressAssertionKey))
                    ex.Data[SuppressAssertionKey] = true;
                else
                    ex.Data.Add(SuppressAssertionKey, true);
            }

            if (suppressReport)
            {
                if (ex.Data.Contains(SuppressReportKey))
                    ex.Data[SuppressReportKey] = true;
                else
                    ex.Data.Add(SuppressReportKey, true);
            }

            try
            {
                return ExceptionPolicy.HandleException(ex, DefaultPolicyName);
            }
            catch (ActivationException)
            {
                // ExceptionPolicy configuration has not been set yet
            }
            // Reached only when no policy is configured yet, so the exception counts as not
            // handled.
            return false;
        }

        public static bool HandleWebException(this Exception ex,
            Uri requestUri,
            bool suppressAssert = false)
        {
            // Unlike HandleException, this method does not skip cancellations, and it does not
            // catch the ActivationException raised when no policy is configured.
            if (requestUri != null)
                ex.Data.Add("RequestUri", requestUri);
            
            if (suppressAssert)
                ex.Data.Add(SuppressAssertionKey, true);

            return ExceptionPolicy.HandleException(ex, DefaultPolicyName);
        }

        public static bool RetryOperation(this Exception ex)
        {
            // A stored value overrides the default, so only an explicit false stops a retry.
            return !ex.Data.Contains(RetryOperationData) || (bool)ex.Data[RetryOperationData];
        }

        public static void SetRetryOperation(this Exception ex, bool retry)
        {
            if (ex.Data.Contains(RetryOperationData))
                ex.Data[RetryOperationData] = retry;
            else
                ex.Data.Add(RetryOperationData, retry);
        }

        public static void SuppressAssert(this Exception ex)
        {
            if (ex.Data.Contains(SuppressAssertionKey))
                ex.Data[SuppressAssertionKey] = true;
            else
                ex.Data.Add(SuppressAssertionKey, true);
        }

        public static Task HandleExceptions(this Task task, bool suppressAlert = false)
        {
            // The continuation runs only for faulted tasks, because of the NotOnRanToCompletion
            // and NotOnCanceled options. suppressAlert fills HandleException's suppressAssert
            // parameter. The original task is returned, not the continuation, so callers awaiting
            // it still observe the fault.
            task.ContinueWith(t =>
            {
                t.Exception.HandleException(suppressAlert);
            }, CancellationToken.None,
                TaskContinuationOptions.NotOnRanToCompletion | TaskContinuationOptions.NotOnCanceled | TaskContinuationOptions.ExecuteSynchronously,
                TaskScheduler.Default);
            return task;
        }

        public static bool TryFindException<T>(this Exception exception, out T foundException) where T : Exception
        {
            // Follows only the InnerException chain. An AggregateException's other inner
            // exceptions are not searched, and the starting exception must not be null.
            do
            {
                foundException = exception as T;
                if (foundException != null)
                    return true;

                exception = exception.InnerException;
            } while (exception != null);
            return false;
        }

        public static bool IsOperationCanceled(this Exception ex)
        {
            // TaskCanceledException derives from OperationCanceledException, so it counts too. An
            // aggregate counts only when every flattened inner exception is a cancellation, and
            // one mixed with a real failure returns false.
            if (ex is OperationCanceledException)
                return true;
            else
            {
                var aex = ex as AggregateException;
                if (aex != null)
                    return aex.Flatten().InnerExceptions.All(e => e is OperationCanceledException);
            }

            return false;
        }
    }
}
