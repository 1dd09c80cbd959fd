/*
 * Handler signature for the application's workbook-open event. Wb is the workbook that was just
 * opened.
 */
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
	[TypeIdentifier("00020813-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Excel.AppEvents_WorkbookOpenEventHandler")]
	public delegate void AppEvents_WorkbookOpenEventHandler([In][MarshalAs(UnmanagedType.Interface)] Workbook Wb);
}
