namespace LanbeLio.OfficeFormula.UI.Metrics.MetricTree
{
    /// <summary>
    /// IItemDisplay interface
    /// </summary>
    public interface IItemDisplay
    {
        /// <summary>
        /// Gets or sets the DisplayName for IItemDisplay
        /// </summary>
        string DisplayName { get; set; }

        /// <summary>
        /// Gets or sets the Description for IItemDisplay
        /// </summary>
        string Description { get; set; }
    }
}
