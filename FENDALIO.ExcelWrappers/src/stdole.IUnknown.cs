// Stands in for stdole's IUnknown (the OLE automation type library), which the served stdole
// package does not carry: ExcelClipBoardHelper asks for its interface id.
using System.Runtime.InteropServices;

namespace stdole
{
    [ComImport]
    [Guid("00000000-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IUnknown
    {
    }
}
