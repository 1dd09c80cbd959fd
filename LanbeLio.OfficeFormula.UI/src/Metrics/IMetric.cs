namespace LanbeLio.OfficeFormula.UI.Metrics
{
    /// <summary>
    /// IMetric interface
    /// </summary>
    public interface IMetric
    {
        /// <summary>
        /// Gets or Sets Id for IMetric
        /// </summary>
        int Id { get; set; }

        /// <summary>
        /// Gets or Sets UnQuotedValue for IMetric
        /// </summary>
        string UnquotedValue { get; set; }
    }
}
