/*
 * Exposes the API service to COM callers. TryInitialize opens the connection and reports success
 * as a bool instead of throwing. InvokeAsync runs a call through AsyncUtilities.InvokeAsync, then
 * sends the JSON response back through ViewUtilities.TransferContent in chunks of chunkSize, keyed
 * by callbackId.
 */
using System;
using System.Runtime.InteropServices;
using FENDALIO.IPC;
using FENDALIO.IPC.ServiceModel;
using WELRINIX.Clients.Office.Common.Async;
using WELRINIX.Clients.Office.Common.Dispose;
using WELRINIX.Clients.Office.Common.Views;
using WELRINIX.Services.Common.Client.Json;

namespace WELRINIX.Clients.Office.Common.IPC
{
    [ComVisible(true)]
    [Guid("1681E9E1-8803-4916-9165-81C3F5CE0D4B")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IOfficeToolsApiServiceAdapter))]
    public class OfficeToolsApiServiceAdapter: Disposable, IOfficeToolsApiServiceAdapter
    {
        private readonly IBrowser _browser;
        private readonly OfficeToolsApiService _apiService;

        public OfficeToolsApiServiceAdapter(OfficeToolsApiService apiService, IBrowser browser)
        {
            this._apiService = apiService;
            this._browser = browser;
        }

        public bool TryInitialize()
        {
            var success = false;
            try
            {
                this._apiService.Initialize();
                success = true;
            }
            catch (Exception ex)
            {
                // Any failure, including a channel that cannot open, goes to HandleException and
                // is reported as false.
                ex.HandleException(false, false);
            }
            return success;
        }

        public void InvokeAsync(string serviceName, string action, string parametersJson, int chunkSize, string callbackId, string doneMethod, string errorMethod)
        {
            AsyncUtilities.InvokeAsync(this._browser, callbackId, doneMethod, errorMethod, () =>
            {
                // parametersJson must be a JSON array; its elements become the positional
                // arguments of the remote call.
                var parameters = WELRINIX.Services.Common.Client.Json.JsonUtilities.ParseJson<object[]>(parametersJson);
                var response = this._apiService.Invoke(serviceName, action, parameters);

                return ViewUtilities.TransferContent(this._browser, chunkSize, callbackId, response.ToJson(true, false));
            });
        }
    }
}
