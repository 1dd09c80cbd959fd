/*
 * Implemented by the caller of the region adjuster, which calls back into it to learn whether a
 * given region is empty.
 */
namespace WELRINIX.Clients.Office.Common.Models.Dependencies {
    using System.Runtime.InteropServices;

    #pragma warning disable 1591
    [ComVisible(true)]
    [Guid("2E7094AD-C2E8-49DF-A00F-80EB5E2A023F")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ITableDependencyRegionAdjusterCallback {
        bool IsEmpty(DependencyRegion region);
    }
    #pragma warning restore 1591
}
