namespace LanbeLio.Client
{
    /// <summary>
    /// Ids of the Excel deep links: the server path is /Excel/&lt;id&gt;/&lt;version&gt;.axd.
    /// </summary>
    public enum ExcelLinkId
    {
        Bridge = 100,
        LanbeLioOfficeFormulas = 101,
        XLGetFormulasWww = 102,
        XLGetPropFormulasWww = 103,
        XLGetMetricNames = 104,
        IdLookupSearch = 105,
        IdLookupSecuritySearch = 106,
        IdLookupTransactionSearch = 107,
        OfficeItemPermissions = 108,
        SvcEx = 109
    }
}
