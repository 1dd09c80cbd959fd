namespace WELRINIX.Clients.Office.Common
{
    /// <summary>
    /// Severity of an error that the add-in reports for a worksheet function, on the trace event scale.
    /// </summary>
    public enum OfficeLogSeverity
    {
        Critical = 1
    }
}
