/*
 * Exposes a RegistryProvider to a web view through COM and returns each read as a JSON string.
 * Every operation has a synchronous form and an Async form. The Async forms pass
 * AsyncUtilities.InvokeAsync the browser, a callback id, the names of the done and error methods,
 * and a delegate doing the work.
 */
using WELRINIX.Clients.Office.Common.Views;
using System;
using System.Runtime.InteropServices;

namespace WELRINIX.Clients.Office.Common.Models.Registry
{
    [ComVisible(true)]
    [Guid("B574E673-DEEE-4E48-88BC-8800ED30DE2C")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComDefaultInterface(typeof(IRegistryProviderWebviewAdapter))]
    public class RegistryProviderWebviewAdapter : IRegistryProviderWebviewAdapter
    {
        private readonly IBrowser browser;
        private readonly RegistryProvider registryProvider;

        public RegistryProviderWebviewAdapter(RegistryProvider registryProvider, IBrowser browser)
        {
            this.browser = browser;
            this.registryProvider = registryProvider;
        }

        public string GetValue(string keyName, string valueName, object defaultValue)
        {
            // The registry value is serialized to JSON, so script always receives a string from
            // this method.
            return WELRINIX.Services.Common.Client.Json.JsonUtilities.ToJson(registryProvider.GetValue(keyName, valueName, defaultValue), true, false);
        }

        public void GetValueAsync(string keyName, string valueName, object defaultValue, int chunkSize, string callbackId,
            string doneMethod, string errorMethod)
        {
            WELRINIX.Clients.Office.Common.Async.AsyncUtilities.InvokeAsync(browser, callbackId, doneMethod, errorMethod, () =>
            {
                // Reads and serializes the same way as GetValue. ViewUtilities.TransferContent
                // then sends the JSON through the browser in pieces of chunkSize under callbackId,
                // and its return value becomes the delegate's result.
                return ViewUtilities.TransferContent(browser, chunkSize, callbackId, WELRINIX.Services.Common.Client.Json.JsonUtilities.ToJson(registryProvider.GetValue(keyName, valueName, defaultValue), true, false));
            });
        }

        public void SetValue(string keyName, string valueName, object value, int valueType)
        {
            registryProvider.SetValue(keyName, valueName, value, valueType);
        }

        public void SetValueAsync(string keyName, string valueName, object value, int valueType, string callbackId,
            string doneMethod, string errorMethod)
        {
            WELRINIX.Clients.Office.Common.Async.AsyncUtilities.InvokeAsync(browser, callbackId, doneMethod, errorMethod, () =>
            {
                registryProvider.SetValue(keyName, valueName, value, valueType);
                // A write has no value to report, so the delegate returns null.
                return null;
            });
        }
    }
}
