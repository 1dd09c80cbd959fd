namespace WELRINIX.Clients.Office.Excel.Models {
    /// <summary>
    /// Scans the query functions
    /// </summary>
    public delegate object[] TriggerScanQueryFunctionsDelegate();
}
