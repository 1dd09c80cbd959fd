namespace WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions {

    /// <summary>
    /// Notify that the large request count changed
    /// </summary>
    /// <param name="iAllowDataLargeRequests">Allow count</param>
    public delegate void AllowDataRequestsLargeChangedDelegate(int iAllowDataLargeRequests);
}
