/*
 * IUnknown-only COM interface whose single method returns IErrorReport objects.
 */
namespace WELRINIX.Services.Common.Client.Health
{
	using System;
	using System.Runtime.InteropServices;

	[ComVisible(true)]
	[Guid("D929F86C-173A-4E3F-BBA8-90C3A332EF18")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IErrorReportFactory
	{
		IErrorReport CreateErrorReport();
	}
}
