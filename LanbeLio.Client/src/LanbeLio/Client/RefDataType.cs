namespace LanbeLio.Client
{
    /// <summary>
    /// The sets of reference data that the RefDataManager hands out, each under the key its
    /// provider is registered with.
    /// </summary>
    public enum RefDataType
    {
        ExchangeAndIndexMap,
        Industry,
        Security,
        Report,
        BusinessDescription,
        PortfolioName,
        PortfolioFilter,
        Contributor,
        FilingDateType,
        SubType,
        FormulaXml,
        FormulaBuilderAll,
        MenuXml,
        PeriodConstants,
        IQNames,
        Killable,
        OfficeItemPermissions,
        TabsBlob,
        MetricProvider,
        MetricTreeProvider,
        FunctionSigProvider,
        DisplayContextProvider,
        ControlDisplayContextProvider
    }
}
