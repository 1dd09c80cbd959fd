namespace LanbeLio.OfficeFormula.UI.Windows.IdLookup
{
    /// <summary>
    /// Output types of the identifier lookup
    /// </summary>
    public enum IdOutputType
    {
        /// <summary>
        /// Explicit values; keep them stable if they are stored or passed between components.
        /// </summary>
        PrimaryTicker = 0,
        IqId = 1
    }
}
