namespace WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions {
    /// <summary>
    /// Describes a delegate invoked when refresh step is complete
    /// </summary>
    /// <param name="varContext">Object that was passed to the RefreshFunctions method that triggered the refresh</param>
    public delegate void FunctionRefreshCompleteDelegate(object varContext);
}
