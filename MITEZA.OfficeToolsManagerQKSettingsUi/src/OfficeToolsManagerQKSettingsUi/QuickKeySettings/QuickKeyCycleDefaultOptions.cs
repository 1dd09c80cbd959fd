/*
 * Holds the fixed option tables that quick-key cycle settings offer, as static dictionaries from
 * an option value to its localized caption from ResourceStrings. Keys are the option values, such
 * as Excel number format codes, sizes written as text, or step names; the dictionary values are
 * display text only. Every table is built once, when the class is first used, so captions are read
 * from ResourceStrings at that moment and are not refreshed afterwards. The PowerPoint
 * distribution step names here are the same strings PowerPointQuickKeySettingsValidator tests for,
 * and AutoColorDescriptions is keyed by the ids in the nested AutoColorDefaultStyleIds class.
 */
using FENDALIO.Interfaces;
using MITEZA.Localization;
using System;
using System.Collections.Generic;
using MITEZA.OfficeToolsManagerBaseUi.SharedViewModels;

namespace MITEZA.OfficeToolsManagerQKSettingsUi.QuickKeySettings
{
    /// <summary>
    /// readonly only fixes each field's reference; entries can still be added or removed by any
    /// code in this assembly, and because the tables are shared, every later reader sees such
    /// changes.
    /// </summary>
    internal static class QuickKeyCycleDefaultOptions
    {
        /// <summary>
        /// Keys use the default ordinal, case-sensitive string comparer, so any lookup must match
        /// character for character. A second entry with an existing key makes the initializer
        /// throw, which surfaces as a TypeInitializationException on the first use of the class.
        /// </summary>
        public static readonly Dictionary<string, string> HorizontalAlignmentStyles = new Dictionary<string, string>()
        {
            {"CenterAcrossSelection", ResourceStrings.Excel_QKSettings_HorizontalAlignment_CAS },
            {"AlignLeft", ResourceStrings.Excel_QKSettings_HorizontalAlignment_LeftIndent },
            {"Center", ResourceStrings.Excel_QKSettings_HorizontalAlignment_Center },
            {"AlignRight", ResourceStrings.Excel_QKSettings_HorizontalAlignment_RightIndent },
            {"Fill", ResourceStrings.Excel_QKSettings_HorizontalAlignment_Fill },
            {"Justify", ResourceStrings.Excel_QKSettings_HorizontalAlignment_Justify },
            {"Distributed", ResourceStrings.Excel_QKSettings_HorizontalAlignment_Distributed }
        };

        /// <summary>
        /// Zoom levels are keyed by the percentage as text, "200" down to "25", followed by two
        /// non-numeric keys; a lookup must use the same text, since "75.0" or "075" would not match
        /// "75".
        /// </summary>
        public static readonly Dictionary<string, string> ZoomCycleStyles = new Dictionary<string, string>()
        {
            {"200", ResourceStrings.Zoom_Cycle_Zoom_Level_200 },
            {"100", ResourceStrings.Zoom_Cycle_Zoom_Level_100 },
            {"75", ResourceStrings.Zoom_Cycle_Zoom_Level_75 },
            {"50", ResourceStrings.Zoom_Cycle_Zoom_Level_50 },
            {"25", ResourceStrings.Zoom_Cycle_Zoom_Level_25 },
            {"FitToSelection", ResourceStrings.Zoom_Cycle_FitToSelection },
            {"Custom", ResourceStrings.Zoom_Cycle_Custom }
        };

        /// <summary>
        /// Shares the keys "Center", "Justify" and "Distributed" with the horizontal table but
        /// pairs them with vertical captions; the tables are separate dictionaries, so there is no
        /// clash. Like the horizontal table it has no "Custom" entry.
        /// </summary>
        public static readonly Dictionary<string, string> VerticalAlignmentStyles = new Dictionary<string, string>()
        {
            {"Top", ResourceStrings.Excel_QKSettings_VerticalAlignment_Top },
            {"Center", ResourceStrings.Excel_QKSettings_VerticalAlignment_Center },
            {"Bottom", ResourceStrings.Excel_QKSettings_VerticalAlignment_Bottom },
            {"Justify", ResourceStrings.Excel_QKSettings_VerticalAlignment_Justify },
            {"Distributed", ResourceStrings.Excel_QKSettings_VerticalAlignment_Distributed }
        };

