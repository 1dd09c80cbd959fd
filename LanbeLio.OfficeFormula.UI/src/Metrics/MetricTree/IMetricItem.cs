namespace LanbeLio.OfficeFormula.UI.Metrics.MetricTree
{
    /// <summary>
    /// IMetricItem Interface
    /// </summary>
    public interface IMetricItem : IMetricTreeItem
    {
        /// <summary>
        /// Gets or Sets Metric Id for IMetricItem
        /// </summary>
        int MetricId { get; set; }
    }
}
