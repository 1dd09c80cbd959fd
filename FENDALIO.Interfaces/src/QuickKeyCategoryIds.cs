/*
 * Defines category bits on a 64-bit underlying type so more than 32 single-bit categories fit, one
 * bit each from 2^0 through 2^60. Values up to Document are written as decimal literals and the
 * rest as shifts. Names after WorkflowTools add no bits; each reuses an existing value, so either
 * spelling gives the same number. Categories combine with bitwise OR and are tested with bitwise
 * AND.
 */
using System;

namespace FENDALIO.Interfaces
{
    /// <summary>
    /// Enumerates the quick key category ids.
    /// </summary>
    [Flags]
    public enum QuickKeyCategoryIds : long
    {
        /// <summary>
        /// Flag values are powers of two so categories can be combined. For example,
        /// Favorites|Native is 3. All is 0, so a test such as (x &amp; All) is always false; check
        /// for equality with All instead.
        /// </summary>
        All             = 0,
        Favorites       = 1,
        Native          = 2,
        MITool          = 4,
        Unassigned      = 8,
        NativeProtected = 16,
        Productivity    = 32,
        NavigationView  = 64,
        Cells           = 128,
        Edit            = 256,
        Auditing        = 512,
        CopyPaste       = 1024,
        Formulas        = 2048,
        Linking         = 4096,
        Workbook        = 8192,
        Layout          = 16384,
        Data            = 32768,
        Presentation    = 65536,
        Recent          = 131072,
        Formatting      = 262144,
        Charting        = 524288,
        Custom          = 1048576,
        ContentLibrary  = 2097152,
        /// <summary>
        /// Document is 2^22. New categories must use the next free bit, which is 8388608.
        /// </summary>
        Document        = 4194304,
        /// <summary>
        /// The 1L suffix makes each shift 64-bit; as an int, 1 &lt;&lt; 31 would be negative and 1
        /// &lt;&lt; 32 would wrap to 1, equal to Favorites. Recommended takes 2^23, which is
        /// 8388608.
        /// </summary>
        Recommended = 1L << 23,
        RecommendedTools = Recommended,
        BasicEditingCommands = 1L << 24,
        CleverCopying = 1L << 25,
        Common = 1L << 26,
        CompanionLinking = 1L << 27,
        EmpowerEdit = 1L << 28,
        FendalioSettings = 1L << 29,
        FileCommands = 1L << 30,
        /// <summary>
        /// Launch is 2^31 = 2147483648, the first value outside int range.
        /// </summary>
        Launch = 1L << 31,
        LinksNavigationCategory = 1L << 32,
        MelmefenTools = 1L << 33,
        MitezaExcelConnect = 1L << 34,
        MultiSlideTools = 1L << 35,
        NativeTeamComponentFiles = 1L << 36,
        ObjectFormattingTools = 1L << 37,
        OfficeIntegration = 1L << 38,
        OfficeTools = 1L << 39,
        OfficeToolsManager = 1L << 40,
        OneSourceQuickkeys = 1L << 41,
        OneSourceQuickkeysForCursorMovement = 1L << 42,
        OneSourceQuickkeysForEditActions = 1L << 43,
        OneSourceQuickkeysForFiles = 1L << 44,
        OneSourceQuickkeysForGeneralCommands = 1L << 45,
        OneSourceQuickkeysForGlobalQuickkeys = 1L << 46,
        OneSourceQuickkeysForSearchAndReplace = 1L << 47,
        OneSourceQuickkeysForSelectionActions = 1L << 48,
        OneSourceQuickkeysForUndoRedo = 1L << 49,
        Results = 1L << 50,
        RowsAndColumns = 1L << 51,
        Selection = 1L << 52,
        SourceTools = 1L << 53,
        SupportAccessibilityTools = 1L << 54,
        Tables = 1L << 55,
        Tools = 1L << 56,
        Tracing = 1L << 57,
        Visibility = 1L << 58,
        WordTools = 1L << 59,
        /// <summary>
        /// WorkflowTools is 2^60, the highest bit used; bits 61 to 63 are free, and bit 63 is the
        /// sign bit of long.
        /// </summary>
        WorkflowTools = 1L << 60,
        None = All,
        NativePowerPoint = Native,
        /// <summary>
        /// Both NativePowerPoint and NativeExcel equal Native (2), so a stored value cannot show
        /// which one was meant.
        /// </summary>
        NativeExcel = Native,
        ObleVia = MITool,
        NonNativeCommands = MITool,
        Protected = NativeProtected,
        Navigation = NavigationView,
        RecentlyUsed = Recent,
        RecentTools = Recent,
        Workbooks = Workbook,
        Links = Linking,
        ChartQuickKeys = Charting,
        ChartingTools = Charting,
        DocumentTools = Document,
        ClipboardTools = CopyPaste,
        TextFormatting = Formatting
    }
}