        /// <summary>
        /// The three percent format codes are the same strings, with the same captions, as in
        /// NumberFormatStyles, so editing one copy without the other makes the tables disagree. The
        /// "Custom" caption here is the zoom cycle's, not Excel_QKSettings_CustomFormat.
        /// </summary>
        public static readonly Dictionary<string, string> PercentCycleStyles = new Dictionary<string, string>()
        {
            {"0%_);(0%);0%_);@_)", ResourceStrings.CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_PercentwithNoDecimals },
            {"0.0%_);(0.0%);0.0%_);@_)", ResourceStrings.CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_PercentwithOneDecimal },
            {"0.00%_);(0.00%);0.00%_);@_)", ResourceStrings.CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_PercentwithTwoDecimals },
            {"Custom", ResourceStrings.Zoom_Cycle_Custom},
        };

        /// <summary>
        /// In C# source "0000\\A" holds a single backslash before the letter, which in an Excel
        /// format code shows that letter literally after the number. NumberFormatStyles holds the
        /// same four codes and "yyyy" under different, style-editor captions.
        /// </summary>
        public static readonly Dictionary<string, string> YearFormatStyles = new Dictionary<string, string>()
        {
            {"0000\\A", ResourceStrings.Excel_QKSettings_YearCycle_Actual},
            {"0000\\P", ResourceStrings.Excel_QKSettings_YearCycle_Projected},
            {"0000\\E", ResourceStrings.Excel_QKSettings_YearCycle_Estimated},
            {"0000\\B", ResourceStrings.Excel_QKSettings_YearCycle_Budgeted},
            {"yyyy", ResourceStrings.Excel_QKSettings_YearCycle_YearOnly},
            {"Custom", ResourceStrings.Excel_QKSettings_CustomFormat},
        };

        /// <summary>
        /// Heights are stored as text with a dot decimal separator; "-1" and "-2" are paired with
        /// the AutoFit and DefaultHeight captions, the other three with Short, Medium and Tall.
        /// Code that parses these keys must treat the negative entries and the non-numeric "Custom"
        /// key separately, and parsing under a culture with a comma separator would not read "5.25"
        /// as 5.25.
        /// </summary>
        public static readonly Dictionary<string, string> RowHeightStyles = new Dictionary<string, string>()
        {
            {"-1", ResourceStrings.Excel_QKSettings_RowHeightCycle_AutoFit},
            {"-2", ResourceStrings.Excel_QKSettings_RowHeightCycle_DefaultHeight},
            {"5.25", ResourceStrings.Excel_QKSettings_RowHeightCycle_Short},
            {"18.75", ResourceStrings.Excel_QKSettings_RowHeightCycle_Medium},
            {"37.5", ResourceStrings.Excel_QKSettings_RowHeightCycle_Tall},
            {"Custom", ResourceStrings.Excel_QKSettings_CustomFormat}
        };

        /// <summary>
        /// Five fixed choices with no "Custom" key, so no free-form value can be picked from this
        /// table.
        /// </summary>
        public static readonly Dictionary<string, string> UnderlineStyles = new Dictionary<string, string>()
        {
            {"None", ResourceStrings.CustomStyles_StyleEditor_FontTab_Underline_DropdownList_None},
            {"Single", ResourceStrings.CustomStyles_StyleEditor_FontTab_Underline_DropdownList_Single},
            {"Double", ResourceStrings.CustomStyles_StyleEditor_FontTab_Underline_DropdownList_Double},
            {"SingleAccounting", ResourceStrings.CustomStyles_StyleEditor_FontTab_Underline_DropdownList_SingleAccounting},
            {"DoubleAccounting", ResourceStrings.CustomStyles_StyleEditor_FontTab_Underline_DropdownList_DoubleAccounting}
        };

        /// <summary>
        /// Four fixed casing choices, again without a "Custom" key; the "Propercase" key is paired
        /// with the TitleCasing caption.
        /// </summary>
        public static readonly Dictionary<string, string> CharacterCaseStyles = new Dictionary<string, string>()
        {
            {"Sentence", ResourceStrings.Excel_QKSettings_CharacterCaseCycle_SentenceCasing},
            {"Lowercase", ResourceStrings.Excel_QKSettings_CharacterCaseCycle_LowerCase},
            {"Uppercase", ResourceStrings.Excel_QKSettings_CharacterCaseCycle_UpperCase},
            {"Propercase", ResourceStrings.Excel_QKSettings_CharacterCaseCycle_TitleCasing}
        };

