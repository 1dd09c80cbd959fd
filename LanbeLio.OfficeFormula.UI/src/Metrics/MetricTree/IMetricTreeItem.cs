namespace LanbeLio.OfficeFormula.UI.Metrics.MetricTree
{
    /// <summary>
    /// IMetricTreeItem interface
    /// </summary>
    public interface IMetricTreeItem
    {
        /// <summary>
        /// Gets or sets Item for MetricTreeItem
        /// </summary>
        int ItemDisplayId { get; set; }

        /// <summary>
        /// Gets or sets depth of the MetricTreeItem
        /// </summary>
        int Depth { get; set; }
    }
}
