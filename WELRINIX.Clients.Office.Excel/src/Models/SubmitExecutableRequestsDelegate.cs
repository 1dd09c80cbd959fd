namespace WELRINIX.Clients.Office.Excel.Models {
    /// <summary>
    /// Submits the executable requests
    /// </summary>
    /// <param name="bExecuteRequests">True to execute the requests</param>
    /// <param name="varContext">Context of the submission</param>
    public delegate void SubmitExecutableRequestsDelegate(bool bExecuteRequests, object varContext);
}
