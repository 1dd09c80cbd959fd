namespace LanbeLio.OfficeFormula.UI.Windows.IdLookup
{
    /// <summary>
    /// ITearsheetResultItem interface
    /// </summary>
    public interface ITearsheetResultItem
    {
        /// <summary>
        /// Gets the object id of the result item
        /// </summary>
        int ObjectId { get; }
    }
}
