/*
 * String action keys for opening or refreshing user interfaces. They cover link and trace views,
 * presentation and chart tools, login, identifier lookup, and the settings screens for color,
 * distribution, sizing and swap cycles. All are public static fields rather than constants, so any
 * code can reassign them at run time, and none can be used as a switch case label.
 */
namespace FENDALIO.Interfaces
{
    public static class UiActionConstants
    {
        /// <summary>
        /// The stored value is a camel-case view name rather than the member name, so matching must
        /// use this field instead of a string built from the name.
        /// </summary>
        public static string LaunchLinkManager = "linkedItemManager"; // LaunchLinkedItemManager
        public static string LaunchTracePrecedentsUi = "launchTracePrecedentsUi";
        public static string LaunchTraceDependentsUi = "launchTraceDependentsUi"; // LAUNCH TRACE DEPENDENTS UI
        public static string LaunchPresentationTools = "presentationTools"; // LAUNCH PRESENTATION TOOLS
        public static string OfficeToolsManager = "officeToolsManager"; // OFFICE TOOLS MANAGER
        /// <summary>
        /// Holds a menu button name rather than a key with a launch prefix, unlike most of its
        /// neighbours.
        /// </summary>
        public static string LaunchSetScale = "moreLayoutSetScaleMenuButton";
        public static string LaunchChartBuilder = "launchChartingUi"; //LAUNCH CHART BUILDER
        public static string LaunchTaskPaneChartBuilder = "launchTaskPaneChartingUi"; //LAUNCH TASK PANE CHART BUILDER
        public static string LaunchEditChartBuilder = "launchEditChartingUi"; //LAUNCH EDIT CHART BUILDER
        public static string LaunchRefreshChartingUi = "launchRefreshChartingUi"; //LAUNCH REFRESH CHARTING UI
        public static string LaunchOpenInWebUi = "launchOpenInWebUi"; //LAUNCH OPEN IN WEB UI
        public static string Login = "login"; // LOGIN
        public static string IdentifierLookup = "identifierLookup"; // IdentifierLookup
        /// <summary>
        /// This value and the settings keys below it start with a capital letter, while the keys
        /// above start lowercase, so any case-sensitive match must use the exact stored text.
        /// </summary>
        public static string RefreshTraceUI = "RefreshTrace";
        public static string LaunchAutoColorCycleSettings = "AutoColorCycleSettings";
        public static string LaunchAutoColorSelectionSettings = "AutoColorSelectionSettings";
        public static string LaunchAutoColorWorkSheetSettings = "AutoColorWorkSheetSettings";
        public static string LaunchAutoColorWorkBookSettings = "AutoColorWorkBookSettings";
        /// <summary>
        /// These three members have no Launch prefix, unlike the settings entries around them,
        /// although their values follow the same pattern.
        /// </summary>
        public static string BlueBlackCycleSettings = "BlueBlackCycleSettings";
        public static string FillColorCycleSettings = "FillColorCycleSettings";
        public static string FontColorCycleSettings = "FontColorCycleSettings";
        public static string LaunchHorizontalDistributionCycleSettings = "HorizontalDistributionCycleSettings";
        public static string LaunchVerticalDistributionCycleSettings = "VerticalDistributionCycleSettings";
        public static string LaunchIncreaseShapeSizeSettings = "IncreaseShapeSizeSettings";
        public static string LaunchDecreaseShapeSizeSettings = "DecreaseShapeSizeSettings";
        public static string LaunchSwapPositionSettings = "SwapPositionSettings";
    }
}
