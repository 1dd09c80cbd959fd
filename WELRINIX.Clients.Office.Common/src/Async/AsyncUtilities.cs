/*
 * Connects .NET tasks to the embedded browser and supplies timer-based delay and cancel helpers.
 * Invoke and the two InvokeAsync overloads produce a value, then call the browser's
 * welrinixInvokeMethod with the callback id and one of two things: the done method and the value,
 * or the error method and a JSON error built by ExceptionToJsonError. The asynchronous path moves
 * back to the host's main thread before it touches the browser. FromAsync wraps a Begin/End pair
 * in a Deferred, so cancellation or a timeout can settle the promise first. DelayEx steps an
 * iterator through Start, GetContinuator and Continuation, and CancelAfterEx is built on DelayEx.
 */
namespace WELRINIX.Clients.Office.Common.Async
{
    using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
    using WELRINIX.Clients.Office.Common.Properties;
    using WELRINIX.Clients.Office.Common.Views;
    using WELRINIX.Services.Common.Client.DataContract.Exceptions;
    using WELRINIX.Services.Common.Client.Health.Exceptions;
    using WELRINIX.Services.Common.Client.Json;
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary>
    /// Hands task results and errors to the embedded browser through welrinixInvokeMethod, and
    /// offers timer-based delay and cancel helpers.
    /// </summary>
    public static class AsyncUtilities
    {
        #region Public Methods

        /// <summary>
        /// this was really designed for InteractiveServices. Deferred doesn't let you stick the exception on the Error Event.
        /// </summary>
        public static void Invoke(this IBrowser browser, string callbackId, string doneMethod, string errorMethod, Func<object> valueFunc)
        {
            // valueFunc runs inside the try, so an exception it throws goes to errorMethod instead
            // of escaping to the caller.
            try
            {
                // A disposing or disposed browser gets no call, and in that case valueFunc is not
                // even run.
                if (browser.Disposing || browser.IsDisposed)
                {
                    return;
                }

                browser.InvokeMethod("welrinixInvokeMethod", callbackId, doneMethod, valueFunc.Invoke());
            }
            catch (Exception e)
            {
                e.HandleException(false, false);

                // This is checked again before the error path, so nothing is sent to a browser
                // that is going away; the failure then goes only to HandleException.
                if (browser.Disposing || browser.IsDisposed)
                {
                    return;
                }

                var jsonError = ExceptionToJsonError(e);
                browser.InvokeMethod("welrinixInvokeMethod", callbackId, errorMethod, jsonError.ToJson(true, false));
            }
        }

        public static void InvokeAsync(this IBrowser browser, string callbackId, string doneMethod, string errorMethod, Task<object> valueTask)
        {
            valueTask.ContinueWith(t =>
            {
                try
                {
                    // Reading Result throws an AggregateException when valueTask faulted or was
                    // canceled, which sends the flow to the error branch; ExceptionToJsonError
                    // unwraps it.
                    var value = t.Result;

                    if (browser.Disposing || browser.IsDisposed)
                    {
                        return;
                    }

                    // The browser is called only on the main thread. The disposed check is
                    // repeated inside because the browser can be disposed between queuing this
                    // action and running it.
                    browser.Host.InvokeOnMainThread(() =>
                    {
                        if (browser.Disposing || browser.IsDisposed)
                        {
                            return;
                        }

                        browser.InvokeMethod("welrinixInvokeMethod", callbackId, doneMethod, value);
                    });
                }
                catch (Exception e)
                {
                    e.HandleException(false, false);

                    if (browser.Disposing || browser.IsDisposed)
                    {
                        return;
                    }

                    browser.Host.InvokeOnMainThread(() =>
                        {
                            if (browser.Disposing || browser.IsDisposed)
                            {
                                return;
                            }

                            var jsonError = ExceptionToJsonError(e);
                            browser.InvokeMethod("welrinixInvokeMethod", callbackId, errorMethod, jsonError.ToJson(true, false));
                        });
                }
            }).HandleExceptions(false);
        }

