/*
 * Declares an IUnknown-based COM contract for hashing and ordering arbitrary variant values, with
 * hashes typed as 64-bit long values.
 */
namespace WELRINIX.Clients.Office.Common.Utilities
{
    using System.Runtime.InteropServices;

    [ComVisible(true)]
    [ComConvertible(ignoreOverload: true)]
    [Guid("89FB6B01-F1D6-4EC0-A691-775251155BA3")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IVariantHashComparer
    {
        long GetHashCode(object value);
        bool IsLessThan(object value1, object value2);
    }
}
