namespace MITEZA.Localization {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    public partial class ResourceStrings {

        /// <summary>
        ///   Looks up a localized string similar to Imported File : .
        /// </summary>
        public static string OTM_ImportExportSettings_ImportedFile {
            get {
                return ResourceManager.GetString("OTM_ImportExportSettings_ImportedFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import Setting Options.
        /// </summary>
        public static string OTM_ImportExportSettings_ImportSettingOptions {
            get {
                return ResourceManager.GetString("OTM_ImportExportSettings_ImportSettingOptions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import Settings.
        /// </summary>
        public static string OTM_ImportExportSettings_ImportSettingsButtonLabel {
            get {
                return ResourceManager.GetString("OTM_ImportExportSettings_ImportSettingsButtonLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import.
        /// </summary>
        public static string OTM_ImportExportSettings_ImportTabTitle {
            get {
                return ResourceManager.GetString("OTM_ImportExportSettings_ImportTabTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Last Modified Date.
        /// </summary>
        public static string OTM_ImportExportSettings_lastModified {
            get {
                return ResourceManager.GetString("OTM_ImportExportSettings_lastModified", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Location.
        /// </summary>
        public static string OTM_ImportExportSettings_location {
            get {
                return ResourceManager.GetString("OTM_ImportExportSettings_location", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OFF.
        /// </summary>
        public static string OTM_ImportExportSettings_OFF {
            get {
                return ResourceManager.GetString("OTM_ImportExportSettings_OFF", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ON.
        /// </summary>
        public static string OTM_ImportExportSettings_On {
            get {
                return ResourceManager.GetString("OTM_ImportExportSettings_On", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Powerpoint.
        /// </summary>
        public static string OTM_ImportExportSettings_Powerpoint {
            get {
                return ResourceManager.GetString("OTM_ImportExportSettings_Powerpoint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save Before Apply.
        /// </summary>
        public static string OTM_ImportExportSettings_SaveBeforeImport {
            get {
                return ResourceManager.GetString("OTM_ImportExportSettings_SaveBeforeImport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select Application.
        /// </summary>
        public static string OTM_ImportExportSettings_SelectApplicationLabel {
            get {
                return ResourceManager.GetString("OTM_ImportExportSettings_SelectApplicationLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select Settings.
        /// </summary>
        public static string OTM_ImportExportSettings_SelectSettingsLabel {
            get {
                return ResourceManager.GetString("OTM_ImportExportSettings_SelectSettingsLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Type.
        /// </summary>
        public static string OTM_ImportExportSettings_Type {
            get {
                return ResourceManager.GetString("OTM_ImportExportSettings_Type", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import Export Settings.
        /// </summary>
        public static string OTM_ImportExportSettings_UiTitle {
            get {
                return ResourceManager.GetString("OTM_ImportExportSettings_UiTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to View All Files.
        /// </summary>
        public static string OTM_ImportExportSettings_ViewAllFilesButtonLabel {
            get {
                return ResourceManager.GetString("OTM_ImportExportSettings_ViewAllFilesButtonLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Word.
        /// </summary>
        public static string OTM_ImportExportSettings_Word {
            get {
                return ResourceManager.GetString("OTM_ImportExportSettings_Word", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Shortcut Key Conflicts.
        /// </summary>
        public static string OTM_QuickKeyConflictUI_Caption {
            get {
                return ResourceManager.GetString("OTM_QuickKeyConflictUI_Caption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Number Cycle.
        /// </summary>
        public static string OTM_QuickKeyConflictUI_MI_1 {
            get {
                return ResourceManager.GetString("OTM_QuickKeyConflictUI_MI_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Font Color Cycle.
        /// </summary>
        public static string OTM_QuickKeyConflictUI_MI_2 {
            get {
                return ResourceManager.GetString("OTM_QuickKeyConflictUI_MI_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Increase Indent.
        /// </summary>
        public static string OTM_QuickKeyConflictUI_MI_3 {
            get {
                return ResourceManager.GetString("OTM_QuickKeyConflictUI_MI_3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Decrease Indent.
        /// </summary>
        public static string OTM_QuickKeyConflictUI_MI_4 {
            get {
                return ResourceManager.GetString("OTM_QuickKeyConflictUI_MI_4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Microsoft Excel Key Conflicts :.
        /// </summary>
        public static string OTM_QuickKeyConflictUI_MI_Title {
            get {
                return ResourceManager.GetString("OTM_QuickKeyConflictUI_MI_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Decrease Indent.
        /// </summary>
        public static string OTM_QuickKeyConflictUI_SPCIQ_1 {
            get {
                return ResourceManager.GetString("OTM_QuickKeyConflictUI_SPCIQ_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Append Pages.
        /// </summary>
        public static string OTM_QuickKeyConflictUI_SPCIQ_2 {
            get {
                return ResourceManager.GetString("OTM_QuickKeyConflictUI_SPCIQ_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Count Cycle.
        /// </summary>
        public static string OTM_QuickKeyConflictUI_SPCIQ_3 {
            get {
                return ResourceManager.GetString("OTM_QuickKeyConflictUI_SPCIQ_3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Alignment Cycle.
        /// </summary>
        public static string OTM_QuickKeyConflictUI_SPCIQ_4 {
            get {
                return ResourceManager.GetString("OTM_QuickKeyConflictUI_SPCIQ_4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Align Cycle.
        /// </summary>
        public static string OTM_QuickKeyConflictUI_SPCIQ_5 {
            get {
                return ResourceManager.GetString("OTM_QuickKeyConflictUI_SPCIQ_5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PowerPoint Key Conflicts:.
        /// </summary>
        public static string OTM_QuickKeyConflictUI_SPCIQ_Title {
            get {
                return ResourceManager.GetString("OTM_QuickKeyConflictUI_SPCIQ_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Handler to check for any duplicate Keyboard Shortcut Keys and display conflicted features.
        /// </summary>
        public static string OTM_QuickKeyConflictUI_Title {
            get {
                return ResourceManager.GetString("OTM_QuickKeyConflictUI_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Create Custom Cycle.
        /// </summary>
        public static string OTM_RecommendationPane_CreateCustomCycle {
            get {
                return ResourceManager.GetString("OTM_RecommendationPane_CreateCustomCycle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Create:.
        /// </summary>
        public static string OTM_RecommendationPane_CreateNewCycle {
            get {
                return ResourceManager.GetString("OTM_RecommendationPane_CreateNewCycle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export Settings.
        /// </summary>
        public static string OTM_RecommendationPane_ExportSettings {
            get {
                return ResourceManager.GetString("OTM_RecommendationPane_ExportSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Font Color.
        /// </summary>
        public static string OTM_RecommendationPane_FontColorCycle {
            get {
                return ResourceManager.GetString("OTM_RecommendationPane_FontColorCycle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cycles colors of highlighted cell/text.
        /// </summary>
        public static string OTM_RecommendationPane_FontColorCycleDesc {
            get {
                return ResourceManager.GetString("OTM_RecommendationPane_FontColorCycleDesc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import/Export Settings.
        /// </summary>
        public static string OTM_RecommendationPane_ImportExportSettings {
            get {
                return ResourceManager.GetString("OTM_RecommendationPane_ImportExportSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import Settings.
        /// </summary>
        public static string OTM_RecommendationPane_ImportSettings {
            get {
                return ResourceManager.GetString("OTM_RecommendationPane_ImportSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Manage Cycle.
        /// </summary>
        public static string OTM_RecommendationPane_ManageCycle {
            get {
                return ResourceManager.GetString("OTM_RecommendationPane_ManageCycle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Manage Settings.
        /// </summary>
        public static string OTM_RecommendationPane_ManageSettings {
            get {
                return ResourceManager.GetString("OTM_RecommendationPane_ManageSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Manage Styles.
        /// </summary>
        public static string OTM_RecommendationPane_ManageStyles {
            get {
                return ResourceManager.GetString("OTM_RecommendationPane_ManageStyles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Numbering.
        /// </summary>
        public static string OTM_RecommendationPane_NumberCycle {
            get {
                return ResourceManager.GetString("OTM_RecommendationPane_NumberCycle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cycles numbering and text capitalisation.
        /// </summary>
        public static string OTM_RecommendationPane_NumberCycleDesc {
            get {
                return ResourceManager.GetString("OTM_RecommendationPane_NumberCycleDesc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cycles.
        /// </summary>
        public static string OTM_RecommendationPane_Subtitle {
            get {
                return ResourceManager.GetString("OTM_RecommendationPane_Subtitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Super Powers.
        /// </summary>
        public static string OTM_RecommendationPane_Title {
            get {
                return ResourceManager.GetString("OTM_RecommendationPane_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Traces all formula cells which depend on the active cell.
        /// </summary>
        public static string OTM_RecommendationPane_TraceDependentsDesc {
            get {
                return ResourceManager.GetString("OTM_RecommendationPane_TraceDependentsDesc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Traces child cells of formula cells in the selection.
        /// </summary>
        public static string OTM_RecommendationPane_TracePrecedentsDesc {
            get {
                return ResourceManager.GetString("OTM_RecommendationPane_TracePrecedentsDesc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Un-assign All Shortcut Keys.
        /// </summary>
        public static string OTM_RecommendationPane_UnassignAllKeys {
            get {
                return ResourceManager.GetString("OTM_RecommendationPane_UnassignAllKeys", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to View Definition.
        /// </summary>
        public static string OTM_RecommendationPane_ViewDefinition {
            get {
                return ResourceManager.GetString("OTM_RecommendationPane_ViewDefinition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save.
        /// </summary>
        public static string OTM_SaveSettings_Button_DisplayName {
            get {
                return ResourceManager.GetString("OTM_SaveSettings_Button_DisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Category.
        /// </summary>
        public static string OTM_Settings_Category_Header {
            get {
                return ResourceManager.GetString("OTM_Settings_Category_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Decrease Font Size.
        /// </summary>
        public static string OTM_Settings_DecFont_Header {
            get {
                return ResourceManager.GetString("OTM_Settings_DecFont_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Decrease the text font size with quick key.
        /// </summary>
        public static string OTM_Settings_Decrease_Header {
            get {
                return ResourceManager.GetString("OTM_Settings_Decrease_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Increase Font Size.
        /// </summary>
        public static string OTM_Settings_IncFont_Header {
            get {
                return ResourceManager.GetString("OTM_Settings_IncFont_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Increase the text font size with quick key.
        /// </summary>
        public static string OTM_Settings_Increase_Header {
            get {
                return ResourceManager.GetString("OTM_Settings_Increase_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Shortcut Key.
        /// </summary>
        public static string OTM_Settings_Shortcut_Header {
            get {
                return ResourceManager.GetString("OTM_Settings_Shortcut_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Decrease Zoom.
        /// </summary>
        public static string OTM_ZoomSettings_DecZoom_Header {
            get {
                return ResourceManager.GetString("OTM_ZoomSettings_DecZoom_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Increase Zoom.
        /// </summary>
        public static string OTM_ZoomSettings_IncZoom_Header {
            get {
                return ResourceManager.GetString("OTM_ZoomSettings_IncZoom_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Assign Shortcut Key.
        /// </summary>
        public static string OTM_ZoomSettings_Title {
            get {
                return ResourceManager.GetString("OTM_ZoomSettings_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Captured style to reuse may not be proper.
        ///
        ///These styles are not captured completely.
        ///Font weight of underline.
        ///Font background colour theme color..
        /// </summary>
        public static string PaintBrush_cycle_StyleApply_Warning {
            get {
                return ResourceManager.GetString("PaintBrush_cycle_StyleApply_Warning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Style captured..
        /// </summary>
        public static string PaintBrush_cycle_StyleCaptured_Success {
            get {
                return ResourceManager.GetString("PaintBrush_cycle_StyleCaptured_Success", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No style captured to clear..
        /// </summary>
        public static string PaintBrush_cycle_StyleCleared_Success {
            get {
                return ResourceManager.GetString("PaintBrush_cycle_StyleCleared_Success", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Side Panes.
        /// </summary>
        public static string Panes {
            get {
                return ResourceManager.GetString("Panes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The parameter can only be greater than 0.
        /// </summary>
        public static string ParameterGreaterThanZeroError {
            get {
                return ResourceManager.GetString("ParameterGreaterThanZeroError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cancel.
        /// </summary>
        public static string PasteCellReference_CancelButtonCaption {
            get {
                return ResourceManager.GetString("PasteCellReference_CancelButtonCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You're about to paste the cell references only.
        ///Referencing will maintain the paste data connection to where it was copied from..
        /// </summary>
        public static string PasteCellReference_Description {
            get {
                return ResourceManager.GetString("PasteCellReference_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Or you can also use Alt + Q + V.
        /// </summary>
        public static string PasteCellReference_KeyBoardShortCutCaption {
            get {
                return ResourceManager.GetString("PasteCellReference_KeyBoardShortCutCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Paste Reference.
        /// </summary>
        public static string PasteCellReference_PasteButtonCaption {
            get {
                return ResourceManager.GetString("PasteCellReference_PasteButtonCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Normally.
        /// </summary>
        public static string PasteCellReference_PasteNormallyRadioButtonCaption {
            get {
                return ResourceManager.GetString("PasteCellReference_PasteNormallyRadioButtonCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Transpose.
        /// </summary>
        public static string PasteCellReference_PasteTransposeRadioButtonCaption {
            get {
                return ResourceManager.GetString("PasteCellReference_PasteTransposeRadioButtonCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Replace blank cell value with 0.
        /// </summary>
        public static string PasteCellReference_ReplaceblankcellvalueCaption {
            get {
                return ResourceManager.GetString("PasteCellReference_ReplaceblankcellvalueCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Skip cells containing formula(s).
        /// </summary>
        public static string PasteCellReference_SkipCellCaption {
            get {
                return ResourceManager.GetString("PasteCellReference_SkipCellCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Paste Reference.
        /// </summary>
        public static string PasteCellReference_TitleCaption {
            get {
                return ResourceManager.GetString("PasteCellReference_TitleCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wrap cells into multiple columns.
        /// </summary>
        public static string PasteCellReference_WrapCellsCaption {
            get {
                return ResourceManager.GetString("PasteCellReference_WrapCellsCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cancel.
        /// </summary>
        public static string PasteExactFormulas_CancelButtonCaption {
            get {
                return ResourceManager.GetString("PasteExactFormulas_CancelButtonCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Or you can also use Alt + Q + E.
        /// </summary>
        public static string PasteExactFormulas_KeyBoardShortCutCaption {
            get {
                return ResourceManager.GetString("PasteExactFormulas_KeyBoardShortCutCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Paste Formulas.
        /// </summary>
        public static string PasteExactFormulas_PasteButtonCaption {
            get {
                return ResourceManager.GetString("PasteExactFormulas_PasteButtonCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You're about to paste the referenced formula(s) from the other sheet and preserve formula accuracy..
        /// </summary>
        public static string PasteExactFormulas_PasteFormulaDescription {
            get {
                return ResourceManager.GetString("PasteExactFormulas_PasteFormulaDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Normally.
        /// </summary>
        public static string PasteExactFormulas_PasteNormallyCaption {
            get {
                return ResourceManager.GetString("PasteExactFormulas_PasteNormallyCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Transpose.
        /// </summary>
        public static string PasteExactFormulas_PasteTransposeCaption {
            get {
                return ResourceManager.GetString("PasteExactFormulas_PasteTransposeCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Paste Formulas.
        /// </summary>
        public static string PasteExactFormulas_TitleCaption {
            get {
                return ResourceManager.GetString("PasteExactFormulas_TitleCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sorry, paste formatting action is not supported..
        /// </summary>
        public static string PasteFormatWarningMessage {
            get {
                return ResourceManager.GetString("PasteFormatWarningMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Formulas and column width.
        /// </summary>
        public static string PasteFormulasAndColumnWidth {
            get {
                return ResourceManager.GetString("PasteFormulasAndColumnWidth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Value &amp; number formatting.
        /// </summary>
        public static string PasteValueAndNumber {
            get {
                return ResourceManager.GetString("PasteValueAndNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Values and column width.
        /// </summary>
        public static string PasteValuesAndColumnWidth {
            get {
                return ResourceManager.GetString("PasteValuesAndColumnWidth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Percentage.
        /// </summary>
        public static string PercentCycleCaption {
            get {
                return ResourceManager.GetString("PercentCycleCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Toggles between negative sign with brackets and without.
        /// </summary>
        public static string PercentCycleDescription {
            get {
                return ResourceManager.GetString("PercentCycleDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please leave edit mode to perform this action..
        /// </summary>
        public static string PleaseLeaveEditModeInExcel {
            get {
                return ResourceManager.GetString("PleaseLeaveEditModeInExcel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The logs are being exported.  It may take up to 15 seconds..
        /// </summary>
        public static string Plugin_Manager_Export_Logs_Loading_Message {
            get {
                return ResourceManager.GetString("Plugin_Manager_Export_Logs_Loading_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Clear App Data.
        /// </summary>
        public static string PluginManager_ClearAppDataButtonText {
            get {
                return ResourceManager.GetString("PluginManager_ClearAppDataButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The data has been cleared..
        /// </summary>
        public static string PluginManager_ClearAppDataComplete {
            get {
                return ResourceManager.GetString("PluginManager_ClearAppDataComplete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This will clear the local app data used by the MITEZA Plugins like telemetry logs.
        ///Starting fresh could potentially remedy certain problems..
        /// </summary>
        public static string PluginManager_ClearAppDataDescription {
            get {
                return ResourceManager.GetString("PluginManager_ClearAppDataDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unable to clear all of the app data due to recent updates..
        /// </summary>
        public static string PluginManager_ClearAppDataFailureMessage {
            get {
                return ResourceManager.GetString("PluginManager_ClearAppDataFailureMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to clear the app data? This will reset some settings..
        /// </summary>
        public static string PluginManager_ClearAppDataPrompt {
            get {
                return ResourceManager.GetString("PluginManager_ClearAppDataPrompt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Clear Web Components Cache.
        /// </summary>
        public static string PluginManager_ClearEdgeCacheButtonText {
            get {
                return ResourceManager.GetString("PluginManager_ClearEdgeCacheButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This will clear the cache holding the search window and auto update content used by the plug-in. Deleting this folder can fix many technical issues involving the auto-updater and improve performance,.
        /// </summary>
        public static string PluginManager_ClearEdgeCacheDescription {
            get {
                return ResourceManager.GetString("PluginManager_ClearEdgeCacheDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The auto-updater cache has been cleared..
        /// </summary>
        public static string PluginManager_ClearIeCacheComplete {
            get {
                return ResourceManager.GetString("PluginManager_ClearIeCacheComplete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to clear the auto-updater cache?.
        /// </summary>
        public static string PluginManager_ClearIeCacheConfirmation {
            get {
                return ResourceManager.GetString("PluginManager_ClearIeCacheConfirmation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unable to clear the update cache..
        /// </summary>
        public static string PluginManager_ClearIeCacheFailureMessage {
            get {
                return ResourceManager.GetString("PluginManager_ClearIeCacheFailureMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The MI manifest cache has been cleared. Your Market Intelligence enablement dropdown is now up to date..
        /// </summary>
        public static string PluginManager_ClearMIIeCacheComplete {
            get {
                return ResourceManager.GetString("PluginManager_ClearMIIeCacheComplete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This will clear the Market Intelligence manifest cache. Clearing the manifest cache &apos;will allow you to see the latest versions&apos; of Market Intelligence in the enablement dropdown..
        /// </summary>
        public static string PluginManager_ClearMIIeCacheConfirmation {
            get {
                return ResourceManager.GetString("PluginManager_ClearMIIeCacheConfirmation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The Office application is not responding. Would you like to close the application and start over?.
        /// </summary>
        public static string PluginManager_CloseOfficeAppPrompt {
            get {
                return ResourceManager.GetString("PluginManager_CloseOfficeAppPrompt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Run Diagnostics.
        /// </summary>
        public static string PluginManager_DiagnosticsButtonText {
            get {
                return ResourceManager.GetString("PluginManager_DiagnosticsButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This will detect your Excel environment for any potential sources of trouble..
        /// </summary>
        public static string PluginManager_DiagnosticsDescription {
            get {
                return ResourceManager.GetString("PluginManager_DiagnosticsDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to There was a problem running a diagnostic on the program..
        /// </summary>
        public static string PluginManager_DiagnosticsFailureMessage {
            get {
                return ResourceManager.GetString("PluginManager_DiagnosticsFailureMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Copy Diagnostics.
        /// </summary>
        public static string PluginManager_GenerateReportButtonText {
            get {
                return ResourceManager.GetString("PluginManager_GenerateReportButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This will get a diagnostic report that you can copy to send to administrators for further diagnostics.
        ///Please note: This may contain sensitive information about your environment..
        /// </summary>
        public static string PluginManager_GenerateReportDescription {
            get {
                return ResourceManager.GetString("PluginManager_GenerateReportDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to There was a problem running a diagnostic on the program..
        /// </summary>
        public static string PluginManager_GenerateReportFailureMessage {
            get {
                return ResourceManager.GetString("PluginManager_GenerateReportFailureMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Plugin Manager.
        /// </summary>
        public static string PluginManager_Name {
            get {
                return ResourceManager.GetString("PluginManager_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select the version of Market Intelligence featured below you would like to use.
        ///******************************************************************.
        /// </summary>
        public static string PluginManager_ReactivateObleViaConfirmation {
            get {
                return ResourceManager.GetString("PluginManager_ReactivateObleViaConfirmation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Would you like to activate Market Intelligence for use as an Excel plug-in?.
        /// </summary>
        public static string PluginManager_ReactivateObleViaConfirmationShort {
            get {
                return ResourceManager.GetString("PluginManager_ReactivateObleViaConfirmationShort", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select the version of Excel-Tools below you would like to use.
        ///******************************************************************.
        /// </summary>
        public static string PluginManager_ReactivateOfficeToolsConfirmation {
            get {
                return ResourceManager.GetString("PluginManager_ReactivateOfficeToolsConfirmation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Would you like to activate the FENVOVO Plug-In Manager for use as a Excel-Tools plug-in?.
        /// </summary>
        public static string PluginManager_ReactivateOfficeToolsConfirmationShort {
            get {
                return ResourceManager.GetString("PluginManager_ReactivateOfficeToolsConfirmationShort", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Disabling Menu for Configuration Manager.
        /// </summary>
        public static string PluginManager_Registry_DisablingConfigurationMenu {
            get {
                return ResourceManager.GetString("PluginManager_Registry_DisablingConfigurationMenu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not enough permission to Configuration Manager. Please try with administrator privileges..
        /// </summary>
        public static string PluginManager_Registry_SecurityException {
            get {
                return ResourceManager.GetString("PluginManager_Registry_SecurityException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export Logs.
        /// </summary>
        public static string PluginManager_ViewLogButtonText {
            get {
                return ResourceManager.GetString("PluginManager_ViewLogButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This will make a copy of the clientside and server-side logs for viewing.
        ///Please note: This may contain sensitive information about your environment..
        /// </summary>
        public static string PluginManager_ViewLogDescription {
            get {
                return ResourceManager.GetString("PluginManager_ViewLogDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unable to copy all of the logs due to recent updates..
        /// </summary>
        public static string PluginManager_ViewLogFailureMessage {
            get {
                return ResourceManager.GetString("PluginManager_ViewLogFailureMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Points.
        /// </summary>
        public static string Points {
            get {
                return ResourceManager.GetString("Points", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Appendix.
        /// </summary>
        public static string PowerPoint_Appendix_DefaultTitle {
            get {
                return ResourceManager.GetString("PowerPoint_Appendix_DefaultTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Copy and Paste are not supported with table of contents..
        /// </summary>
        public static string PowerPoint_Copy_CopyTOCWarning {
            get {
                return ResourceManager.GetString("PowerPoint_Copy_CopyTOCWarning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please select a valid object.
        /// </summary>
        public static string PowerPoint_ExecuteNativeFunctionality_InvalidSelection {
            get {
                return ResourceManager.GetString("PowerPoint_ExecuteNativeFunctionality_InvalidSelection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This presentation is set to read only. Please switch to save as mode to continue..
        /// </summary>
        public static string PowerPoint_General_IsInReadOnly {
            get {
                return ResourceManager.GetString("PowerPoint_General_IsInReadOnly", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Market Intelligence.
        /// </summary>
        public static string PowerPoint_General_PluginName {
            get {
                return ResourceManager.GetString("PowerPoint_General_PluginName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Don&apos;t ask me again.
        /// </summary>
        public static string PowerPoint_GoToSource_TableCorruptedNotShowAgain {
            get {
                return ResourceManager.GetString("PowerPoint_GoToSource_TableCorruptedNotShowAgain", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The selected table is corrupted. This could be because of your browser being closed while an object is being downloaded into PowerPoint. To fix this please delete the table and re-download..
        /// </summary>
        public static string PowerPoint_GoToSource_TableIsCorrupted {
            get {
                return ResourceManager.GetString("PowerPoint_GoToSource_TableIsCorrupted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid Selection..
        /// </summary>
        public static string PowerPoint_IncreaseDecreaseShapeSize_ErrorMessage {
            get {
                return ResourceManager.GetString("PowerPoint_IncreaseDecreaseShapeSize_ErrorMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pasted source does not match target shape type..
        /// </summary>
        public static string PowerPoint_InlineText_InvalidShapeForPaste {
            get {
                return ResourceManager.GetString("PowerPoint_InlineText_InvalidShapeForPaste", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This functionality is not available when you are in presenter view..
        /// </summary>
        public static string PowerPoint_InPresentationMode {
            get {
                return ResourceManager.GetString("PowerPoint_InPresentationMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to There is no available linked item in the presentation..
        /// </summary>
        public static string PowerPoint_Linking_HighlightPresentationNoLinkedItems {
            get {
                return ResourceManager.GetString("PowerPoint_Linking_HighlightPresentationNoLinkedItems", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to There is no available linked item in the selection..
        /// </summary>
        public static string PowerPoint_Linking_HighlightSelectionNoLinkedItems {
            get {
                return ResourceManager.GetString("PowerPoint_Linking_HighlightSelectionNoLinkedItems", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to There is no available linked item in the slide..
        /// </summary>
        public static string PowerPoint_Linking_HighlightSlideNoLinkedItems {
            get {
                return ResourceManager.GetString("PowerPoint_Linking_HighlightSlideNoLinkedItems", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot use paste table as table at this time since table is not empty.
        ///Delete the existing table and then try pasting table as table..
        /// </summary>
        public static string PowerPoint_Paste_CannotPasteChartAsChart {
            get {
                return ResourceManager.GetString("PowerPoint_Paste_CannotPasteChartAsChart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please insert at least one slide..
        /// </summary>
        public static string PowerPoint_Paste_NoSlideAvailable {
            get {
                return ResourceManager.GetString("PowerPoint_Paste_NoSlideAvailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Only unlinked charts can be pasted into table..
        /// </summary>
        public static string PowerPoint_PasteIntoTable_TableIsLinked {
            get {
                return ResourceManager.GetString("PowerPoint_PasteIntoTable_TableIsLinked", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The source object is linked and cannot be pasted as a table..
        /// </summary>
        public static string PowerPoint_PasteIntoTable_TableIsLinkedAsShape {
            get {
                return ResourceManager.GetString("PowerPoint_PasteIntoTable_TableIsLinkedAsShape", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Copied object is linked. Please copy an object which is not linked..
        /// </summary>
        public static string PowerPoint_PasteToSelectedSlides_InvalidSelection {
            get {
                return ResourceManager.GetString("PowerPoint_PasteToSelectedSlides_InvalidSelection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Distribute to slide bounds.
        /// </summary>
        public static string PowerPoint_QKSettings_Distribution_DistributeToSlideBounds {
            get {
                return ResourceManager.GetString("PowerPoint_QKSettings_Distribution_DistributeToSlideBounds", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Distribute to working area.
        /// </summary>
        public static string PowerPoint_QKSettings_Distribution_DistributeToWorkingArea {
            get {
                return ResourceManager.GetString("PowerPoint_QKSettings_Distribution_DistributeToWorkingArea", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Distribute with no padding.
        /// </summary>
        public static string PowerPoint_QKSettings_Distribution_DistributeWithNoPadding {
            get {
                return ResourceManager.GetString("PowerPoint_QKSettings_Distribution_DistributeWithNoPadding", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Narrow Padding.
        /// </summary>
        public static string PowerPoint_QKSettings_Distribution_NarrowPadding {
            get {
                return ResourceManager.GetString("PowerPoint_QKSettings_Distribution_NarrowPadding", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please provide a valid number.
        /// </summary>
        public static string PowerPoint_QKSettings_Distribution_Padding_ErrorMessage {
            get {
                return ResourceManager.GetString("PowerPoint_QKSettings_Distribution_Padding_ErrorMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Padding (px).
        /// </summary>
        public static string PowerPoint_QKSettings_Distribution_PaddingHeader {
            get {
                return ResourceManager.GetString("PowerPoint_QKSettings_Distribution_PaddingHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reset distribution.
        /// </summary>
        public static string PowerPoint_QKSettings_Distribution_ResetDistribution {
            get {
                return ResourceManager.GetString("PowerPoint_QKSettings_Distribution_ResetDistribution", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Selection.
        /// </summary>
        public static string PowerPoint_QKSettings_Distribution_SelectionHeader {
            get {
                return ResourceManager.GetString("PowerPoint_QKSettings_Distribution_SelectionHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Standard Distribute.
        /// </summary>
        public static string PowerPoint_QKSettings_Distribution_StandardDistribute {
            get {
                return ResourceManager.GetString("PowerPoint_QKSettings_Distribution_StandardDistribute", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Standard Padding.
        /// </summary>
        public static string PowerPoint_QKSettings_Distribution_StandardPadding {
            get {
                return ResourceManager.GetString("PowerPoint_QKSettings_Distribution_StandardPadding", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Distribute.
        /// </summary>
        public static string PowerPoint_QKSettings_Distribution_Title {
            get {
                return ResourceManager.GetString("PowerPoint_QKSettings_Distribution_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wide Padding.
        /// </summary>
        public static string PowerPoint_QKSettings_Distribution_WidePadding {
            get {
                return ResourceManager.GetString("PowerPoint_QKSettings_Distribution_WidePadding", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Decrease Shape Size.
        /// </summary>
        public static string PowerPoint_QKSettings_IncreaseDecreaseShape_Decrease_Header {
            get {
                return ResourceManager.GetString("PowerPoint_QKSettings_IncreaseDecreaseShape_Decrease_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Increase/Decrease selected shape size by a given percent.
        /// </summary>
        public static string PowerPoint_QKSettings_IncreaseDecreaseShape_Description {
            get {
                return ResourceManager.GetString("PowerPoint_QKSettings_IncreaseDecreaseShape_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid Selection..
        /// </summary>
        public static string PowerPoint_QKSettings_IncreaseDecreaseShape_ErrorMessage {
            get {
                return ResourceManager.GetString("PowerPoint_QKSettings_IncreaseDecreaseShape_ErrorMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Increase Shape Size.
        /// </summary>
        public static string PowerPoint_QKSettings_IncreaseDecreaseShape_Increase_Header {
            get {
                return ResourceManager.GetString("PowerPoint_QKSettings_IncreaseDecreaseShape_Increase_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Increase/Decrease Shape Size.
        /// </summary>
        public static string PowerPoint_QKSettings_IncreaseDecreaseShape_Title {
            get {
                return ResourceManager.GetString("PowerPoint_QKSettings_IncreaseDecreaseShape_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Custom.
        /// </summary>
        public static string PowerPoint_QKSettings_ResizeAndDistribute_CustomPadding {
            get {
                return ResourceManager.GetString("PowerPoint_QKSettings_ResizeAndDistribute_CustomPadding", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Custom 2.
        /// </summary>
        public static string PowerPoint_QKSettings_ResizeAndDistribute_CustomPadding2 {
            get {
                return ResourceManager.GetString("PowerPoint_QKSettings_ResizeAndDistribute_CustomPadding2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Custom 3.
        /// </summary>
        public static string PowerPoint_QKSettings_ResizeAndDistribute_CustomPadding3 {
            get {
                return ResourceManager.GetString("PowerPoint_QKSettings_ResizeAndDistribute_CustomPadding3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Default.
        /// </summary>
        public static string PowerPoint_QKSettings_ResizeAndDistribute_DefaultPadding {
            get {
                return ResourceManager.GetString("PowerPoint_QKSettings_ResizeAndDistribute_DefaultPadding", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No Padding.
        /// </summary>
        public static string PowerPoint_QKSettings_ResizeAndDistribute_NoPadding {
            get {
                return ResourceManager.GetString("PowerPoint_QKSettings_ResizeAndDistribute_NoPadding", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please provide valid padding value..
        /// </summary>
        public static string PowerPoint_QKSettings_ResizeAndDistribute_PaddingErrorMessage {
            get {
                return ResourceManager.GetString("PowerPoint_QKSettings_ResizeAndDistribute_PaddingErrorMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Padding Values(Px)-.
        /// </summary>
        public static string PowerPoint_QKSettings_ResizeAndDistribute_PaddingHeader {
            get {
                return ResourceManager.GetString("PowerPoint_QKSettings_ResizeAndDistribute_PaddingHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to px.
        /// </summary>
        public static string PowerPoint_QKSettings_ResizeAndDistribute_Px {
            get {
                return ResourceManager.GetString("PowerPoint_QKSettings_ResizeAndDistribute_Px", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Type-.
        /// </summary>
        public static string PowerPoint_QKSettings_ResizeAndDistribute_TypeHeader {
            get {
                return ResourceManager.GetString("PowerPoint_QKSettings_ResizeAndDistribute_TypeHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Swap Positions.
        /// </summary>
        public static string PowerPoint_QKSettings_SwapPositions_Title {
            get {
                return ResourceManager.GetString("PowerPoint_QKSettings_SwapPositions_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Horizontal &amp; Vertical.
        /// </summary>
        public static string PowerPoint_QKSettings_SwapPositions_USE_HORIZONTAL_VERTICAL {
            get {
                return ResourceManager.GetString("PowerPoint_QKSettings_SwapPositions_USE_HORIZONTAL_VERTICAL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Top &amp; Left.
        /// </summary>
        public static string PowerPoint_QKSettings_SwapPositions_USE_TOP_LEFT {
            get {
                return ResourceManager.GetString("PowerPoint_QKSettings_SwapPositions_USE_TOP_LEFT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to How do you want to swap the position of selected shapes?.
        /// </summary>
        public static string PowerPoint_QKSettings_SwapPositions_WhenSwapPositions {
            get {
                return ResourceManager.GetString("PowerPoint_QKSettings_SwapPositions_WhenSwapPositions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to There is no update available..
        /// </summary>
        public static string PowerPoint_Update_File_Not_Found {
            get {
                return ResourceManager.GetString("PowerPoint_Update_File_Not_Found", resourceCulture);
            }
        }
    }
}