        /// <summary>
        /// The largest table: a general option plus format codes for basis points, comma, currency,
        /// date, multiple, percent, true/false, year and yes/no styles, each with a style-editor
        /// caption. Escaped quotes such as \"bps\" become literal quote characters in the key. Some
        /// currency codes carry a space after a semicolon and others do not; since keys match
        /// exactly, that spacing is part of the value.
        /// </summary>
        public static readonly Dictionary<string, string> NumberFormatStyles = new Dictionary<string, string>()
        {
            {"General", ResourceStrings.Excel_QKSettings_NumberFormatCycle_GeneralFormat },
            {"#,##0.00\"bps\"_);\"(\"#,##0.00\"bps)\";\"-\"", ResourceStrings.CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_BasisPointswithTwoDecimals },
            {"#,##0.0_);(#,##0.0);#,##0.0_);@_)", ResourceStrings.CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_CommawithOneDecimal },
            {"#,##0.00_);(#,##0.00);#,##0.00_);@_)", ResourceStrings.CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_CommawithTwoDecimals },
            {"[$$-409]#,##0.0_);([$$-409]#,##0.0); [$$-409]#,##0.0_)", ResourceStrings.CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_CurrencyUSDDollarwithOneDecimal },
            {"[$$-409]#,##0.00_);([$$-409]#,##0.00); [$$-409]#,##0.00_)", ResourceStrings.CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_CurrencyUSDDollarwithTwoDecimals },
            {"[$€-2] #,##0.0_);([$€-2] #,##0.0);[$€-2] #,##0.0_)", ResourceStrings.CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_CurrencyEurowithOneDecimal },
            {"[$£-809]#,##0.0_);([$£-809]#,##0.0); [$£-809]#,##0.0_)", ResourceStrings.CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_CurrencyBritishPoundwithOneDecimal },
            {"[$¥-2] #,##0.0_);([$¥-2] #,##0.0); [$¥-2] #,##0.0_)", ResourceStrings.CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_CurrencyYenwithOneDecimal },
            {"m/d/yy", ResourceStrings.CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_DateShortUS },
            {"m/d/yyyy", ResourceStrings.CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_DateShortFullYearUS },
            {"dddd, mmmm dd, yyyy", ResourceStrings.CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_DateFull },
            {"mmmm d, yyyy", ResourceStrings.CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_DateLong },
            {"mmm-yy", ResourceStrings.CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_DateMonthYear },
            {"yyyy", ResourceStrings.CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_DateYear },
            {"0.0x_);(0.0x);0.0x_);@_)", ResourceStrings.CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_MultiplewithOneDecimal },
            {"0.00x_);(0.00x);0.00x_);@_)", ResourceStrings.CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_MultiplewithTwoDecimals },
            {"0.000x_);(0.000x);0.000x_);@_)", ResourceStrings.CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_MultiplewithThreeDecimals },
            {"0%_);(0%);0%_);@_)", ResourceStrings.CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_PercentwithNoDecimals },
            {"0.0%_);(0.0%);0.0%_);@_)", ResourceStrings.CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_PercentwithOneDecimal },
            {"0.00%_);(0.00%);0.00%_);@_)", ResourceStrings.CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_PercentwithTwoDecimals },
            { "\"True\";\"ERROR\";\"False\";\"ERROR\"",ResourceStrings.CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_TrueFalse },
            { "0000\\A",ResourceStrings.CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_YearActual },
            { "0000\\B", ResourceStrings.CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_YearBudgeted },
            { "0000\\E", ResourceStrings.CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_YearEstimated },
            {  "0000\\P", ResourceStrings.CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_YearProjected },
            { "\"Yes\";\"ERROR\";\"No\";\"ERROR\"",ResourceStrings.CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_YesNo },
            { "\"Y\";\"ERROR\";\"N\";\"ERROR\"", ResourceStrings.CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_YN }
        };

        /// <summary>
        /// The one- and two-decimal codes also appear in NumberFormatStyles, while the no-decimal
        /// code appears only here. This field, unlike most tables above, is not readonly, so the
        /// whole dictionary can be replaced as well as edited.
        /// </summary>
        public static Dictionary<string, string> MultipleFormatStyles = new Dictionary<string, string>()
        {
            { "0x_);(0x);0x_);@_)", ResourceStrings.Excel_QKSettings_MultipleCycle_NoDecimalFormat },
            { "0.0x_);(0.0x);0.0x_);@_)", ResourceStrings.Excel_QKSettings_MultipleCycle_OneDecimalFormat },
            { "0.00x_);(0.00x);0.00x_);@_)", ResourceStrings.Excel_QKSettings_MultipleCycle_TwoDecimalFormat },
            { "Custom", ResourceStrings.Excel_QKSettings_CustomFormat }
        };

