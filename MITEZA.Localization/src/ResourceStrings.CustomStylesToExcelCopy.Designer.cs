namespace MITEZA.Localization {
    public partial class ResourceStrings {
        
        public static string CustomStyles_StyleEditor_Alignment_WrapTextCaption {
            get {
                return ResourceManager.GetString("CustomStyles_StyleEditor_Alignment_WrapTextCaption", resourceCulture);
            }
        }
        
        public static string CustomStyles_StyleEditor_AlignmentCaption {
            get {
                return ResourceManager.GetString("CustomStyles_StyleEditor_AlignmentCaption", resourceCulture);
            }
        }
        
        public static string CustomStyles_StyleEditor_BorderTab_Bottom_Caption {
            get {
                return ResourceManager.GetString("CustomStyles_StyleEditor_BorderTab_Bottom_Caption", resourceCulture);
            }
        }
        
        public static string CustomStyles_StyleEditor_BorderTab_Color_Caption {
            get {
                return ResourceManager.GetString("CustomStyles_StyleEditor_BorderTab_Color_Caption", resourceCulture);
            }
        }
        
        public static string CustomStyles_StyleEditor_BorderTab_CustomBorders_Caption {
            get {
                return ResourceManager.GetString("CustomStyles_StyleEditor_BorderTab_CustomBorders_Caption", resourceCulture);
            }
        }
        
        public static string CustomStyles_StyleEditor_BorderTab_Left_Caption {
            get {
                return ResourceManager.GetString("CustomStyles_StyleEditor_BorderTab_Left_Caption", resourceCulture);
            }
        }
        
        public static string CustomStyles_StyleEditor_BorderTab_None_Caption {
            get {
                return ResourceManager.GetString("CustomStyles_StyleEditor_BorderTab_None_Caption", resourceCulture);
            }
        }
        
        public static string CustomStyles_StyleEditor_BorderTab_Outline_Caption {
            get {
                return ResourceManager.GetString("CustomStyles_StyleEditor_BorderTab_Outline_Caption", resourceCulture);
            }
        }
        
        public static string CustomStyles_StyleEditor_BorderTab_PreviewCell_Caption {
            get {
                return ResourceManager.GetString("CustomStyles_StyleEditor_BorderTab_PreviewCell_Caption", resourceCulture);
            }
        }
        
        public static string CustomStyles_StyleEditor_BorderTab_PreviewCell_Text_Caption {
            get {
                return ResourceManager.GetString("CustomStyles_StyleEditor_BorderTab_PreviewCell_Text_Caption", resourceCulture);
            }
        }
        
        public static string CustomStyles_StyleEditor_BorderTab_Right_Caption {
            get {
                return ResourceManager.GetString("CustomStyles_StyleEditor_BorderTab_Right_Caption", resourceCulture);
            }
        }
        
        public static string CustomStyles_StyleEditor_BorderTab_Style_Caption {
            get {
                return ResourceManager.GetString("CustomStyles_StyleEditor_BorderTab_Style_Caption", resourceCulture);
            }
        }
        
        public static string CustomStyles_StyleEditor_BorderTab_Top_Caption {
            get {
                return ResourceManager.GetString("CustomStyles_StyleEditor_BorderTab_Top_Caption", resourceCulture);
            }
        }
        
        public static string CustomStyles_StyleEditor_CaptureCellStyleCaption {
            get {
                return ResourceManager.GetString("CustomStyles_StyleEditor_CaptureCellStyleCaption", resourceCulture);
            }
        }
        
        public static string CustomStyles_StyleEditor_CellProperties_Captured {
            get {
                return ResourceManager.GetString("CustomStyles_StyleEditor_CellProperties_Captured", resourceCulture);
            }
        }
        
        public static string CustomStyles_StyleEditor_CellProperties_Not_Captured {
            get {
                return ResourceManager.GetString("CustomStyles_StyleEditor_CellProperties_Not_Captured", resourceCulture);
            }
        }
        
        public static string CustomStyles_StyleEditor_CellProperties_Not_Formated {
            get {
                return ResourceManager.GetString("CustomStyles_StyleEditor_CellProperties_Not_Formated", resourceCulture);
            }
        }
        
        public static string CustomStyles_StyleEditor_CellSize_ColumnWidthCaption {
            get {
                return ResourceManager.GetString("CustomStyles_StyleEditor_CellSize_ColumnWidthCaption", resourceCulture);
            }
        }
        
        public static string CustomStyles_StyleEditor_CellSize_RowHeightCaption {
            get {
                return ResourceManager.GetString("CustomStyles_StyleEditor_CellSize_RowHeightCaption", resourceCulture);
            }
        }
        
        public static string CustomStyles_StyleEditor_CreateCycle_Caption {
            get {
                return ResourceManager.GetString("CustomStyles_StyleEditor_CreateCycle_Caption", resourceCulture);
            }
        }
        
        public static string CustomStyles_StyleEditor_CreateNewCycle_Caption {
            get {
                return ResourceManager.GetString("CustomStyles_StyleEditor_CreateNewCycle_Caption", resourceCulture);
            }
        }
        
        public static string CustomStyles_StyleEditor_CreateStyle_Caption {
            get {
                return ResourceManager.GetString("CustomStyles_StyleEditor_CreateStyle_Caption", resourceCulture);
            }
        }
        
        public static string CustomStyles_StyleEditor_CustomizeTab_SaveNotSuccessSuccessNotification {
            get {
                return ResourceManager.GetString("CustomStyles_StyleEditor_CustomizeTab_SaveNotSuccessSuccessNotification", resourceCulture);
            }
        }
        
        public static string CustomStyles_StyleEditor_CustomizeTab_SaveSuccessNotification {
            get {
                return ResourceManager.GetString("CustomStyles_StyleEditor_CustomizeTab_SaveSuccessNotification", resourceCulture);
            }
        }
        
        public static string CustomStyles_StyleEditor_CustomizeTab_StyleNameExistsMessage {
            get {
                return ResourceManager.GetString("CustomStyles_StyleEditor_CustomizeTab_StyleNameExistsMessage", resourceCulture);
            }
        }
        
        public static string CustomStyles_StyleEditor_CustomizeTab_StyleNamelengthMessage {
            get {
                return ResourceManager.GetString("CustomStyles_StyleEditor_CustomizeTab_StyleNamelengthMessage", resourceCulture);
            }
        }
        
        public static string CustomStyles_StyleEditor_CustomizeTab_ValidationMessage {
            get {
                return ResourceManager.GetString("CustomStyles_StyleEditor_CustomizeTab_ValidationMessage", resourceCulture);
            }
        }
        
        public static string CustomStyles_StyleEditor_DuplicateStyle_Caption {
            get {
                return ResourceManager.GetString("CustomStyles_StyleEditor_DuplicateStyle_Caption", resourceCulture);
            }
        }
        
        public static string CustomStyles_StyleEditor_EditStyle_Caption {
            get {
                return ResourceManager.GetString("CustomStyles_StyleEditor_EditStyle_Caption", resourceCulture);
            }
        }
        
        public static string CustomStyles_StyleEditor_EditStyle_Note_Line1 {
            get {
                return ResourceManager.GetString("CustomStyles_StyleEditor_EditStyle_Note_Line1", resourceCulture);
            }
        }
        
        public static string CustomStyles_StyleEditor_EditStyle_Note_Line2 {
            get {
                return ResourceManager.GetString("CustomStyles_StyleEditor_EditStyle_Note_Line2", resourceCulture);
            }
        }
        
        public static string CustomStyles_StyleEditor_FontSize_BordersCaption {
            get {
                return ResourceManager.GetString("CustomStyles_StyleEditor_FontSize_BordersCaption", resourceCulture);
            }
        }
        
        public static string CustomStyles_StyleEditor_FontSize_CancelButton_Content {
            get {
                return ResourceManager.GetString("CustomStyles_StyleEditor_FontSize_CancelButton_Content", resourceCulture);
            }
        }
        
        public static string CustomStyles_StyleEditor_FontSize_CellSizeCaption {
            get {
                return ResourceManager.GetString("CustomStyles_StyleEditor_FontSize_CellSizeCaption", resourceCulture);
            }
        }
        
        public static string CustomStyles_StyleEditor_FontSize_FontCaption {
            get {
                return ResourceManager.GetString("CustomStyles_StyleEditor_FontSize_FontCaption", resourceCulture);
            }
        }
        
        public static string CustomStyles_StyleEditor_FontSize_SaveStyles_Content {
            get {
                return ResourceManager.GetString("CustomStyles_StyleEditor_FontSize_SaveStyles_Content", resourceCulture);
            }
        }
        
        public static string CustomStyles_StyleEditor_FontTab_FontStyle_DropdownList_Bold {
            get {
                return ResourceManager.GetString("CustomStyles_StyleEditor_FontTab_FontStyle_DropdownList_Bold", resourceCulture);
            }
        }
        
        public static string CustomStyles_StyleEditor_FontTab_FontStyle_DropdownList_BoldItalic {
            get {
                return ResourceManager.GetString("CustomStyles_StyleEditor_FontTab_FontStyle_DropdownList_BoldItalic", resourceCulture);
            }
        }
        
        public static string CustomStyles_StyleEditor_FontTab_FontStyle_DropdownList_Italic {
            get {
                return ResourceManager.GetString("CustomStyles_StyleEditor_FontTab_FontStyle_DropdownList_Italic", resourceCulture);
            }
        }
        
        public static string CustomStyles_StyleEditor_FontTab_FontStyle_DropdownList_Regular {
            get {
                return ResourceManager.GetString("CustomStyles_StyleEditor_FontTab_FontStyle_DropdownList_Regular", resourceCulture);
            }
        }
        
        public static string CustomStyles_StyleEditor_FontTab_Underline_DropdownList_Double {
            get {
                return ResourceManager.GetString("CustomStyles_StyleEditor_FontTab_Underline_DropdownList_Double", resourceCulture);
            }
        }
        
        public static string CustomStyles_StyleEditor_FontTab_Underline_DropdownList_DoubleAccounting {
            get {
                return ResourceManager.GetString("CustomStyles_StyleEditor_FontTab_Underline_DropdownList_DoubleAccounting", resourceCulture);
            }
        }
        
        public static string CustomStyles_StyleEditor_FontTab_Underline_DropdownList_None {
            get {
                return ResourceManager.GetString("CustomStyles_StyleEditor_FontTab_Underline_DropdownList_None", resourceCulture);
            }
        }
        
        public static string CustomStyles_StyleEditor_FontTab_Underline_DropdownList_Single {
            get {
                return ResourceManager.GetString("CustomStyles_StyleEditor_FontTab_Underline_DropdownList_Single", resourceCulture);
            }
        }
        
        public static string CustomStyles_StyleEditor_FontTab_Underline_DropdownList_SingleAccounting {
            get {
                return ResourceManager.GetString("CustomStyles_StyleEditor_FontTab_Underline_DropdownList_SingleAccounting", resourceCulture);
            }
        }
        
        public static string CustomStyles_StyleEditor_ManageCycle_Caption {
            get {
                return ResourceManager.GetString("CustomStyles_StyleEditor_ManageCycle_Caption", resourceCulture);
            }
        }
        
        public static string CustomStyles_StyleEditor_NumberCaption {
            get {
                return ResourceManager.GetString("CustomStyles_StyleEditor_NumberCaption", resourceCulture);
            }
        }
        
        public static string CustomStyles_StyleEditor_NumberTab_Apply_CustomNumberFormat {
            get {
                return ResourceManager.GetString("CustomStyles_StyleEditor_NumberTab_Apply_CustomNumberFormat", resourceCulture);
            }
        }
        
        public static string CustomStyles_StyleEditor_NumberTab_ApplyFormat_InvalidFormat {
            get {
                return ResourceManager.GetString("CustomStyles_StyleEditor_NumberTab_ApplyFormat_InvalidFormat", resourceCulture);
            }
        }
        
        public static string CustomStyles_StyleEditor_NumberTab_ApplySpecificNumberFormat_Text {
            get {
                return ResourceManager.GetString("CustomStyles_StyleEditor_NumberTab_ApplySpecificNumberFormat_Text", resourceCulture);
            }
        }
        
        public static string CustomStyles_StyleEditor_NumberTab_None_Text {
            get {
                return ResourceManager.GetString("CustomStyles_StyleEditor_NumberTab_None_Text", resourceCulture);
            }
        }
        
        public static string CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_BasisPointswithTwoDecimals {
            get {
                return ResourceManager.GetString("CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_BasisPointswithTwoDecimals", resourceCulture);
            }
        }
        
        public static string CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_CommawithOneDecimal {
            get {
                return ResourceManager.GetString("CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_CommawithOneDecimal", resourceCulture);
            }
        }
        
        public static string CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_CommawithTwoDecimals {
            get {
                return ResourceManager.GetString("CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_CommawithTwoDecimals", resourceCulture);
            }
        }
        
        public static string CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_CurrencyBritishPoundwithOneDecimal {
            get {
                return ResourceManager.GetString("CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_CurrencyBritishPoundwithOneDecimal", resourceCulture);
            }
        }
        
        public static string CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_CurrencyEurowithOneDecimal {
            get {
                return ResourceManager.GetString("CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_CurrencyEurowithOneDecimal", resourceCulture);
            }
        }
        
        public static string CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_CurrencyUSDDollarwithOneDecimal {
            get {
                return ResourceManager.GetString("CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_CurrencyUSDDollarwithOneDecimal", resourceCulture);
            }
        }
        
        public static string CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_CurrencyUSDDollarwithTwoDecimals {
            get {
                return ResourceManager.GetString("CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_CurrencyUSDDollarwithTwoDecimals", resourceCulture);
            }
        }
        
        public static string CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_CurrencyYenwithOneDecimal {
            get {
                return ResourceManager.GetString("CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_CurrencyYenwithOneDecimal", resourceCulture);
            }
        }
        
        public static string CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_DateFull {
            get {
                return ResourceManager.GetString("CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_DateFull", resourceCulture);
            }
        }
        
        public static string CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_DateLong {
            get {
                return ResourceManager.GetString("CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_DateLong", resourceCulture);
            }
        }
        
        public static string CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_DateMonthYear {
            get {
                return ResourceManager.GetString("CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_DateMonthYear", resourceCulture);
            }
        }
        
        public static string CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_DateShortFullYearUS {
            get {
                return ResourceManager.GetString("CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_DateShortFullYearUS", resourceCulture);
            }
        }
        
        public static string CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_DateShortUS {
            get {
                return ResourceManager.GetString("CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_DateShortUS", resourceCulture);
            }
        }
        
        public static string CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_DateYear {
            get {
                return ResourceManager.GetString("CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_DateYear", resourceCulture);
            }
        }
        
        public static string CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_MultiplewithOneDecimal {
            get {
                return ResourceManager.GetString("CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_MultiplewithOneDecimal", resourceCulture);
            }
        }
        
        public static string CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_MultiplewithThreeDecimals {
            get {
                return ResourceManager.GetString("CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_MultiplewithThreeDecimals", resourceCulture);
            }
        }
        
        public static string CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_MultiplewithTwoDecimals {
            get {
                return ResourceManager.GetString("CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_MultiplewithTwoDecimals", resourceCulture);
            }
        }
        
        public static string CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_PercentwithNoDecimals {
            get {
                return ResourceManager.GetString("CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_PercentwithNoDecimals", resourceCulture);
            }
        }
        
        public static string CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_PercentwithOneDecimal {
            get {
                return ResourceManager.GetString("CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_PercentwithOneDecimal", resourceCulture);
            }
        }
        
        public static string CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_PercentwithTwoDecimals {
            get {
                return ResourceManager.GetString("CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_PercentwithTwoDecimals", resourceCulture);
            }
        }
        
        public static string CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_TrueFalse {
            get {
                return ResourceManager.GetString("CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_TrueFalse", resourceCulture);
            }
        }
        
        public static string CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_YearActual {
            get {
                return ResourceManager.GetString("CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_YearActual", resourceCulture);
            }
        }
        
        public static string CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_YearBudgeted {
            get {
                return ResourceManager.GetString("CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_YearBudgeted", resourceCulture);
            }
        }
        
        public static string CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_YearEstimated {
            get {
                return ResourceManager.GetString("CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_YearEstimated", resourceCulture);
            }
        }
        
        public static string CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_YearProjected {
            get {
                return ResourceManager.GetString("CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_YearProjected", resourceCulture);
            }
        }
        
        public static string CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_YesNo {
            get {
                return ResourceManager.GetString("CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_YesNo", resourceCulture);
            }
        }
        
        public static string CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_YN {
            get {
                return ResourceManager.GetString("CustomStyles_StyleEditor_NumberTab_StandardFormat_DropdownList_YN", resourceCulture);
            }
        }
        
        public static string CustomStyles_StyleEditor_NumberTab_Use_StandardNumberFormat_Text {
            get {
                return ResourceManager.GetString("CustomStyles_StyleEditor_NumberTab_Use_StandardNumberFormat_Text", resourceCulture);
            }
        }
        
        public static string CustomStyles_StyleEditor_Preset_Border_Caption {
            get {
                return ResourceManager.GetString("CustomStyles_StyleEditor_Preset_Border_Caption", resourceCulture);
            }
        }
        
        public static string CustomStyles_StyleEditor_Preview_Text {
            get {
                return ResourceManager.GetString("CustomStyles_StyleEditor_Preview_Text", resourceCulture);
            }
        }
        
        public static string CustomStyles_StyleEditor_PreviewTextBlock_Caption {
            get {
                return ResourceManager.GetString("CustomStyles_StyleEditor_PreviewTextBlock_Caption", resourceCulture);
            }
        }
        
        public static string CustomStyles_StyleEditor_ResetButtonCaption {
            get {
                return ResourceManager.GetString("CustomStyles_StyleEditor_ResetButtonCaption", resourceCulture);
            }
        }
        
        public static string CustomStyles_StyleEditor_StyleDeleted_Caption {
            get {
                return ResourceManager.GetString("CustomStyles_StyleEditor_StyleDeleted_Caption", resourceCulture);
            }
        }
        
        public static string CustomStylesAddStylesCaption {
            get {
                return ResourceManager.GetString("CustomStylesAddStylesCaption", resourceCulture);
            }
        }
        
        public static string Cycle_Setting_Caption {
            get {
                return ResourceManager.GetString("Cycle_Setting_Caption", resourceCulture);
            }
        }
        
        public static string CycleManager_Close {
            get {
                return ResourceManager.GetString("CycleManager_Close", resourceCulture);
            }
        }
        
        public static string CycleManager_CreateNewCycle {
            get {
                return ResourceManager.GetString("CycleManager_CreateNewCycle", resourceCulture);
            }
        }
        
        public static string CycleManager_CycleList {
            get {
                return ResourceManager.GetString("CycleManager_CycleList", resourceCulture);
            }
        }
        
        public static string CycleManager_CycleName {
            get {
                return ResourceManager.GetString("CycleManager_CycleName", resourceCulture);
            }
        }
        
        public static string CycleManager_CyclePreview {
            get {
                return ResourceManager.GetString("CycleManager_CyclePreview", resourceCulture);
            }
        }
        
        public static string CycleManager_KeyCombination {
            get {
                return ResourceManager.GetString("CycleManager_KeyCombination", resourceCulture);
            }
        }
        
        public static string CycleManager_NoDelete {
            get {
                return ResourceManager.GetString("CycleManager_NoDelete", resourceCulture);
            }
        }
        
        public static string CycleManager_SearchWatermark {
            get {
                return ResourceManager.GetString("CycleManager_SearchWatermark", resourceCulture);
            }
        }
        
        public static string CycleManager_Type {
            get {
                return ResourceManager.GetString("CycleManager_Type", resourceCulture);
            }
        }
        
        public static string CycleManager_UITitle {
            get {
                return ResourceManager.GetString("CycleManager_UITitle", resourceCulture);
            }
        }
        
        public static string DeleteFailedWorkbookProtected {
            get {
                return ResourceManager.GetString("DeleteFailedWorkbookProtected", resourceCulture);
            }
        }
        
        public static string Dialogs {
            get {
                return ResourceManager.GetString("Dialogs", resourceCulture);
            }
        }
        
        public static string Documents {
            get {
                return ResourceManager.GetString("Documents", resourceCulture);
            }
        }
        
        public static string DocumentTools_RGB_Tooltip {
            get {
                return ResourceManager.GetString("DocumentTools_RGB_Tooltip", resourceCulture);
            }
        }
        
        public static string DocumentTools_StoredTextFormats_Alignment {
            get {
                return ResourceManager.GetString("DocumentTools_StoredTextFormats_Alignment", resourceCulture);
            }
        }
        
        public static string DocumentTools_StoredTextFormats_Color {
            get {
                return ResourceManager.GetString("DocumentTools_StoredTextFormats_Color", resourceCulture);
            }
        }
        
        public static string DocumentTools_StoredTextFormats_Font {
            get {
                return ResourceManager.GetString("DocumentTools_StoredTextFormats_Font", resourceCulture);
            }
        }
        
        public static string DocumentTools_StoredTextFormats_FontSize {
            get {
                return ResourceManager.GetString("DocumentTools_StoredTextFormats_FontSize", resourceCulture);
            }
        }
        
        public static string DocumentTools_StoredTextFormats_HasNoStoredTextFormatsCaption {
            get {
                return ResourceManager.GetString("DocumentTools_StoredTextFormats_HasNoStoredTextFormatsCaption", resourceCulture);
            }
        }
        
        public static string DocumentTools_StoredTextFormats_HasStoredTextFormatsCaption {
            get {
                return ResourceManager.GetString("DocumentTools_StoredTextFormats_HasStoredTextFormatsCaption", resourceCulture);
            }
        }
        
        public static string DocumentTools_StoredTextFormats_Indentation {
            get {
                return ResourceManager.GetString("DocumentTools_StoredTextFormats_Indentation", resourceCulture);
            }
        }
        
        public static string DocumentTools_StoredTextFormats_LineSpacing {
            get {
                return ResourceManager.GetString("DocumentTools_StoredTextFormats_LineSpacing", resourceCulture);
            }
        }
        
        public static string DrawingObjects {
            get {
                return ResourceManager.GetString("DrawingObjects", resourceCulture);
            }
        }
        
        public static string EditQuickKeys_InvalidKeyPressErrorMessage {
            get {
                return ResourceManager.GetString("EditQuickKeys_InvalidKeyPressErrorMessage", resourceCulture);
            }
        }
        
        public static string Empower_CustomizationDescription {
            get {
                return ResourceManager.GetString("Empower_CustomizationDescription", resourceCulture);
            }
        }
        
        public static string Empower_CustomizationOK {
            get {
                return ResourceManager.GetString("Empower_CustomizationOK", resourceCulture);
            }
        }
        
        public static string Empower_CustomizationTitle {
            get {
                return ResourceManager.GetString("Empower_CustomizationTitle", resourceCulture);
            }
        }
        
        public static string EmpowerAuthenticationErrorMessage {
            get {
                return ResourceManager.GetString("EmpowerAuthenticationErrorMessage", resourceCulture);
            }
        }
        
        public static string ErrorCreatingUserProfile {
            get {
                return ResourceManager.GetString("ErrorCreatingUserProfile", resourceCulture);
            }
        }
        
        public static string ErrorLocatingUserProfile {
            get {
                return ResourceManager.GetString("ErrorLocatingUserProfile", resourceCulture);
            }
        }
        
        public static string ErrorWritingFormulasToGivenRange {
            get {
                return ResourceManager.GetString("ErrorWritingFormulasToGivenRange", resourceCulture);
            }
        }
        
        public static string Excel_Charting_MultiPaneChartsMessage {
            get {
                return ResourceManager.GetString("Excel_Charting_MultiPaneChartsMessage", resourceCulture);
            }
        }
        
        public static string Excel_MELMEFENCopy_CannotCopyChartFromChartsheet {
            get {
                return ResourceManager.GetString("Excel_MELMEFENCopy_CannotCopyChartFromChartsheet", resourceCulture);
            }
        }
        
        public static string Excel_CleanUpTool_CleanUpNamedRanges {
            get {
                return ResourceManager.GetString("Excel_CleanUpTool_CleanUpNamedRanges", resourceCulture);
            }
        }
        
        public static string Excel_CleanUpTool_CleanUpUnusedStylesAndFormats {
            get {
                return ResourceManager.GetString("Excel_CleanUpTool_CleanUpUnusedStylesAndFormats", resourceCulture);
            }
        }
        
        public static string Excel_CleanUpTool_CleanUpUsedRanges {
            get {
                return ResourceManager.GetString("Excel_CleanUpTool_CleanUpUsedRanges", resourceCulture);
            }
        }
        
        public static string Excel_CleanUpTool_Description {
            get {
                return ResourceManager.GetString("Excel_CleanUpTool_Description", resourceCulture);
            }
        }
        
        public static string Excel_CleanUpTool_ErrorClosingWorkbook {
            get {
                return ResourceManager.GetString("Excel_CleanUpTool_ErrorClosingWorkbook", resourceCulture);
            }
        }
        
        public static string Excel_CleanUpTool_NamedRanges {
            get {
                return ResourceManager.GetString("Excel_CleanUpTool_NamedRanges", resourceCulture);
            }
        }
        
        public static string Excel_CleanUpTool_NamedRangesDescription {
            get {
                return ResourceManager.GetString("Excel_CleanUpTool_NamedRangesDescription", resourceCulture);
            }
        }
        
        public static string Excel_CleanUpTool_NumberFormats {
            get {
                return ResourceManager.GetString("Excel_CleanUpTool_NumberFormats", resourceCulture);
            }
        }
        
        public static string Excel_CleanUpTool_NumberFormatsDescription {
            get {
                return ResourceManager.GetString("Excel_CleanUpTool_NumberFormatsDescription", resourceCulture);
            }
        }
        
        public static string Excel_CleanUpTool_PleaseChoose {
            get {
                return ResourceManager.GetString("Excel_CleanUpTool_PleaseChoose", resourceCulture);
            }
        }
        
        public static string Excel_CleanUpTool_PleaseSave {
            get {
                return ResourceManager.GetString("Excel_CleanUpTool_PleaseSave", resourceCulture);
            }
        }
        
        public static string Excel_CleanUpTool_SaveAs {
            get {
                return ResourceManager.GetString("Excel_CleanUpTool_SaveAs", resourceCulture);
            }
        }
        
        public static string Excel_CleanUpTool_Title {
            get {
                return ResourceManager.GetString("Excel_CleanUpTool_Title", resourceCulture);
            }
        }
        
        public static string Excel_CleanUpTool_UnusedStyles {
            get {
                return ResourceManager.GetString("Excel_CleanUpTool_UnusedStyles", resourceCulture);
            }
        }
        
        public static string Excel_CleanUpTool_UnusedStylesDescription {
            get {
                return ResourceManager.GetString("Excel_CleanUpTool_UnusedStylesDescription", resourceCulture);
            }
        }
        
        public static string Excel_CleanUpTool_UsedRanges {
            get {
                return ResourceManager.GetString("Excel_CleanUpTool_UsedRanges", resourceCulture);
            }
        }
        
        public static string Excel_CleanUpTool_UsedRangesDescription {
            get {
                return ResourceManager.GetString("Excel_CleanUpTool_UsedRangesDescription", resourceCulture);
            }
        }
        
        public static string Excel_CleanUpToolCleanPrompt_Description {
            get {
                return ResourceManager.GetString("Excel_CleanUpToolCleanPrompt_Description", resourceCulture);
            }
        }
        
        public static string Excel_CleanUpToolCleanPrompt_Description1 {
            get {
                return ResourceManager.GetString("Excel_CleanUpToolCleanPrompt_Description1", resourceCulture);
            }
        }
        
        public static string Excel_CleanUpToolCleanPrompt_Title {
            get {
                return ResourceManager.GetString("Excel_CleanUpToolCleanPrompt_Title", resourceCulture);
            }
        }
        
        public static string Excel_CleanUpToolCleanPrompt_Upper {
            get {
                return ResourceManager.GetString("Excel_CleanUpToolCleanPrompt_Upper", resourceCulture);
            }
        }
        
        public static string Excel_CleanUpToolCleanUp {
            get {
                return ResourceManager.GetString("Excel_CleanUpToolCleanUp", resourceCulture);
            }
        }
        
        public static string Excel_CleanUpToolCleanupLowercase {
            get {
                return ResourceManager.GetString("Excel_CleanUpToolCleanupLowercase", resourceCulture);
            }
        }
        
        public static string Excel_Copy_CopyFailed {
            get {
                return ResourceManager.GetString("Excel_Copy_CopyFailed", resourceCulture);
            }
        }
        
        public static string Excel_Copy_NoPrintersInstalledErrorMessage {
            get {
                return ResourceManager.GetString("Excel_Copy_NoPrintersInstalledErrorMessage", resourceCulture);
            }
        }
        
        public static string Excel_Copy_SelectChartOrRangeFirst {
            get {
                return ResourceManager.GetString("Excel_Copy_SelectChartOrRangeFirst", resourceCulture);
            }
        }
    }
}
