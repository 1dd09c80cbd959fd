/*
 * Reshapes table regions. AdjustFieldRegion returns a changed field region, given an orthogonal
 * region, an orientation flag and a size cap. SplitOutputRegion cuts an output region against the
 * horizontal and vertical input regions. Both methods ask a callback whether a region is empty.
 */
namespace WELRINIX.Clients.Office.Common.Models.Dependencies {
    using System.Runtime.InteropServices;

    #pragma warning disable 1591
    [ComVisible(true)]
    [Guid("C5D483DB-F7AB-4A5D-95F9-D3913048D7E1")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ITableDependencyRegionAdjuster {
        DependencyRegion AdjustFieldRegion(DependencyRegion orthogonalRegion, DependencyRegion fieldRegion, bool standardOrientation, int maxFieldRegionSize, ITableDependencyRegionAdjusterCallback callback);
        DependencyRegion[] SplitOutputRegion(DependencyRegion outputRegion, DependencyRegion[] horizontalInputRegions, DependencyRegion[] verticalInputRegions, ITableDependencyRegionAdjusterCallback callback);
    }
    #pragma warning restore 1591
}
