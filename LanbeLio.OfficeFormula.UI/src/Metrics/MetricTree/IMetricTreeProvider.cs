using System.Collections.Generic;

namespace LanbeLio.OfficeFormula.UI.Metrics.MetricTree
{
    /// <summary>
    /// IMetricTreeProvider interface
    /// </summary>
    public interface IMetricTreeProvider
    {
        /// <summary>
        /// Gets or sets metricTrees for this provider
        /// </summary>
        Dictionary<int, IMetricTree> IItems { get; set; }

        /// <summary>
        /// Gets or sets MetricItems for this provider.
        /// </summary>
        Dictionary<int, IItemDisplay> IDisplayItems { get; set; }
    }
}
