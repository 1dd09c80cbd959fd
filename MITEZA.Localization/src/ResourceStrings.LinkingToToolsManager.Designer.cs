namespace MITEZA.Localization {
    public partial class ResourceStrings {
        
        public static string Linking_Page {
            get {
                return ResourceManager.GetString("Linking_Page", resourceCulture);
            }
        }
        
        public static string Linking_Pages {
            get {
                return ResourceManager.GetString("Linking_Pages", resourceCulture);
            }
        }
        
        public static string Linking_Path {
            get {
                return ResourceManager.GetString("Linking_Path", resourceCulture);
            }
        }
        
        public static string Linking_Scenario {
            get {
                return ResourceManager.GetString("Linking_Scenario", resourceCulture);
            }
        }
        
        public static string Linking_SetDocumentScenario {
            get {
                return ResourceManager.GetString("Linking_SetDocumentScenario", resourceCulture);
            }
        }
        
        public static string Linking_SetPageScenario {
            get {
                return ResourceManager.GetString("Linking_SetPageScenario", resourceCulture);
            }
        }
        
        public static string Linking_ShapeDeleted_ErrMsg {
            get {
                return ResourceManager.GetString("Linking_ShapeDeleted_ErrMsg", resourceCulture);
            }
        }
        
        public static string Linking_SharedWorkbook_Not_Supported {
            get {
                return ResourceManager.GetString("Linking_SharedWorkbook_Not_Supported", resourceCulture);
            }
        }
        
        public static string Linking_ShowOnlyErrors {
            get {
                return ResourceManager.GetString("Linking_ShowOnlyErrors", resourceCulture);
            }
        }
        
        public static string Linking_Slide {
            get {
                return ResourceManager.GetString("Linking_Slide", resourceCulture);
            }
        }
        
        public static string Linking_SlideCaps {
            get {
                return ResourceManager.GetString("Linking_SlideCaps", resourceCulture);
            }
        }
        
        public static string Linking_Slides {
            get {
                return ResourceManager.GetString("Linking_Slides", resourceCulture);
            }
        }
        
        public static string Linking_Source {
            get {
                return ResourceManager.GetString("Linking_Source", resourceCulture);
            }
        }
        
        public static string Linking_Source_Sheet_Hidden {
            get {
                return ResourceManager.GetString("Linking_Source_Sheet_Hidden", resourceCulture);
            }
        }
        
        public static string Linking_SourceCaption {
            get {
                return ResourceManager.GetString("Linking_SourceCaption", resourceCulture);
            }
        }
        
        public static string Linking_SourceError {
            get {
                return ResourceManager.GetString("Linking_SourceError", resourceCulture);
            }
        }
        
        public static string Linking_SourceErrors {
            get {
                return ResourceManager.GetString("Linking_SourceErrors", resourceCulture);
            }
        }
        
        public static string Linking_SourceFile {
            get {
                return ResourceManager.GetString("Linking_SourceFile", resourceCulture);
            }
        }
        
        public static string Linking_SourceFileRange {
            get {
                return ResourceManager.GetString("Linking_SourceFileRange", resourceCulture);
            }
        }
        
        public static string Linking_SourceFiles {
            get {
                return ResourceManager.GetString("Linking_SourceFiles", resourceCulture);
            }
        }
        
        public static string Linking_SourceObject {
            get {
                return ResourceManager.GetString("Linking_SourceObject", resourceCulture);
            }
        }
        
        public static string Linking_SourceResult {
            get {
                return ResourceManager.GetString("Linking_SourceResult", resourceCulture);
            }
        }
        
        public static string Linking_SourceResults {
            get {
                return ResourceManager.GetString("Linking_SourceResults", resourceCulture);
            }
        }
        
        public static string Linking_SourceSuccessfullyValidated {
            get {
                return ResourceManager.GetString("Linking_SourceSuccessfullyValidated", resourceCulture);
            }
        }
        
        public static string Linking_SourceWkShtHidden_ErrMsg {
            get {
                return ResourceManager.GetString("Linking_SourceWkShtHidden_ErrMsg", resourceCulture);
            }
        }
        
        public static string Linking_Unlink {
            get {
                return ResourceManager.GetString("Linking_Unlink", resourceCulture);
            }
        }
        
        public static string Linking_UnlinkConfirmation {
            get {
                return ResourceManager.GetString("Linking_UnlinkConfirmation", resourceCulture);
            }
        }
        
        public static string Linking_UnSupported_Chart_ErrorMessage {
            get {
                return ResourceManager.GetString("Linking_UnSupported_Chart_ErrorMessage", resourceCulture);
            }
        }
        
        public static string Linking_Update_Failed_Generic {
            get {
                return ResourceManager.GetString("Linking_Update_Failed_Generic", resourceCulture);
            }
        }
        
        public static string Linking_Update_SourceSheetProtected {
            get {
                return ResourceManager.GetString("Linking_Update_SourceSheetProtected", resourceCulture);
            }
        }
        
        public static string Linking_UpdateAll {
            get {
                return ResourceManager.GetString("Linking_UpdateAll", resourceCulture);
            }
        }
        
        public static string Linking_UpdateMsg_Document {
            get {
                return ResourceManager.GetString("Linking_UpdateMsg_Document", resourceCulture);
            }
        }
        
        public static string Linking_UpdateMsg_General {
            get {
                return ResourceManager.GetString("Linking_UpdateMsg_General", resourceCulture);
            }
        }
        
        public static string Linking_UpdateMsg_Presentation {
            get {
                return ResourceManager.GetString("Linking_UpdateMsg_Presentation", resourceCulture);
            }
        }
        
        public static string Linking_UpdateSelected {
            get {
                return ResourceManager.GetString("Linking_UpdateSelected", resourceCulture);
            }
        }
        
        public static string Linking_ValidateLinks {
            get {
                return ResourceManager.GetString("Linking_ValidateLinks", resourceCulture);
            }
        }
        
        public static string Linking_Validation_AppError {
            get {
                return ResourceManager.GetString("Linking_Validation_AppError", resourceCulture);
            }
        }
        
        public static string Linking_Validation_Close {
            get {
                return ResourceManager.GetString("Linking_Validation_Close", resourceCulture);
            }
        }
        
        public static string Linking_ValidationError {
            get {
                return ResourceManager.GetString("Linking_ValidationError", resourceCulture);
            }
        }
        
        public static string Linking_ValidationResults {
            get {
                return ResourceManager.GetString("Linking_ValidationResults", resourceCulture);
            }
        }
        
        public static string Linking_ViewBy {
            get {
                return ResourceManager.GetString("Linking_ViewBy", resourceCulture);
            }
        }
        
        public static string Linking_WorksheetError {
            get {
                return ResourceManager.GetString("Linking_WorksheetError", resourceCulture);
            }
        }
        
        public static string Linking_WorksheetErrors {
            get {
                return ResourceManager.GetString("Linking_WorksheetErrors", resourceCulture);
            }
        }
        
        public static string Linking_WorksheetResult {
            get {
                return ResourceManager.GetString("Linking_WorksheetResult", resourceCulture);
            }
        }
        
        public static string Linking_WorksheetResults {
            get {
                return ResourceManager.GetString("Linking_WorksheetResults", resourceCulture);
            }
        }
        
        public static string LinkingBackToPage {
            get {
                return ResourceManager.GetString("LinkingBackToPage", resourceCulture);
            }
        }
        
        public static string LinkingBackToSlide {
            get {
                return ResourceManager.GetString("LinkingBackToSlide", resourceCulture);
            }
        }
        
        public static string LinkingBackToSource {
            get {
                return ResourceManager.GetString("LinkingBackToSource", resourceCulture);
            }
        }
        
        public static string LinkingSourceTypeNotRecognized {
            get {
                return ResourceManager.GetString("LinkingSourceTypeNotRecognized", resourceCulture);
            }
        }
        
        public static string ListObjects {
            get {
                return ResourceManager.GetString("ListObjects", resourceCulture);
            }
        }
        
        public static string LocalSystem_32Bit {
            get {
                return ResourceManager.GetString("LocalSystem_32Bit", resourceCulture);
            }
        }
        
        public static string LocalSystem_64Bit {
            get {
                return ResourceManager.GetString("LocalSystem_64Bit", resourceCulture);
            }
        }
        
        public static string LocalSystem_CanotDetermine {
            get {
                return ResourceManager.GetString("LocalSystem_CanotDetermine", resourceCulture);
            }
        }
        
        public static string LocalSystem_SystemCultureAccessed {
            get {
                return ResourceManager.GetString("LocalSystem_SystemCultureAccessed", resourceCulture);
            }
        }
        
        public static string LoggedInToastInfo {
            get {
                return ResourceManager.GetString("LoggedInToastInfo", resourceCulture);
            }
        }
        
        public static string LoggedOutToastInfo {
            get {
                return ResourceManager.GetString("LoggedOutToastInfo", resourceCulture);
            }
        }
        
        public static string ManageCycles_CyclePreview_NoPreview {
            get {
                return ResourceManager.GetString("ManageCycles_CyclePreview_NoPreview", resourceCulture);
            }
        }
        
        public static string MatrixResultsMustSpecifyFormatter {
            get {
                return ResourceManager.GetString("MatrixResultsMustSpecifyFormatter", resourceCulture);
            }
        }
        
        public static string MigrationDialog_FoundSettingsDescription {
            get {
                return ResourceManager.GetString("MigrationDialog_FoundSettingsDescription", resourceCulture);
            }
        }
        
        public static string MigrationDialog_MigrateSettingsConfirm {
            get {
                return ResourceManager.GetString("MigrationDialog_MigrateSettingsConfirm", resourceCulture);
            }
        }
        
        public static string MigrationDialog_MigrateSettingsDecline {
            get {
                return ResourceManager.GetString("MigrationDialog_MigrateSettingsDecline", resourceCulture);
            }
        }
        
        public static string MigrationDialog_MigrateSettingsRemindMeLater {
            get {
                return ResourceManager.GetString("MigrationDialog_MigrateSettingsRemindMeLater", resourceCulture);
            }
        }
        
        public static string MigrationDialog_PromptUserToMigrateCaption {
            get {
                return ResourceManager.GetString("MigrationDialog_PromptUserToMigrateCaption", resourceCulture);
            }
        }
        
        public static string MigrationDialog_Title {
            get {
                return ResourceManager.GetString("MigrationDialog_Title", resourceCulture);
            }
        }
        
        public static string MinimumTwoObjectsForSwapInfo {
            get {
                return ResourceManager.GetString("MinimumTwoObjectsForSwapInfo", resourceCulture);
            }
        }
        
        public static string ObleVia_Excel_Missing {
            get {
                return ResourceManager.GetString("ObleVia_Excel_Missing", resourceCulture);
            }
        }
        
        public static string ObleVia_PowerPoint_Loading {
            get {
                return ResourceManager.GetString("ObleVia_PowerPoint_Loading", resourceCulture);
            }
        }
        
        public static string ObleVia_PowerPoint_Missing {
            get {
                return ResourceManager.GetString("ObleVia_PowerPoint_Missing", resourceCulture);
            }
        }
        
        public static string ObleVia_Word_Missing {
            get {
                return ResourceManager.GetString("ObleVia_Word_Missing", resourceCulture);
            }
        }
        
        public static string Names {
            get {
                return ResourceManager.GetString("Names", resourceCulture);
            }
        }
        
        public static string NoNameExistsOnThisRange {
            get {
                return ResourceManager.GetString("NoNameExistsOnThisRange", resourceCulture);
            }
        }
        
        public static string NoSheetFoundNamed {
            get {
                return ResourceManager.GetString("NoSheetFoundNamed", resourceCulture);
            }
        }
        
        public static string NotAScenarioInTheCollection {
            get {
                return ResourceManager.GetString("NotAScenarioInTheCollection", resourceCulture);
            }
        }
        
        public static string NotFound {
            get {
                return ResourceManager.GetString("NotFound", resourceCulture);
            }
        }
        
        public static string NotImplimentedToAvoidRPC_E_DISCONNECTED_OR_COM_Exceptions {
            get {
                return ResourceManager.GetString("NotImplimentedToAvoidRPC_E_DISCONNECTED_OR_COM_Exceptions", resourceCulture);
            }
        }
        
        public static string NotWindowInCollection {
            get {
                return ResourceManager.GetString("NotWindowInCollection", resourceCulture);
            }
        }
        
        public static string NotWorkbookInCollection {
            get {
                return ResourceManager.GetString("NotWorkbookInCollection", resourceCulture);
            }
        }
        
        public static string NotWorksheetInCollection {
            get {
                return ResourceManager.GetString("NotWorksheetInCollection", resourceCulture);
            }
        }
        
        public static string NullOrEmptyParameterError {
            get {
                return ResourceManager.GetString("NullOrEmptyParameterError", resourceCulture);
            }
        }
        
        public static string NullParameterError {
            get {
                return ResourceManager.GetString("NullParameterError", resourceCulture);
            }
        }
        
        public static string ObjectPassedisInt32FromNonExcelCOMSource {
            get {
                return ResourceManager.GetString("ObjectPassedisInt32FromNonExcelCOMSource", resourceCulture);
            }
        }
        
        public static string Office_Automation_ActionCanceled {
            get {
                return ResourceManager.GetString("Office_Automation_ActionCanceled", resourceCulture);
            }
        }
        
        public static string Office_Charting_ChartingUnable {
            get {
                return ResourceManager.GetString("Office_Charting_ChartingUnable", resourceCulture);
            }
        }
        
        public static string Office_Linking_NoCopiedLinks {
            get {
                return ResourceManager.GetString("Office_Linking_NoCopiedLinks", resourceCulture);
            }
        }
        
        public static string Office_Paste_CannotPasteAsDestinationType {
            get {
                return ResourceManager.GetString("Office_Paste_CannotPasteAsDestinationType", resourceCulture);
            }
        }
        
        public static string Office_Paste_NoLinksToPaste {
            get {
                return ResourceManager.GetString("Office_Paste_NoLinksToPaste", resourceCulture);
            }
        }
        
        public static string Office_Paste_SelectAnotherPasteOption {
            get {
                return ResourceManager.GetString("Office_Paste_SelectAnotherPasteOption", resourceCulture);
            }
        }
        
        public static string Office_Paste_SomeLinksNotPasted {
            get {
                return ResourceManager.GetString("Office_Paste_SomeLinksNotPasted", resourceCulture);
            }
        }
        
        public static string Office_PasteWithLink_NoSharedMemory {
            get {
                return ResourceManager.GetString("Office_PasteWithLink_NoSharedMemory", resourceCulture);
            }
        }
        
        public static string Office_Readiness_Dialog_Box {
            get {
                return ResourceManager.GetString("Office_Readiness_Dialog_Box", resourceCulture);
            }
        }
        
        public static string Office_Readiness_Error_Edit_Mode {
            get {
                return ResourceManager.GetString("Office_Readiness_Error_Edit_Mode", resourceCulture);
            }
        }
        
        public static string Office_Readiness_Error_Grouped_Sheets {
            get {
                return ResourceManager.GetString("Office_Readiness_Error_Grouped_Sheets", resourceCulture);
            }
        }
        
        public static string Office_Readiness_Error_Protected_View {
            get {
                return ResourceManager.GetString("Office_Readiness_Error_Protected_View", resourceCulture);
            }
        }
        
        public static string Office_Readiness_Excel_File_Menu_Window {
            get {
                return ResourceManager.GetString("Office_Readiness_Excel_File_Menu_Window", resourceCulture);
            }
        }
        
        public static string Office_Readiness_Print_Preview_Mode {
            get {
                return ResourceManager.GetString("Office_Readiness_Print_Preview_Mode", resourceCulture);
            }
        }
        
        public static string OfficeAutomation_ErrorToastTest {
            get {
                return ResourceManager.GetString("OfficeAutomation_ErrorToastTest", resourceCulture);
            }
        }
        
        public static string OfficeAutomation_ExcelAppNull {
            get {
                return ResourceManager.GetString("OfficeAutomation_ExcelAppNull", resourceCulture);
            }
        }
        
        public static string OfficeAutomation_ExportFailed {
            get {
                return ResourceManager.GetString("OfficeAutomation_ExportFailed", resourceCulture);
            }
        }
        
        public static string OfficeAutomation_ExportSuccess {
            get {
                return ResourceManager.GetString("OfficeAutomation_ExportSuccess", resourceCulture);
            }
        }
        
        public static string OfficeAutomation_ImportSuccess {
            get {
                return ResourceManager.GetString("OfficeAutomation_ImportSuccess", resourceCulture);
            }
        }
        
        public static string OfficeAutomation_ReentranceDetected {
            get {
                return ResourceManager.GetString("OfficeAutomation_ReentranceDetected", resourceCulture);
            }
        }
        
        public static string OfficeAutomation_SuccessToastTest {
            get {
                return ResourceManager.GetString("OfficeAutomation_SuccessToastTest", resourceCulture);
            }
        }
        
        public static string OfficeAutomation_TestMessage {
            get {
                return ResourceManager.GetString("OfficeAutomation_TestMessage", resourceCulture);
            }
        }
        
        public static string OfficeAutomation_ToastTest {
            get {
                return ResourceManager.GetString("OfficeAutomation_ToastTest", resourceCulture);
            }
        }
        
        public static string OfficeAutomation_WarningToastTest {
            get {
                return ResourceManager.GetString("OfficeAutomation_WarningToastTest", resourceCulture);
            }
        }
        
        public static string OfficeTools_GeneralErrorMessage {
            get {
                return ResourceManager.GetString("OfficeTools_GeneralErrorMessage", resourceCulture);
            }
        }
        
        public static string OfficeTools_Grid_SearchWatermarkCaption {
            get {
                return ResourceManager.GetString("OfficeTools_Grid_SearchWatermarkCaption", resourceCulture);
            }
        }
        
        public static string OfficeTools_InvalidCopy {
            get {
                return ResourceManager.GetString("OfficeTools_InvalidCopy", resourceCulture);
            }
        }
        
        public static string OfficeToolsManager_Category_Auditing {
            get {
                return ResourceManager.GetString("OfficeToolsManager_Category_Auditing", resourceCulture);
            }
        }
        
        public static string OfficeToolsManager_Category_Cells {
            get {
                return ResourceManager.GetString("OfficeToolsManager_Category_Cells", resourceCulture);
            }
        }
        
        public static string OfficeToolsManager_Category_Charting {
            get {
                return ResourceManager.GetString("OfficeToolsManager_Category_Charting", resourceCulture);
            }
        }
        
        public static string OfficeToolsManager_Category_ContentLibrary {
            get {
                return ResourceManager.GetString("OfficeToolsManager_Category_ContentLibrary", resourceCulture);
            }
        }
        
        public static string OfficeToolsManager_Category_CopyPaste {
            get {
                return ResourceManager.GetString("OfficeToolsManager_Category_CopyPaste", resourceCulture);
            }
        }
        
        public static string OfficeToolsManager_Category_Custom {
            get {
                return ResourceManager.GetString("OfficeToolsManager_Category_Custom", resourceCulture);
            }
        }
        
        public static string OfficeToolsManager_Category_Data {
            get {
                return ResourceManager.GetString("OfficeToolsManager_Category_Data", resourceCulture);
            }
        }
        
        public static string OfficeToolsManager_Category_Document {
            get {
                return ResourceManager.GetString("OfficeToolsManager_Category_Document", resourceCulture);
            }
        }
        
        public static string OfficeToolsManager_Category_Edit {
            get {
                return ResourceManager.GetString("OfficeToolsManager_Category_Edit", resourceCulture);
            }
        }
        
        public static string OfficeToolsManager_Category_Formatting {
            get {
                return ResourceManager.GetString("OfficeToolsManager_Category_Formatting", resourceCulture);
            }
        }
        
        public static string OfficeToolsManager_Category_Formulas {
            get {
                return ResourceManager.GetString("OfficeToolsManager_Category_Formulas", resourceCulture);
            }
        }
        
        public static string OfficeToolsManager_Category_Layout {
            get {
                return ResourceManager.GetString("OfficeToolsManager_Category_Layout", resourceCulture);
            }
        }
        
        public static string OfficeToolsManager_Category_Linking {
            get {
                return ResourceManager.GetString("OfficeToolsManager_Category_Linking", resourceCulture);
            }
        }
        
        public static string OfficeToolsManager_Category_MITools {
            get {
                return ResourceManager.GetString("OfficeToolsManager_Category_MITools", resourceCulture);
            }
        }
        
        public static string OfficeToolsManager_Category_NativeTools {
            get {
                return ResourceManager.GetString("OfficeToolsManager_Category_NativeTools", resourceCulture);
            }
        }
        
        public static string OfficeToolsManager_Category_Navigation {
            get {
                return ResourceManager.GetString("OfficeToolsManager_Category_Navigation", resourceCulture);
            }
        }
        
        public static string OfficeToolsManager_Category_Presentation {
            get {
                return ResourceManager.GetString("OfficeToolsManager_Category_Presentation", resourceCulture);
            }
        }
        
        public static string OfficeToolsManager_Category_Productivity {
            get {
                return ResourceManager.GetString("OfficeToolsManager_Category_Productivity", resourceCulture);
            }
        }
        
        public static string OfficeToolsManager_Category_RecentlyUsed {
            get {
                return ResourceManager.GetString("OfficeToolsManager_Category_RecentlyUsed", resourceCulture);
            }
        }
        
        public static string OfficeToolsManager_Category_UnassignedTools {
            get {
                return ResourceManager.GetString("OfficeToolsManager_Category_UnassignedTools", resourceCulture);
            }
        }
        
        public static string OfficeToolsManager_Category_Workbook {
            get {
                return ResourceManager.GetString("OfficeToolsManager_Category_Workbook", resourceCulture);
            }
        }
        
        public static string OfficeToolsManager_Filter_DisplayFilterCaption {
            get {
                return ResourceManager.GetString("OfficeToolsManager_Filter_DisplayFilterCaption", resourceCulture);
            }
        }
        
        public static string OfficeToolsManager_Filtering_AllTools {
            get {
                return ResourceManager.GetString("OfficeToolsManager_Filtering_AllTools", resourceCulture);
            }
        }
        
        public static string OfficeToolsManager_Filtering_Favorites {
            get {
                return ResourceManager.GetString("OfficeToolsManager_Filtering_Favorites", resourceCulture);
            }
        }
        
        public static string OfficeToolsManager_General_Title {
            get {
                return ResourceManager.GetString("OfficeToolsManager_General_Title", resourceCulture);
            }
        }
        
        public static string OfficeToolsManager_Grid_AddFavoriteTooltip {
            get {
                return ResourceManager.GetString("OfficeToolsManager_Grid_AddFavoriteTooltip", resourceCulture);
            }
        }
        
        public static string OfficeToolsManager_Grid_CategoryColumnHeader {
            get {
                return ResourceManager.GetString("OfficeToolsManager_Grid_CategoryColumnHeader", resourceCulture);
            }
        }
        
        public static string OfficeToolsManager_Grid_CommandNameColumnHeader {
            get {
                return ResourceManager.GetString("OfficeToolsManager_Grid_CommandNameColumnHeader", resourceCulture);
            }
        }
        
        public static string OfficeToolsManager_Grid_EditButtonCaption {
            get {
                return ResourceManager.GetString("OfficeToolsManager_Grid_EditButtonCaption", resourceCulture);
            }
        }
        
        public static string OfficeToolsManager_Grid_EditUnassignedButtonCaption {
            get {
                return ResourceManager.GetString("OfficeToolsManager_Grid_EditUnassignedButtonCaption", resourceCulture);
            }
        }
        
        public static string OfficeToolsManager_Grid_EnableQuickKeys {
            get {
                return ResourceManager.GetString("OfficeToolsManager_Grid_EnableQuickKeys", resourceCulture);
            }
        }
        
        public static string OfficeToolsManager_Grid_IsMIQuickKeyCaption {
            get {
                return ResourceManager.GetString("OfficeToolsManager_Grid_IsMIQuickKeyCaption", resourceCulture);
            }
        }
        
        public static string OfficeToolsManager_Grid_IsNativeAndProtectedCaption {
            get {
                return ResourceManager.GetString("OfficeToolsManager_Grid_IsNativeAndProtectedCaption", resourceCulture);
            }
        }
        
        public static string OfficeToolsManager_Grid_KeyCombinationColumnHeader {
            get {
                return ResourceManager.GetString("OfficeToolsManager_Grid_KeyCombinationColumnHeader", resourceCulture);
            }
        }
        
        public static string OfficeToolsManager_Grid_NativeIconTooltip {
            get {
                return ResourceManager.GetString("OfficeToolsManager_Grid_NativeIconTooltip", resourceCulture);
            }
        }
        
        public static string OfficeToolsManager_Grid_NoSearchResultsCaption {
            get {
                return ResourceManager.GetString("OfficeToolsManager_Grid_NoSearchResultsCaption", resourceCulture);
            }
        }
        
        public static string OfficeToolsManager_Grid_RemoveFavoriteTooltip {
            get {
                return ResourceManager.GetString("OfficeToolsManager_Grid_RemoveFavoriteTooltip", resourceCulture);
            }
        }
        
        public static string OfficeToolsManager_Grid_SettingsTooltip {
            get {
                return ResourceManager.GetString("OfficeToolsManager_Grid_SettingsTooltip", resourceCulture);
            }
        }
        
        public static string OfficeToolsManager_Grid_ToolLibrary {
            get {
                return ResourceManager.GetString("OfficeToolsManager_Grid_ToolLibrary", resourceCulture);
            }
        }
        
        public static string OfficeToolsManager_SharedSettings_CompanySetting {
            get {
                return ResourceManager.GetString("OfficeToolsManager_SharedSettings_CompanySetting", resourceCulture);
            }
        }
        
        public static string OfficeTooslManager_Grid_IsNativeAndUnprotectedCaption {
            get {
                return ResourceManager.GetString("OfficeTooslManager_Grid_IsNativeAndUnprotectedCaption", resourceCulture);
            }
        }
        
        public static string OffsetIncorrectError {
            get {
                return ResourceManager.GetString("OffsetIncorrectError", resourceCulture);
            }
        }
        
        public static string OneOrMoreWorksheetsProtectedError {
            get {
                return ResourceManager.GetString("OneOrMoreWorksheetsProtectedError", resourceCulture);
            }
        }
        
        public static string OneOrMoreWorksheetsRenamedError {
            get {
                return ResourceManager.GetString("OneOrMoreWorksheetsRenamedError", resourceCulture);
            }
        }
        
        public static string OTM_EditQuickKey_AcceptReassignmentAndAssignButtonLabel {
            get {
                return ResourceManager.GetString("OTM_EditQuickKey_AcceptReassignmentAndAssignButtonLabel", resourceCulture);
            }
        }
        
        public static string OTM_EditQuickKey_AcceptReassignmentButtonLabel {
            get {
                return ResourceManager.GetString("OTM_EditQuickKey_AcceptReassignmentButtonLabel", resourceCulture);
            }
        }
        
        public static string OTM_EditQuickKey_AssignButtonLabel {
            get {
                return ResourceManager.GetString("OTM_EditQuickKey_AssignButtonLabel", resourceCulture);
            }
        }
        
        public static string OTM_EditQuickKey_AssignedButtonLabel {
            get {
                return ResourceManager.GetString("OTM_EditQuickKey_AssignedButtonLabel", resourceCulture);
            }
        }
        
        public static string OTM_EditQuickKey_AssignmentConfirmation {
            get {
                return ResourceManager.GetString("OTM_EditQuickKey_AssignmentConfirmation", resourceCulture);
            }
        }
        
        public static string OTM_EditQuickKey_Available {
            get {
                return ResourceManager.GetString("OTM_EditQuickKey_Available", resourceCulture);
            }
        }
        
        public static string OTM_EditQuickKey_CurrentlyAssignedTooltip {
            get {
                return ResourceManager.GetString("OTM_EditQuickKey_CurrentlyAssignedTooltip", resourceCulture);
            }
        }
        
        public static string OTM_EditQuickKey_CurrentShortcutLabel {
            get {
                return ResourceManager.GetString("OTM_EditQuickKey_CurrentShortcutLabel", resourceCulture);
            }
        }
        
        public static string OTM_EditQuickKey_DefaultTooltip {
            get {
                return ResourceManager.GetString("OTM_EditQuickKey_DefaultTooltip", resourceCulture);
            }
        }
        
        public static string OTM_EditQuickKey_KeyCombinationSearchWatermark {
            get {
                return ResourceManager.GetString("OTM_EditQuickKey_KeyCombinationSearchWatermark", resourceCulture);
            }
        }
        
        public static string OTM_EditQuickKey_KeySearchBoxLabel {
            get {
                return ResourceManager.GetString("OTM_EditQuickKey_KeySearchBoxLabel", resourceCulture);
            }
        }
        
        public static string OTM_EditQuickKey_ReassignButtonLabel {
            get {
                return ResourceManager.GetString("OTM_EditQuickKey_ReassignButtonLabel", resourceCulture);
            }
        }
        
        public static string OTM_EditQuickKey_ReassignmentWarning {
            get {
                return ResourceManager.GetString("OTM_EditQuickKey_ReassignmentWarning", resourceCulture);
            }
        }
        
        public static string OTM_EditQuickKey_ResetButtonLabel {
            get {
                return ResourceManager.GetString("OTM_EditQuickKey_ResetButtonLabel", resourceCulture);
            }
        }
        
        public static string OTM_EditQuickKey_UnassignButtonLabel {
            get {
                return ResourceManager.GetString("OTM_EditQuickKey_UnassignButtonLabel", resourceCulture);
            }
        }
        
        public static string OTM_EditQuickKey_UndoButtonLabel {
            get {
                return ResourceManager.GetString("OTM_EditQuickKey_UndoButtonLabel", resourceCulture);
            }
        }
        
        public static string OTM_EditQuickKey_UndoReassignmentButtonLabel {
            get {
                return ResourceManager.GetString("OTM_EditQuickKey_UndoReassignmentButtonLabel", resourceCulture);
            }
        }
        
        public static string OTM_FontSizeSettings_Title {
            get {
                return ResourceManager.GetString("OTM_FontSizeSettings_Title", resourceCulture);
            }
        }
        
        public static string OTM_Generic_CloseButtonLabel {
            get {
                return ResourceManager.GetString("OTM_Generic_CloseButtonLabel", resourceCulture);
            }
        }
        
        public static string OTM_ImportExportSettings_AllSettings {
            get {
                return ResourceManager.GetString("OTM_ImportExportSettings_AllSettings", resourceCulture);
            }
        }
        
        public static string OTM_ImportExportSettings_AutoBackupLabel {
            get {
                return ResourceManager.GetString("OTM_ImportExportSettings_AutoBackupLabel", resourceCulture);
            }
        }
        
        public static string OTM_ImportExportSettings_BackupTo {
            get {
                return ResourceManager.GetString("OTM_ImportExportSettings_BackupTo", resourceCulture);
            }
        }
        
        public static string OTM_ImportExportSettings_BrowseButtonLabel {
            get {
                return ResourceManager.GetString("OTM_ImportExportSettings_BrowseButtonLabel", resourceCulture);
            }
        }
        
        public static string OTM_ImportExportSettings_ChooseNewExportFile {
            get {
                return ResourceManager.GetString("OTM_ImportExportSettings_ChooseNewExportFile", resourceCulture);
            }
        }
        
        public static string OTM_ImportExportSettings_CustomizeSettings {
            get {
                return ResourceManager.GetString("OTM_ImportExportSettings_CustomizeSettings", resourceCulture);
            }
        }
        
        public static string OTM_ImportExportSettings_DateTime {
            get {
                return ResourceManager.GetString("OTM_ImportExportSettings_DateTime", resourceCulture);
            }
        }
        
        public static string OTM_ImportExportSettings_Excel {
            get {
                return ResourceManager.GetString("OTM_ImportExportSettings_Excel", resourceCulture);
            }
        }
        
        public static string OTM_ImportExportSettings_ExportPageDescription {
            get {
                return ResourceManager.GetString("OTM_ImportExportSettings_ExportPageDescription", resourceCulture);
            }
        }
        
        public static string OTM_ImportExportSettings_ExportSettingsButtonLabel {
            get {
                return ResourceManager.GetString("OTM_ImportExportSettings_ExportSettingsButtonLabel", resourceCulture);
            }
        }
        
        public static string OTM_ImportExportSettings_ExportTabTitle {
            get {
                return ResourceManager.GetString("OTM_ImportExportSettings_ExportTabTitle", resourceCulture);
            }
        }
        
        public static string OTM_ImportExportSettings_FileName {
            get {
                return ResourceManager.GetString("OTM_ImportExportSettings_FileName", resourceCulture);
            }
        }
        
        public static string OTM_ImportExportSettings_ImportButtonLabel {
            get {
                return ResourceManager.GetString("OTM_ImportExportSettings_ImportButtonLabel", resourceCulture);
            }
        }
        
        public static string OTM_ImportExportSettings_ImportDefaultSubtitle {
            get {
                return ResourceManager.GetString("OTM_ImportExportSettings_ImportDefaultSubtitle", resourceCulture);
            }
        }
    }
}
