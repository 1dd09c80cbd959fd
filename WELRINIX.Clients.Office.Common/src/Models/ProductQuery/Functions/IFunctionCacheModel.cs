/*
 * Supplies a data response prototype object through a read-only property. The interface is
 * IUnknown-only, so late-bound script cannot reach it.
 */
namespace WELRINIX.Clients.Office.Common.Models.ProductQuery.Functions {
    #pragma warning disable 1591
    using System.Runtime.InteropServices;
    [ComVisible(true)]
    [Guid("3157349D-0E4C-407A-A1DE-282EBE24CC45")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IFunctionCacheModel {
        object DataResponsePrototype {
            get;
        }
    }
}
