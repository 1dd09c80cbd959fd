namespace LanbeLio.Client.Utilities
{
    /// <summary>
    /// Ids of the logged click-through parameters.
    /// </summary>
    public enum LogParameters
    {
        CompanyId = 1000,
        CompanyResult = 1001
    }
}
