namespace MITEZA.Localization {
    public partial class ResourceStrings {

        public static string PresentationTools_TextFormatting_VerticalAlignmentOption_TopLeft {
            get {
                return ResourceManager.GetString("PresentationTools_TextFormatting_VerticalAlignmentOption_TopLeft", resourceCulture);
            }
        }
        
        public static string PresentationTools_TextFormatting_VerticalAlignmentOption_TopRight {
            get {
                return ResourceManager.GetString("PresentationTools_TextFormatting_VerticalAlignmentOption_TopRight", resourceCulture);
            }
        }
        
        public static string PresentationTools_TextFormatting_WrapTextCaption {
            get {
                return ResourceManager.GetString("PresentationTools_TextFormatting_WrapTextCaption", resourceCulture);
            }
        }
        
        public static string PresentationTools_TextFormattingSection_Title {
            get {
                return ResourceManager.GetString("PresentationTools_TextFormattingSection_Title", resourceCulture);
            }
        }
        
        public static string PresentationToolsStoredShapeDeleted {
            get {
                return ResourceManager.GetString("PresentationToolsStoredShapeDeleted", resourceCulture);
            }
        }
        
        public static string PresentationToolsStoredShapeUpdated {
            get {
                return ResourceManager.GetString("PresentationToolsStoredShapeUpdated", resourceCulture);
            }
        }
        
        public static string PresentationToolsStoredShapeUpdateFailed {
            get {
                return ResourceManager.GetString("PresentationToolsStoredShapeUpdateFailed", resourceCulture);
            }
        }
        
        public static string ProgressBarStatusLinksAcquired {
            get {
                return ResourceManager.GetString("ProgressBarStatusLinksAcquired", resourceCulture);
            }
        }
        
        public static string ProgressDialogue_UpdatingCompletedMessage {
            get {
                return ResourceManager.GetString("ProgressDialogue_UpdatingCompletedMessage", resourceCulture);
            }
        }
        
        public static string ProgressDialogue_ValidatingLinkMessage {
            get {
                return ResourceManager.GetString("ProgressDialogue_ValidatingLinkMessage", resourceCulture);
            }
        }
        
        public static string PromptManager_DisableFromAppearingAgain {
            get {
                return ResourceManager.GetString("PromptManager_DisableFromAppearingAgain", resourceCulture);
            }
        }
        
        public static string PromptManager_LoseAbilityToUndo {
            get {
                return ResourceManager.GetString("PromptManager_LoseAbilityToUndo", resourceCulture);
            }
        }
        
        public static string ProtectedWorksheetCustomToastNotificationMessage {
            get {
                return ResourceManager.GetString("ProtectedWorksheetCustomToastNotificationMessage", resourceCulture);
            }
        }
        
        public static string ProtectedWorksheetError {
            get {
                return ResourceManager.GetString("ProtectedWorksheetError", resourceCulture);
            }
        }
        
        public static string QuickKeyConflictRemindMeLater {
            get {
                return ResourceManager.GetString("QuickKeyConflictRemindMeLater", resourceCulture);
            }
        }
        
        public static string QuickKeyConflictRemindMeLater_1Day {
            get {
                return ResourceManager.GetString("QuickKeyConflictRemindMeLater_1Day", resourceCulture);
            }
        }
        
        public static string QuickKeys_Analyzing {
            get {
                return ResourceManager.GetString("QuickKeys_Analyzing", resourceCulture);
            }
        }
        
        public static string QuickKeys_AnalyzingWorksheets {
            get {
                return ResourceManager.GetString("QuickKeys_AnalyzingWorksheets", resourceCulture);
            }
        }
        
        public static string QuickKeys_CannotAddStyle {
            get {
                return ResourceManager.GetString("QuickKeys_CannotAddStyle", resourceCulture);
            }
        }
        
        public static string QuickKeys_CellStyleCloneParamCaption {
            get {
                return ResourceManager.GetString("QuickKeys_CellStyleCloneParamCaption", resourceCulture);
            }
        }
        
        public static string QuickKeys_CellStyleDataNull {
            get {
                return ResourceManager.GetString("QuickKeys_CellStyleDataNull", resourceCulture);
            }
        }
        
        public static string QuickKeys_CellStyleDataParamCaption {
            get {
                return ResourceManager.GetString("QuickKeys_CellStyleDataParamCaption", resourceCulture);
            }
        }
        
