using System.Collections.Generic;

namespace LanbeLio.OfficeFormula.UI.Metrics
{
    /// <summary>
    /// IMetricProvider interface
    /// </summary>
    public interface IMetricProvider
    {
        /// <summary>
        /// Gets or sets the list of metrics for this provider
        /// </summary>
        Dictionary<int, IMetric> IItems { get; set; }
    }
}
