/*
 * Contract for fetching one pending script invocation as a dictionary, then resolving or rejecting
 * it.
 */
using System.Collections.Generic;

namespace WELRINIX.Clients.Office.Common.Models.ScriptInvoker
{
    interface IScriptInvokerCefAdapter
    {
        Dictionary<string, object> GetInvocation();

        void ResolveCurrentInvocation(object result);

        void RejectCurrentInvocation(string errorMessage);
    }
}