        public static string QuickKeys_CheckStyleProperty {
            get {
                return ResourceManager.GetString("QuickKeys_CheckStyleProperty", resourceCulture);
            }
        }
        
        public static string QuickKeys_CleanUpUnUsedStyles {
            get {
                return ResourceManager.GetString("QuickKeys_CleanUpUnUsedStyles", resourceCulture);
            }
        }
        
        public static string QuickKeys_CleverCopyDown {
            get {
                return ResourceManager.GetString("QuickKeys_CleverCopyDown", resourceCulture);
            }
        }
        
        public static string QuickKeys_CopyRangeProperties {
            get {
                return ResourceManager.GetString("QuickKeys_CopyRangeProperties", resourceCulture);
            }
        }
        
        public static string QuickKeys_CurrentSelectionInvalid {
            get {
                return ResourceManager.GetString("QuickKeys_CurrentSelectionInvalid", resourceCulture);
            }
        }
        
        public static string QuickKeys_CurrentSelectionOutOfRange {
            get {
                return ResourceManager.GetString("QuickKeys_CurrentSelectionOutOfRange", resourceCulture);
            }
        }
        
        public static string QuickKeys_DeleteRowColumns_EntireRowColumnSelectedError {
            get {
                return ResourceManager.GetString("QuickKeys_DeleteRowColumns_EntireRowColumnSelectedError", resourceCulture);
            }
        }
        
        public static string QuickKeys_DeleteStylesFrom {
            get {
                return ResourceManager.GetString("QuickKeys_DeleteStylesFrom", resourceCulture);
            }
        }
        
        public static string QuickKeys_DeletingWorkbookStyles {
            get {
                return ResourceManager.GetString("QuickKeys_DeletingWorkbookStyles", resourceCulture);
            }
        }
        
        public static string QuickKeys_DuplicatingFile {
            get {
                return ResourceManager.GetString("QuickKeys_DuplicatingFile", resourceCulture);
            }
        }
        
        public static string QuickKeys_FileDuplicatedCleanedFile {
            get {
                return ResourceManager.GetString("QuickKeys_FileDuplicatedCleanedFile", resourceCulture);
            }
        }
        
        public static string QuickKeys_HowManyStyles {
            get {
                return ResourceManager.GetString("QuickKeys_HowManyStyles", resourceCulture);
            }
        }
        
        public static string QuickKeys_idParamCaption {
            get {
                return ResourceManager.GetString("QuickKeys_idParamCaption", resourceCulture);
            }
        }
        
        public static string QuickKeys_InvalidBoldValue {
            get {
                return ResourceManager.GetString("QuickKeys_InvalidBoldValue", resourceCulture);
            }
        }
        
        public static string QuickKeys_InvalidBorderColor {
            get {
                return ResourceManager.GetString("QuickKeys_InvalidBorderColor", resourceCulture);
            }
        }
        
        public static string QuickKeys_InvalidBorderLineStyle {
            get {
                return ResourceManager.GetString("QuickKeys_InvalidBorderLineStyle", resourceCulture);
            }
        }
        
        public static string QuickKeys_InvalidBorderWeight {
            get {
                return ResourceManager.GetString("QuickKeys_InvalidBorderWeight", resourceCulture);
            }
        }
        
        public static string QuickKeys_InvalidCellType {
            get {
                return ResourceManager.GetString("QuickKeys_InvalidCellType", resourceCulture);
            }
        }
        
        public static string QuickKeys_InvalidCharacterCase {
            get {
                return ResourceManager.GetString("QuickKeys_InvalidCharacterCase", resourceCulture);
            }
        }
        
        public static string QuickKeys_InvalidColumn {
            get {
                return ResourceManager.GetString("QuickKeys_InvalidColumn", resourceCulture);
            }
        }
        
        public static string QuickKeys_InvalidFillColor {
            get {
                return ResourceManager.GetString("QuickKeys_InvalidFillColor", resourceCulture);
            }
        }
        
        public static string QuickKeys_InvalidFontColor {
            get {
                return ResourceManager.GetString("QuickKeys_InvalidFontColor", resourceCulture);
            }
        }
        
