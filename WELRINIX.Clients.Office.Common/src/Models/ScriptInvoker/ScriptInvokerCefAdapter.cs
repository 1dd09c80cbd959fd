/*
 * Turns a ScriptInvoker's pending invocation into a dictionary of method name, argument count and
 * argument list, keeping it in one slot. ResolveCurrentInvocation or RejectCurrentInvocation
 * settles that stored invocation and empties the slot; each GetInvocation call overwrites the slot
 * even when the previous one was never settled.
 */
using System.Collections.Generic;

namespace WELRINIX.Clients.Office.Common.Models.ScriptInvoker
{
    public class ScriptInvokerCefAdapter : IScriptInvokerCefAdapter
    {
        private WELRINIX.Clients.Office.Common.Models.ScriptInvoker.ScriptInvoker scriptInvoker;
        /// <summary>
        /// Last fetched invocation, or null when none is pending or the last one has been settled.
        /// </summary>
        private IScriptInvocation currentInvocation;

        public ScriptInvokerCefAdapter(WELRINIX.Clients.Office.Common.Models.ScriptInvoker.ScriptInvoker scriptInvoker)
        {
            this.scriptInvoker = scriptInvoker;
        }

        public Dictionary<string, object> GetInvocation()
        {
            try
            {
                if (scriptInvoker == null)
                {
                    return null;
                }

                // Store current invocation until resolved/rejected
                currentInvocation = scriptInvoker.GetInvocation();

                if (currentInvocation == null)
                {
                    return null;
                }

                var args = new List<object>();
                for (int i = 0; i < currentInvocation.ArgumentCount; ++i)
                {
                    args.Add(currentInvocation.GetArgument(i));
                }

                var result = new Dictionary<string, object>
                {
                    { nameof(IScriptInvocation.MethodName), currentInvocation.MethodName },
                    { nameof(IScriptInvocation.ArgumentCount), currentInvocation.ArgumentCount },
                    { "Arguments", args }
                };

                return result;
            }
            catch (System.Exception)
            {
                // An exception here returns null, the same as having no invocation, yet
                // currentInvocation may still hold what was fetched.
                return null;
            }
        }

        public void ResolveCurrentInvocation(object result)
        {
            currentInvocation?.Resolve(result);
            // Clearing the slot makes a second resolve or reject call do nothing.
            currentInvocation = null;
        }

        public void RejectCurrentInvocation(string errorMessage)
        {
            currentInvocation?.Reject(errorMessage);
            currentInvocation = null;
        }
    }
}
