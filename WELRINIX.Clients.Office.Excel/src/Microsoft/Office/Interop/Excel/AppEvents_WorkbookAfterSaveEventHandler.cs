/*
 * Handler run after a workbook save. Success tells whether the save completed.
 */
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
	[TypeIdentifier("00020813-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Excel.AppEvents_WorkbookAfterSaveEventHandler")]
	public delegate void AppEvents_WorkbookAfterSaveEventHandler([In][MarshalAs(UnmanagedType.Interface)] Workbook Wb, [In] bool Success);
}
