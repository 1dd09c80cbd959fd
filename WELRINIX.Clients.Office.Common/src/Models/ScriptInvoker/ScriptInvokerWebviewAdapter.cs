/*
 * Lets a web view poll a ScriptInvoker and answer the call it took. Each poll replaces
 * currentInvocation with the next queued call, and ResolveCurrentInvocation or
 * RejectCurrentInvocation settles that call and clears the reference. Only one call is tracked at
 * a time. If script polls again before answering, the earlier call loses its only reference here
 * and this adapter never settles it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace WELRINIX.Clients.Office.Common.Models.ScriptInvoker
{
    [ComVisible(true)]
    [Guid("97D3BB78-3CC1-4A2C-AC32-A648D0969262")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComDefaultInterface(typeof(IScriptInvokerWebviewAdapter))]
    public class ScriptInvokerWebviewAdapter : IScriptInvokerWebviewAdapter
    {
        private ScriptInvoker scriptInvoker;
        private IScriptInvocation currentInvocation;
        
        public ScriptInvokerWebviewAdapter(ScriptInvoker scriptInvoker)
        {
            this.scriptInvoker = scriptInvoker;
        }
        
        public IScriptInvocation GetInvocation()
        {
            // Any exception from the invoker is swallowed and reported as null, the same value as
            // an empty queue.
            try
            {
                if (scriptInvoker == null)
                {
                    return null;
                }
                currentInvocation = scriptInvoker.GetInvocation();
                return currentInvocation;
            }
            catch (Exception)
            {
                return null;
            }
        }
        
        public string GetInvocationJson()
        {
            try
            {
                if (scriptInvoker == null)
                {
                    return null;
                }
                
                // Cleared first so that, if GetInvocation throws, the catch block does not reject
                // the previous call.
                currentInvocation = null;
                currentInvocation = scriptInvoker.GetInvocation();
                if (currentInvocation == null)
                {
                    return null;
                }

                var args = new List<object>();
                for (var i = 0; i < currentInvocation.ArgumentCount; i++)
                {
                    args.Add(currentInvocation.GetArgument(i));
                }

                // Example: a call to "foo" with arguments 1 and "x" becomes a dictionary with
                // MethodName "foo", ArgumentCount 2 and Arguments [1, "x"] before serialization.
                var obj = new Dictionary<string, object>();
                obj.Add("MethodName", currentInvocation.MethodName);
                obj.Add("ArgumentCount", currentInvocation.ArgumentCount);
                obj.Add("Arguments", args);

                return WELRINIX.Services.Common.Client.Json.JsonUtilities.ToJson(obj, true, false);
            }
            catch (Exception ex)
            {
                // A call that was taken from the queue but could not be serialized is rejected
                // with the exception message, so its caller is settled rather than left pending.
                currentInvocation?.Reject(ex.Message);
                currentInvocation = null;
                return null;
            }
        }

        public void ResolveCurrentInvocation(object result)
        {
            // Does nothing when no call is current, such as after a null poll or a second answer.
            currentInvocation?.Resolve(result);
            currentInvocation = null;
        }

        public void RejectCurrentInvocation(string errorMessage)
        {
            currentInvocation?.Reject(errorMessage);
            currentInvocation = null;
        }
    }
}
