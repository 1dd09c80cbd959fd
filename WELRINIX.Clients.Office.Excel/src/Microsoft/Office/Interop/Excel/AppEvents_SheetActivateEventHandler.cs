/*
 * Handler for sheet activation. Sh is typed as IDispatch because the sheet may be a worksheet or a
 * chart.
 */
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
	[TypeIdentifier("00020813-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Excel.AppEvents_SheetActivateEventHandler")]
	public delegate void AppEvents_SheetActivateEventHandler([In][MarshalAs(UnmanagedType.IDispatch)] object Sh);
}
