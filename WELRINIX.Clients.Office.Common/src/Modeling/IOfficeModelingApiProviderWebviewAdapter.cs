/*
 * IDispatch-only COM interface with no fixed GUID; its InvokeAsync takes no callback names and
 * returns a string.
 */
using System;
using System.Runtime.InteropServices;

namespace WELRINIX.Clients.Office.Common.Modeling
{
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IOfficeModelingApiProviderWebviewAdapter : IDisposable
	{
		bool InvokeApiCommand(int commandId);

		string InvokeAsync(string serviceName, string action, string parametersJson);

		bool TryInitialize();
	}
}