        public static string QuickKeys_InvalidFontName {
            get {
                return ResourceManager.GetString("QuickKeys_InvalidFontName", resourceCulture);
            }
        }
        
        public static string QuickKeys_InvalidFontSize {
            get {
                return ResourceManager.GetString("QuickKeys_InvalidFontSize", resourceCulture);
            }
        }
        
        public static string QuickKeys_InvalidHorizontalAlignment {
            get {
                return ResourceManager.GetString("QuickKeys_InvalidHorizontalAlignment", resourceCulture);
            }
        }
        
        public static string QuickKeys_InvalidIndent {
            get {
                return ResourceManager.GetString("QuickKeys_InvalidIndent", resourceCulture);
            }
        }
        
        public static string QuickKeys_InvalidItalicValue {
            get {
                return ResourceManager.GetString("QuickKeys_InvalidItalicValue", resourceCulture);
            }
        }
        
        public static string QuickKeys_InvalidRowHeight {
            get {
                return ResourceManager.GetString("QuickKeys_InvalidRowHeight", resourceCulture);
            }
        }
        
        public static string QuickKeys_InvalidStrikeThrough {
            get {
                return ResourceManager.GetString("QuickKeys_InvalidStrikeThrough", resourceCulture);
            }
        }
        
        public static string QuickKeys_InvalidSubScript {
            get {
                return ResourceManager.GetString("QuickKeys_InvalidSubScript", resourceCulture);
            }
        }
        
        public static string QuickKeys_InvalidSuperScript {
            get {
                return ResourceManager.GetString("QuickKeys_InvalidSuperScript", resourceCulture);
            }
        }
        
        public static string QuickKeys_InvalidUnderline {
            get {
                return ResourceManager.GetString("QuickKeys_InvalidUnderline", resourceCulture);
            }
        }
        
        public static string QuickKeys_InvalidVerticalAlignment {
            get {
                return ResourceManager.GetString("QuickKeys_InvalidVerticalAlignment", resourceCulture);
            }
        }
        
        public static string QuickKeys_IsComplete {
            get {
                return ResourceManager.GetString("QuickKeys_IsComplete", resourceCulture);
            }
        }
        
        public static string QuickKeys_LargeSelectionSize {
            get {
                return ResourceManager.GetString("QuickKeys_LargeSelectionSize", resourceCulture);
            }
        }
        
        public static string QuickKeys_nameCaption {
            get {
                return ResourceManager.GetString("QuickKeys_nameCaption", resourceCulture);
            }
        }
        
        public static string QuickKeys_NoSelection {
            get {
                return ResourceManager.GetString("QuickKeys_NoSelection", resourceCulture);
            }
        }
        
        public static string QuickKeys_OpeningCleanedFile {
            get {
                return ResourceManager.GetString("QuickKeys_OpeningCleanedFile", resourceCulture);
            }
        }
        
        public static string QuickKeys_OriginalStyles {
            get {
                return ResourceManager.GetString("QuickKeys_OriginalStyles", resourceCulture);
            }
        }
        
        public static string QuickKeys_PasteRangeProperties {
            get {
                return ResourceManager.GetString("QuickKeys_PasteRangeProperties", resourceCulture);
            }
        }
        
        public static string QuickKeys_RangeNotASingleCell {
            get {
                return ResourceManager.GetString("QuickKeys_RangeNotASingleCell", resourceCulture);
            }
        }
        
        public static string QuickKeys_ReapplyStyles {
            get {
                return ResourceManager.GetString("QuickKeys_ReapplyStyles", resourceCulture);
            }
        }
        
        public static string QuickKeys_RemovedCaption {
            get {
                return ResourceManager.GetString("QuickKeys_RemovedCaption", resourceCulture);
            }
        }
        
        public static string QuickKeys_RemovingStyles {
            get {
                return ResourceManager.GetString("QuickKeys_RemovingStyles", resourceCulture);
            }
        }
        
        public static string QuickKeys_ResettingExcelState {
            get {
                return ResourceManager.GetString("QuickKeys_ResettingExcelState", resourceCulture);
            }
        }
        
        public static string QuickKeys_SavingNewSheet {
            get {
                return ResourceManager.GetString("QuickKeys_SavingNewSheet", resourceCulture);
            }
        }
        
        public static string QuickKeys_styleParamCaption {
            get {
                return ResourceManager.GetString("QuickKeys_styleParamCaption", resourceCulture);
            }
        }
        