        /// <summary>
        /// The negative keys "-2", "-1" and "-3" are paired with the auto-fit selection, auto-fit
        /// column and default captions and are listed in that order rather than numeric order; the
        /// positive keys 2, 5, 15 and 30 go with Narrow through ExtraWide.
        /// </summary>
        public static Dictionary<string, string> ColumnWidthStyles = new Dictionary<string, string>()
        {
            { "-2", ResourceStrings.Excel_QKSettings_ColumnWidthCycle_AutoFitSelection },
            { "-1", ResourceStrings.Excel_QKSettings_ColumnWidthCycle_AutoFitColumn },
            { "-3", ResourceStrings.Excel_QKSettings_ColumnWidthCycle_Default },
            { "2", ResourceStrings.Excel_QKSettings_ColumnWidthCycle_Narrow },
            { "5", ResourceStrings.Excel_QKSettings_ColumnWidthCycle_Medium },
            { "15", ResourceStrings.Excel_QKSettings_ColumnWidthCycle_Wide },
            { "30", ResourceStrings.Excel_QKSettings_ColumnWidthCycle_ExtraWide },
            { "Custom", ResourceStrings.Excel_QKSettings_CustomFormat }
        };

        /// <summary>
        /// Maps each auto-color style id to a descriptor built from a localized caption, a
        /// localized preview text and a fixed untranslated word. Reading the
        /// AutoColorDefaultStyleIds fields runs that nested class's own static initializer first,
        /// so the ids are already set when this table is built.
        /// </summary>
        public static Dictionary<string, AutoColorStyleDescriptor> AutoColorDescriptions = new Dictionary<string, AutoColorStyleDescriptor>()
        {
            { AutoColorDefaultStyleIds.InputCells, new AutoColorStyleDescriptor(ResourceStrings.Excel_QKSettings_Autocolor_InputCellsCaption, ResourceStrings.Excel_QKSettings_Autocolor_InputCellsPreview, "Inputs") },
            { AutoColorDefaultStyleIds.PartialInput, new AutoColorStyleDescriptor(ResourceStrings.Excel_QKSettings_Autocolor_PartialInputCaption, ResourceStrings.Excel_QKSettings_Autocolor_PartialInputPreview, "PartialInputs") },
            { AutoColorDefaultStyleIds.Formulas, new AutoColorStyleDescriptor(ResourceStrings.Excel_QKSettings_Autocolor_FormulasCaption, ResourceStrings.Excel_QKSettings_Autocolor_FormulasPreview, "Formulas") },
            { AutoColorDefaultStyleIds.ThirdPartyDataFunctions, new AutoColorStyleDescriptor(ResourceStrings.Excel_QKSettings_Autocolor_ThirdPartyDataFunctionsCaption, ResourceStrings.Excel_QKSettings_Autocolor_ThirdPartyDataFunctionsPreview, "Functions") },
            { AutoColorDefaultStyleIds.SameWorksheetLinks, new AutoColorStyleDescriptor(ResourceStrings.Excel_QKSettings_Autocolor_SameWorksheetLinksCaption, ResourceStrings.Excel_QKSettings_Autocolor_SameWorksheetLinksPreview, "SameWorksheetLinks") },
            { AutoColorDefaultStyleIds.OtherWorksheetLinks, new AutoColorStyleDescriptor(ResourceStrings.Excel_QKSettings_Autocolor_OtherWorksheetLinksCaption, ResourceStrings.Excel_QKSettings_Autocolor_OtherWorksheetLinksPreview, "OtherWorksheetLinks") },
            { AutoColorDefaultStyleIds.ExternalWorkbookLinks, new AutoColorStyleDescriptor(ResourceStrings.Excel_QKSettings_Autocolor_ExternalWorkbookLinksCaption, ResourceStrings.Excel_QKSettings_Autocolor_ExternalWorkbookLinksPreview, "ExternalWorkbookLinks") },
            { AutoColorDefaultStyleIds.Hyperlinks, new AutoColorStyleDescriptor(ResourceStrings.Excel_QKSettings_Autocolor_HyperlinksCaption, ResourceStrings.Excel_QKSettings_Autocolor_HyperlinksPreview, "Hyperlinks") },
        };

