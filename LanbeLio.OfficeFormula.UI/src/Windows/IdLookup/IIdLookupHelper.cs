namespace LanbeLio.OfficeFormula.UI.Windows.IdLookup
{
    /// <summary>
    /// IIdLookupHelper interface
    /// </summary>
    public interface IIdLookupHelper
    {
        /// <summary>
        /// Shows the identifier lookup for the given search term.
        /// </summary>
        /// <param name="searchTerm">Search String</param>
        /// <param name="mode">Id Lookup Mode</param>
        void ShowIdLookup(string searchTerm, IdLookupMode mode);
    }
}
