namespace LanbeLio.OfficeFormula.UI.Windows.IdLookup
{
    /// <summary>
    /// Kinds of entities the identifier lookup searches for
    /// </summary>
    public enum IdSearchType
    {
        /// <summary>
        /// The explicit values are not sequential, so map these names only through the enum and do
        /// not iterate a numeric range.
        /// </summary>
        Companies = 2,
        IndustryAggregates = 10,
        MarketIndices = 5,
        ForeignExchangeRates = 23,
        InterestRates = 9,
        PublicFunds = 16,
        MarketViews = 19,
        Funds = 6,
        Commodities = 25,
        Security = 1,
        Transactions = 3,
        CustomIndex = 33
    }
}
