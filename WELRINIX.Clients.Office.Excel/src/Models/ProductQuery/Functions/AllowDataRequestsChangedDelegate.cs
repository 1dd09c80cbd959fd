namespace WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions {
    /// <summary>
    /// Event for notifying service of allow data requests changes
    /// </summary>
    /// <param name="bAllowDataRequests">Allow data requests state</param>
    public delegate void AllowDataRequestsChangedDelegate(bool bAllowDataRequests);
}
