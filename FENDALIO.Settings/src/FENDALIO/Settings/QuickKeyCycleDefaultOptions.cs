/*
 * Supplies the default choices for each quick-key cycle as lookup tables. In each table the key is
 * the value the cycle works with (an Excel number-format code, a size, a named mode or a sentinel)
 * and the value is a localized display label from ResourceStrings. The labels are read once, when
 * the class is first touched, so a later change of UI culture does not update them. A duplicate
 * key in any initializer throws during type initialization, which makes every later access to the
 * class fail.
 */
using System.Collections.Generic;
using MITEZA.Localization;

namespace FENDALIO.Settings
{
    /// <summary>
    /// readonly fixes only the field references; callers can still add, remove or change entries in
    /// every table.
    /// </summary>
    public static class QuickKeyCycleDefaultOptions
    {
        /// <summary>
        /// Keys are alignment names, each paired with a label; "AlignLeft" and "AlignRight" carry
        /// the left-indent and right-indent labels.
        /// </summary>
        public static readonly Dictionary<string, string> HorizontalAlignmentStyles = new Dictionary<string, string>
        {
            {"CenterAcrossSelection", ResourceStrings.Excel_QKSettings_HorizontalAlignment_CAS},
            {"AlignLeft", ResourceStrings.Excel_QKSettings_HorizontalAlignment_LeftIndent},
            {"Center", ResourceStrings.Excel_QKSettings_HorizontalAlignment_Center},
            {"AlignRight", ResourceStrings.Excel_QKSettings_HorizontalAlignment_RightIndent},
            {"Fill", ResourceStrings.Excel_QKSettings_HorizontalAlignment_Fill},
            {"Justify", ResourceStrings.Excel_QKSettings_HorizontalAlignment_Justify},
            {"Distributed", ResourceStrings.Excel_QKSettings_HorizontalAlignment_Distributed}
        };

        /// <summary>
        /// Five keys are zoom levels written as text, so consumers must parse them;
        /// "FitToSelection" and "Custom" are named modes instead of numbers.
        /// </summary>
        public static readonly Dictionary<string, string> ZoomCycleStyles = new Dictionary<string, string>()
        {
            { "200", ResourceStrings.Zoom_Cycle_Zoom_Level_200},
            { "100", ResourceStrings.Zoom_Cycle_Zoom_Level_100},
            { "75", ResourceStrings.Zoom_Cycle_Zoom_Level_75},
            { "50", ResourceStrings.Zoom_Cycle_Zoom_Level_50},
            { "25", ResourceStrings.Zoom_Cycle_Zoom_Level_25},
            { "FitToSelection", ResourceStrings.Zoom_Cycle_FitToSelection},
            { "Custom", ResourceStrings.Zoom_Cycle_Custom}
        };

        /// <summary>
        /// "Center", "Justify" and "Distributed" also appear in the horizontal table, but each
        /// table gives them its own vertical or horizontal label.
        /// </summary>
        public static readonly Dictionary<string, string> VerticalAlignmentStyles = new Dictionary<string, string>
        {
            { "Top", ResourceStrings.Excel_QKSettings_VerticalAlignment_Top},
            { "Center", ResourceStrings.Excel_QKSettings_VerticalAlignment_Center},
            { "Bottom", ResourceStrings.Excel_QKSettings_VerticalAlignment_Bottom},
            { "Justify", ResourceStrings.Excel_QKSettings_VerticalAlignment_Justify},
            { "Distributed", ResourceStrings.Excel_QKSettings_VerticalAlignment_Distributed}
        };

        public static readonly Dictionary<string, string> PercentCycleStyles = new Dictionary<string, string>()
        {
            { "0%_);(0%);0%_);@_)", ResourceStrings.CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_PercentwithNoDecimals},
            { "0.0%_);(0.0%);0.0%_);@_)", ResourceStrings.CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_PercentwithOneDecimal},
            { "0.00%_);(0.00%);0.00%_);@_)", ResourceStrings.CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_PercentwithTwoDecimals},
            { "Custom", ResourceStrings.Zoom_Cycle_Custom }
        };

        /// <summary>
        /// A backslash makes the next character a literal, so "0000\\A" turns the number 2020 into
        /// "2020A"; "yyyy" is Excel's date code for the year instead.
        /// </summary>
        public static readonly Dictionary<string, string> YearFormatStyles = new Dictionary<string, string>
        {
            {"0000\\A", ResourceStrings.Excel_QKSettings_YearCycle_Actual}, 
            {"0000\\P", ResourceStrings.Excel_QKSettings_YearCycle_Projected},
            {"0000\\E", ResourceStrings.Excel_QKSettings_YearCycle_Estimated},
            {"0000\\B", ResourceStrings.Excel_QKSettings_YearCycle_Budgeted},
            {"yyyy", ResourceStrings.Excel_QKSettings_YearCycle_YearOnly},
            {"Custom", ResourceStrings.Excel_QKSettings_CustomFormat}
        };

