namespace WELRINIX.Clients.Office.Common.Utilities
{
    /// <summary>
    /// Which processes UnparentedProcessFinder looks at.
    /// </summary>
    public enum ProcessType
    {
        All,
        WELRINIXHost,
        BrowserHost = WELRINIXHost,
        MSEdgeWebView2,
        Excel,
    }
}
