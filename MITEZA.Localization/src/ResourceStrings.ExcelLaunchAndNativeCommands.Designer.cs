#pragma warning disable 1591

namespace MITEZA.Localization {
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    public partial class ResourceStrings {
        
        public static string Excel_OfficeToolsManager_LaunchDataWizard {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_LaunchDataWizard", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_LaunchDataWizardDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_LaunchDataWizardDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_LaunchEmbedQueries {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_LaunchEmbedQueries", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_LaunchEmbedQueriesDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_LaunchEmbedQueriesDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_LaunchFieldSelector {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_LaunchFieldSelector", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_LaunchFieldSelectorDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_LaunchFieldSelectorDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_LaunchFunctionBuilder {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_LaunchFunctionBuilder", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_LaunchFunctionBuilderDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_LaunchFunctionBuilderDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_LaunchMISettings {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_LaunchMISettings", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_LaunchMiSettingsDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_LaunchMiSettingsDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_LaunchMITemplates {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_LaunchMITemplates", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_LaunchMiTemplatesDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_LaunchMiTemplatesDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_LaunchNewsWire {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_LaunchNewsWire", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_LaunchNewsWireDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_LaunchNewsWireDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_LaunchOfficeToolsManager {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_LaunchOfficeToolsManager", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_LaunchOfficeToolsManagerDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_LaunchOfficeToolsManagerDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_LaunchScenarioManager {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_LaunchScenarioManager", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_LaunchScenarioManagerDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_LaunchScenarioManagerDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_LaunchTraceDependents {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_LaunchTraceDependents", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_LaunchTraceDependentsDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_LaunchTraceDependentsDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_LaunchTracePrecedents {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_LaunchTracePrecedents", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_LaunchTracePrecedentsDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_LaunchTracePrecedentsDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_LaunchTracePrecedentsShortDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_LaunchTracePrecedentsShortDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_LaunchWebsite1 {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_LaunchWebsite1", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_LaunchWebsite2 {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_LaunchWebsite2", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_LaunchWebsite3 {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_LaunchWebsite3", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_LaunchWebsiteDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_LaunchWebsiteDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_LeaderDots {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_LeaderDots", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_LeaderDotsDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_LeaderDotsDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_MoveColumnLeft {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_MoveColumnLeft", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_MoveColumnLeftDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_MoveColumnLeftDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_MoveColumnRight {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_MoveColumnRight", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_MoveColumnRightDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_MoveColumnRightDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_MoveRowDown {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_MoveRowDown", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_MoveRowDownDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_MoveRowDownDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_MoveRowUp {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_MoveRowUp", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_MoveRowUpDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_MoveRowUpDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_MultipleCycle {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_MultipleCycle", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_MultipleCycleDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_MultipleCycleDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelArrayFormula {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelArrayFormula", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelArrayFormulaDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelArrayFormulaDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelBold {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelBold", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelBold2 {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelBold2", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelBold2Desc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelBold2Desc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelBoldDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelBoldDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelBorderOutline {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelBorderOutline", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelBorderoutlineDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelBorderoutlineDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelCalculateAllWorkbooks {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelCalculateAllWorkbooks", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelCalculateAllWorkbooksDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelCalculateAllWorkbooksDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelCalculateSheet {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelCalculateSheet", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelCalculateSheetDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelCalculateSheetDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelCloseFile {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelCloseFile", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelCloseFileDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelCloseFileDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelCloseWindow {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelCloseWindow", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelCloseWindowDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelCloseWindowDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelCopy {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelCopy", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelCopyDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelCopyDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelCopyDown {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelCopyDown", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelCopyDownDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelCopyDownDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelCopyRight {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelCopyRight", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelCopyRightDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelCopyRightDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelCreateDataTable {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelCreateDataTable", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelCreateDataTable2 {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelCreateDataTable2", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelCreatedatatable2Desc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelCreatedatatable2Desc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelCreatedatatableDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelCreatedatatableDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelCut {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelCut", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelCutDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelCutDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelFind {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelFind", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelFindDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelFindDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelFinishEntry {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelFinishEntry", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelFinishEntryDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelFinishEntryDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelGoTo {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelGoTo", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelGotoDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelGotoDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelGroupRowsColumns {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelGroupRowsColumns", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelGroupRowsColumnsDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelGroupRowsColumnsDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelHideColumns {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelHideColumns", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelHidecolumnsDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelHidecolumnsDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelHideRows {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelHideRows", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelHiderowsDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelHiderowsDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelHighlightCellDependents {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelHighlightCellDependents", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelHighlightCellDependentsDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelHighlightCellDependentsDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelHighlightCellPrecedentDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelHighlightCellPrecedentDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelHighlightCellPrecedents {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelHighlightCellPrecedents", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelHighlightDown {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelHighlightDown", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelHighlightDownDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelHighlightDownDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelHighlightLeft {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelHighlightLeft", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelHighlightLeftDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelHighlightLeftDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelHighlightRight {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelHighlightRight", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelHighlightRightDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelHighlightRightDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelHighlightUp {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelHighlightUp", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelHighlightUpDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelHighlightUpDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelInsertHyperLink {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelInsertHyperLink", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelInserthyperlinkDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelInserthyperlinkDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelInsertSumFormula {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelInsertSumFormula", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelInsertSumFormulaDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelInsertSumFormulaDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelItalics {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelItalics", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelItalicsDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelItalicsDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelMaxWorkbookDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelMaxWorkbookDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelMinWorkbookDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelMinWorkbookDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelMoveA1 {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelMoveA1", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelMoveA1Desc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelMoveA1Desc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelMoveBottomRight {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelMoveBottomRight", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelMoveBottomRightDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelMoveBottomRightDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelMoveUpSelection {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelMoveUpSelection", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelMoveUpSelectionDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelMoveUpSelectionDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelNewFile {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelNewFile", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelNewFileDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelNewFileDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelNextWorkbook {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelNextWorkbook", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelNextWorkbookDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelNextWorkbookDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelNextWorksheet {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelNextWorksheet", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelNextWorksheetDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelNextWorksheetDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelOpenFile {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelOpenFile", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelOpenFileDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelOpenFileDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelPageLeft {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelPageLeft", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelPageLeftDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelPageLeftDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelPageRight {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelPageRight", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelPageRightDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelPageRightDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelPaste {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelPaste", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelPasteDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelPasteDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelPasteSpecial {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelPasteSpecial", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelPasteSpecialDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelPasteSpecialDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelPrevWorkbook {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelPrevWorkbook", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelPrevWorkbookDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelPrevWorkbookDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelPrevWorksheet {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelPrevWorksheet", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelPrevWorksheetDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelPrevWorksheetDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelPrintFile {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelPrintFile", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelPrintFileDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelPrintFileDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelQuickMoveDown {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelQuickMoveDown", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelQuickMoveDownDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelQuickMoveDownDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelQuickMoveLeft {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelQuickMoveLeft", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelQuickMoveLeftDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelQuickMoveLeftDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelQuickMoveRight {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelQuickMoveRight", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelQuickMoveRightDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelQuickMoveRightDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelQuickMoveUp {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelQuickMoveUp", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelQuickMoveUpDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelQuickMoveUpDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelQuickSelectDown {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelQuickSelectDown", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelQuickSelectDownDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelQuickSelectDownDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelQuickSelectLeft {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelQuickSelectLeft", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelQuickSelectLeftDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelQuickSelectLeftDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelQuickSelectRight {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelQuickSelectRight", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelQuickSelectRightDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelQuickSelectRightDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelQuickSelectUp {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelQuickSelectUp", resourceCulture);
            }
        }
    }
}

#pragma warning restore 1591