        /// <summary>
        /// "-1" and "-2" are sentinels paired with the auto-fit and default-height labels, while
        /// the other numeric keys are heights written with '.' as the decimal separator.
        /// </summary>
        public static readonly Dictionary<string, string> RowHeightStyles = new Dictionary<string, string>()
        {
            { "-1", ResourceStrings.Excel_QKSettings_RowHeightCycle_AutoFit},
            { "-2", ResourceStrings.Excel_QKSettings_RowHeightCycle_DefaultHeight},
            { "5.25", ResourceStrings.Excel_QKSettings_RowHeightCycle_Short},
            { "18.75", ResourceStrings.Excel_QKSettings_RowHeightCycle_Medium},
            { "37.5", ResourceStrings.Excel_QKSettings_RowHeightCycle_Tall},
            { "Custom", ResourceStrings.Excel_QKSettings_CustomFormat}
        };

        /// <summary>
        /// Keys are underline style names, each paired with its label.
        /// </summary>
        public static readonly Dictionary<string, string> UnderlineStyles = new Dictionary<string, string>
        {
            {"None", ResourceStrings.CustomStyles_StyleEditor_FontTab_Underline_DropdownList_None}, 
            {"Single", ResourceStrings.CustomStyles_StyleEditor_FontTab_Underline_DropdownList_Single},
            {"Double", ResourceStrings.CustomStyles_StyleEditor_FontTab_Underline_DropdownList_Double},
            {"SingleAccounting", ResourceStrings.CustomStyles_StyleEditor_FontTab_Underline_DropdownList_SingleAccounting},
            {"DoubleAccounting", ResourceStrings.CustomStyles_StyleEditor_FontTab_Underline_DropdownList_DoubleAccounting}
        };

        /// <summary>
        /// "Propercase" is the key that carries the title-casing label.
        /// </summary>
        public static readonly Dictionary<string, string> CharacterCaseStyles = new Dictionary<string, string>
        {
            {"Sentence", ResourceStrings.Excel_QKSettings_CharacterCaseCycle_SentenceCasing}, 
            {"Lowercase", ResourceStrings.Excel_QKSettings_CharacterCaseCycle_LowerCase},
            {"Uppercase", ResourceStrings.Excel_QKSettings_CharacterCaseCycle_UpperCase},
            {"Propercase", ResourceStrings.Excel_QKSettings_CharacterCaseCycle_TitleCasing}
        };

        /// <summary>
        /// Grouped by the banner comments inside the initializer, and several keys are shared with
        /// the percent and year tables under different labels. Worked cases: the basis-point code
        /// shows 12.345 as "12.35bps" and zero as "-"; the True/False code shows 1 as "True", 0 as
        /// "False" and both -1 and text as "ERROR". The currency entries use Excel's
        /// "[$symbol-code]" syntax.
        /// </summary>
        public static readonly Dictionary<string, string> NumberFormatStyles = new Dictionary<string, string>
        {
            {"General", ResourceStrings.Excel_QKSettings_NumberFormatCycle_GeneralFormat},
            //================================Basis Points=======================================
            { "#,##0.00\"bps\"_);\"(\"#,##0.00\"bps)\";\"-\"", ResourceStrings.CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_BasisPointswithTwoDecimals},
            //================================Common=============================================
            {"#,##0.0_);(#,##0.0);#,##0.0_);@_)", ResourceStrings.CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_CommawithOneDecimal},
            {"#,##0.00_);(#,##0.00);#,##0.00_);@_)", ResourceStrings.CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_CommawithTwoDecimals},
            //================================Currency===========================================
            {"[$$-409]#,##0.0_);([$$-409]#,##0.0); [$$-409]#,##0.0_)", ResourceStrings.CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_CurrencyUSDDollarwithOneDecimal},
            {"[$$-409]#,##0.00_);([$$-409]#,##0.00); [$$-409]#,##0.00_)", ResourceStrings.CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_CurrencyUSDDollarwithTwoDecimals},
            {"[$€-2] #,##0.0_);([$€-2] #,##0.0);[$€-2] #,##0.0_)", ResourceStrings.CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_CurrencyEurowithOneDecimal},
            {"[$£-809]#,##0.0_);([$£-809]#,##0.0); [$£-809]#,##0.0_)", ResourceStrings.CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_CurrencyBritishPoundwithOneDecimal},
            {"[$¥-2] #,##0.0_);([$¥-2] #,##0.0); [$¥-2] #,##0.0_)", ResourceStrings.CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_CurrencyYenwithOneDecimal},
            //================================Date===============================================
            {"m/d/yy", ResourceStrings.CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_DateShortUS},
            {"m/d/yyyy", ResourceStrings.CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_DateShortFullYearUS},
            {"dddd, mmmm dd, yyyy", ResourceStrings.CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_DateFull},
            {"mmmm d, yyyy", ResourceStrings.CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_DateLong},
            {"mmm-yy", ResourceStrings.CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_DateMonthYear},
            {"yyyy", ResourceStrings.CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_DateYear},
            //================================Multiple===========================================
            {"0.0x_);(0.0x);0.0x_);@_)", ResourceStrings.CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_MultiplewithOneDecimal},
            {"0.00x_);(0.00x);0.00x_);@_)", ResourceStrings.CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_MultiplewithTwoDecimals},
            {"0.000x_);(0.000x);0.000x_);@_)", ResourceStrings.CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_MultiplewithThreeDecimals},
            //====================================Percent========================================
            {"0%_);(0%);0%_);@_)", ResourceStrings.CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_PercentwithNoDecimals},
            {"0.0%_);(0.0%);0.0%_);@_)", ResourceStrings.CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_PercentwithOneDecimal},
            {"0.00%_);(0.00%);0.00%_);@_)", ResourceStrings.CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_PercentwithTwoDecimals},
            //=========================================Other========================================
            {"\"True\";\"ERROR\";\"False\";\"ERROR\"", ResourceStrings.CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_TrueFalse},
            {"0000\\A", ResourceStrings.CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_YearActual},
            {"0000\\B", ResourceStrings.CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_YearBudgeted},
            {"0000\\E", ResourceStrings.CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_YearEstimated},
            {"0000\\P", ResourceStrings.CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_YearProjected},
            {"\"Yes\";\"ERROR\";\"No\";\"ERROR\"", ResourceStrings.CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_YesNo},
            {"\"Y\";\"ERROR\";\"N\";\"ERROR\"", ResourceStrings.CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_YN}
        };

