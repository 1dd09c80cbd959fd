using System.Collections.Generic;

namespace LanbeLio.OfficeFormula.UI.Metrics.MetricTree
{
    /// <summary>
    /// IMetricTree interface
    /// </summary>
    public interface IMetricTree
    {
        /// <summary>
        /// Gets or sets id for MetricTree
        /// </summary>
        int Id { get; set; }

        /// <summary>
        /// Gets or Sets DisplayName for IMetric
        /// </summary>
        string DisplayName { get; set; }

        /// <summary>
        /// Gets or sets Items for MetricTree
        /// </summary>
        List<IMetricTreeItem> IItems { get; set; }
    }
}
