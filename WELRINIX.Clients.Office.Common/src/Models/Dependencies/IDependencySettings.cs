/*
 * Groups the tuning values for an R-tree: the split variant, fill factor, index and leaf
 * capacities, file page size, eviction buffer and file threshold. Both the processor and the
 * region index receive these settings. Validate checks them.
 */
namespace WELRINIX.Clients.Office.Common.Models.Dependencies {
    using System.Runtime.InteropServices;

    #pragma warning disable 1591
    [ComVisible(true)]
    [Guid("0D074F6C-F9F4-4B51-B2E1-B8A0C31B4592")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDependencySettings {
        RTreeVariant RTreeVariant { get; set; }
        /// <summary>
        /// The fill factor is the only floating-point setting; all the capacity and size values are
        /// ints.
        /// </summary>
        double RTreeFillFactor { get; set; }
        int RTreeIndexCapacity { get; set; }
        int RTreeLeafCapacity { get; set; }
        int RTreeFilePageSize { get; set; }
        int RTreeRandomEvictionsBufferSize { get; set; }
        bool RTreeRandomEvictionsBufferWriteThrough { get; set; }
        int RTreeFileThreshold { get;set; }
        void Validate();
    }
    #pragma warning restore 1591
}
