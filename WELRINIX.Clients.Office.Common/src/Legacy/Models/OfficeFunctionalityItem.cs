/*
 * Numbers functionality items with explicit values from 0 to 71, so each member keeps its number
 * if others are added or reordered; the numbering has gaps, and casting a missing number yields a
 * value that matches no name.
 */
namespace WELRINIX.Clients.Office.Common.Legacy.Models
{
    public enum OfficeFunctionalityItem
    {
        AlwaysOn = 0,
        ExcelData = 1,
        XLTemplates = 2,
        Screening = 3,
        Charting = 4,
        PresCenterCopyPaste = 5,
        PropData = 6,
        FinancialsSearch = 7,
        ExpenseCode = 8,
        PlatformLinks = 9,
        UpdateNotification = 10,
        FormulaLookup = 11,
        ContentLibrary = 12,
        TableOfContents = 13,
        ShortcutKeys = 14,
        CapNoFTData = 15,
        CapExcelDownloadInternational = 16,
        CapExcelDownloadNorthAmerican = 17,
        CapTransactionManagement = 18,
        CapCoverageManagement = 19,
        CapMailingList = 20,
        CapMandatoryExpenseCode = 21,
        CapPropFinWrite = 22,
        CapFixedIncomeScreening = 23,
        /// <summary>
        /// Value 24 has no member, so the numbering jumps from 23 to 25.
        /// </summary>
        CapNoExcelUpdateNotification = 25,
        CapNoExeDownload = 26,
        CapRealTimeExcel = 27,
        CapPropFinRead = 28,
        CapExpenseCodeButNotRequired = 29,
        CapGeneralExpenseCode = 30,
        /// <summary>
        /// Value 31 has no member.
        /// </summary>
        CapBasicdata = 32,
        CapFinancialViewAllfilings = 33,
        CapExcelPlugin = 34,
        CapOfficeQuickLinks = 35,
        CapOfficeShortcuts = 36,
        ShortcutKeysSettingsForm = 37,
        ExcelPluginLogin = 38,
        WordPluginLogin = 39,
        PowerpointPluginLogin = 40,
        PPTTemplate = 41,
        /// <summary>
        /// Values 42 through 58 have no member; numbering resumes here at 59.
        /// </summary>
        QuickLinksShortcutKeys = 59,
        PopupSettingsForm = 60,
        CapTransactionScreening = 61,
        /// <summary>
        /// Value 62 has no member.
        /// </summary>
        ContentLibrary2 = 63,
        OfficeUsageTracking = 64,
        ExcelChartingNew = 65,
        PowerPointCharting = 66,
        WordCharting = 67,
        ContentLibrary2GroupSync = 68,
        PresCenterGroups = 69,
        MasterColorPalette = 70,
        PresCenterGroupsArchitect = 71
    }
}
