/*
 * Dual COM interface with a fixed GUID, so COM clients can bind early or call through IDispatch;
 * it also extends IDisposable.
 */
using System;
using System.Runtime.InteropServices;

namespace WELRINIX.Clients.Office.Common.Modeling
{
	[ComVisible(true)]
	[Guid("CD49A63A-E97B-460F-8B9C-1FEF1A8E47C2")]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface IOfficeModelingApiProviderAdapter : IDisposable
	{
		bool InvokeApiCommand(int commandId);

		/// <summary>
		/// Returns void, unlike the webview variant, which returns a string.
		/// </summary>
		void InvokeAsync(string serviceName, string action, string parametersJson, string callbackId, string doneMethod, string errorMethod);

		bool TryInitialize();
	}
}
