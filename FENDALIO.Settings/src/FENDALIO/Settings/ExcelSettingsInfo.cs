/*
 * Collects the string constants and enums used as settings keys and option values for the Excel,
 * PowerPoint and Word add-in settings. The constants name the host applications, the settings
 * categories, the settings file extension, the export and backup messages, the backup file name
 * prefixes and the names of cloud storage folders. Enums whose members carry Description
 * attributes pair each value with its display text. The second namespace holds the presentation
 * options: update scope, formatting source, paste mode, template change handling and image sizing.
 */
using System.ComponentModel;

namespace FENDALIO.Settings
{
    public static class OfficeSettingsConstants
    {
        public const string Excel = "Excel";
        public const string PowerPoint = "PowerPoint";
        public const string Word = "Word";
        /// <summary>
        /// Extension of settings files; it includes the leading dot, so it can be appended directly
        /// to a base name.
        /// </summary>
        public const string SettingsExtension = ".mi";
        public const string ColorPaletteSettings = "ColorPaletteSettings";
        public const string FavoriteToolsSettings = "FavoriteToolsSettings";
        public const string LinkingSettings = "LinkingSettings";
        public const string QuickKeyBindingSettings = "QuickKeyBindingSettings";
        public const string ToolConfigurationSettings = "ToolConfigurationSettings";
        public const string ExportSuccessMessage = "Export Success";
        public const string ExportFailedMessage = "Export Failed";
        public const string AutoBackupFailedMessage = "AutoBackup Failed";
        public const string AutoBackUpFileNamePrefix = "AutoBackup";
        public const string DefaultBackUpFileNamePrefix = "OfficeSettings";
        public const string RangeFormatCycleStepsConstant = "RangeFormatCycleSteps";
        public const string FormatCycleStepsConstant = "FormatCycleSteps";
        public const string BoxConstant = "Box";
        public const string GoogleDriveConstant = "Google Drive";
        public const string DropboxConstant = "Dropbox";
        public const string OneDriveConstant = "OneDrive";
        /// <summary>
        /// The value "OneDrive -" differs from OneDriveConstant only by the trailing " -". A name
        /// matched against both can therefore be told apart by that suffix.
        /// </summary>
        public const string SharePointConstant = "OneDrive -";
    }

    public enum OutlineType
    {
        All,
        TableOfContents,
        Appendix
    }

    public enum SwapPositions
    {
        UseTopLeft,
        UseHorizontalVertical
    }

    public enum PageNumberFormat
    {
        /// <summary>
        /// The Description text is the display label; the member name is the value the code keys
        /// on.
        /// </summary>
        [Description("Start number")] FirstPage,
        [Description("Entire range")] PageRange,
    }

    public enum PropertyUpgradeMode
    {
        /// <summary>
        /// The values are explicit, so 0 and 1 keep their meaning if the members are reordered.
        /// </summary>
        Upgrade = 0,
        UseDefaultValue = 1,
    }
}

namespace FENDALIO.Presentation.Settings
{
    /// <summary>
    /// Defines the scope over which update proceeds.
    /// </summary>
    public enum PowerPointUpdateScope
    {
        Selected,
        Slide,
        Presentation
    }

    /// <summary>
    /// Defines what type of formatting is asserted.
    /// </summary>
    public enum PowerPointUpdateFormattingOption
    {
        UseExcelFormatting,
        UsePowerPointFormatting
    }

    /// <summary>
    /// Defines the scope over which update proceeds.
    /// </summary>
    public enum WordUpdateScope
    {
        Selected,
        Page,
        Document
    }

    //enum to explicity identify the paste option selected
    public enum PowerPointPasteOptions
    {
        [Description("Paste as Picture")] AsPicture,

        [Description("Paste as Text")] AsText,

        [Description("Paste as Chart")] AsChart,

        [Description("Paste as Default")] AsDefault,

        [Description("Paste as PowerPoint Table")]
        AsPowerPointTable,

        [Description("Paste as Word Table")] AsWordTable,
    }

    //enum to explicity identify the paste option selected
    public enum WordPasteOptions
    {
        [Description("Paste as Picture")] AsPicture,

        [Description("Paste as Text")] AsText,


        [Description("Paste as Default")] AsDefault,

        [Description("Paste as Word Table")] AsWordTable,
    }

    public enum TemplateManagerNotificationSettings
    {
        /// <summary>
        /// The numbers are fixed at 0, 1 and 2. An integer converted to this enum maps by value,
        /// not by position.
        /// </summary>
        IgnoreChanges = 0,
        NotifyOfChanges = 1,
        AutoUpdate = 2,
    }

    public enum ImageSizingUpdateOption
    {
        [Description("From Aspect Ratio")] MaintainAspectRatio = 0,

        [Description("From Source")] FromSource = 1,

        [Description("From Destination")] FromDestination = 2,
    }
}