        public static string QuickKeys_StylesNotEnabledForThisQuickkey {
            get {
                return ResourceManager.GetString("QuickKeys_StylesNotEnabledForThisQuickkey", resourceCulture);
            }
        }
        
        public static string QuickKeys_StylesRemaining {
            get {
                return ResourceManager.GetString("QuickKeys_StylesRemaining", resourceCulture);
            }
        }
        
        public static string QuickKeys_StylesRemoved {
            get {
                return ResourceManager.GetString("QuickKeys_StylesRemoved", resourceCulture);
            }
        }
        
        public static string QuickKeys_TotalStylesRemaining {
            get {
                return ResourceManager.GetString("QuickKeys_TotalStylesRemaining", resourceCulture);
            }
        }
        
        public static string QuickKeys_UnusedCustomStyles {
            get {
                return ResourceManager.GetString("QuickKeys_UnusedCustomStyles", resourceCulture);
            }
        }
        
        public static string QuickKeys_UpdatingStyles {
            get {
                return ResourceManager.GetString("QuickKeys_UpdatingStyles", resourceCulture);
            }
        }
        
        public static string Ranges {
            get {
                return ResourceManager.GetString("Ranges", resourceCulture);
            }
        }
        
        public static string Refresh_Chart_Message {
            get {
                return ResourceManager.GetString("Refresh_Chart_Message", resourceCulture);
            }
        }
        
        public static string RelativeReferenceMustBeAddressType {
            get {
                return ResourceManager.GetString("RelativeReferenceMustBeAddressType", resourceCulture);
            }
        }
        
        public static string Rows {
            get {
                return ResourceManager.GetString("Rows", resourceCulture);
            }
        }
        
        public static string RPCServerUnavailable {
            get {
                return ResourceManager.GetString("RPCServerUnavailable", resourceCulture);
            }
        }
        
        public static string ScenarioDoesNotExistInfo {
            get {
                return ResourceManager.GetString("ScenarioDoesNotExistInfo", resourceCulture);
            }
        }
        
        public static string ScenarioManager_Create_AddInputButtonCaption {
            get {
                return ResourceManager.GetString("ScenarioManager_Create_AddInputButtonCaption", resourceCulture);
            }
        }
        
        public static string ScenarioManager_Create_AddressCellWatermark {
            get {
                return ResourceManager.GetString("ScenarioManager_Create_AddressCellWatermark", resourceCulture);
            }
        }
        
        public static string ScenarioManager_Create_AddressHeader {
            get {
                return ResourceManager.GetString("ScenarioManager_Create_AddressHeader", resourceCulture);
            }
        }
        
        public static string ScenarioManager_Create_CancelButton {
            get {
                return ResourceManager.GetString("ScenarioManager_Create_CancelButton", resourceCulture);
            }
        }
        
        public static string ScenarioManager_Create_CreateTitle {
            get {
                return ResourceManager.GetString("ScenarioManager_Create_CreateTitle", resourceCulture);
            }
        }
        
        public static string ScenarioManager_Create_Description {
            get {
                return ResourceManager.GetString("ScenarioManager_Create_Description", resourceCulture);
            }
        }
        
        public static string ScenarioManager_Create_DescriptionLabel {
            get {
                return ResourceManager.GetString("ScenarioManager_Create_DescriptionLabel", resourceCulture);
            }
        }
        
        public static string ScenarioManager_Create_DescriptionTooLong {
            get {
                return ResourceManager.GetString("ScenarioManager_Create_DescriptionTooLong", resourceCulture);
            }
        }
        
        public static string ScenarioManager_Create_DescriptionWatermark {
            get {
                return ResourceManager.GetString("ScenarioManager_Create_DescriptionWatermark", resourceCulture);
            }
        }
        
        public static string ScenarioManager_Create_EditTitle {
            get {
                return ResourceManager.GetString("ScenarioManager_Create_EditTitle", resourceCulture);
            }
        }
        
        public static string ScenarioManager_Create_Name {
            get {
                return ResourceManager.GetString("ScenarioManager_Create_Name", resourceCulture);
            }
        }
        
        public static string ScenarioManager_Create_NameCellWatermark {
            get {
                return ResourceManager.GetString("ScenarioManager_Create_NameCellWatermark", resourceCulture);
            }
        }
        
