/*
 * Get and set access to a cached object. DispId 1 fixes its dispatch id, so late-bound callers
 * always find the property under that id.
 */
#pragma warning disable 1591
namespace WELRINIX.Clients.Office.Common.Models.ProductQuery.Functions {
    using System;
    using System.Runtime.InteropServices;

    [Guid("36B29052-42A4-4C69-B4A5-7C255BA312F0")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface ICacheControl {
        [DispId(1)]
        object CacheObject {
            get;
            set;
        }
    }
}
