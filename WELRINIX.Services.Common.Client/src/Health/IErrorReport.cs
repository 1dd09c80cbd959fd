/*
 * COM interface for an error report: settable client, category, exception type, codes, message,
 * stack trace and global id, plus Submit. It is IUnknown-only, so callers bind through the vtable.
 */
namespace WELRINIX.Services.Common.Client.Health
{
	using System.Runtime.InteropServices;

	[ComVisible(true)]
	[Guid("F6237420-5863-46FC-8CC3-3E7CAD6B6E7A")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IErrorReport
	{
		string Client { get; set; }

		ExceptionCategories ExceptionCategory { get; set; }

		string ManagedExceptionType { get; set; }

		int ErrorCode { get; set; }

		string Message { get; set; }

		string StackTrace { get; set; }

		string GlobalId { get; set; }

		int EventCode { get; set; }

		void Submit();
	}
}