        public static string ScenarioManager_Create_NameHeader {
            get {
                return ResourceManager.GetString("ScenarioManager_Create_NameHeader", resourceCulture);
            }
        }
        
        public static string ScenarioManager_Create_SaveButton {
            get {
                return ResourceManager.GetString("ScenarioManager_Create_SaveButton", resourceCulture);
            }
        }
        
        public static string ScenarioManager_Create_Scenario_BlankDescriptionErrorMessage {
            get {
                return ResourceManager.GetString("ScenarioManager_Create_Scenario_BlankDescriptionErrorMessage", resourceCulture);
            }
        }
        
        public static string ScenarioManager_Create_Scenario_DuplicateNameErrorMessage {
            get {
                return ResourceManager.GetString("ScenarioManager_Create_Scenario_DuplicateNameErrorMessage", resourceCulture);
            }
        }
        
        public static string ScenarioManager_Create_Scenario_NameInvalidLength {
            get {
                return ResourceManager.GetString("ScenarioManager_Create_Scenario_NameInvalidLength", resourceCulture);
            }
        }
        
        public static string ScenarioManager_Create_ScenarioInput_BlankNameErrorMessage {
            get {
                return ResourceManager.GetString("ScenarioManager_Create_ScenarioInput_BlankNameErrorMessage", resourceCulture);
            }
        }
        
        public static string ScenarioManager_Create_ScenarioInput_BlankValueErrorMessage {
            get {
                return ResourceManager.GetString("ScenarioManager_Create_ScenarioInput_BlankValueErrorMessage", resourceCulture);
            }
        }
        
        public static string ScenarioManager_Create_ScenarioInput_InvalidAddressErrorMessage {
            get {
                return ResourceManager.GetString("ScenarioManager_Create_ScenarioInput_InvalidAddressErrorMessage", resourceCulture);
            }
        }
        
        public static string ScenarioManager_Create_ScenarioInput_NameTooLongErrorMessage {
            get {
                return ResourceManager.GetString("ScenarioManager_Create_ScenarioInput_NameTooLongErrorMessage", resourceCulture);
            }
        }
        
        public static string ScenarioManager_Create_ScenarioInputsLabel {
            get {
                return ResourceManager.GetString("ScenarioManager_Create_ScenarioInputsLabel", resourceCulture);
            }
        }
        
        public static string ScenarioManager_Create_ScenarioInputValidationErrorMessage {
            get {
                return ResourceManager.GetString("ScenarioManager_Create_ScenarioInputValidationErrorMessage", resourceCulture);
            }
        }
        
        public static string ScenarioManager_Create_ScenarioNameLabel {
            get {
                return ResourceManager.GetString("ScenarioManager_Create_ScenarioNameLabel", resourceCulture);
            }
        }
        
        public static string ScenarioManager_Create_ScenarioNameWatermark {
            get {
                return ResourceManager.GetString("ScenarioManager_Create_ScenarioNameWatermark", resourceCulture);
            }
        }
        
        public static string ScenarioManager_Create_UpdateButton {
            get {
                return ResourceManager.GetString("ScenarioManager_Create_UpdateButton", resourceCulture);
            }
        }
        
        public static string ScenarioManager_Create_ValueCellWatermark {
            get {
                return ResourceManager.GetString("ScenarioManager_Create_ValueCellWatermark", resourceCulture);
            }
        }
        
        public static string ScenarioManager_Create_ValueHeader {
            get {
                return ResourceManager.GetString("ScenarioManager_Create_ValueHeader", resourceCulture);
            }
        }
        
        public static string ScenarioManager_CreateScenarioButton {
            get {
                return ResourceManager.GetString("ScenarioManager_CreateScenarioButton", resourceCulture);
            }
        }
        
        public static string ScenarioManager_DeleteConfirmation_No {
            get {
                return ResourceManager.GetString("ScenarioManager_DeleteConfirmation_No", resourceCulture);
            }
        }
        
        public static string ScenarioManager_DeleteConfirmation_Yes {
            get {
                return ResourceManager.GetString("ScenarioManager_DeleteConfirmation_Yes", resourceCulture);
            }
        }
        
        public static string ScenarioManager_DeleteScenario_Confirmation {
            get {
                return ResourceManager.GetString("ScenarioManager_DeleteScenario_Confirmation", resourceCulture);
            }
        }
        
