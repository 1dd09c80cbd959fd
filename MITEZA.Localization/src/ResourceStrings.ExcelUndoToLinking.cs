/*
 * Exposes localized text as static, read-only string properties of the partial ResourceStrings
 * class. Every getter here passes a key literal identical to its own property name, together with
 * the class's resourceCulture field, to ResourceManager.GetString and returns the result
 * unchanged. Nothing is cached, so each read does a fresh lookup against whatever resourceCulture
 * holds at that moment. The entries run from Excel undo labels through validation, link manager
 * and linking messages. Callers choose a text only by which property they read; no property here
 * picks, combines or formats entries.
 */
namespace MITEZA.Localization {
    public partial class ResourceStrings {
        
        /// <summary>
        /// Starts the Excel_Undo_ entries, one per undoable action. The lookup uses the quoted
        /// literal, not the property name, so renaming the property alone leaves the resource key
        /// unchanged, while editing the literal alone points the property at a different entry.
        /// </summary>
        public static string Excel_Undo_ExpandColumns {
            get {
                return ResourceManager.GetString("Excel_Undo_ExpandColumns", resourceCulture);
            }
        }
        
        public static string Excel_Undo_ExpandRows {
            get {
                return ResourceManager.GetString("Excel_Undo_ExpandRows", resourceCulture);
            }
        }
        
        /// <summary>
        /// Excel_Undo_FitToPPTShape and Excel_Undo_FitToWordShape are two separate keys. Choosing
        /// between the two texts is left to the caller; this getter does no host-based selection.
        /// </summary>
        public static string Excel_Undo_FitToPPTShape {
            get {
                return ResourceManager.GetString("Excel_Undo_FitToPPTShape", resourceCulture);
            }
        }
        
        public static string Excel_Undo_FitToWordShape {
            get {
                return ResourceManager.GetString("Excel_Undo_FitToWordShape", resourceCulture);
            }
        }
        
        public static string Excel_Undo_IncreaseFont {
            get {
                return ResourceManager.GetString("Excel_Undo_IncreaseFont", resourceCulture);
            }
        }
        
        public static string Excel_Undo_IncreaseZoom {
            get {
                return ResourceManager.GetString("Excel_Undo_IncreaseZoom", resourceCulture);
            }
        }
        
        public static string Excel_Undo_InsertColumns {
            get {
                return ResourceManager.GetString("Excel_Undo_InsertColumns", resourceCulture);
            }
        }
        
        public static string Excel_Undo_InsertRows {
            get {
                return ResourceManager.GetString("Excel_Undo_InsertRows", resourceCulture);
            }
        }
        
        /// <summary>
        /// Like its neighbours, this property has only a getter, so the text cannot be replaced
        /// through this class. A different wording means editing the resource entry stored under
        /// this key.
        /// </summary>
        public static string Excel_Undo_LeaderDots {
            get {
                return ResourceManager.GetString("Excel_Undo_LeaderDots", resourceCulture);
            }
        }
        
        public static string Excel_Undo_MoveRowDown {
            get {
                return ResourceManager.GetString("Excel_Undo_MoveRowDown", resourceCulture);
            }
        }
        
        public static string Excel_Undo_MoveRowUp {
            get {
                return ResourceManager.GetString("Excel_Undo_MoveRowUp", resourceCulture);
            }
        }
        
        public static string Excel_Undo_NumberToggle {
            get {
                return ResourceManager.GetString("Excel_Undo_NumberToggle", resourceCulture);
            }
        }
        
        /// <summary>
        /// The three Excel_Undo_Paste entries are independent keys with no shared prefix lookup.
        /// Adding another paste variant means adding both a resource entry and a matching getter
        /// with the same literal.
        /// </summary>
        public static string Excel_Undo_PasteCellReferences {
            get {
                return ResourceManager.GetString("Excel_Undo_PasteCellReferences", resourceCulture);
            }
        }
        
        public static string Excel_Undo_PasteExactFormulas {
            get {
                return ResourceManager.GetString("Excel_Undo_PasteExactFormulas", resourceCulture);
            }
        }
        
        public static string Excel_Undo_PasteRowAndColumnProperties {
            get {
                return ResourceManager.GetString("Excel_Undo_PasteRowAndColumnProperties", resourceCulture);
            }
        }
        
        public static string Excel_Undo_ShiftDecimal {
            get {
                return ResourceManager.GetString("Excel_Undo_ShiftDecimal", resourceCulture);
            }
        }
        
        public static string Excel_Undo_StyleCycle {
            get {
                return ResourceManager.GetString("Excel_Undo_StyleCycle", resourceCulture);
            }
        }
        
        public static string Excel_Undo_ToggleGridlines {
            get {
                return ResourceManager.GetString("Excel_Undo_ToggleGridlines", resourceCulture);
            }
        }
        
        public static string Excel_Undo_TogglePageBreaks {
            get {
                return ResourceManager.GetString("Excel_Undo_TogglePageBreaks", resourceCulture);
            }
        }
        
