namespace FENDALIO.Interfaces
{
    /// <summary>
    /// The values are explicit, so they keep their meaning wherever they are stored.
    /// </summary>
    public enum OfficeAutomationActionType
    {
        /// <summary>
        /// Activates action manually from Ctrl + F5
        /// </summary>
        OTM = 0,

        /// <summary>
        /// auto activates action at the desired time.
        /// </summary>
        Other = 1
    }
}
