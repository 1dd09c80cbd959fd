/*
 * Index of dependency regions: Load takes entries with their settings, and Search returns an int
 * array for a query region.
 */
namespace WELRINIX.Clients.Office.Common.Models.Dependencies {
    using System.Runtime.InteropServices;

    #pragma warning disable 1591
    [ComVisible(true)]
    [Guid("0C40690A-0BA8-4E5D-BDDB-105AA69B4126")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDependencyRegionIndex {
        /// <summary>
        /// SizeParamIndex = 1 makes count the marshalled length of entries, so count must not
        /// exceed the array supplied.
        /// </summary>
        void Load([MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)] DependencyRegionIndexEntry[] entries, uint count, IDependencySettings settings);

        int[] Search(ref DependencyRegion region);
    }
    #pragma warning restore 1591
}
