/*
 * Declares the visitor type that IVariantHashMap.Traverse takes, whose single Visit method
 * receives a key and a value.
 */
namespace WELRINIX.Clients.Office.Common.Utilities
{
    using System.Runtime.InteropServices;

    [ComVisible(true)]
    [ComConvertible(ignoreOverload: true)]
    [Guid("0EECF29E-A34E-4FCC-B38A-C77D2794B6D7")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IVariantMapVisitor
    {
        void Visit(object key, object value);
    }
}