        public static string Excel_Undo_ZoomCycle {
            get {
                return ResourceManager.GetString("Excel_Undo_ZoomCycle", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key literal carries the full Excel_UploadSelection_ prefix. Resource entries are
        /// matched by this whole string, so the prefix is part of the name the resource file must
        /// use.
        /// </summary>
        public static string Excel_UploadSelection_CloseOpenForms {
            get {
                return ResourceManager.GetString("Excel_UploadSelection_CloseOpenForms", resourceCulture);
            }
        }
        
        /// <summary>
        /// Begins the Excel_Validation_ group. Each getter returns the raw resource text with no
        /// formatting applied, so any values a caller wants in the message must be inserted by that
        /// caller.
        /// </summary>
        public static string Excel_Validation_NamedRangeToEntireWorksheet {
            get {
                return ResourceManager.GetString("Excel_Validation_NamedRangeToEntireWorksheet", resourceCulture);
            }
        }
        
        public static string Excel_Validation_NamedRangeToNoncontiguousRange {
            get {
                return ResourceManager.GetString("Excel_Validation_NamedRangeToNoncontiguousRange", resourceCulture);
            }
        }
        
        public static string Excel_Validation_OutOfPresentRange {
            get {
                return ResourceManager.GetString("Excel_Validation_OutOfPresentRange", resourceCulture);
            }
        }
        
        public static string Excel_Validation_PasswordProtectedMessage {
            get {
                return ResourceManager.GetString("Excel_Validation_PasswordProtectedMessage", resourceCulture);
            }
        }
        
        /// <summary>
        /// Excel_Validation_SheetNotFoundInBook and General_Validation_SheetNotFoundMessage are
        /// different keys. Reading one never falls back to the other, even though both sit in this
        /// class.
        /// </summary>
        public static string Excel_Validation_SheetNotFoundInBook {
            get {
                return ResourceManager.GetString("Excel_Validation_SheetNotFoundInBook", resourceCulture);
            }
        }
        
        public static string Excel_WordFitToShape_NoChartSelectedErrorMsg {
            get {
                return ResourceManager.GetString("Excel_WordFitToShape_NoChartSelectedErrorMsg", resourceCulture);
            }
        }
        
        public static string Excel_WorkbookNotSaved {
            get {
                return ResourceManager.GetString("Excel_WorkbookNotSaved", resourceCulture);
            }
        }
        
        /// <summary>
        /// This key has no underscore after the Excel prefix, unlike most entries above it. The
        /// literal must match the resource entry character for character, underscores included.
        /// </summary>
        public static string ExcelCleanUpUnsavedWorkbookError {
            get {
                return ResourceManager.GetString("ExcelCleanUpUnsavedWorkbookError", resourceCulture);
            }
        }
        
        /// <summary>
        /// The lower-case suffixes in ExcelClipboard_dataObject and ExcelClipboard_stream are part
        /// of the keys. The literals are passed exactly as written, so the resource entries must
        /// use the same casing.
        /// </summary>
        public static string ExcelClipboard_dataObject {
            get {
                return ResourceManager.GetString("ExcelClipboard_dataObject", resourceCulture);
            }
        }
        
        public static string ExcelClipboard_stream {
            get {
                return ResourceManager.GetString("ExcelClipboard_stream", resourceCulture);
            }
        }
        
        public static string ExcelClipBoardHelper_CannotCreateBinding {
            get {
                return ResourceManager.GetString("ExcelClipBoardHelper_CannotCreateBinding", resourceCulture);
            }
        }
        
        /// <summary>
        /// ExcelClipBoardHelper_ is capitalised differently from the ExcelClipboard_ keys just
        /// above. The two prefixes are separate key families, and each literal must match its entry
        /// as written.
        /// </summary>
        public static string ExcelClipBoardHelper_compositeMoniker {
            get {
                return ResourceManager.GetString("ExcelClipBoardHelper_compositeMoniker", resourceCulture);
            }
        }
        
        public static string ExcelClipBoardHelper_IMonikerNotComposite {
            get {
                return ResourceManager.GetString("ExcelClipBoardHelper_IMonikerNotComposite", resourceCulture);
            }
        }
        
        /// <summary>
        /// The ExcelMoniker_ keys follow the same rule as the rest: one getter, one literal equal
        /// to its name, one GetString call per read.
        /// </summary>
        public static string ExcelMoniker_CannotObtainWorkBook {
            get {
                return ResourceManager.GetString("ExcelMoniker_CannotObtainWorkBook", resourceCulture);
            }
        }
        
        public static string ExcelMoniker_CannotParse {
            get {
                return ResourceManager.GetString("ExcelMoniker_CannotParse", resourceCulture);
            }
        }
        
        public static string ExcelMoniker_excelItemMoniker {
            get {
                return ResourceManager.GetString("ExcelMoniker_excelItemMoniker", resourceCulture);
            }
        }
        
        /// <summary>
        /// Exception-related text is stored under the Exceptions_ prefix but is fetched the same
        /// way as user-facing messages, so it is localized by resourceCulture too.
        /// </summary>
        public static string Exceptions_DirtyFlagNotSetException {
            get {
                return ResourceManager.GetString("Exceptions_DirtyFlagNotSetException", resourceCulture);
            }
        }
        
        public static string FailedParsingRowAndColumnOutOf {
            get {
                return ResourceManager.GetString("FailedParsingRowAndColumnOutOf", resourceCulture);
            }
        }
        
        public static string FailedToStartUTProcess {
            get {
                return ResourceManager.GetString("FailedToStartUTProcess", resourceCulture);
            }
        }
        
        /// <summary>
        /// FileNotFound, General_Validation_FileNotFound and ImportFileNotFound are three distinct
        /// keys. Each getter looks up only its own entry, so changing one resource text does not
        /// affect the others.
        /// </summary>
        public static string FileNotFound {
            get {
                return ResourceManager.GetString("FileNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        /// The Cycle_Selection_Header keys for fill colour and font name are looked up on their
        /// own. There is no shared header entry between them.
        /// </summary>
        public static string FillColor_Cycle_Selection_Header {
            get {
                return ResourceManager.GetString("FillColor_Cycle_Selection_Header", resourceCulture);
            }
        }
        
        public static string Filters {
            get {
                return ResourceManager.GetString("Filters", resourceCulture);
            }
        }
        
        public static string FontName_Cycle_Selection_Header {
            get {
                return ResourceManager.GetString("FontName_Cycle_Selection_Header", resourceCulture);
            }
        }
        
        public static string FontSize_ValidationErrorMessage {
            get {
                return ResourceManager.GetString("FontSize_ValidationErrorMessage", resourceCulture);
            }
        }
        
        /// <summary>
        /// The Formula_ and Formulas_ prefixes differ by one letter and form separate key sets. A
        /// getter under one prefix never reads an entry stored under the other.
        /// </summary>
        public static string Formula_InstanceFrozen {
            get {
                return ResourceManager.GetString("Formula_InstanceFrozen", resourceCulture);
            }
        }
        
        public static string Formula_ReaderInvalidState {
            get {
                return ResourceManager.GetString("Formula_ReaderInvalidState", resourceCulture);
            }
        }
        
        public static string FormulaMustBeActualObject {
            get {
                return ResourceManager.GetString("FormulaMustBeActualObject", resourceCulture);
            }
        }
        
        /// <summary>
        /// The bare key Formulas and the Formulas_-prefixed keys below it are unrelated lookups.
        /// The short entry is not a prefix or base for the longer ones.
        /// </summary>
        public static string Formulas {
            get {
                return ResourceManager.GetString("Formulas", resourceCulture);
            }
        }
        
        public static string Formulas_DisplayValue {
            get {
                return ResourceManager.GetString("Formulas_DisplayValue", resourceCulture);
            }
        }
        
        public static string Formulas_NoParameterInPosition {
            get {
                return ResourceManager.GetString("Formulas_NoParameterInPosition", resourceCulture);
            }
        }
        
        public static string Formulas_Parameters {
            get {
                return ResourceManager.GetString("Formulas_Parameters", resourceCulture);
            }
        }
        
        public static string Formulas_UnRecognizedFormat {
            get {
                return ResourceManager.GetString("Formulas_UnRecognizedFormat", resourceCulture);
            }
        }
        
        /// <summary>
        /// The General_Confirmation_ keys include General_Confirmation_NO and
        /// General_Confirmation_YES in upper case. Their literals carry that casing, so the
        /// resource entries must match it exactly.
        /// </summary>
        public static string General_Confirmation_Close {
            get {
                return ResourceManager.GetString("General_Confirmation_Close", resourceCulture);
            }
        }
        
        public static string General_Confirmation_DoNotShowAgain {
            get {
                return ResourceManager.GetString("General_Confirmation_DoNotShowAgain", resourceCulture);
            }
        }
        
        public static string General_Confirmation_NO {
            get {
                return ResourceManager.GetString("General_Confirmation_NO", resourceCulture);
            }
        }
        
        public static string General_Confirmation_YES {
            get {
                return ResourceManager.GetString("General_Confirmation_YES", resourceCulture);
            }
        }
        
        public static string General_CopySizeAndLocation_NoShapeSelected {
            get {
                return ResourceManager.GetString("General_CopySizeAndLocation_NoShapeSelected", resourceCulture);
            }
        }
        
        /// <summary>
        /// The doubled General_General_ prefix is part of these keys as they stand. Shortening it
        /// in the literal would make GetString look up a different name.
        /// </summary>
        public static string General_General_CompanyName {
            get {
                return ResourceManager.GetString("General_General_CompanyName", resourceCulture);
            }
        }
        
        public static string General_General_Copy {
            get {
                return ResourceManager.GetString("General_General_Copy", resourceCulture);
            }
        }
        
        public static string General_General_Error {
            get {
                return ResourceManager.GetString("General_General_Error", resourceCulture);
            }
        }
        
        public static string General_General_PluginName {
            get {
                return ResourceManager.GetString("General_General_PluginName", resourceCulture);
            }
        }
        
        public static string General_General_Success {
            get {
                return ResourceManager.GetString("General_General_Success", resourceCulture);
            }
        }
        
        /// <summary>
        /// The General_GoToSource_ keys are four independent lookups. Which one is shown for a
        /// given selection is decided by the caller, not here.
        /// </summary>
        public static string General_GoToSource_Failed {
            get {
                return ResourceManager.GetString("General_GoToSource_Failed", resourceCulture);
            }
        }
        
        public static string General_GoToSource_MultipleLinksInSingleTextbox {
            get {
                return ResourceManager.GetString("General_GoToSource_MultipleLinksInSingleTextbox", resourceCulture);
            }
        }
        
        public static string General_GoToSource_NoLinks {
            get {
                return ResourceManager.GetString("General_GoToSource_NoLinks", resourceCulture);
            }
        }
        
        public static string General_GoToSource_SelectSingleLink {
            get {
                return ResourceManager.GetString("General_GoToSource_SelectSingleLink", resourceCulture);
            }
        }
        
        public static string General_LinkedItemManager_Title {
            get {
                return ResourceManager.GetString("General_LinkedItemManager_Title", resourceCulture);
            }
        }
        
        /// <summary>
        /// The General_Linking_ entries use the General_ prefix and are distinct from the plain
        /// Linking_ keys near the end of this class. The two groups share no lookups.
        /// </summary>
        public static string General_Linking_FormattingNotAppliedToProtectedWorkbook {
            get {
                return ResourceManager.GetString("General_Linking_FormattingNotAppliedToProtectedWorkbook", resourceCulture);
            }
        }
        
        public static string General_Linking_UpdatePresNoLinkedItems {
            get {
                return ResourceManager.GetString("General_Linking_UpdatePresNoLinkedItems", resourceCulture);
            }
        }
        
        public static string General_Linking_UpdateSelectionOnlyWithLinked {
            get {
                return ResourceManager.GetString("General_Linking_UpdateSelectionOnlyWithLinked", resourceCulture);
            }
        }
        
        public static string General_Linking_UpdateSkippedUnsupportedLinks {
            get {
                return ResourceManager.GetString("General_Linking_UpdateSkippedUnsupportedLinks", resourceCulture);
            }
        }
        
        public static string General_Linking_UpdateSlideNoLinkedItems {
            get {
                return ResourceManager.GetString("General_Linking_UpdateSlideNoLinkedItems", resourceCulture);
            }
        }
        
        public static string General_OfficeToolsManager_WindowTitle {
            get {
                return ResourceManager.GetString("General_OfficeToolsManager_WindowTitle", resourceCulture);
            }
        }
        
        public static string General_Paste_SizeorPosition_without_Copy {
            get {
                return ResourceManager.GetString("General_Paste_SizeorPosition_without_Copy", resourceCulture);
            }
        }
        
        public static string General_PasteAsText_EmptySelection {
            get {
                return ResourceManager.GetString("General_PasteAsText_EmptySelection", resourceCulture);
            }
        }
        
        public static string General_PasteSizeAndLocation_NoShapeSelected {
            get {
                return ResourceManager.GetString("General_PasteSizeAndLocation_NoShapeSelected", resourceCulture);
            }
        }
        
        /// <summary>
        /// Two unsupported-link texts follow, General_UnsupportedLink_PowerPointLinkType and
        /// General_UnsupportedLinkCaption, under different keys. The second lacks the underscore
        /// after UnsupportedLink, and the literal keeps that form.
        /// </summary>
        public static string General_Unlink_CannotUnlinkUnsupportedLinks {
            get {
                return ResourceManager.GetString("General_Unlink_CannotUnlinkUnsupportedLinks", resourceCulture);
            }
        }
        
        public static string General_UnsupportedLink_PowerPointLinkType {
            get {
                return ResourceManager.GetString("General_UnsupportedLink_PowerPointLinkType", resourceCulture);
            }
        }
        
        public static string General_UnsupportedLinkCaption {
            get {
                return ResourceManager.GetString("General_UnsupportedLinkCaption", resourceCulture);
            }
        }
        
        public static string General_UserInput_NullOrEmptyString {
            get {
                return ResourceManager.GetString("General_UserInput_NullOrEmptyString", resourceCulture);
            }
        }
        
        /// <summary>
        /// Begins the General_Validation_ group. Each property returns the raw text for its key, so
        /// any placeholders inside an entry stay as they are until the caller formats the string.
        /// </summary>
        public static string General_Validation_ChangeLink_LinkObjectIsInFootnoteEndnote {
            get {
                return ResourceManager.GetString("General_Validation_ChangeLink_LinkObjectIsInFootnoteEndnote", resourceCulture);
            }
        }
        
        public static string General_Validation_ExcelApplicationBusy {
            get {
                return ResourceManager.GetString("General_Validation_ExcelApplicationBusy", resourceCulture);
            }
        }
        
        public static string General_Validation_ExcelEditModeMessage {
            get {
                return ResourceManager.GetString("General_Validation_ExcelEditModeMessage", resourceCulture);
            }
        }
        
        public static string General_Validation_ExcelPopupOpenMessage {
            get {
                return ResourceManager.GetString("General_Validation_ExcelPopupOpenMessage", resourceCulture);
            }
        }
        
        public static string General_Validation_ExcelProtectedWorksheet {
            get {
                return ResourceManager.GetString("General_Validation_ExcelProtectedWorksheet", resourceCulture);
            }
        }
        
        public static string General_Validation_FileNotFound {
            get {
                return ResourceManager.GetString("General_Validation_FileNotFound", resourceCulture);
            }
        }
        
        public static string General_Validation_HiddenWorkbook {
            get {
                return ResourceManager.GetString("General_Validation_HiddenWorkbook", resourceCulture);
            }
        }
        
        public static string General_Validation_InvalidLinkAnchors {
            get {
                return ResourceManager.GetString("General_Validation_InvalidLinkAnchors", resourceCulture);
            }
        }
        
        public static string General_Validation_LinkedObjectIsNotVisibleInDocument {
            get {
                return ResourceManager.GetString("General_Validation_LinkedObjectIsNotVisibleInDocument", resourceCulture);
            }
        }
        
        public static string General_Validation_LinkedObjectNotFound {
            get {
                return ResourceManager.GetString("General_Validation_LinkedObjectNotFound", resourceCulture);
            }
        }
        
        public static string General_Validation_LinkInUnsupportedOfficeVersion {
            get {
                return ResourceManager.GetString("General_Validation_LinkInUnsupportedOfficeVersion", resourceCulture);
            }
        }
        
        public static string General_Validation_LocalDiskNotFoundErrorMessage {
            get {
                return ResourceManager.GetString("General_Validation_LocalDiskNotFoundErrorMessage", resourceCulture);
            }
        }
        
        public static string General_Validation_NetworkConnectionErrorMessage {
            get {
                return ResourceManager.GetString("General_Validation_NetworkConnectionErrorMessage", resourceCulture);
            }
        }
        
        public static string General_Validation_ObjectNotFoundMessage {
            get {
                return ResourceManager.GetString("General_Validation_ObjectNotFoundMessage", resourceCulture);
            }
        }
        
        public static string General_Validation_PermissionRequiredMessage {
            get {
                return ResourceManager.GetString("General_Validation_PermissionRequiredMessage", resourceCulture);
            }
        }
        
        public static string General_Validation_PluginDisabled {
            get {
                return ResourceManager.GetString("General_Validation_PluginDisabled", resourceCulture);
            }
        }
        
        public static string General_Validation_SameNameAlreadyOpenMessage {
            get {
                return ResourceManager.GetString("General_Validation_SameNameAlreadyOpenMessage", resourceCulture);
            }
        }
        
        /// <summary>
        /// The trailing digit in General_Validation_ShapeNotFound2 is part of the key. Dropping it
        /// from the literal would look up a different resource name.
        /// </summary>
        public static string General_Validation_ShapeNotFound2 {
            get {
                return ResourceManager.GetString("General_Validation_ShapeNotFound2", resourceCulture);
            }
        }
        
        public static string General_Validation_SheetNotFoundMessage {
            get {
                return ResourceManager.GetString("General_Validation_SheetNotFoundMessage", resourceCulture);
            }
        }
        
        public static string General_Validation_UnknownLinkType {
            get {
                return ResourceManager.GetString("General_Validation_UnknownLinkType", resourceCulture);
            }
        }
        
        public static string General_Validation_UnsupportedChartType {
            get {
                return ResourceManager.GetString("General_Validation_UnsupportedChartType", resourceCulture);
            }
        }
        
        /// <summary>
        /// The product version number in this key is plain text within the literal. Nothing in this
        /// getter checks the running Office version.
        /// </summary>
        public static string General_Validation_UnsupportedLinkTypeInOffice2003 {
            get {
                return ResourceManager.GetString("General_Validation_UnsupportedLinkTypeInOffice2003", resourceCulture);
            }
        }
        
        public static string General_Validation_UnsupportedType {
            get {
                return ResourceManager.GetString("General_Validation_UnsupportedType", resourceCulture);
            }
        }
        
        /// <summary>
        /// The XXX in this key is kept exactly as written, since the lookup matches the full
        /// literal. The getter adds nothing to the text it returns.
        /// </summary>
        public static string General_Validation_XXXNotFoundMessage {
            get {
                return ResourceManager.GetString("General_Validation_XXXNotFoundMessage", resourceCulture);
            }
        }
        
        public static string GenericUndoError {
            get {
                return ResourceManager.GetString("GenericUndoError", resourceCulture);
            }
        }
        
        /// <summary>
        /// Short keys such as Groups, Hyperlinks, In, InlineShapes and Levels go through the same
        /// GetString call as the long ones. Their brevity does not change how they are looked up or
        /// cached, and here they are not cached at all.
        /// </summary>
        public static string Groups {
            get {
                return ResourceManager.GetString("Groups", resourceCulture);
            }
        }
        
        public static string HigherNumberOfNamedRangesDetectedWarning {
            get {
                return ResourceManager.GetString("HigherNumberOfNamedRangesDetectedWarning", resourceCulture);
            }
        }
        
        public static string HighlightMultipleSlideSelectionErrorMessage {
            get {
                return ResourceManager.GetString("HighlightMultipleSlideSelectionErrorMessage", resourceCulture);
            }
        }
        
        public static string HighlightWarningMessage {
            get {
                return ResourceManager.GetString("HighlightWarningMessage", resourceCulture);
            }
        }
        
        public static string Hyperlinks {
            get {
                return ResourceManager.GetString("Hyperlinks", resourceCulture);
            }
        }
        
        public static string Import_InvalidFile {
            get {
                return ResourceManager.GetString("Import_InvalidFile", resourceCulture);
            }
        }
        
        public static string ImportFileNotFound {
            get {
                return ResourceManager.GetString("ImportFileNotFound", resourceCulture);
            }
        }
        
        public static string ImportLatestAutobackup_Confirmation {
            get {
                return ResourceManager.GetString("ImportLatestAutobackup_Confirmation", resourceCulture);
            }
        }
        
        public static string In {
            get {
                return ResourceManager.GetString("In", resourceCulture);
            }
        }
        
        /// <summary>
        /// This key's name mentions an exception message, but the getter only returns text. It
        /// throws nothing itself, and any exception would have to be built by its caller.
        /// </summary>
        public static string IndexOutOfRangeExceptionMessage {
            get {
                return ResourceManager.GetString("IndexOutOfRangeExceptionMessage", resourceCulture);
            }
        }
        
        public static string InlineShapes {
            get {
                return ResourceManager.GetString("InlineShapes", resourceCulture);
            }
        }
        
        public static string InvalidObjectArrayFunctionOnlyValidForSingleCellValues {
            get {
                return ResourceManager.GetString("InvalidObjectArrayFunctionOnlyValidForSingleCellValues", resourceCulture);
            }
        }
        
        public static string IO_FileFinderUnableTofind {
            get {
                return ResourceManager.GetString("IO_FileFinderUnableTofind", resourceCulture);
            }
        }
        
        /// <summary>
        /// The IPC_ keys are looked up through the same resourceCulture as the user interface
        /// strings. Whatever culture that field holds also decides the language of these texts.
        /// </summary>
        public static string IPC_FormatParameter {
            get {
                return ResourceManager.GetString("IPC_FormatParameter", resourceCulture);
            }
        }
        
        public static string IPC_InvalidFormat {
            get {
                return ResourceManager.GetString("IPC_InvalidFormat", resourceCulture);
            }
        }
        
        public static string IPC_SizeLargerThanAllowed {
            get {
                return ResourceManager.GetString("IPC_SizeLargerThanAllowed", resourceCulture);
            }
        }
        
        public static string IPC_SynchronizedMemoryTimeOut {
            get {
                return ResourceManager.GetString("IPC_SynchronizedMemoryTimeOut", resourceCulture);
            }
        }
        
        public static string IsInvalid {
            get {
                return ResourceManager.GetString("IsInvalid", resourceCulture);
            }
        }
        
        /// <summary>
        /// The Formultiple casing in this key is taken verbatim. The resource entry must carry the
        /// same spelling for the lookup to match.
        /// </summary>
        public static string IsOnlyValidFormultipleColumns {
            get {
                return ResourceManager.GetString("IsOnlyValidFormultipleColumns", resourceCulture);
            }
        }
        
        /// <summary>
        /// The LaunchWebsites_ keys include a separate watermark entry. Each of the three is read
        /// on its own, with no shared base text.
        /// </summary>
        public static string LaunchWebsites_InvalidUrlErrorMessage {
            get {
                return ResourceManager.GetString("LaunchWebsites_InvalidUrlErrorMessage", resourceCulture);
            }
        }
        
        public static string LaunchWebsites_Website {
            get {
                return ResourceManager.GetString("LaunchWebsites_Website", resourceCulture);
            }
        }
        
        public static string LaunchWebsites_WebsiteWatermark {
            get {
                return ResourceManager.GetString("LaunchWebsites_WebsiteWatermark", resourceCulture);
            }
        }
        
        public static string LeaveEditModeError {
            get {
                return ResourceManager.GetString("LeaveEditModeError", resourceCulture);
            }
        }
        
        public static string Levels {
            get {
                return ResourceManager.GetString("Levels", resourceCulture);
            }
        }
        
        /// <summary>
        /// Begins the LIM_ChangeSource_ keys. Pairs ending in _Ppt and _Word, such as the
        /// open-source and same-destination-folder titles, are separate entries, and the caller
        /// picks the one for its host.
        /// </summary>
        public static string LIM_ChangeSource_BrowseButtonCaption {
            get {
                return ResourceManager.GetString("LIM_ChangeSource_BrowseButtonCaption", resourceCulture);
            }
        }
        
        public static string LIM_ChangeSource_BrowsedFileTitle {
            get {
                return ResourceManager.GetString("LIM_ChangeSource_BrowsedFileTitle", resourceCulture);
            }
        }
        
        public static string LIM_ChangeSource_CancelButtonCaption {
            get {
                return ResourceManager.GetString("LIM_ChangeSource_CancelButtonCaption", resourceCulture);
            }
        }
        
        public static string LIM_ChangeSource_DefaultMessage {
            get {
                return ResourceManager.GetString("LIM_ChangeSource_DefaultMessage", resourceCulture);
            }
        }
        
        public static string LIM_ChangeSource_FileNameColTitle {
            get {
                return ResourceManager.GetString("LIM_ChangeSource_FileNameColTitle", resourceCulture);
            }
        }
        
        public static string LIM_ChangeSource_FileOpenIndicator {
            get {
                return ResourceManager.GetString("LIM_ChangeSource_FileOpenIndicator", resourceCulture);
            }
        }
        
        public static string LIM_ChangeSource_FolderColTitle {
            get {
                return ResourceManager.GetString("LIM_ChangeSource_FolderColTitle", resourceCulture);
            }
        }
        
        public static string LIM_ChangeSource_LastModifyColTitle {
            get {
                return ResourceManager.GetString("LIM_ChangeSource_LastModifyColTitle", resourceCulture);
            }
        }
        
        public static string LIM_ChangeSource_NewSourceSectionTitle {
            get {
                return ResourceManager.GetString("LIM_ChangeSource_NewSourceSectionTitle", resourceCulture);
            }
        }
        
        public static string LIM_ChangeSource_OldSourceSectionTitle {
            get {
                return ResourceManager.GetString("LIM_ChangeSource_OldSourceSectionTitle", resourceCulture);
            }
        }
        
        public static string LIM_ChangeSource_OpenSourceTitle_Ppt {
            get {
                return ResourceManager.GetString("LIM_ChangeSource_OpenSourceTitle_Ppt", resourceCulture);
            }
        }
        
        public static string LIM_ChangeSource_OpenSourceTitle_Word {
            get {
                return ResourceManager.GetString("LIM_ChangeSource_OpenSourceTitle_Word", resourceCulture);
            }
        }
        
        /// <summary>
        /// The three LIM_ChangeSource_Partial_Grid keys are separate lookups. Each read fetches
        /// only one label, so filling several labels costs one GetString call per property read.
        /// </summary>
        public static string LIM_ChangeSource_Partial_GridColumnLinkName {
            get {
                return ResourceManager.GetString("LIM_ChangeSource_Partial_GridColumnLinkName", resourceCulture);
            }
        }
        
        public static string LIM_ChangeSource_Partial_GridSlideLocation {
            get {
                return ResourceManager.GetString("LIM_ChangeSource_Partial_GridSlideLocation", resourceCulture);
            }
        }
        
        public static string LIM_ChangeSource_Partial_GridStatus {
            get {
                return ResourceManager.GetString("LIM_ChangeSource_Partial_GridStatus", resourceCulture);
            }
        }
        
        public static string LIM_ChangeSource_PartialErrorOccuredLabel {
            get {
                return ResourceManager.GetString("LIM_ChangeSource_PartialErrorOccuredLabel", resourceCulture);
            }
        }
        
        public static string LIM_ChangeSource_PartialTitle {
            get {
                return ResourceManager.GetString("LIM_ChangeSource_PartialTitle", resourceCulture);
            }
        }
        
        /// <summary>
        /// The link count named in this key is not inserted here. The getter returns the stored
        /// text, and any count must be added by the caller.
        /// </summary>
        public static string LIM_ChangeSource_PartialUpdateMessageWithLinkCount {
            get {
                return ResourceManager.GetString("LIM_ChangeSource_PartialUpdateMessageWithLinkCount", resourceCulture);
            }
        }
        
        public static string LIM_ChangeSource_SameDestFolderTitle_Ppt {
            get {
                return ResourceManager.GetString("LIM_ChangeSource_SameDestFolderTitle_Ppt", resourceCulture);
            }
        }
        
        public static string LIM_ChangeSource_SameDestFolderTitle_Word {
            get {
                return ResourceManager.GetString("LIM_ChangeSource_SameDestFolderTitle_Word", resourceCulture);
            }
        }
        
        public static string LIM_ChangeSource_SameSourceDoNotAskPrompt {
            get {
                return ResourceManager.GetString("LIM_ChangeSource_SameSourceDoNotAskPrompt", resourceCulture);
            }
        }
        
        public static string LIM_ChangeSource_SameSourceFolderTitle {
            get {
                return ResourceManager.GetString("LIM_ChangeSource_SameSourceFolderTitle", resourceCulture);
            }
        }
        
        public static string LIM_ChangeSource_UpdateButtonCaption {
            get {
                return ResourceManager.GetString("LIM_ChangeSource_UpdateButtonCaption", resourceCulture);
            }
        }
        
        public static string LIM_ChangeSource_WindowTitle {
            get {
                return ResourceManager.GetString("LIM_ChangeSource_WindowTitle", resourceCulture);
            }
        }
        
        public static string LIM_ChangeSource_YesAcceptChanges {
            get {
                return ResourceManager.GetString("LIM_ChangeSource_YesAcceptChanges", resourceCulture);
            }
        }
        
        /// <summary>
        /// LIM_ChangeSourceMultipleSourceFileCaption and LIM_ChangeSourceMultipleSourceFilesTitle
        /// have no underscore after ChangeSource, unlike the keys above them. They differ in
        /// singular and plural form, and each literal must match its own entry exactly.
        /// </summary>
        public static string LIM_ChangeSourceMultipleSourceFileCaption {
            get {
                return ResourceManager.GetString("LIM_ChangeSourceMultipleSourceFileCaption", resourceCulture);
            }
        }
        
        public static string LIM_ChangeSourceMultipleSourceFilesTitle {
            get {
                return ResourceManager.GetString("LIM_ChangeSourceMultipleSourceFilesTitle", resourceCulture);
            }
        }
        
        public static string LIM_HighlightLinks_Button_Caption {
            get {
                return ResourceManager.GetString("LIM_HighlightLinks_Button_Caption", resourceCulture);
            }
        }
        
        public static string LIM_HighlightLinks_FailedToHighlight {
            get {
                return ResourceManager.GetString("LIM_HighlightLinks_FailedToHighlight", resourceCulture);
            }
        }
        
        public static string LIM_NewVersionsDetected_WindowTitle {
            get {
                return ResourceManager.GetString("LIM_NewVersionsDetected_WindowTitle", resourceCulture);
            }
        }
        
        public static string LIM_Scenarios_No_Scenarios {
            get {
                return ResourceManager.GetString("LIM_Scenarios_No_Scenarios", resourceCulture);
            }
        }
        
        public static string LIM_Scenarios_Set_All_Scenarios {
            get {
                return ResourceManager.GetString("LIM_Scenarios_Set_All_Scenarios", resourceCulture);
            }
        }
        
        /// <summary>
        /// The LIM result keys without an underscore after LIM are written as they stand, including
        /// the spelling Succes. The lookup depends on the literal, not on a corrected form.
        /// </summary>
        public static string LIMAllLinksSuccesUpdateResult {
            get {
                return ResourceManager.GetString("LIMAllLinksSuccesUpdateResult", resourceCulture);
            }
        }
        
        public static string LIMAllLinksSuccesValidateResult {
            get {
                return ResourceManager.GetString("LIMAllLinksSuccesValidateResult", resourceCulture);
            }
        }
        
        public static string LIMGlobalErrorResult {
            get {
                return ResourceManager.GetString("LIMGlobalErrorResult", resourceCulture);
            }
        }
        
        public static string LIMSuccessResult {
            get {
                return ResourceManager.GetString("LIMSuccessResult", resourceCulture);
            }
        }
        
        /// <summary>
        /// Begins the plain Linking_ keys. Linking_IndividualLinkError and
        /// Linking_IndividualLinkErrors, like Linking_ItemLinked and Linking_ItemsLinked, are
        /// separate singular and plural entries, and choosing between them by count is left to the
        /// caller.
        /// </summary>
        public static string Linking_ApplyScenarioWkShtHidden_ErrMsg {
            get {
                return ResourceManager.GetString("Linking_ApplyScenarioWkShtHidden_ErrMsg", resourceCulture);
            }
        }
        
        public static string Linking_ChangeSource {
            get {
                return ResourceManager.GetString("Linking_ChangeSource", resourceCulture);
            }
        }
        
        public static string Linking_Close {
            get {
                return ResourceManager.GetString("Linking_Close", resourceCulture);
            }
        }
        
        public static string Linking_Error {
            get {
                return ResourceManager.GetString("Linking_Error", resourceCulture);
            }
        }
        
        public static string Linking_ExcelDialogOpen_ErrMsg {
            get {
                return ResourceManager.GetString("Linking_ExcelDialogOpen_ErrMsg", resourceCulture);
            }
        }
        
        public static string Linking_GoToSourceSlideHidden_ErrMsg {
            get {
                return ResourceManager.GetString("Linking_GoToSourceSlideHidden_ErrMsg", resourceCulture);
            }
        }
        
        public static string Linking_IndividualLinkError {
            get {
                return ResourceManager.GetString("Linking_IndividualLinkError", resourceCulture);
            }
        }
        
        public static string Linking_IndividualLinkErrors {
            get {
                return ResourceManager.GetString("Linking_IndividualLinkErrors", resourceCulture);
            }
        }
        
        public static string Linking_IndividualLinkResult {
            get {
                return ResourceManager.GetString("Linking_IndividualLinkResult", resourceCulture);
            }
        }
        
        public static string Linking_IndividualLinkResults {
            get {
                return ResourceManager.GetString("Linking_IndividualLinkResults", resourceCulture);
            }
        }
        
        public static string Linking_InvalidLinkSource_ErrMsg {
            get {
                return ResourceManager.GetString("Linking_InvalidLinkSource_ErrMsg", resourceCulture);
            }
        }
        
        public static string Linking_ItemLinked {
            get {
                return ResourceManager.GetString("Linking_ItemLinked", resourceCulture);
            }
        }
        
        public static string Linking_ItemsLinked {
            get {
                return ResourceManager.GetString("Linking_ItemsLinked", resourceCulture);
            }
        }
        
        public static string Linking_LastUpdated {
            get {
                return ResourceManager.GetString("Linking_LastUpdated", resourceCulture);
            }
        }
        
        public static string Linking_Link {
            get {
                return ResourceManager.GetString("Linking_Link", resourceCulture);
            }
        }
        
        public static string Linking_LinkedItemManager {
            get {
                return ResourceManager.GetString("Linking_LinkedItemManager", resourceCulture);
            }
        }
        
        public static string Linking_LinkedSlides {
            get {
                return ResourceManager.GetString("Linking_LinkedSlides", resourceCulture);
            }
        }
        
        public static string Linking_LinkName {
            get {
                return ResourceManager.GetString("Linking_LinkName", resourceCulture);
            }
        }
        
        /// <summary>
        /// Linking_LinkObject_Not_Found splits Not_Found with an underscore, unlike the other
        /// not-found keys. The literal must match that form for the lookup to succeed.
        /// </summary>
        public static string Linking_LinkObject_Not_Found {
            get {
                return ResourceManager.GetString("Linking_LinkObject_Not_Found", resourceCulture);
            }
        }
        
        public static string Linking_Links {
            get {
                return ResourceManager.GetString("Linking_Links", resourceCulture);
            }
        }
        
        /// <summary>
        /// The last entry follows the same pattern as every other getter in this class: a fresh
        /// ResourceManager.GetString lookup on each read, keyed by a literal equal to the property
        /// name.
        /// </summary>
        public static string Linking_NoAvailableLinks {
            get {
                return ResourceManager.GetString("Linking_NoAvailableLinks", resourceCulture);
            }
        }
    }
}
