/*
 * Represents one pending call from host code into script: a method name, its arguments and a
 * Deferred whose Promise the caller awaits. The script side reads the name and the arguments by
 * index, then settles the call with Resolve, Reject or Cancel.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using WELRINIX.Clients.Office.Common.Async;
using WELRINIX.Clients.Office.Common.Dispose;

namespace WELRINIX.Clients.Office.Common.Models.ScriptInvoker
{
    [ComVisible(true)]
    [Guid("96D775DB-9264-401D-B82B-90C8923463D1")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComDefaultInterface(typeof(IScriptInvocation))]
    public class ScriptInvocation : Disposable, IScriptInvocation
    {
        private readonly object[] arguments;
        private readonly Deferred<object> deferred;

        /// <summary>
        /// Taken once from the Deferred in the constructor, so every reader gets the same task.
        /// </summary>
        public Task<object> Promise { get; private set; }
        
        public ScriptInvocation(string methodName, object[] arguments, CancellationToken cancellationToken)
        {
            MethodName = methodName;
            this.arguments = arguments;
            this.deferred = new Deferred<object>(cancellationToken);
            this.Promise = deferred.Promise;
        }

        public override void DisposeManaged()
        {
            deferred.Dispose();
        }

        public string MethodName { get; private set; }

        public int ArgumentCount
        {
            get { return arguments.Length; }
        }

        /// <summary>
        /// The index must lie in 0..ArgumentCount-1. Outside that range the array access throws
        /// IndexOutOfRangeException.
        /// </summary>
        public object GetArgument(int index)
        {
            return arguments[index];
        }

        public void Resolve(object result)
        {
            deferred.Resolve(result);
        }

        public void Reject(string message)
        {
            // Script reports failures as plain text, which is wrapped in a
            // ScriptInvocationException before being passed to the Deferred.
            deferred.Reject(new ScriptInvocationException(message));
        }

        public void Cancel()
        {
            deferred.Cancel();
        }
    }
    
    public class ScriptInvocationException : ApplicationException
    {
        public ScriptInvocationException(string message) : base(message)
        {
        }
    }
}
