namespace LanbeLio.OfficeFormula.UI.Windows.IdLookup
{
    /// <summary>
    /// Modes of the identifier lookup
    /// </summary>
    public enum IdLookupMode
    {
        /// <summary>
        /// Explicit values; keep them stable if they are stored or passed between components.
        /// </summary>
        WriteResultsToSheet = 0,
        ReturnResultsInEvent = 1
    }
}
