/*
 * Queues calls from host code into script and hands them out one at a time when script polls.
 * Invoke wraps each call in a ScriptInvocation and returns its Promise, and GetInvocation dequeues
 * the oldest. Close queues a final welrinixClose call and then stops the queue. After that, Invoke
 * cancels each new call at once instead of queuing it. A single lock on the instance serializes
 * Invoke, Close, GetInvocation and disposal.
 */
using System;
using System.Collections.Concurrent;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using WELRINIX.Clients.Office.Common.Dispose;

namespace WELRINIX.Clients.Office.Common.Models.ScriptInvoker
{
    [ComVisible(true)]
    [Guid("65D3BD91-69A5-4055-8C25-5155E8974170")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IScriptInvoker))]
    public class ScriptInvoker : Disposable, IScriptInvoker
    {
        private const string closeMethodName = "welrinixClose";
        private readonly ConcurrentQueue<ScriptInvocation> invocations;
        /// <summary>
        /// Set only by Close and read under the lock.
        /// </summary>
        private bool stopped;
        private readonly CancellationToken cancellationToken;

        public ScriptInvoker(CancellationToken cancellationToken)
        {
            this.invocations = new ConcurrentQueue<ScriptInvocation>();
            this.cancellationToken = cancellationToken;
        }

        public bool Initialized { get; private set; }
        
        public Task<object> Invoke(string methodName, params object[] arguments)
        {
            lock (this)
            {
                var obj = new ScriptInvocation(methodName, arguments, cancellationToken);
                if (stopped)
                {
                    // After Close the call never reaches script. It is cancelled here and its
                    // Promise is returned as it is.
                    obj.Cancel();
                }
                else
                {
                    invocations.Enqueue(obj);
                }
                return obj.Promise;
            }
        }

        public Task Close()
        {
            lock (this)
            {
                // Monitor locks are reentrant, so Invoke takes the same lock again. The close call
                // is queued before stopped is set, which makes it the last invocation script can
                // receive.
                var promise = Invoke(closeMethodName);
                stopped = true;
                return promise;
            }
        }

        public override void DisposeManaged()
        {
            lock (this)
            {
                // Disposes every invocation still waiting in the queue. The invocations are not
                // removed from it.
                foreach (var invocation in invocations)
                {
                    invocation.Dispose();
                }
            }
        }

        public IScriptInvocation GetInvocation()
        {
            lock (this)
            {
                // Records that script has started polling, even when nothing is queued.
                Initialized = true;
                if (invocations.IsEmpty)
                {
                    return null;
                }
                
                ScriptInvocation invocation;
                invocations.TryDequeue(out invocation);
                return invocation;
            }
        }
    }
}
