/*
 * Exposes an OfficeModelingApiProvider to COM callers, passing commands and initialization
 * straight through and disposing the provider along with the adapter. InvokeAsync parses the JSON
 * parameter array and runs the provider call through the browser host's InvokeOnMainThread. It
 * returns the response via AsyncUtilities with the given callback and method names.
 */
using FENDALIO.IPC.ServiceModel;
using WELRINIX.Clients.Office.Common.Async;
using WELRINIX.Clients.Office.Common.Dispose;
using WELRINIX.Clients.Office.Common.Views;
using WELRINIX.Services.Common.Client.Json;
using System;
using System.Runtime.InteropServices;

namespace WELRINIX.Clients.Office.Common.Modeling
{
	[ComVisible(true)]
	[Guid("A8D26309-2418-4DE8-9B7B-D8AA5A33FC80")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof(IOfficeModelingApiProviderAdapter))]
	public class OfficeModelingApiProviderAdapter : Disposable ,IOfficeModelingApiProviderAdapter, IDisposable
	{
		readonly IBrowser browser;
		readonly OfficeModelingApiProvider apiProvider;

		public OfficeModelingApiProviderAdapter(OfficeModelingApiProvider apiProvider, IBrowser browser)
		{
			this.apiProvider = apiProvider;
			this.browser = browser;
		}

		public bool InvokeApiCommand(int commandId)
		{
			return apiProvider.InvokeApiCommand(commandId);
		}

		public bool TryInitialize()
		{
			return apiProvider.TryInitialize();
		}

		public void InvokeAsync(string serviceName, string action, string parametersJson, string callbackId, string doneMethod, string errorMethod)
		{
			AsyncUtilities.InvokeAsync(this.browser, callbackId, doneMethod, errorMethod, () =>
			{
				IApiResponse response = null;
				// Parsing happens outside the try block, so malformed parameter JSON is not
				// converted into a failed ApiResponse here.
				object[] parameters = JsonUtilities.ParseJson<object[]>(parametersJson);
				Exception exception = null;

				this.browser.Host.InvokeOnMainThread(() =>
				{
					try
					{
						response = this.apiProvider.Invoke(serviceName, action, parameters);
					}
					catch (Exception ex)
					{
						// The exception is captured in a variable rather than thrown, then
						// returned below as an ApiResponse with Success false and the exception
						// message.
						exception = ex;
					}
				});

				if (exception != null)
				{
					return new ApiResponse()
					{
						Message = exception.Message,
						Success = false
					};
				}

				return response;
			});
		}

		public override void DisposeManaged()
		{
			this.apiProvider.Dispose();
		}
	}
}