        public static string ScenarioManager_Manage_AddressHeader {
            get {
                return ResourceManager.GetString("ScenarioManager_Manage_AddressHeader", resourceCulture);
            }
        }
        
        public static string ScenarioManager_Manage_ApplyButton {
            get {
                return ResourceManager.GetString("ScenarioManager_Manage_ApplyButton", resourceCulture);
            }
        }
        
        public static string ScenarioManager_Manage_CloseButton {
            get {
                return ResourceManager.GetString("ScenarioManager_Manage_CloseButton", resourceCulture);
            }
        }
        
        public static string ScenarioManager_Manage_NameHeader {
            get {
                return ResourceManager.GetString("ScenarioManager_Manage_NameHeader", resourceCulture);
            }
        }
        
        public static string ScenarioManager_Manage_ScenariosHeader {
            get {
                return ResourceManager.GetString("ScenarioManager_Manage_ScenariosHeader", resourceCulture);
            }
        }
        
        public static string ScenarioManager_Manage_ValueHeader {
            get {
                return ResourceManager.GetString("ScenarioManager_Manage_ValueHeader", resourceCulture);
            }
        }
        
        public static string ScenarioManager_NotSupported {
            get {
                return ResourceManager.GetString("ScenarioManager_NotSupported", resourceCulture);
            }
        }
        
        public static string ScenarioManager_Title {
            get {
                return ResourceManager.GetString("ScenarioManager_Title", resourceCulture);
            }
        }
        
        public static string ScenarioManager_WindowTitle {
            get {
                return ResourceManager.GetString("ScenarioManager_WindowTitle", resourceCulture);
            }
        }
        
        public static string Scenarios {
            get {
                return ResourceManager.GetString("Scenarios", resourceCulture);
            }
        }
        
        public static string SendToPptWord_InvalidSelection_Picture {
            get {
                return ResourceManager.GetString("SendToPptWord_InvalidSelection_Picture", resourceCulture);
            }
        }
        
        public static string SendToPptWord_InvalidSelection_Table {
            get {
                return ResourceManager.GetString("SendToPptWord_InvalidSelection_Table", resourceCulture);
            }
        }
        
        public static string SendToPptWord_InvalidSelection_Text {
            get {
                return ResourceManager.GetString("SendToPptWord_InvalidSelection_Text", resourceCulture);
            }
        }
        
        public static string SetScenario_NoScenario {
            get {
                return ResourceManager.GetString("SetScenario_NoScenario", resourceCulture);
            }
        }
        
        public static string SetScenario_SetSlideScenario {
            get {
                return ResourceManager.GetString("SetScenario_SetSlideScenario", resourceCulture);
            }
        }
        
        public static string SetScenario_SetSourceScenario {
            get {
                return ResourceManager.GetString("SetScenario_SetSourceScenario", resourceCulture);
            }
        }
        
        public static string Settings_ActiveConfiguration {
            get {
                return ResourceManager.GetString("Settings_ActiveConfiguration", resourceCulture);
            }
        }
        
        public static string Settings_ArguementStreamParam {
            get {
                return ResourceManager.GetString("Settings_ArguementStreamParam", resourceCulture);
            }
        }
        
        public static string Settings_ArgumentMustBeBoolean {
            get {
                return ResourceManager.GetString("Settings_ArgumentMustBeBoolean", resourceCulture);
            }
        }
        
        public static string Settings_ArgumentMustBeDateTime {
            get {
                return ResourceManager.GetString("Settings_ArgumentMustBeDateTime", resourceCulture);
            }
        }
        
        public static string Settings_ArgumentMustBeHex {
            get {
                return ResourceManager.GetString("Settings_ArgumentMustBeHex", resourceCulture);
            }
        }
        
        public static string Settings_ArgumentMustBeInteger {
            get {
                return ResourceManager.GetString("Settings_ArgumentMustBeInteger", resourceCulture);
            }
        }
        
        public static string Settings_ArgumentMustBeList {
            get {
                return ResourceManager.GetString("Settings_ArgumentMustBeList", resourceCulture);
            }
        }
        
        public static string Settings_AsShownOnScreen {
            get {
                return ResourceManager.GetString("Settings_AsShownOnScreen", resourceCulture);
            }
        }
        
