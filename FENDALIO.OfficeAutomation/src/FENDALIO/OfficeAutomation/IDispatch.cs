using System.Runtime.InteropServices;

namespace FENDALIO.OfficeAutomation
{
    /// <summary>
    /// The automation interface that AccessibleObjectFromWindow hands back for an Office
    /// window's native object model.
    /// </summary>
    [ComImport]
    [Guid("00020400-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IDispatch
    {
    }
}
