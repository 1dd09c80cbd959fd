namespace WELRINIX.Clients.Office.Excel.Models {
    /// <summary>
    /// Gets the audit arguments for a site
    /// </summary>
    /// <param name="site">Site to get the arguments for</param>
    public delegate object[] TriggerGetAuditArgumentsDelegate(object site);
}
