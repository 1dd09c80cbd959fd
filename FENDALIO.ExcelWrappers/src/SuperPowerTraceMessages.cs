namespace FENDALIO.ExcelWrappers
{
    /// <summary>
    /// Event ids of the wrappers' trace messages.
    /// </summary>
    public enum SuperPowerTraceMessages
    {
        Empty = 0
    }
}
