/*
 * Declares an IUnknown-based COM map keyed by arbitrary objects, with lookup, removal and
 * clearing, and traversal through an IVariantMapVisitor whose Visit takes one key and one value.
 */
namespace WELRINIX.Clients.Office.Common.Utilities
{
    using System.Runtime.InteropServices;

    [ComVisible(true)]
    [ComConvertible(ignoreOverload: true)]
    [Guid("94B93640-7E6A-4FE9-B991-8D261D10E163")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IVariantHashMap
    {
        object this[object key] { get; set; }
        int Count { get; }
        bool TryGetValue(object key, out object value);
        bool Remove(object key);
        void Clear();
        void Traverse(IVariantMapVisitor visitor);
    }
}