        public static string Settings_AsShownWhenPrinted {
            get {
                return ResourceManager.GetString("Settings_AsShownWhenPrinted", resourceCulture);
            }
        }
        
        public static string Settings_AutoColorWorksheetsProtected {
            get {
                return ResourceManager.GetString("Settings_AutoColorWorksheetsProtected", resourceCulture);
            }
        }
        
        public static string Settings_CallGetString {
            get {
                return ResourceManager.GetString("Settings_CallGetString", resourceCulture);
            }
        }
        
        public static string Settings_CantParseAsDouble {
            get {
                return ResourceManager.GetString("Settings_CantParseAsDouble", resourceCulture);
            }
        }
        
        public static string Settings_ChangedFromRGB {
            get {
                return ResourceManager.GetString("Settings_ChangedFromRGB", resourceCulture);
            }
        }
        
        public static string Settings_ColorModified {
            get {
                return ResourceManager.GetString("Settings_ColorModified", resourceCulture);
            }
        }
        
        public static string Settings_CorporateColorSettings {
            get {
                return ResourceManager.GetString("Settings_CorporateColorSettings", resourceCulture);
            }
        }
        
        public static string Settings_CorporateColorSettingsDescription {
            get {
                return ResourceManager.GetString("Settings_CorporateColorSettingsDescription", resourceCulture);
            }
        }
        
        public static string Settings_CustomizeConfig {
            get {
                return ResourceManager.GetString("Settings_CustomizeConfig", resourceCulture);
            }
        }
        
        public static string Settings_FailedToSerialize {
            get {
                return ResourceManager.GetString("Settings_FailedToSerialize", resourceCulture);
            }
        }
        
        public static string Settings_FavoriteTools {
            get {
                return ResourceManager.GetString("Settings_FavoriteTools", resourceCulture);
            }
        }
        
        public static string Settings_FavoriteToolsDescription {
            get {
                return ResourceManager.GetString("Settings_FavoriteToolsDescription", resourceCulture);
            }
        }
        
        public static string Settings_FileNotSpecified {
            get {
                return ResourceManager.GetString("Settings_FileNotSpecified", resourceCulture);
            }
        }
        
        public static string Settings_ItemNotFoundInDefaultSettings {
            get {
                return ResourceManager.GetString("Settings_ItemNotFoundInDefaultSettings", resourceCulture);
            }
        }
        
        public static string Settings_LinkingSettings {
            get {
                return ResourceManager.GetString("Settings_LinkingSettings", resourceCulture);
            }
        }
        
        public static string Settings_LinkingSettingsDescription {
            get {
                return ResourceManager.GetString("Settings_LinkingSettingsDescription", resourceCulture);
            }
        }
        
        public static string Settings_LocalSettings {
            get {
                return ResourceManager.GetString("Settings_LocalSettings", resourceCulture);
            }
        }
        
        public static string Settings_MustBeColorHex {
            get {
                return ResourceManager.GetString("Settings_MustBeColorHex", resourceCulture);
            }
        }
        
        public static string Settings_NewConfigurationUploaded {
            get {
                return ResourceManager.GetString("Settings_NewConfigurationUploaded", resourceCulture);
            }
        }
        
        public static string Settings_NewValue {
            get {
                return ResourceManager.GetString("Settings_NewValue", resourceCulture);
            }
        }
        
        public static string Settings_PropertyCannotBeEmpty {
            get {
                return ResourceManager.GetString("Settings_PropertyCannotBeEmpty", resourceCulture);
            }
        }
        
        public static string Settings_PropertyDuplicatingNotSupported {
            get {
                return ResourceManager.GetString("Settings_PropertyDuplicatingNotSupported", resourceCulture);
            }
        }
        
        public static string Settings_PropertyNameArgumentParam {
            get {
                return ResourceManager.GetString("Settings_PropertyNameArgumentParam", resourceCulture);
            }
        }
        
        public static string Settings_PropertyNotFound {
            get {
                return ResourceManager.GetString("Settings_PropertyNotFound", resourceCulture);
            }
        }
        
        public static string Settings_PropertyReadOnly {
            get {
                return ResourceManager.GetString("Settings_PropertyReadOnly", resourceCulture);
            }
        }
        
