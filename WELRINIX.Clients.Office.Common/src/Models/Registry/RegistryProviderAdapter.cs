/*
 * COM-visible adapter through which the browser reads and writes registry values asynchronously.
 * Each call runs its work through AsyncUtilities.InvokeAsync, reporting back through the named
 * done and error methods under the callback id. Reads are serialized to JSON and passed with the
 * chunk size to ViewUtilities.TransferContent, while writes complete with a null result.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using WELRINIX.Clients.Office.Common.Async;
using WELRINIX.Clients.Office.Common.Views;
using WELRINIX.Services.Common.Client.Json;


namespace WELRINIX.Clients.Office.Common.Models.Registry
{
    [Guid("152B6224-86E2-4E2A-AC85-71FD5617A8AC")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IRegistryProviderAdapter))]
    public class RegistryProviderAdapter : IRegistryProviderAdapter
    {
        private readonly IBrowser browser;
        private readonly RegistryProvider registryProvider;

        public RegistryProviderAdapter(RegistryProvider registryProvider, IBrowser browser)
        {
            this.browser = browser;
            this.registryProvider = registryProvider;
        }

        public void GetValueAsync(string keyName, string valueName, object defaultValue, int chunkSize, string callbackId, string doneMethod, string errorMethod)
        {
            WELRINIX.Clients.Office.Common.Async.AsyncUtilities.InvokeAsync(browser, callbackId, doneMethod, errorMethod, () =>
            {
                // The value from RegistryProvider is turned into JSON, and the return of
                // TransferContent becomes the async result.
                return ViewUtilities.TransferContent(browser, chunkSize, callbackId, JsonUtilities.ToJson(registryProvider.GetValue(keyName, valueName, defaultValue)));
            });
        }

        public void SetValueAsync(string keyName, string valueName, object value, int valueType, string callbackId, string doneMethod, string errorMethod)
        {
            WELRINIX.Clients.Office.Common.Async.AsyncUtilities.InvokeAsync(browser, callbackId, doneMethod, errorMethod, () =>
           {
               registryProvider.SetValue(keyName, valueName, value, valueType);
               // A write has no value to report, so null is returned as the result.
               return null;
           });
        }
    }
}
