namespace LanbeLio.OfficeFormula.UI.Metrics.MetricLookup
{
    /// <summary>
    /// ITemplateType interface
    /// </summary>
    public interface ITemplateType
    {
        /// <summary>
        /// Gets or sets the id for the templatetype
        /// </summary>
        int TemplateTypeId { get; set; }

        /// <summary>
        /// Gets or sets the name of the templatetype
        /// </summary>
        string TemplateTypeName { get; set; }
    }
}
