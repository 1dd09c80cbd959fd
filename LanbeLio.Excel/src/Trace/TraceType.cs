namespace LanbeLio.Excel.Trace
{
    /// <summary>
    /// Which way the basic trace window follows references from the active cell.
    /// </summary>
    public enum TraceType
    {
        Precedents,
        Dependents
    }
}
