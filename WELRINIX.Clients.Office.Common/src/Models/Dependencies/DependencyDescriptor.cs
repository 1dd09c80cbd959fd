/*
 * Plain value structs passed over COM. A descriptor holds input and output regions. Each region is
 * a rectangle of two integer points plus a plane id. An index entry pairs a region with an
 * unsigned index.
 */
namespace WELRINIX.Clients.Office.Common.Models.Dependencies {
    #pragma warning disable 1591
    using System;
    using System.Runtime.InteropServices;

    [ComVisible(true)]
    [Guid("CB3A96EB-74F9-4563-B77B-1CD254E450E0")]
    public struct DependencyDescriptor {
        /// <summary>
        /// In a default-constructed descriptor both arrays are null, since struct array fields
        /// start as null.
        /// </summary>
        public DependencyRegion[] Inputs;
        public DependencyRegion[] Outputs;
    }

    [ComVisible(true)]
    [Guid("B4259DA5-CFBB-4F74-8381-E43BA3F2680C")]
    public struct DependencyPoint {
        public int X;
        public int Y;
    }

    [ComVisible(true)]
    [Guid("0529FA77-0B93-476D-859C-E98A8BD05C34")]
    public struct DependencyRegion {
        public DependencyPoint TopLeft;
        /// <summary>
        /// Nothing here forces BottomRight to lie at or beyond TopLeft; the struct accepts any pair
        /// of points.
        /// </summary>
        public DependencyPoint BottomRight;
        public int PlaneId;
    }

    [ComVisible(true)]
    [Guid("B28657DC-C1EC-4978-B952-5E033BC7D3B7")]
    public struct DependencyRegionIndexEntry {
        public UInt32 Index;
        public DependencyRegion Region;
    }
    #pragma warning restore 1591
}