        /// <summary>
        /// Builds the error payload. Example: an AggregateException wrapping a
        /// WELRINIXCustomException gives that exception's MessageResourceId and arguments, with its
        /// message and stack as DebugMessage and Stack. An OutOfMemoryException gets its own
        /// caption, and any other exception keeps OperationFailedErrorCaption.
        /// </summary>
        private static JsonError ExceptionToJsonError(Exception ex)
        {
            // Only the first inner exception of an AggregateException is kept.
            var ae = ex as AggregateException;
            if (ae != null)
            {
                ex = ae.InnerException;
            }

            // This runs after the aggregate unwrap. For example, Aggregate(HealthException flagged
            // SurfaceInnerException, wrapping X) ends up reporting X.
            if (ex is HealthException && ((HealthException)ex).SurfaceInnerException)
            {
                ex = ex.InnerException;
            }

            // SuppressReport comes from the exception's Data dictionary and is false when the key
            // is absent. A stored value must be a bool for the cast.
            var jsonError = new JsonError()
            {
                ResourceId = "OperationFailedErrorCaption",
                DebugMessage = ex.Message,
                SuppressReport = ex.Data.Contains("SuppressReport") ? (bool)ex.Data["SuppressReport"] : false,
                Stack = ex.StackTrace
            };

            var sce = ex as WELRINIXCustomException;
            if (sce != null)
            {
                jsonError.ResourceId = sce.MessageResourceId;
                jsonError.MessageArguments = sce.MessageResourceArguments;

            }
            else if (ex is System.OutOfMemoryException)
            {
                jsonError.ResourceId = "OutOfMemoryExceptionCaption";
            }

            return jsonError;
        }

        /// <summary>
        /// Starts valueFunc on a new task through Task.Factory.StartNew and hands it to the task
        /// overload, so this returns before the value is computed.
        /// </summary>
        public static void InvokeAsync(this IBrowser browser, string callbackId, string doneMethod, string errorMethod, Func<object> valueFunc)
        {
            browser.InvokeAsync(callbackId, doneMethod, errorMethod, Task.Factory.StartNew(() => valueFunc.Invoke()));
        }

        /// <summary>
        /// Turns a Begin/End pair into a promise that cancellationToken can settle early. The token
        /// registration and the completion continuation race to settle the Deferred. Because it
        /// settles only once, whichever reaches it first decides the outcome.
        /// </summary>
        public static Task<T> FromAsync<T>(this CancellationToken cancellationToken, IAsyncResult begin, Func<IAsyncResult, T> end)
        {
            var deferred = new Deferred<T>(cancellationToken);

            // If the token is already cancelled, Register runs this callback at once, and the
            // promise is rejected before End's result arrives.
            var registration = cancellationToken.Register(() =>
            {
                deferred.CancelIfRequested(cancellationToken);
            });

            // Reading t.Result rethrows End's failure wrapped in an AggregateException, which
            // becomes the rejection. This continuation takes the token, so a cancellation before
            // completion skips it and leaves settling to the registration.
            var beginTask = Task.Factory
                .FromAsync(begin, end, TaskCreationOptions.None, TaskScheduler.Default)
                .ContinueWith(t =>
                {
                    try
                    {
                        deferred.Resolve(t.Result);
                    }
                    catch (Exception e)
                    {
                        deferred.Reject(e);
                    }
                }, cancellationToken, TaskContinuationOptions.None, TaskScheduler.Default);

            // Disposes the registration once the promise completes, so the token drops the
            // callback.
            deferred.Promise.ContinueWith(t =>
            {
                registration.Dispose();
            }, cancellationToken, TaskContinuationOptions.None, TaskScheduler.Default);

            return deferred.Promise;
        }

        public static Task<T> FromAsync<T>(this CancellationToken cancellationToken,
                                       IAsyncResult begin,
                                       Func<IAsyncResult, T> end,
                                       int timeout = Timeout.Infinite)
        {
            CancellationToken resolvedToken;
            // Example: a timeout of 5000 links a new source to cancellationToken and cancels it
            // 5000 ms later. The promise is then rejected with OperationCanceledException unless
            // End resolved it first or the caller cancelled sooner. Timeout.Infinite uses the
            // caller's token unchanged.
            if (timeout != Timeout.Infinite)
            {
                var timeoutSource = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
                timeoutSource.CancelAfterEx(timeout);
                resolvedToken = timeoutSource.Token;
            }
            else
            {
                resolvedToken = cancellationToken;
            }

            var deferred = new Deferred<T>(resolvedToken);

            var registration = resolvedToken.Register(() =>
            {
                deferred.CancelIfRequested(resolvedToken);

            });

            var beginTask = Task.Factory
                .FromAsync(begin, end, TaskCreationOptions.None, TaskScheduler.Default)
                .ContinueWith(t =>
                {
                    try
                    {
                        deferred.Resolve(t.Result);
                    }
                    catch (Exception e)
                    {
                        deferred.Reject(e);
                    }
                }, resolvedToken, TaskContinuationOptions.None, TaskScheduler.Default);

            // This uses the caller's token, not the linked one, so a timeout alone does not stop
            // the registration from being disposed.
            deferred.Promise.ContinueWith(t =>
            {
                registration.Dispose();
            }, cancellationToken, TaskContinuationOptions.None, TaskScheduler.Default);

            return deferred.Promise;
        }

