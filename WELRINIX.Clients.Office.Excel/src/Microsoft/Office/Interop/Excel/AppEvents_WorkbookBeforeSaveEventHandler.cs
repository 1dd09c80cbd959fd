/*
 * Handler run before a save. SaveAsUI says whether the Save As dialog will appear, and the handler
 * can set Cancel to stop the save.
 */
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
	[TypeIdentifier("00020813-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Excel.AppEvents_WorkbookBeforeSaveEventHandler")]
	public delegate void AppEvents_WorkbookBeforeSaveEventHandler([In][MarshalAs(UnmanagedType.Interface)] Workbook Wb, [In] bool SaveAsUI, [In][Out] ref bool Cancel);
}