        public static string Settings_QuickKeyAssignments {
            get {
                return ResourceManager.GetString("Settings_QuickKeyAssignments", resourceCulture);
            }
        }
        
        public static string Settings_QuickKeyAssignmentsDescription {
            get {
                return ResourceManager.GetString("Settings_QuickKeyAssignmentsDescription", resourceCulture);
            }
        }
        
        public static string Settings_RegistryOfficeSettingsNotSet {
            get {
                return ResourceManager.GetString("Settings_RegistryOfficeSettingsNotSet", resourceCulture);
            }
        }
        
        public static string Settings_SettingsCantHandleThisType {
            get {
                return ResourceManager.GetString("Settings_SettingsCantHandleThisType", resourceCulture);
            }
        }
        
        public static string Settings_SettingsDownGrade {
            get {
                return ResourceManager.GetString("Settings_SettingsDownGrade", resourceCulture);
            }
        }
        
        public static string Settings_SettingsNotFound {
            get {
                return ResourceManager.GetString("Settings_SettingsNotFound", resourceCulture);
            }
        }
        
        public static string Settings_SettingVersionObjectRequired {
            get {
                return ResourceManager.GetString("Settings_SettingVersionObjectRequired", resourceCulture);
            }
        }
        
        public static string Settings_SorceSettingsMustBeSameType {
            get {
                return ResourceManager.GetString("Settings_SorceSettingsMustBeSameType", resourceCulture);
            }
        }
        
        public static string Settings_SourceSettingsArgumentParam {
            get {
                return ResourceManager.GetString("Settings_SourceSettingsArgumentParam", resourceCulture);
            }
        }
        
        public static string Settings_Title {
            get {
                return ResourceManager.GetString("Settings_Title", resourceCulture);
            }
        }
        
        public static string Settings_ToolConfiguration {
            get {
                return ResourceManager.GetString("Settings_ToolConfiguration", resourceCulture);
            }
        }
        
        public static string Settings_ToolConfigurationDescription {
            get {
                return ResourceManager.GetString("Settings_ToolConfigurationDescription", resourceCulture);
            }
        }
        
        public static string Settings_UnexpectedType {
            get {
                return ResourceManager.GetString("Settings_UnexpectedType", resourceCulture);
            }
        }
        
        public static string Settings_XmlCorrupted {
            get {
                return ResourceManager.GetString("Settings_XmlCorrupted", resourceCulture);
            }
        }
        
        public static string Shapes {
            get {
                return ResourceManager.GetString("Shapes", resourceCulture);
            }
        }
        
        public static string ShapesInRange {
            get {
                return ResourceManager.GetString("ShapesInRange", resourceCulture);
            }
        }
        
        public static string Shared_SettingsCheckingNewConfiguration {
            get {
                return ResourceManager.GetString("Shared_SettingsCheckingNewConfiguration", resourceCulture);
            }
        }
        
        public static string SharedSettings_AcquiringSettingDetails {
            get {
                return ResourceManager.GetString("SharedSettings_AcquiringSettingDetails", resourceCulture);
            }
        }
        
        public static string SharedSettings_AcquiringSharedSettings_Progress {
            get {
                return ResourceManager.GetString("SharedSettings_AcquiringSharedSettings_Progress", resourceCulture);
            }
        }
        
        public static string SharedSettings_AcquiringSharingGroup {
            get {
                return ResourceManager.GetString("SharedSettings_AcquiringSharingGroup", resourceCulture);
            }
        }
        
        public static string SharedSettings_ApplicableGroups {
            get {
                return ResourceManager.GetString("SharedSettings_ApplicableGroups", resourceCulture);
            }
        }
        
        public static string SharedSettings_ApplicationValidationMessage {
            get {
                return ResourceManager.GetString("SharedSettings_ApplicationValidationMessage", resourceCulture);
            }
        }
        
        public static string SharedSettings_Cancel {
            get {
                return ResourceManager.GetString("SharedSettings_Cancel", resourceCulture);
            }
        }
        
        public static string SharedSettings_ConfigDetails {
            get {
                return ResourceManager.GetString("SharedSettings_ConfigDetails", resourceCulture);
            }
        }
        
        public static string SharedSettings_Excel {
            get {
                return ResourceManager.GetString("SharedSettings_Excel", resourceCulture);
            }
        }
    }
}
