namespace WELRINIX.Clients.Office.Excel.Models {
    /// <summary>
    /// Triggers a function refresh
    /// </summary>
    /// <param name="bRestrictedScope">True if the scope is restricted</param>
    /// <param name="scope">Scope of the refresh</param>
    /// <param name="bIsCommitted">True to refresh committed functions</param>
    public delegate object TriggerFunctionRefreshDelegate(bool bRestrictedScope, OfficeScope scope, bool bIsCommitted);
}
