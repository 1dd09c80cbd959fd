namespace MITEZA.Localization {
    public partial class ResourceStrings {
        
        public static string SharedSettings_ImportCompany {
            get {
                return ResourceManager.GetString("SharedSettings_ImportCompany", resourceCulture);
            }
        }
        
        public static string SharedSettings_ImportPublishedBy {
            get {
                return ResourceManager.GetString("SharedSettings_ImportPublishedBy", resourceCulture);
            }
        }
        
        public static string SharedSettings_ImportTime {
            get {
                return ResourceManager.GetString("SharedSettings_ImportTime", resourceCulture);
            }
        }
        
        public static string SharedSettings_ImportType {
            get {
                return ResourceManager.GetString("SharedSettings_ImportType", resourceCulture);
            }
        }
        
        public static string SharedSettings_Name {
            get {
                return ResourceManager.GetString("SharedSettings_Name", resourceCulture);
            }
        }
        
        public static string SharedSettings_NameValidationMessage {
            get {
                return ResourceManager.GetString("SharedSettings_NameValidationMessage", resourceCulture);
            }
        }
        
        public static string SharedSettings_NameWatermark {
            get {
                return ResourceManager.GetString("SharedSettings_NameWatermark", resourceCulture);
            }
        }
        
        public static string SharedSettings_NewConfigDescription {
            get {
                return ResourceManager.GetString("SharedSettings_NewConfigDescription", resourceCulture);
            }
        }
        
        public static string SharedSettings_NewConfigTitle {
            get {
                return ResourceManager.GetString("SharedSettings_NewConfigTitle", resourceCulture);
            }
        }
        
        public static string SharedSettings_NewConfigurationHeader {
            get {
                return ResourceManager.GetString("SharedSettings_NewConfigurationHeader", resourceCulture);
            }
        }
        
        public static string SharedSettings_NoSharingGroupsError {
            get {
                return ResourceManager.GetString("SharedSettings_NoSharingGroupsError", resourceCulture);
            }
        }
        
        public static string SharedSettings_OfficeApp {
            get {
                return ResourceManager.GetString("SharedSettings_OfficeApp", resourceCulture);
            }
        }
        
        public static string SharedSettings_OptionErrorMessage {
            get {
                return ResourceManager.GetString("SharedSettings_OptionErrorMessage", resourceCulture);
            }
        }
        
        public static string SharedSettings_OptionSettings {
            get {
                return ResourceManager.GetString("SharedSettings_OptionSettings", resourceCulture);
            }
        }
        
        public static string SharedSettings_OptionsValidationMessage {
            get {
                return ResourceManager.GetString("SharedSettings_OptionsValidationMessage", resourceCulture);
            }
        }
        
        public static string SharedSettings_PowerPoint {
            get {
                return ResourceManager.GetString("SharedSettings_PowerPoint", resourceCulture);
            }
        }
        
        public static string SharedSettings_Publish {
            get {
                return ResourceManager.GetString("SharedSettings_Publish", resourceCulture);
            }
        }
        
        public static string SharedSettings_PublishCompanySettings {
            get {
                return ResourceManager.GetString("SharedSettings_PublishCompanySettings", resourceCulture);
            }
        }
        
        public static string SharedSettings_PublishCompanySettingsDescription {
            get {
                return ResourceManager.GetString("SharedSettings_PublishCompanySettingsDescription", resourceCulture);
            }
        }
        
        public static string SharedSettings_PublishGroupSettings {
            get {
                return ResourceManager.GetString("SharedSettings_PublishGroupSettings", resourceCulture);
            }
        }
        
        public static string SharedSettings_PublishGroupSettingsDescription {
            get {
                return ResourceManager.GetString("SharedSettings_PublishGroupSettingsDescription", resourceCulture);
            }
        }
        
        public static string SharedSettings_PublishingToCompany {
            get {
                return ResourceManager.GetString("SharedSettings_PublishingToCompany", resourceCulture);
            }
        }
        
        public static string SharedSettings_SpecialCharacterError {
            get {
                return ResourceManager.GetString("SharedSettings_SpecialCharacterError", resourceCulture);
            }
        }
        
        public static string SharedSettings_UnableToGetConfigFileError {
            get {
                return ResourceManager.GetString("SharedSettings_UnableToGetConfigFileError", resourceCulture);
            }
        }
        
        public static string SharedSettings_UploadErrorMessage {
            get {
                return ResourceManager.GetString("SharedSettings_UploadErrorMessage", resourceCulture);
            }
        }
        
        public static string SharedSettings_UploadSuccessMessage {
            get {
                return ResourceManager.GetString("SharedSettings_UploadSuccessMessage", resourceCulture);
            }
        }
        
        public static string SharedSettings_Word {
            get {
                return ResourceManager.GetString("SharedSettings_Word", resourceCulture);
            }
        }
        
        public static string SheetNullException {
            get {
                return ResourceManager.GetString("SheetNullException", resourceCulture);
            }
        }
        
        public static string ShortCutKeys_SendToPpt_Chrt_Success {
            get {
                return ResourceManager.GetString("ShortCutKeys_SendToPpt_Chrt_Success", resourceCulture);
            }
        }
        
        public static string ShortCutKeys_SendToPpt_NoActivePptPresentation {
            get {
                return ResourceManager.GetString("ShortCutKeys_SendToPpt_NoActivePptPresentation", resourceCulture);
            }
        }
        
        public static string ShortCutKeys_SendToPpt_Pic_Success {
            get {
                return ResourceManager.GetString("ShortCutKeys_SendToPpt_Pic_Success", resourceCulture);
            }
        }
        
        public static string ShortCutKeys_SendToPpt_PptIsNotRunning {
            get {
                return ResourceManager.GetString("ShortCutKeys_SendToPpt_PptIsNotRunning", resourceCulture);
            }
        }
        
        public static string ShortCutKeys_SendToPpt_ProgDlg_AttchPPT {
            get {
                return ResourceManager.GetString("ShortCutKeys_SendToPpt_ProgDlg_AttchPPT", resourceCulture);
            }
        }
        
        public static string ShortCutKeys_SendToPpt_ProgDlg_ChkPPTState {
            get {
                return ResourceManager.GetString("ShortCutKeys_SendToPpt_ProgDlg_ChkPPTState", resourceCulture);
            }
        }
        
        public static string ShortCutKeys_SendToPpt_ProgDlg_ChkXLState {
            get {
                return ResourceManager.GetString("ShortCutKeys_SendToPpt_ProgDlg_ChkXLState", resourceCulture);
            }
        }
        
        public static string ShortCutKeys_SendToPpt_ProgDlg_CopyFromXL {
            get {
                return ResourceManager.GetString("ShortCutKeys_SendToPpt_ProgDlg_CopyFromXL", resourceCulture);
            }
        }
        
        public static string ShortCutKeys_SendToPpt_ProgDlg_PasteCmplt {
            get {
                return ResourceManager.GetString("ShortCutKeys_SendToPpt_ProgDlg_PasteCmplt", resourceCulture);
            }
        }
        
        public static string ShortCutKeys_SendToPpt_ProgDlg_PastingIntoPPT {
            get {
                return ResourceManager.GetString("ShortCutKeys_SendToPpt_ProgDlg_PastingIntoPPT", resourceCulture);
            }
        }
        
        public static string ShortCutKeys_SendToPpt_ProgressDialogue_Header {
            get {
                return ResourceManager.GetString("ShortCutKeys_SendToPpt_ProgressDialogue_Header", resourceCulture);
            }
        }
        
        public static string ShortCutKeys_SendToPpt_Success {
            get {
                return ResourceManager.GetString("ShortCutKeys_SendToPpt_Success", resourceCulture);
            }
        }
        
        public static string ShortCutKeys_SendToPpt_Tbl_Success {
            get {
                return ResourceManager.GetString("ShortCutKeys_SendToPpt_Tbl_Success", resourceCulture);
            }
        }
        
        public static string ShortCutKeys_SendToPpt_Txt_Success {
            get {
                return ResourceManager.GetString("ShortCutKeys_SendToPpt_Txt_Success", resourceCulture);
            }
        }
        
        public static string ShortCutKeys_SendToWd_Pic_Success {
            get {
                return ResourceManager.GetString("ShortCutKeys_SendToWd_Pic_Success", resourceCulture);
            }
        }
        
        public static string ShortCutKeys_SendToWd_ProgDlg_AttchWord {
            get {
                return ResourceManager.GetString("ShortCutKeys_SendToWd_ProgDlg_AttchWord", resourceCulture);
            }
        }
        
        public static string ShortCutKeys_SendToWd_ProgDlg_ChkWordState {
            get {
                return ResourceManager.GetString("ShortCutKeys_SendToWd_ProgDlg_ChkWordState", resourceCulture);
            }
        }
        
        public static string ShortCutKeys_SendToWd_ProgDlg_ChkXLState {
            get {
                return ResourceManager.GetString("ShortCutKeys_SendToWd_ProgDlg_ChkXLState", resourceCulture);
            }
        }
        
        public static string ShortCutKeys_SendToWd_ProgDlg_CopyFromXL {
            get {
                return ResourceManager.GetString("ShortCutKeys_SendToWd_ProgDlg_CopyFromXL", resourceCulture);
            }
        }
        
        public static string ShortCutKeys_SendToWd_ProgDlg_PasteCmplt {
            get {
                return ResourceManager.GetString("ShortCutKeys_SendToWd_ProgDlg_PasteCmplt", resourceCulture);
            }
        }
        
        public static string ShortCutKeys_SendToWd_ProgDlg_PastingIntoWord {
            get {
                return ResourceManager.GetString("ShortCutKeys_SendToWd_ProgDlg_PastingIntoWord", resourceCulture);
            }
        }
        
        public static string ShortCutKeys_SendToWd_ProgressDialogue_Header {
            get {
                return ResourceManager.GetString("ShortCutKeys_SendToWd_ProgressDialogue_Header", resourceCulture);
            }
        }
        
        public static string ShortCutKeys_SendToWd_Tbl_Success {
            get {
                return ResourceManager.GetString("ShortCutKeys_SendToWd_Tbl_Success", resourceCulture);
            }
        }
        
        public static string ShortCutKeys_SendToWd_Txt_Success {
            get {
                return ResourceManager.GetString("ShortCutKeys_SendToWd_Txt_Success", resourceCulture);
            }
        }
        
        public static string ShortCutKeys_SendToWd_WdIsNotRunning {
            get {
                return ResourceManager.GetString("ShortCutKeys_SendToWd_WdIsNotRunning", resourceCulture);
            }
        }
        
        public static string Slides {
            get {
                return ResourceManager.GetString("Slides", resourceCulture);
            }
        }
        
        public static string SortFields {
            get {
                return ResourceManager.GetString("SortFields", resourceCulture);
            }
        }
        
        public static string SourceFileNotFoundError {
            get {
                return ResourceManager.GetString("SourceFileNotFoundError", resourceCulture);
            }
        }
        
        public static string SourceWorkBookNotFoundError {
            get {
                return ResourceManager.GetString("SourceWorkBookNotFoundError", resourceCulture);
            }
        }
        
        public static string MITEZA_MsgBoxCaption {
            get {
                return ResourceManager.GetString("MITEZA_MsgBoxCaption", resourceCulture);
            }
        }
        
        public static string StyleManager_Close_Caption {
            get {
                return ResourceManager.GetString("StyleManager_Close_Caption", resourceCulture);
            }
        }
        
        public static string StyleManager_ConfirmDialog_RemoveStyle_Content {
            get {
                return ResourceManager.GetString("StyleManager_ConfirmDialog_RemoveStyle_Content", resourceCulture);
            }
        }
        
        public static string StyleManager_ConfirmDialog_RemoveStyle_Header {
            get {
                return ResourceManager.GetString("StyleManager_ConfirmDialog_RemoveStyle_Header", resourceCulture);
            }
        }
        
        public static string StyleManager_CreateNewStyle {
            get {
                return ResourceManager.GetString("StyleManager_CreateNewStyle", resourceCulture);
            }
        }
        
        public static string StyleManager_CustomStyles_DeleteStyle_Error {
            get {
                return ResourceManager.GetString("StyleManager_CustomStyles_DeleteStyle_Error", resourceCulture);
            }
        }
        
        public static string StyleManager_CustomStyles_TypeCaption {
            get {
                return ResourceManager.GetString("StyleManager_CustomStyles_TypeCaption", resourceCulture);
            }
        }
        
        public static string StyleManager_Note {
            get {
                return ResourceManager.GetString("StyleManager_Note", resourceCulture);
            }
        }
        
        public static string StyleManager_RelatedCycles_Caption {
            get {
                return ResourceManager.GetString("StyleManager_RelatedCycles_Caption", resourceCulture);
            }
        }
        
        public static string StyleManager_SearchBox_WaterMark_Text {
            get {
                return ResourceManager.GetString("StyleManager_SearchBox_WaterMark_Text", resourceCulture);
            }
        }
        
        public static string StyleManager_MITEZAStyles_TypeCaption {
            get {
                return ResourceManager.GetString("StyleManager_MITEZAStyles_TypeCaption", resourceCulture);
            }
        }
        
        public static string StyleManager_StylesList_Caption {
            get {
                return ResourceManager.GetString("StyleManager_StylesList_Caption", resourceCulture);
            }
        }
        
        public static string StyleManager_StylesName_Caption {
            get {
                return ResourceManager.GetString("StyleManager_StylesName_Caption", resourceCulture);
            }
        }
        
        public static string StyleManager_StylesType_Caption {
            get {
                return ResourceManager.GetString("StyleManager_StylesType_Caption", resourceCulture);
            }
        }
        
        public static string Styles {
            get {
                return ResourceManager.GetString("Styles", resourceCulture);
            }
        }
        
        public static string StylesAndCycleManager_Show_Custom_Only {
            get {
                return ResourceManager.GetString("StylesAndCycleManager_Show_Custom_Only", resourceCulture);
            }
        }
        
        public static string SystemConfiguration_AccessedBeforeSet {
            get {
                return ResourceManager.GetString("SystemConfiguration_AccessedBeforeSet", resourceCulture);
            }
        }
        
        public static string Tables {
            get {
                return ResourceManager.GetString("Tables", resourceCulture);
            }
        }
        
        public static string TaskPaneTitle {
            get {
                return ResourceManager.GetString("TaskPaneTitle", resourceCulture);
            }
        }
        
        public static string TheAddress {
            get {
                return ResourceManager.GetString("TheAddress", resourceCulture);
            }
        }
        
        public static string Trace_ActivateTracePaneButtonText {
            get {
                return ResourceManager.GetString("Trace_ActivateTracePaneButtonText", resourceCulture);
            }
        }
        
        public static string Trace_AddressColHeader {
            get {
                return ResourceManager.GetString("Trace_AddressColHeader", resourceCulture);
            }
        }
        
        public static string Trace_Alert_DoNotAskAgain {
            get {
                return ResourceManager.GetString("Trace_Alert_DoNotAskAgain", resourceCulture);
            }
        }
        
        public static string Trace_Alert_LargeRangeSelection {
            get {
                return ResourceManager.GetString("Trace_Alert_LargeRangeSelection", resourceCulture);
            }
        }
        
        public static string Trace_Alert_LargeRangeSelection_Title {
            get {
                return ResourceManager.GetString("Trace_Alert_LargeRangeSelection_Title", resourceCulture);
            }
        }
        
        public static string Trace_AutoRefreshSettingHeader {
            get {
                return ResourceManager.GetString("Trace_AutoRefreshSettingHeader", resourceCulture);
            }
        }
        
        public static string Trace_AutoRefreshSettingText {
            get {
                return ResourceManager.GetString("Trace_AutoRefreshSettingText", resourceCulture);
            }
        }
        
        public static string Trace_AutoTraceOptionWarning {
            get {
                return ResourceManager.GetString("Trace_AutoTraceOptionWarning", resourceCulture);
            }
        }
        
        public static string Trace_AutoTraceSettingHeader {
            get {
                return ResourceManager.GetString("Trace_AutoTraceSettingHeader", resourceCulture);
            }
        }
        
        public static string Trace_MelmefenAutoTraceWarning {
            get {
                return ResourceManager.GetString("Trace_MelmefenAutoTraceWarning", resourceCulture);
            }
        }
        
        public static string Trace_CloseToOrigin_Description {
            get {
                return ResourceManager.GetString("Trace_CloseToOrigin_Description", resourceCulture);
            }
        }
        
        public static string Trace_CloseToOrigin_Title {
            get {
                return ResourceManager.GetString("Trace_CloseToOrigin_Title", resourceCulture);
            }
        }
        
        public static string Trace_CloseTraceWindowButtonText {
            get {
                return ResourceManager.GetString("Trace_CloseTraceWindowButtonText", resourceCulture);
            }
        }
        
        public static string Trace_Dependents_Title {
            get {
                return ResourceManager.GetString("Trace_Dependents_Title", resourceCulture);
            }
        }
        
        public static string Trace_EditFormula_AutoCorrect {
            get {
                return ResourceManager.GetString("Trace_EditFormula_AutoCorrect", resourceCulture);
            }
        }
        
        public static string Trace_EditFormula_UndoText {
            get {
                return ResourceManager.GetString("Trace_EditFormula_UndoText", resourceCulture);
            }
        }
        
        public static string Trace_GenerateHeadersSettingHeader {
            get {
                return ResourceManager.GetString("Trace_GenerateHeadersSettingHeader", resourceCulture);
            }
        }
        
        public static string Trace_GenerateHeadersSettingText {
            get {
                return ResourceManager.GetString("Trace_GenerateHeadersSettingText", resourceCulture);
            }
        }
        
        public static string Trace_GotoDependentButtonText {
            get {
                return ResourceManager.GetString("Trace_GotoDependentButtonText", resourceCulture);
            }
        }
        
        public static string Trace_GotoOriginButtonText {
            get {
                return ResourceManager.GetString("Trace_GotoOriginButtonText", resourceCulture);
            }
        }
        
        public static string Trace_GotoPrecedentButtonText {
            get {
                return ResourceManager.GetString("Trace_GotoPrecedentButtonText", resourceCulture);
            }
        }
        
        public static string Trace_HeaderColHeader {
            get {
                return ResourceManager.GetString("Trace_HeaderColHeader", resourceCulture);
            }
        }
        
        public static string Trace_OriginPrefix {
            get {
                return ResourceManager.GetString("Trace_OriginPrefix", resourceCulture);
            }
        }
        
        public static string Trace_PlainHeaderRow_Header {
            get {
                return ResourceManager.GetString("Trace_PlainHeaderRow_Header", resourceCulture);
            }
        }
        
        public static string Trace_PlainHeaderRow_Value {
            get {
                return ResourceManager.GetString("Trace_PlainHeaderRow_Value", resourceCulture);
            }
        }
        
        public static string Trace_Precedent_FormulaHeading {
            get {
                return ResourceManager.GetString("Trace_Precedent_FormulaHeading", resourceCulture);
            }
        }
        
        public static string Trace_Precedent_ViewByAddressRadio {
            get {
                return ResourceManager.GetString("Trace_Precedent_ViewByAddressRadio", resourceCulture);
            }
        }
        
        public static string Trace_Precedent_ViewByHeadersRadio {
            get {
                return ResourceManager.GetString("Trace_Precedent_ViewByHeadersRadio", resourceCulture);
            }
        }
        
        public static string Trace_Precedent_ViewByRadioSection {
            get {
                return ResourceManager.GetString("Trace_Precedent_ViewByRadioSection", resourceCulture);
            }
        }
        
        public static string Trace_Precedents_Title {
            get {
                return ResourceManager.GetString("Trace_Precedents_Title", resourceCulture);
            }
        }
        
        public static string Trace_RangePrecedent {
            get {
                return ResourceManager.GetString("Trace_RangePrecedent", resourceCulture);
            }
        }
        
        public static string Trace_SettingsToolTip {
            get {
                return ResourceManager.GetString("Trace_SettingsToolTip", resourceCulture);
            }
        }
        
        public static string Trace_ValueColHeader {
            get {
                return ResourceManager.GetString("Trace_ValueColHeader", resourceCulture);
            }
        }
        
        public static string TraceDependent_AutoTraceSettingText {
            get {
                return ResourceManager.GetString("TraceDependent_AutoTraceSettingText", resourceCulture);
            }
        }
        
        public static string TraceDependent_RefreshToolTip {
            get {
                return ResourceManager.GetString("TraceDependent_RefreshToolTip", resourceCulture);
            }
        }
        
        public static string TraceDependents_LoadMore {
            get {
                return ResourceManager.GetString("TraceDependents_LoadMore", resourceCulture);
            }
        }
        
        public static string TraceDependents_NoRefs_Ui {
            get {
                return ResourceManager.GetString("TraceDependents_NoRefs_Ui", resourceCulture);
            }
        }
        
        public static string TraceLeaveEditModeError {
            get {
                return ResourceManager.GetString("TraceLeaveEditModeError", resourceCulture);
            }
        }
        
        public static string TracePrecedent_AutoTraceSettingText {
            get {
                return ResourceManager.GetString("TracePrecedent_AutoTraceSettingText", resourceCulture);
            }
        }
        
        public static string TracePrecedent_RefreshToolTip {
            get {
                return ResourceManager.GetString("TracePrecedent_RefreshToolTip", resourceCulture);
            }
        }
        
        public static string TracePrecedents_LoadMore {
            get {
                return ResourceManager.GetString("TracePrecedents_LoadMore", resourceCulture);
            }
        }
        
        public static string TracePrecedents_NoRefs_Ui {
            get {
                return ResourceManager.GetString("TracePrecedents_NoRefs_Ui", resourceCulture);
            }
        }
        
        public static string TracePrecedents_RefFuncs_SourceCellLabel {
            get {
                return ResourceManager.GetString("TracePrecedents_RefFuncs_SourceCellLabel", resourceCulture);
            }
        }
        
        public static string TryingBindToRunningApplicationAgainRecursion {
            get {
                return ResourceManager.GetString("TryingBindToRunningApplicationAgainRecursion", resourceCulture);
            }
        }
        
        public static string UIHelper_MainUIThreadCallInitialize {
            get {
                return ResourceManager.GetString("UIHelper_MainUIThreadCallInitialize", resourceCulture);
            }
        }
        
        public static string UnableTogetAllowEditPropertyOfSelectionException {
            get {
                return ResourceManager.GetString("UnableTogetAllowEditPropertyOfSelectionException", resourceCulture);
            }
        }
        
        public static string UnableToSetHiddenPropertyOfNonEntireRowOrColumnSelection {
            get {
                return ResourceManager.GetString("UnableToSetHiddenPropertyOfNonEntireRowOrColumnSelection", resourceCulture);
            }
        }
        
        public static string Unassign_quickkeys_Description {
            get {
                return ResourceManager.GetString("Unassign_quickkeys_Description", resourceCulture);
            }
        }
        
        public static string Unassign_Quickkeys_Done {
            get {
                return ResourceManager.GetString("Unassign_Quickkeys_Done", resourceCulture);
            }
        }
        
        public static string Unassign_Quickkeys_Header_Caption {
            get {
                return ResourceManager.GetString("Unassign_Quickkeys_Header_Caption", resourceCulture);
            }
        }
        
        public static string Unassign_Quickkeys_Success_Message {
            get {
                return ResourceManager.GetString("Unassign_Quickkeys_Success_Message", resourceCulture);
            }
        }
        
        public static string Unassign_Quickkeys_with_Backup {
            get {
                return ResourceManager.GetString("Unassign_Quickkeys_with_Backup", resourceCulture);
            }
        }
        
        public static string Unassign_Quickkeys_without_Backup {
            get {
                return ResourceManager.GetString("Unassign_Quickkeys_without_Backup", resourceCulture);
            }
        }
        
        public static string UnassignedCaption {
            get {
                return ResourceManager.GetString("UnassignedCaption", resourceCulture);
            }
        }
        
        public static string Underline_Cycle_Input_Header {
            get {
                return ResourceManager.GetString("Underline_Cycle_Input_Header", resourceCulture);
            }
        }
        
        public static string Underline_Cycle_Selection_Header {
            get {
                return ResourceManager.GetString("Underline_Cycle_Selection_Header", resourceCulture);
            }
        }
        
        public static string UnknownArgumentTypeCannotBeEvaluated {
            get {
                return ResourceManager.GetString("UnknownArgumentTypeCannotBeEvaluated", resourceCulture);
            }
        }
        
        public static string UnlinkConfirmationMessage {
            get {
                return ResourceManager.GetString("UnlinkConfirmationMessage", resourceCulture);
            }
        }
        
        public static string UnlinkFailedInfo {
            get {
                return ResourceManager.GetString("UnlinkFailedInfo", resourceCulture);
            }
        }
        
        public static string UnlinkSuccessInfo {
            get {
                return ResourceManager.GetString("UnlinkSuccessInfo", resourceCulture);
            }
        }
        
        public static string UnlinkWarningMessage {
            get {
                return ResourceManager.GetString("UnlinkWarningMessage", resourceCulture);
            }
        }
        
        public static string UnrecognizedCellFormat {
            get {
                return ResourceManager.GetString("UnrecognizedCellFormat", resourceCulture);
            }
        }
        
        public static string UnsupportedObjectTypeWarningMessage {
            get {
                return ResourceManager.GetString("UnsupportedObjectTypeWarningMessage", resourceCulture);
            }
        }
        
        public static string UpdateLinkOnWorkbookProtectStructure {
            get {
                return ResourceManager.GetString("UpdateLinkOnWorkbookProtectStructure", resourceCulture);
            }
        }
        
        public static string UpdatingStatus {
            get {
                return ResourceManager.GetString("UpdatingStatus", resourceCulture);
            }
        }
        
        public static string UsageTracking_LenghtCannotBeNegative {
            get {
                return ResourceManager.GetString("UsageTracking_LenghtCannotBeNegative", resourceCulture);
            }
        }
        
        public static string UsageTracking_LenghtParamCaption {
            get {
                return ResourceManager.GetString("UsageTracking_LenghtParamCaption", resourceCulture);
            }
        }
        
        public static string Utilites_CannotDecrypt {
            get {
                return ResourceManager.GetString("Utilites_CannotDecrypt", resourceCulture);
            }
        }
        
        public static string Utilites_CannotEncrypt {
            get {
                return ResourceManager.GetString("Utilites_CannotEncrypt", resourceCulture);
            }
        }
        
        public static string Utilites_IndexOutOfBoundsArray {
            get {
                return ResourceManager.GetString("Utilites_IndexOutOfBoundsArray", resourceCulture);
            }
        }
        
        public static string Utilites_InParamName {
            get {
                return ResourceManager.GetString("Utilites_InParamName", resourceCulture);
            }
        }
        
        public static string Utilites_KeyNotFound {
            get {
                return ResourceManager.GetString("Utilites_KeyNotFound", resourceCulture);
            }
        }
        
        public static string Utilites_ReaderCaption {
            get {
                return ResourceManager.GetString("Utilites_ReaderCaption", resourceCulture);
            }
        }
        
        public static string Utilites_UseIsRequired {
            get {
                return ResourceManager.GetString("Utilites_UseIsRequired", resourceCulture);
            }
        }
        
        public static string Utilites_WriterCaption {
            get {
                return ResourceManager.GetString("Utilites_WriterCaption", resourceCulture);
            }
        }
        
        public static string UTProcessFailedToStart {
            get {
                return ResourceManager.GetString("UTProcessFailedToStart", resourceCulture);
            }
        }
        
        public static string ValidatingLinksStatus {
            get {
                return ResourceManager.GetString("ValidatingLinksStatus", resourceCulture);
            }
        }
        
        public static string VBComponents {
            get {
                return ResourceManager.GetString("VBComponents", resourceCulture);
            }
        }
        
        public static string VBProjects {
            get {
                return ResourceManager.GetString("VBProjects", resourceCulture);
            }
        }
        
        public static string View_QuickKeys_In_Excel_AppType_Excel_caption {
            get {
                return ResourceManager.GetString("View_QuickKeys_In_Excel_AppType_Excel_caption", resourceCulture);
            }
        }
        
        public static string View_QuickKeys_In_Excel_AppType_ExcelQuickKeyApplication_caption {
            get {
                return ResourceManager.GetString("View_QuickKeys_In_Excel_AppType_ExcelQuickKeyApplication_caption", resourceCulture);
            }
        }
        
        public static string View_QuickKeys_In_Excel_AppType_Ppt_caption {
            get {
                return ResourceManager.GetString("View_QuickKeys_In_Excel_AppType_Ppt_caption", resourceCulture);
            }
        }
        
        public static string View_QuickKeys_In_Excel_AppType_Ppt_QuickKeyApplication_caption {
            get {
                return ResourceManager.GetString("View_QuickKeys_In_Excel_AppType_Ppt_QuickKeyApplication_caption", resourceCulture);
            }
        }
        
        public static string View_QuickKeys_In_Excel_AppType_Word_caption {
            get {
                return ResourceManager.GetString("View_QuickKeys_In_Excel_AppType_Word_caption", resourceCulture);
            }
        }
        
        public static string View_QuickKeys_In_Excel_AppType_Word_QuickKeyApplication_caption {
            get {
                return ResourceManager.GetString("View_QuickKeys_In_Excel_AppType_Word_QuickKeyApplication_caption", resourceCulture);
            }
        }
        
        public static string View_QuickKeys_In_Excel_Category {
            get {
                return ResourceManager.GetString("View_QuickKeys_In_Excel_Category", resourceCulture);
            }
        }
        
        public static string View_QuickKeys_In_Excel_Description {
            get {
                return ResourceManager.GetString("View_QuickKeys_In_Excel_Description", resourceCulture);
            }
        }
        
        public static string View_QuickKeys_In_Excel_ObleVia {
            get {
                return ResourceManager.GetString("View_QuickKeys_In_Excel_ObleVia", resourceCulture);
            }
        }
        
        public static string View_QuickKeys_In_Excel_Quickkey {
            get {
                return ResourceManager.GetString("View_QuickKeys_In_Excel_Quickkey", resourceCulture);
            }
        }
        
        public static string View_QuickKeys_In_Excel_Title {
            get {
                return ResourceManager.GetString("View_QuickKeys_In_Excel_Title", resourceCulture);
            }
        }
        
        public static string View_QuickKeys_In_Excel_ToolName {
            get {
                return ResourceManager.GetString("View_QuickKeys_In_Excel_ToolName", resourceCulture);
            }
        }
        
        public static string View_QuickKeys_In_Excel_Type {
            get {
                return ResourceManager.GetString("View_QuickKeys_In_Excel_Type", resourceCulture);
            }
        }
        
        public static string WasNotFoundInTheNamesCollection {
            get {
                return ResourceManager.GetString("WasNotFoundInTheNamesCollection", resourceCulture);
            }
        }
        
        public static string WidthPropertyDoesNotExistInOffice2007 {
            get {
                return ResourceManager.GetString("WidthPropertyDoesNotExistInOffice2007", resourceCulture);
            }
        }
        
        public static string Windows {
            get {
                return ResourceManager.GetString("Windows", resourceCulture);
            }
        }
        
        public static string WindowsHelper_ActivWindow {
            get {
                return ResourceManager.GetString("WindowsHelper_ActivWindow", resourceCulture);
            }
        }
        
        public static string WindowsHelper_ActivWindowNotAccesible {
            get {
                return ResourceManager.GetString("WindowsHelper_ActivWindowNotAccesible", resourceCulture);
            }
        }
        
        public static string WindowsHelper_ClipboardDoesNotHaveOwner {
            get {
                return ResourceManager.GetString("WindowsHelper_ClipboardDoesNotHaveOwner", resourceCulture);
            }
        }
        
        public static string WindowsHelper_ClipboardEmpty {
            get {
                return ResourceManager.GetString("WindowsHelper_ClipboardEmpty", resourceCulture);
            }
        }
        
        public static string WindowsHelper_ClipboardFormats {
            get {
                return ResourceManager.GetString("WindowsHelper_ClipboardFormats", resourceCulture);
            }
        }
        
        public static string WindowsHelper_ClipboardLastChangedBy {
            get {
                return ResourceManager.GetString("WindowsHelper_ClipboardLastChangedBy", resourceCulture);
            }
        }
        
        public static string WindowsHelper_ClipboardLocked {
            get {
                return ResourceManager.GetString("WindowsHelper_ClipboardLocked", resourceCulture);
            }
        }
        
        public static string WindowsHelper_ClipboardLockedCantSee {
            get {
                return ResourceManager.GetString("WindowsHelper_ClipboardLockedCantSee", resourceCulture);
            }
        }
        
        public static string WindowsHelper_ClipboardNotLocked {
            get {
                return ResourceManager.GetString("WindowsHelper_ClipboardNotLocked", resourceCulture);
            }
        }
        
        public static string WindowsHelper_ClipBoardOperationFailed {
            get {
                return ResourceManager.GetString("WindowsHelper_ClipBoardOperationFailed", resourceCulture);
            }
        }
    }
}
