/*
 * Holds the tuning values for an R-tree: variant, fill factor, node capacities, file page size,
 * eviction buffer settings and file threshold. The values come either from client metadata through
 * the first constructor or from the COM-visible setters after the parameterless one. Validate
 * checks the capacities and fill factor and throws OfficeException at the first rule broken.
 */
using System;
using System.Globalization;
using WELRINIX.Clients.Office.Common.Exceptions;
using WELRINIX.Clients.Office.Common.Models.Metadata;

namespace WELRINIX.Clients.Office.Common.Models.Dependencies
{
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("F780A64C-781D-455A-AC09-406E8EC8A7A9")]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ComDefaultInterface(typeof(IDependencySettings))]
    public class DependencySettings : IDependencySettings
    {
        public RTreeVariant RTreeVariant { get; set; }
        public double RTreeFillFactor { get; set; }
        public int RTreeIndexCapacity { get; set; }
        public int RTreeLeafCapacity { get; set; }
        public int RTreeFilePageSize { get; set; }
        public int RTreeRandomEvictionsBufferSize { get; set; }
        public bool RTreeRandomEvictionsBufferWriteThrough { get; set; }
        public int RTreeFileThreshold { get; set; }
        
        /// <summary>
        /// Only the capacities and the fill factor are checked. Page size, buffer size and file
        /// threshold accept any value.
        /// </summary>
        public void Validate()
        {
            // Both capacities must be at least 4. A new instance from the parameterless
            // constructor holds 0 and fails here.
            if (RTreeIndexCapacity < 4)
            {
                FailValidation("RTree index capacity must be >= 4");
            }
            
            if (RTreeLeafCapacity < 4)
            {
                FailValidation("RTree leaf capacity must be >= 4");
            }
            
            // The upper bound of the fill factor depends on the variant. Example: 0.7 fails for
            // Linear and Quadratic but passes for Star, and 0 fails for all three. Any other
            // variant value skips the fill-factor check.
            switch (RTreeVariant)
            {
                case RTreeVariant.Linear:
                case RTreeVariant.Quadratic:
                    if (RTreeFillFactor <= 0 || RTreeFillFactor > 0.5)
                    {
                        FailValidation("RTree fill factor must be in (0,0.5] for linear and quadratic RTree variants");
                    }
                    break;
                case RTreeVariant.Star:
                    if (RTreeFillFactor <= 0 || RTreeFillFactor > 1)
                    {
                        FailValidation("RTree fill factor must be in (0,1] for star RTree variant");
                    }
                    break;
            }
        }

        /// <summary>
        /// Reads each value from MetadataType.Client metadata under its own key. Nothing is
        /// validated here, so call Validate afterwards.
        /// </summary>
        public DependencySettings(MetadataManager metadataManager)
        {
            RTreeVariant = metadataManager.GetObject<RTreeVariant>(MetadataType.Client, "DependencyRTreeVariant");
            RTreeFillFactor = metadataManager.GetObject<double>(MetadataType.Client, "DependencyRTreeFillFactor");
            RTreeIndexCapacity = metadataManager.GetObject<int>(MetadataType.Client, "DependencyRTreeIndexCapacity");
            RTreeLeafCapacity = metadataManager.GetObject<int>(MetadataType.Client, "DependencyRTreeLeafCapacity");
            RTreeFileThreshold = metadataManager.GetObject<int>(MetadataType.Client, "DependencyRTreeFileThreshold");
            RTreeRandomEvictionsBufferSize = metadataManager.GetObject<int>(MetadataType.Client, "DependencyRTreeRandomEvictionsBufferSize");
            RTreeRandomEvictionsBufferWriteThrough = metadataManager.GetObject<bool>(MetadataType.Client, "DependencyRTreeRandomEvictionsBufferWriteThrough");
            RTreeFilePageSize = metadataManager.GetObject<int>(MetadataType.Client, "DependencyRTreeFilePageSize");
        }

        public DependencySettings()
        {
        }

        /// <summary>
        /// Throws instead of returning, so Validate stops at the first failure. No inner exception
        /// is attached.
        /// </summary>
        private void FailValidation(string message)
        {
            throw new OfficeException(string.Format(CultureInfo.InvariantCulture, "Dependency Settings validation failed: {0}",
                message), null);
        }
    }
}
