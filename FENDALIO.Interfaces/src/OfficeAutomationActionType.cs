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
        Other = 1,
        TradingActivities = 2,
        DirectCall = 3,
        BlockingPreOperation = 4,
        AddinUi = 5,
        Excel = 6,
        ExcelAction = 7,
        ExcelAddin = 8,
        MinimumTimeElapsed = 9,
        Native = 10,
        Ribbon = 11,
        SHOW_DIALOG = 12,
        Shortcut = 13,
        SingleApplicationInstance = 14,
        WorkbookScope = 15
    }
}
