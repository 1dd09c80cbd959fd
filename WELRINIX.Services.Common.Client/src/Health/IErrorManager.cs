/*
 * Dual COM interface, so script can bind late through IDispatch while native callers bind early
 * through the vtable.
 */
namespace WELRINIX.Services.Common.Client.Health
{
	using System;
	using System.Diagnostics.CodeAnalysis;
	using System.Runtime.InteropServices;

	using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;


	[ComVisible(true)]
	[Guid("8F699E60-64E9-4162-AAD9-5ACE71D94EBD")]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface IErrorManager
	{
		bool HandleError(ExceptionCategories exceptionCategory, string message, int errorCode, string stackTrace);
	}
}