        public static Dictionary<string, string> MultipleFormatStyles = new Dictionary<string, string>
        {
            { "0x_);(0x);0x_);@_)", ResourceStrings.Excel_QKSettings_MultipleCycle_NoDecimalFormat},
            { "0.0x_);(0.0x);0.0x_);@_)", ResourceStrings.Excel_QKSettings_MultipleCycle_OneDecimalFormat},
            { "0.00x_);(0.00x);0.00x_);@_)", ResourceStrings.Excel_QKSettings_MultipleCycle_TwoDecimalFormat},
            { "Custom", ResourceStrings.Excel_QKSettings_CustomFormat}
        };

        /// <summary>
        /// "-1", "-2" and "-3" are sentinels tied to the two auto-fit labels and the default label,
        /// and "2", "5", "15" and "30" are column widths. Dictionary enumeration order is not
        /// guaranteed by its contract, so a consumer that relies on listing order depends on no
        /// entries ever being removed.
        /// </summary>
        public static Dictionary<string, string> ColumnWidthStyles = new Dictionary<string, string>()
        {
            { "-2", ResourceStrings.Excel_QKSettings_ColumnWidthCycle_AutoFitSelection},
            { "-1", ResourceStrings.Excel_QKSettings_ColumnWidthCycle_AutoFitColumn},
            { "-3", ResourceStrings.Excel_QKSettings_ColumnWidthCycle_Default},
            { "2", ResourceStrings.Excel_QKSettings_ColumnWidthCycle_Narrow},
            { "5", ResourceStrings.Excel_QKSettings_ColumnWidthCycle_Medium},
            { "15", ResourceStrings.Excel_QKSettings_ColumnWidthCycle_Wide},
            { "30", ResourceStrings.Excel_QKSettings_ColumnWidthCycle_ExtraWide},
            { "Custom", ResourceStrings.Excel_QKSettings_CustomFormat},
        };

        /// <summary>
        /// Keys are font style names, each paired with its label; like the two tables above, this
        /// field is not readonly.
        /// </summary>
        public static Dictionary<string, string> FontStyles = new Dictionary<string, string>
        {
            {"Regular", ResourceStrings.CustomStyles_StyleEditor_FontTab_FontStyle_DropdownList_Regular}, 
            {"Bold", ResourceStrings.CustomStyles_StyleEditor_FontTab_FontStyle_DropdownList_Bold},
            {"Italic", ResourceStrings.CustomStyles_StyleEditor_FontTab_FontStyle_DropdownList_Italic},
            {"BoldItalic", ResourceStrings.CustomStyles_StyleEditor_FontTab_FontStyle_DropdownList_BoldItalic}
        };
    }
}