        /// <summary>
        /// Eight fixed GUID-format strings that serve as keys of AutoColorDescriptions; they are
        /// plain strings, so any comparison against them is exact and case-sensitive.
        /// </summary>
        public static class AutoColorDefaultStyleIds
        {
            public static readonly string InputCells = "5b7acc0f-7a65-46ac-8c3c-0ee81151c380";
            public static readonly string PartialInput = "c4ac7571-14a4-4dac-b3a5-9e4428fe9da2";
            public static readonly string Formulas = "b31a07d9-b621-45d1-84d5-00498188e16b";
            public static readonly string ThirdPartyDataFunctions = "7a79066a-4e8b-447d-b530-46ee351b59e1";
            public static readonly string SameWorksheetLinks = "e8a25f77-7a91-4640-95d7-4d3e27d104b2";
            public static readonly string OtherWorksheetLinks = "625b863f-8238-4697-814e-7b4391598218";
            public static readonly string ExternalWorkbookLinks = "54df1c55-a193-4453-9722-f3b79dc0134d";
            public static readonly string Hyperlinks = "2190d058-d800-4a4d-a48f-6c76842ab60a";
        }

        /// <summary>
        /// Eight distribution steps. "NarrowPadding", "StandardPadding" and "WidePadding" are
        /// spelled the same as the constants in PowerPointQuickKeySettingsValidator, which
        /// range-checks a custom value from 0 to 400 only when the selected step equals one of
        /// those constants.
        /// </summary>
        public static readonly Dictionary<string, string> HorizontalDistributionStyles = new Dictionary<string, string>()
        {
            { "StandardDistribute", ResourceStrings.PowerPoint_QKSettings_Distribution_StandardDistribute},
            { "DistributeWithNoPadding",ResourceStrings.PowerPoint_QKSettings_Distribution_DistributeWithNoPadding},
            { "DistributeToWorkingArea", ResourceStrings.PowerPoint_QKSettings_Distribution_DistributeToWorkingArea},
            { "DistributeToSlideBounds", ResourceStrings.PowerPoint_QKSettings_Distribution_DistributeToSlideBounds},
            { "NarrowPadding", ResourceStrings.PowerPoint_QKSettings_Distribution_NarrowPadding},
            { "StandardPadding", ResourceStrings.PowerPoint_QKSettings_Distribution_StandardPadding},
            { "WidePadding", ResourceStrings.PowerPoint_QKSettings_Distribution_WidePadding},
            { "ResetDistribution", ResourceStrings.PowerPoint_QKSettings_Distribution_ResetDistribution}
        };

       /// <summary>
       /// Keys differ from the vertical table only by their Horizontal prefix and share its
       /// captions. The validator checks the custom value of any enabled resize-and-distribute step
       /// against 0 to 100, whichever of these steps is selected.
       /// </summary>
       public static Dictionary<string, string> HorizontalResizeAndDistributionStyles = new Dictionary<string, string>()
       {
             { "HorizontalResizeAndDistributeDefaultPadding", ResourceStrings.PowerPoint_QKSettings_ResizeAndDistribute_DefaultPadding},
             { "HorizontalResizeAndDistributeCustomPadding", ResourceStrings.PowerPoint_QKSettings_ResizeAndDistribute_CustomPadding},
             { "HorizontalResizeAndDistributeCustomPadding2", ResourceStrings.PowerPoint_QKSettings_ResizeAndDistribute_CustomPadding2},
             { "HorizontalResizeAndDistributeCustomPadding3", ResourceStrings.PowerPoint_QKSettings_ResizeAndDistribute_CustomPadding3},
             { "HorizontalResizeAndDistributeNoPadding", ResourceStrings.PowerPoint_QKSettings_ResizeAndDistribute_NoPadding}
       };

       /// <summary>
       /// Holds the same five steps in the same order as the horizontal table, with the Vertical
       /// prefix on each key.
       /// </summary>
       public static Dictionary<string, string> VerticalResizeAndDistributionStyles = new Dictionary<string, string>()
        {
            { "VerticalResizeAndDistributeDefaultPadding", ResourceStrings.PowerPoint_QKSettings_ResizeAndDistribute_DefaultPadding},
            { "VerticalResizeAndDistributeCustomPadding", ResourceStrings.PowerPoint_QKSettings_ResizeAndDistribute_CustomPadding},
            { "VerticalResizeAndDistributeCustomPadding2", ResourceStrings.PowerPoint_QKSettings_ResizeAndDistribute_CustomPadding2},
            { "VerticalResizeAndDistributeCustomPadding3", ResourceStrings.PowerPoint_QKSettings_ResizeAndDistribute_CustomPadding3},
            { "VerticalResizeAndDistributeNoPadding", ResourceStrings.PowerPoint_QKSettings_ResizeAndDistribute_NoPadding}
        };

    }
}
