/*
 * Exposes a modeling API provider to COM callers such as a webview script. Command and
 * initialization calls pass straight through. InvokeAsync takes JSON parameters, runs the provider
 * call through the browser host's main-thread dispatcher and answers with a JSON response.
 * Disposing the adapter disposes the provider it was given.
 */
using System;
using System.Runtime.InteropServices;
using FENDALIO.IPC.ServiceModel;
using WELRINIX.Clients.Office.Common.Dispose;
using WELRINIX.Clients.Office.Common.Views;
using WELRINIX.Services.Common.Client.Json;

namespace WELRINIX.Clients.Office.Common.Modeling
{
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof(IOfficeModelingApiProviderWebviewAdapter))]
	public class OfficeModelingApiProviderWebviewAdapter : Disposable, IOfficeModelingApiProviderWebviewAdapter
	{
		private readonly IBrowser browser;
		private readonly OfficeModelingApiProvider apiProvider;

		public OfficeModelingApiProviderWebviewAdapter(OfficeModelingApiProvider apiProvider, IBrowser browser)
		{
			this.apiProvider = apiProvider;
			this.browser = browser;
		}

		public bool InvokeApiCommand(int commandId)
		{
			return this.apiProvider.InvokeApiCommand(commandId);
		}

		public bool TryInitialize()
		{
			return this.apiProvider.TryInitialize();
		}

		/// <summary>
		/// Despite the name, this returns synchronously. It reads response and ex right after
		/// InvokeOnMainThread, so it relies on that call having already run the delegate. A
		/// malformed parametersJson throws at the parse, outside the try.
		/// </summary>
		public string InvokeAsync(string serviceName, string action, string parametersJson)
		{
			IApiResponse response = null;
			object[] parameters = parametersJson.ParseJson<object[]>();
			Exception ex = null;

			browser.Host.InvokeOnMainThread(() =>
			{
				try
				{
					response = apiProvider.Invoke(serviceName, action, parameters);
				}
				catch (Exception e)
				{
					ex = e;
				}
			});
			
			if (ex != null)
			{
				//We only create the Apiresponse if we errored in the InvokeOnMainThread section because the object only exists in the scope of this function and should not be created from another function
				response = new ApiResponse() { Message = ex.Message, Success = false };
			}

			return response.ToJson();
		}
		
		public override void DisposeManaged()
		{
			this.apiProvider.Dispose();
		}
	}
}
