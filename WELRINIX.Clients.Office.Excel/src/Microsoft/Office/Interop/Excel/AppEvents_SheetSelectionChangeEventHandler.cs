/*
 * Handler for selection changes on any sheet. Sh is the sheet as IDispatch, and Target is the
 * newly selected range.
 */
using System;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
	[TypeIdentifier("00020813-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Excel.AppEvents_SheetSelectionChangeEventHandler")]
	public delegate void AppEvents_SheetSelectionChangeEventHandler([In][MarshalAs(UnmanagedType.IDispatch)] object Sh, [In][MarshalAs(UnmanagedType.Interface)] Range Target);
}
