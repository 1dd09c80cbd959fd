/*
 * Holds the storage item names that make up each settings category, split per application where a
 * category differs by application. The category classes hand these lists to
 * OfficeSettingsBase.ItemNames, which reads or writes exactly these names in storage during export
 * and import, so a name added here goes into both. LinkingFillColors is a separate model that
 * turns HTML color strings into System.Drawing colors.
 */
using System.Collections.Generic;

namespace FENDALIO.Settings
{
    #region ColorPalette
    /// <summary>
    /// Color Palette Item list
    /// </summary>
    public static class ColorPaletteItems
    {
        public static List<string> Items = new List<string>()
        {
                "linkingCorporateFontColors",
                "linkingCorporateFillColors",
                "linkingCorporateLineColors",
                "linkingCorporateChartColors"

        };

    }
    #endregion
    #region FavoriteTools
    /// <summary>
    /// Favorite Tools Item list
    /// </summary>
    public static class FavoriteToolsItems
    {
        /// <summary>
        /// These lists are static and shared by every FavoriteToolsSettings instance, which returns
        /// them directly rather than copying them.
        /// </summary>
        public static List<string> ExcelItems = new List<string>()
        {
                "excelKeyFavorites",
        };

        public static List<string> PowerPointItems = new List<string>()
        {
                "powerPointKeyFavorites",

        };
        public static List<string> WordItems = new List<string>()
        {
                "wordKeyFavorites"

        };

        /// <summary>
        /// Static initializers run in textual order, so this merge must stay below the three lists
        /// it reads. If it were moved above them, MergeItemList would get null and AddRange would
        /// throw. The merged list is a new copy, so later changes to the per-application lists do
        /// not reach it.
        /// </summary>
        public static List<string> Items = OfficeSettingsHelper.MergeItemList(ExcelItems, PowerPointItems, WordItems);
    }
    #endregion
    #region LinkingSettings
    /// <summary>
    /// Linking Items list
    /// </summary>
    public static class LinkingItems
    {
        public static List<string> Items = new List<string>()
        {
                "linkingReColorFontColorsData",
                "linkingReColorFillColorsData",
                "linkingExcelGridlinesOn",
                "linkingChartSizeMode",
                "linkingTableSizeMode",
                "linkRangeAs",
                "linkSingleCellAs",
                "linkingExcelGridlinesEnabled",
                "cloudLinkingBox",
                "cloudLinkingDoNotShowDialog",
                "cloudLinkingDropbox",
                "cloudLinkingGoogleDrive",
                "cloudLinkingOneDrive",
                "cloudLinkingSharePoint"
        };
    }
    #endregion
    #region QuickKeyBinding
    /// <summary>
    /// Quick Key Binding Items list
    /// </summary>
    public static class QuickKeyBindingItems
    {
        /// <summary>
        /// When a file lacks the two format entries under these names, Import also accepts them
        /// under the older lowercase "excel" prefix.
        /// </summary>
        public static List<string> ExcelItems = new List<string>()
        {
                "excelKeyBindings",
                "ExcelCustomFormatCycles",
                "ExcelCustomFormatStyles"
        };

        public static List<string> PowerPointItems = new List<string>()
        {
                "powerPointKeyBindings",

        };
        public static List<string> WordItems = new List<string>()
        {
                "wordKeyBindings"
        };

        /// <summary>
        /// The same ordering rule as FavoriteToolsItems.Items applies here.
        /// </summary>
        public static List<string> Items = OfficeSettingsHelper.MergeItemList(ExcelItems, PowerPointItems, WordItems);
    }
    #endregion
    #region ToolConfiguration
    /// <summary>
    /// Tool Configuration Items list
    /// </summary>
    public static class ToolConfigurationItems
    {
        /// <summary>
        /// On import, excelQuickKeyCycleSettings or autoColorSettings invalidates the Excel cycle
        /// cache, and pptQuickKeyCycleSettings invalidates the PowerPoint one, so the new values
        /// take effect.
        /// </summary>
        public static List<string> ExcelItems = new List<string>()
        {
                "enableF1Key",
                "excelQuickKeyCycleSettings",
                "autoColorSettings",
                "autoColorDatesCheckBox",
                "autoColorTextCheckBox",
                "decreaseFontBy",
                "increaseFontBy",
                "increaseZoomBy",
                "decreaseZoomBy",
                "autoColorOnEntryEnabled",
                "WrapIfError",
                "wrapIfIsError",
                "wrapIfIsZero"
        };

        public static List<string> PowerPointItems = new List<string>()
        {
                "increaseShapeBy",
                "decreaseShapeBy",
                "whenSwapPositions",
                "sizeAndPositionObjects",
                "pptQuickKeyCycleSettings"
        };


        public static List<string> WordItems = new List<string>()
        {
                "savedWordTextFormatSettings"
        };

        public static List<string> Items = OfficeSettingsHelper.MergeItemList(ExcelItems, PowerPointItems, WordItems);
    }
    #endregion

    public static class Categories
    {
        /// <summary>
        /// These strings match each category class's Key, the import switch and GetItemList. Their
        /// order matches the full export.
        /// </summary>
        public static List<string> Items = new List<string>() { "QuickKeyBindingSettings",
            "ToolConfigurationSettings",
            "LinkingSettings",
            "ColorPaletteSettings",
            "FavoriteToolsSettings"
            };
    }
    public class LinkingFillColors
    {
        public string FillColor { get; set; }
        public bool PreserveFillColorOption { get; set; }
        public bool FillColorOption { get; set; }
        public List<string> PreserveFillColors { get; set; }
        /// <summary>
        /// Builds a new list on every read by converting each entry with ColorTranslator.FromHtml;
        /// for example, "#FF0000" gives red. PreserveFillColors must be set before this is read,
        /// because the loop cannot run over null.
        /// </summary>
        public List<System.Drawing.Color> PreserveFillColorList {
            get
            {
                List<System.Drawing.Color> list = new List<System.Drawing.Color>();
                foreach(string x in PreserveFillColors)
                {
                    list.Add(System.Drawing.ColorTranslator.FromHtml(x));
                }
                return list;
            }
        }

        /// <summary>
        /// Converted from FillColor on each read rather than stored.
        /// </summary>
        public System.Drawing.Color FillColorValue => System.Drawing.ColorTranslator.FromHtml(FillColor);
    }
}
