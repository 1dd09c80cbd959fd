namespace WELRINIX.Clients.Office.Common.Utilities
{
    /// <summary>
    /// A process seen only through its Id and ProcessName, so code can read these without holding a
    /// Process.
    /// </summary>
    public interface IProcessWrapper
    {
        int Id { get; }

        string ProcessName { get; }
    }
}
