/*
 * Declares an IUnknown-based COM collection of variant items that can be enumerated through Items,
 * indexed by int position, counted, cleared and appended to with Add.
 */
namespace WELRINIX.Clients.Office.Common.Utilities
{
    using System.Collections;
    using System.Runtime.InteropServices;

    [ComVisible(true)]
    [ComConvertible(ignoreOverload: true)]
    [Guid("30A4D47C-7466-4899-8F00-C5EC0ED9F6AB")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IVariantSet
    {
        IEnumerator Items { get; }
        object this[int index] { get; set; }
        int Count { get; }
        void Clear();
        void Add(object varItem);
    }
}