        /// <summary>
        /// The task completes after the given milliseconds, or is canceled if token fires first;
        /// Start returns the task that DelayExHelper yields.
        /// </summary>
        public static Task DelayEx(int milliseconds, CancellationToken token)
        {
            return Start(continuator => DelayExHelper(milliseconds, token, continuator)); // not the same as Task.Delay, but same API otherwise
        }

        /// <summary>
        /// Start steps this iterator twice. The first MoveNext sets up the registration and a
        /// one-shot timer and yields the pending task. The second, run by the continuator once that
        /// task completes, leaves both using blocks and disposes them.
        /// </summary>
        private static IEnumerator<Task<Empty>> DelayExHelper(int milliseconds, CancellationToken token, Action continuator)
        {
            var tcs = new TaskCompletionSource<Empty>();
            using (token.Register(() => tcs.TrySetCanceled()))
            {
                // A period of Timeout.Infinite makes the callback fire once. The TrySet calls let
                // the timer and the cancellation race without the losing side throwing.
                using (new Timer(_ => tcs.TrySetResult(Empty.Value), null, milliseconds, Timeout.Infinite))
                {
                    // The yielded task takes tcs's outcome only after the continuator has run, so
                    // the timer and registration are released before callers see completion.
                    yield return tcs.Task.Continuation(continuator);
                }
            }
        }

        /// <summary>
        /// The delay uses cts's own token. If cts is cancelled first, the delay is canceled and
        /// NotOnCanceled skips the Cancel call. Example: CancelAfterEx(3000) cancels cts 3000 ms
        /// later unless it was cancelled sooner.
        /// </summary>
        public static void CancelAfterEx(this CancellationTokenSource cts, int milliseconds)
        {
            DelayEx(milliseconds, cts.Token).ContinueWith(_ => cts.Cancel(), TaskContinuationOptions.NotOnFaulted | TaskContinuationOptions.NotOnCanceled | TaskContinuationOptions.ExecuteSynchronously); // not the same as CancelAfter, but same API otherwise.
        }

        #endregion

        #region Static Helpers


        /// <summary>
        /// A result type with no data, so a TaskCompletionSource can complete a task that carries
        /// nothing.
        /// </summary>
        public struct Empty { public static readonly Empty Value = new Empty(); }

        /// <summary>
        /// Creates the continuator before the enumerator exists and passes it to taskHelper. It
        /// then calls the continuator once to run the iterator to its first yield and returns that
        /// yielded value; later calls advance the iterator further.
        /// </summary>
        public static T Start<T>(Func<Action, IEnumerator<T>> taskHelper)
        {
            IEnumerator<T> enumerator = null;
            var continuator = GetContinuator(() => enumerator); //until enumerator is initialized;
            enumerator = taskHelper(continuator);
            continuator();
            return enumerator.Current;
        }

        public static Task<T> Continuation<T>(this Task<T> @this, Action continuator)
        {
            return @this.ContinueWith(t => { continuator(); return t; }, TaskContinuationOptions.ExecuteSynchronously).Unwrap();
        }

        /// <summary>
        /// If MoveNext throws, the enumerator is disposed, which runs its pending finally blocks,
        /// before the exception reaches whoever invoked the continuator.
        /// </summary>
        private static Action GetContinuator<T>(Func<IEnumerator<T>> getEnumerator)
        {
            return () =>
            {
                var enumerator = getEnumerator();
                try
                {
                    enumerator.MoveNext();
                }
                catch
                {
                    enumerator.Dispose();
                    throw;
                }
            };
        }

        public static Task<T> FromResult<T>(T value)
        {
            var tcs = new TaskCompletionSource<T>();
            tcs.SetResult(value);
            return tcs.Task;
        }

        #endregion
    }
}
