/*
 * Exposes localized text as static, read-only string properties, each of which asks
 * ResourceManager for the entry whose key is the property's own name, in the culture held by
 * resourceCulture. Both members are read at every access, so assigning resourceCulture changes
 * what every later read returns, while nothing fetched earlier changes. No value is cached and no
 * result is checked: each read is a fresh lookup whose result goes straight back to the caller.
 * Warning 1591, the C# notice for public members without XML documentation comments, is turned off
 * for these members and restored after the class.
 */
#pragma warning disable 1591

namespace MITEZA.Localization {
    public partial class ResourceStrings {
        
        /// <summary>
        /// Each property has only a getter, and it reads the static ResourceManager and
        /// resourceCulture members at the moment of the call. Callers therefore cannot set text
        /// through these members, and every caller in the process shares one culture setting.
        /// </summary>
        public static string Excel_OfficeToolsManager_NativeExcelQuickSelectUpDesc {
            get {
                // The key literal equals the property name character for character. It is a plain
                // string, so renaming the property leaves the key untouched and renaming the
                // resource entry leaves the literal untouched. The compiler checks neither, so
                // both must change together.
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelQuickSelectUpDesc", resourceCulture);
            }
        }
        
        /// <summary>
        /// Many entries come as a pair: a base key, and the same key with a Desc suffix, as with
        /// RecheckCalcWorkbooks and RecheckCalcWorkbooksDesc here. The pairing exists only in the
        /// names. Nothing in this class ties one to the other, so either can be fetched, moved or
        /// dropped alone.
        /// </summary>
        public static string Excel_OfficeToolsManager_NativeExcelRecheckCalcWorkbooks {
            get {
                // Nothing is cached here, so each read performs a fresh lookup. A caller that
                // stores the returned string keeps the text of the culture in force at that
                // moment, even after resourceCulture later changes.
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelRecheckCalcWorkbooks", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelRecheckCalcWorkbooksDesc {
            get {
                // The value from GetString is returned with no null check or fallback text.
                // Whatever the lookup yields for an absent key reaches the caller unchanged and
                // must be handled there.
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelRecheckCalcWorkbooksDesc", resourceCulture);
            }
        }
        
        /// <summary>
        /// Redo and Undo sit far apart because members are laid out in ordinal key order rather
        /// than by topic. To find a related entry, search by name rather than by neighbourhood.
        /// </summary>
        public static string Excel_OfficeToolsManager_NativeExcelRedo {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelRedo", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelRedoDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelRedoDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelRemoveBorders {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelRemoveBorders", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelRemoveBordersDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelRemoveBordersDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelReplace {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelReplace", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelReplaceDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelReplaceDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelSaveFile {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelSaveFile", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelSaveFileDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelSaveFileDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelSelectAll {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelSelectAll", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelSelectAllDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelSelectAllDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelSelectColumn {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelSelectColumn", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelSelectColumnDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelSelectColumnDesc", resourceCulture);
            }
        }
        
        /// <summary>
        /// SelectCurrentAndNextSheet and SelectCurrentAndPrevSheet differ only in Next and Prev.
        /// Swapping those words in a literal still returns text without any error, just the other
        /// direction's text.
        /// </summary>
        public static string Excel_OfficeToolsManager_NativeExcelSelectCurrentAndNextSheet {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelSelectCurrentAndNextSheet", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelSelectCurrentAndPrevSheet {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelSelectCurrentAndPrevSheet", resourceCulture);
            }
        }
        
        /// <summary>
        /// The Desc keys for the two sheet-selection entries drop the word And:
        /// SelectCurrentNextSheetDesc, not SelectCurrentAndNextSheetDesc. A key built by appending
        /// Desc to the base name would not find this entry.
        /// </summary>
        public static string Excel_OfficeToolsManager_NativeExcelSelectCurrentNextSheetDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelSelectCurrentNextSheetDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelSelectCurrentPrevSheetDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelSelectCurrentPrevSheetDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelSelectRow {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelSelectRow", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelSelectRowDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelSelectRowDesc", resourceCulture);
            }
        }
        
        /// <summary>
        /// SelectToA1 sorts before SelectToColA because, at the first differing character, A
        /// precedes C in ordinal comparison. That same rule decides where new members go throughout
        /// the class.
        /// </summary>
        public static string Excel_OfficeToolsManager_NativeExcelSelectToA1 {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelSelectToA1", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelSelectToA1Desc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelSelectToA1Desc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelSelectToColA {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelSelectToColA", resourceCulture);
            }
        }
        
        /// <summary>
        /// This Desc key ends in ColaDesc with a lowercase a, while its base key ends in ColA.
        /// Unless the lookup ignores case, this literal finds its entry only with this exact
        /// casing, so keep it as written in both places.
        /// </summary>
        public static string Excel_OfficeToolsManager_NativeExcelSelectToColaDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelSelectToColaDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelShowControl {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelShowControl", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelShowControlDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelShowControlDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelShowDeleteCells {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelShowDeleteCells", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelShowDeleteCellsDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelShowDeleteCellsDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelShowFormatCells {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelShowFormatCells", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelShowFormatCellsDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelShowFormatCellsDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelShowHideOutlineSymbols {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelShowHideOutlineSymbols", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelShowHideOutlineSymbolsDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelShowHideOutlineSymbolsDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelShowHideRibbon {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelShowHideRibbon", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelShowHideRibbonDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelShowHideRibbonDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelShowInsertCells {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelShowInsertCells", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelShowInsertCellsDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelShowInsertCellsDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelShowNameManager {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelShowNameManager", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelShowNameManagerDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelShowNameManagerDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelShowRightClick {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelShowRightClick", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelShowRightClickDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelShowRightClickDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelStrikethrough {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelStrikethrough", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelStrikethroughDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelStrikethroughDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelToggleCellFormula {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelToggleCellFormula", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelToggleCellFormulaDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelToggleCellFormulaDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelToggleFullScreen {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelToggleFullScreen", resourceCulture);
            }
        }
        
        /// <summary>
        /// A helper that builds a Desc key by appending Desc to ToggleFullScreen would miss this
        /// entry, whose key reads TogglefullscreenDesc with lowercase f and s. The literal here is
        /// the spelling that has to match.
        /// </summary>
        public static string Excel_OfficeToolsManager_NativeExcelTogglefullscreenDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelTogglefullscreenDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelUnderline {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelUnderline", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelUnderlineDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelUnderlineDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelUndo {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelUndo", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelUndoDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelUndoDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelUngroupRowsColumns {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelUngroupRowsColumns", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelUngroupRowsColumnsDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelUngroupRowsColumnsDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelUnhideColumns {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelUnhideColumns", resourceCulture);
            }
        }
        
        /// <summary>
        /// UnhidecolumnsDesc uses a lowercase c and sorts after NativeExcelUnhideColumns. At the
        /// first differing character, uppercase C (67) precedes lowercase c (99) in ordinal order.
        /// </summary>
        public static string Excel_OfficeToolsManager_NativeExcelUnhidecolumnsDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelUnhidecolumnsDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NativeExcelUnhideRows {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelUnhideRows", resourceCulture);
            }
        }
        
        /// <summary>
        /// UnhiderowsDesc likewise lowercases the r of its base key NativeExcelUnhideRows. The same
        /// casing caution applies when the entry is edited.
        /// </summary>
        public static string Excel_OfficeToolsManager_NativeExcelUnhiderowsDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NativeExcelUnhiderowsDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NumberCycle {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NumberCycle", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NumberCycleDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NumberCycleDesc", resourceCulture);
            }
        }
        
        /// <summary>
        /// NumberCycle carries three keys: base, Desc and ShortDesc, with ShortDesc sorting last
        /// because D precedes S. It is the only ShortDesc key among these members, so code that
        /// assumes exactly two keys per feature does not hold here.
        /// </summary>
        public static string Excel_OfficeToolsManager_NumberCycleShortDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NumberCycleShortDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NumberToggle {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NumberToggle", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_NumberToggleDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_NumberToggleDesc", resourceCulture);
            }
        }
        
        /// <summary>
        /// This PasteCellReferences pair is separate from the Excel_PasteCellReferences_* keys
        /// further down, which carry no OfficeToolsManager segment.
        /// </summary>
        public static string Excel_OfficeToolsManager_PasteCellReferences {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_PasteCellReferences", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_PasteCellReferencesDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_PasteCellReferencesDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_PasteExactFormulas {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_PasteExactFormulas", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_PasteExactFormulasDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_PasteExactFormulasDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_PasteFormulasAndColumnWidth {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_PasteFormulasAndColumnWidth", resourceCulture);
            }
        }
        
        /// <summary>
        /// The base key reads PasteFormulasAndColumnWidth, while its Desc key reads
        /// PasteFormulasWithColumnwidthsDesc, plural and with a lowercase w. The two share only the
        /// PasteFormulas stem, so they are matched by convention alone. The values pair below
        /// follows the same split.
        /// </summary>
        public static string Excel_OfficeToolsManager_PasteFormulasWithColumnwidthsDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_PasteFormulasWithColumnwidthsDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_PasteRangeProperties {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_PasteRangeProperties", resourceCulture);
            }
        }
        
        /// <summary>
        /// This Desc key is joined by an underscore, PasteRangeProperties_Desc. It still sorts
        /// directly after its base key, because the shorter base string is a prefix of it.
        /// </summary>
        public static string Excel_OfficeToolsManager_PasteRangeProperties_Desc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_PasteRangeProperties_Desc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_PasteValueAndNumberFormat {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_PasteValueAndNumberFormat", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_PasteValueAndNumberFormatDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_PasteValueAndNumberFormatDesc", resourceCulture);
            }
        }
        
        /// <summary>
        /// PasteValueAndNumberFormat, with a singular Value, precedes PasteValuesAndColumnWidth. At
        /// the first differing character, A (65) sorts ahead of s (115).
        /// </summary>
        public static string Excel_OfficeToolsManager_PasteValuesAndColumnWidth {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_PasteValuesAndColumnWidth", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_PasteValuesWithColumnwidthsDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_PasteValuesWithColumnwidthsDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_PercentCycle {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_PercentCycle", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_PercentCycleDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_PercentCycleDesc", resourceCulture);
            }
        }
        
        /// <summary>
        /// RefreshChartCaption is the only base key here with a Caption suffix. Its partner is
        /// RefreshChartDesc, not RefreshChartCaptionDesc.
        /// </summary>
        public static string Excel_OfficeToolsManager_RefreshChartCaption {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_RefreshChartCaption", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_RefreshChartDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_RefreshChartDesc", resourceCulture);
            }
        }
        
        /// <summary>
        /// The three Melmefen keys differ only in the scope word: Selection, Workbook or Worksheet.
        /// Putting the wrong scope word in a literal fetches another scope's text without any
        /// error.
        /// </summary>
        public static string Excel_OfficeToolsManager_RefreshMelmefenSelection {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_RefreshMelmefenSelection", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_RefreshMelmefenSelectionDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_RefreshMelmefenSelectionDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_RefreshMelmefenWorkbook {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_RefreshMelmefenWorkbook", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_RefreshMelmefenWorkbookDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_RefreshMelmefenWorkbookDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_RefreshMelmefenWorksheet {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_RefreshMelmefenWorksheet", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_RefreshMelmefenWorksheetDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_RefreshMelmefenWorksheetDesc", resourceCulture);
            }
        }
        
        /// <summary>
        /// RefreshSelectedSheet and RefreshSelection have no Melmefen segment and are keys of their
        /// own. SelectedSheet sorts before Selection because e precedes i at the first differing
        /// character.
        /// </summary>
        public static string Excel_OfficeToolsManager_RefreshSelectedSheet {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_RefreshSelectedSheet", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_RefreshSelectedSheetDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_RefreshSelectedSheetDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_RefreshSelection {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_RefreshSelection", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_RefreshSelectionDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_RefreshSelectionDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_RefreshTrace {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_RefreshTrace", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_RefreshTraceDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_RefreshTraceDesc", resourceCulture);
            }
        }
        
        /// <summary>
        /// RefreshWorkBook has a capital B, while its Desc key RefreshWorkbookDesc has a lowercase
        /// b. Ordinal order puts the capital first, since B is 66 and b is 98.
        /// </summary>
        public static string Excel_OfficeToolsManager_RefreshWorkBook {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_RefreshWorkBook", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_RefreshWorkbookDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_RefreshWorkbookDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_RowHeightCycle {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_RowHeightCycle", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_RowHeightCycleDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_RowHeightCycleDesc", resourceCulture);
            }
        }
        
        /// <summary>
        /// The SendExcelTo keys have no Desc twin of their own. Their descriptions sit under
        /// differently shaped keys, SendToPptAsLinked...Desc and SendToWdAsLinked...Desc, and both
        /// PPT and Ppt casings occur.
        /// </summary>
        public static string Excel_OfficeToolsManager_SendExcelToPPTAsChart {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_SendExcelToPPTAsChart", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_SendExcelToPPTAsPicture {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_SendExcelToPPTAsPicture", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_SendExcelToPPTAsTable {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_SendExcelToPPTAsTable", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_SendExcelToPPTAsText {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_SendExcelToPPTAsText", resourceCulture);
            }
        }
        
        /// <summary>
        /// There are four PPT targets (Chart, Picture, Table, Text) and three Wd targets (Picture,
        /// Table, Text). The Linked Desc keys below mirror the same counts.
        /// </summary>
        public static string Excel_OfficeToolsManager_SendExcelToWdAsPicture {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_SendExcelToWdAsPicture", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_SendExcelToWdAsTable {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_SendExcelToWdAsTable", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_SendExcelToWdAsText {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_SendExcelToWdAsText", resourceCulture);
            }
        }
        
        /// <summary>
        /// Each caption and its description are joined only by the target words they share. For
        /// example, SendExcelToPPTAsChart pairs with SendToPptAsLinkedChartDesc.
        /// </summary>
        public static string Excel_OfficeToolsManager_SendToPptAsLinkedChartDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_SendToPptAsLinkedChartDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_SendToPptAsLinkedPictureDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_SendToPptAsLinkedPictureDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_SendToPptAsLinkedTableDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_SendToPptAsLinkedTableDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_SendToPptAsLinkedTextDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_SendToPptAsLinkedTextDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_SendToWdAsLinkedPictureDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_SendToWdAsLinkedPictureDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_SendToWdAsLinkedTableDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_SendToWdAsLinkedTableDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_SendToWdAsLinkedTextDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_SendToWdAsLinkedTextDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_SetPrintArea {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_SetPrintArea", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_SetPrintAreaDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_SetPrintAreaDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_ShiftDecimalLeft {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_ShiftDecimalLeft", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_ShiftDecimalLeftDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_ShiftDecimalLeftDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_ShiftDecimalRight {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_ShiftDecimalRight", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_ShiftDecimalRightDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_ShiftDecimalRightDesc", resourceCulture);
            }
        }
        
        /// <summary>
        /// ShowTraceDependentArrowsDesc stands before its base key ShowTraceDependentsArrows. The
        /// base adds an s after Dependent, and at that position A (65) sorts ahead of s (115).
        /// Because of that s, neither name can be built from the other.
        /// </summary>
        public static string Excel_OfficeToolsManager_ShowTraceDependentArrowsDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_ShowTraceDependentArrowsDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_ShowTraceDependentsArrows {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_ShowTraceDependentsArrows", resourceCulture);
            }
        }
        
        /// <summary>
        /// The precedent pair, by contrast, uses the same stem, ShowTracePrecedentArrows, in both
        /// keys.
        /// </summary>
        public static string Excel_OfficeToolsManager_ShowTracePrecedentArrows {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_ShowTracePrecedentArrows", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_ShowTracePrecedentArrowsDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_ShowTracePrecedentArrowsDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_SumBorderCycle {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_SumBorderCycle", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_SumBorderCycleDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_SumBorderCycleDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_ToggleGridlines {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_ToggleGridlines", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_ToggleGridlinesDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_ToggleGridlinesDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_TogglePageBreaks {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_TogglePageBreaks", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_TogglePageBreaksDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_TogglePageBreaksDesc", resourceCulture);
            }
        }
        
        /// <summary>
        /// UnderlineCycle sorts ahead of UnhideColumn because, at the third letter, d precedes h.
        /// </summary>
        public static string Excel_OfficeToolsManager_UnderlineCycle {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_UnderlineCycle", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_UnderlineCycleDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_UnderlineCycleDesc", resourceCulture);
            }
        }
        
        /// <summary>
        /// UnhideColumn and UnhideRow are singular and lack the NativeExcel segment. They are
        /// therefore distinct from NativeExcelUnhideColumns and NativeExcelUnhideRows above, and
        /// each resolves to its own entry.
        /// </summary>
        public static string Excel_OfficeToolsManager_UnhideColumn {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_UnhideColumn", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_UnhideColumnDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_UnhideColumnDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_UnhideRow {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_UnhideRow", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_UnhideRowDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_UnhideRowDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_VerticalAlignmentCycle {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_VerticalAlignmentCycle", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_VerticalAlignmentCycleDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_VerticalAlignmentCycleDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_WrapText {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_WrapText", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_WrapTextDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_WrapTextDesc", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_YearCycle {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_YearCycle", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_YearCycleDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_YearCycleDesc", resourceCulture);
            }
        }
        
        /// <summary>
        /// ZoomCycle closes the OfficeToolsManager group. The Excel_PasteCellReferences keys follow
        /// it because O precedes P.
        /// </summary>
        public static string Excel_OfficeToolsManager_ZoomCycle {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_ZoomCycle", resourceCulture);
            }
        }
        
        public static string Excel_OfficeToolsManager_ZoomCycleDesc {
            get {
                return ResourceManager.GetString("Excel_OfficeToolsManager_ZoomCycleDesc", resourceCulture);
            }
        }
        
        /// <summary>
        /// These five keys drop the OfficeToolsManager segment and name a condition after the
        /// feature, with underscores between words, such as Book_Is_Protected or Target_Not_Chosen.
        /// Among themselves they sort by that condition: Book, Copy, Sheet, Target, Workbook.
        /// </summary>
        public static string Excel_PasteCellReferences_Book_Is_Protected {
            get {
                return ResourceManager.GetString("Excel_PasteCellReferences_Book_Is_Protected", resourceCulture);
            }
        }
        
        public static string Excel_PasteCellReferences_Copy_Not_Issued {
            get {
                return ResourceManager.GetString("Excel_PasteCellReferences_Copy_Not_Issued", resourceCulture);
            }
        }
        
        public static string Excel_PasteCellReferences_Sheet_Is_Protected {
            get {
                return ResourceManager.GetString("Excel_PasteCellReferences_Sheet_Is_Protected", resourceCulture);
            }
        }
        
        public static string Excel_PasteCellReferences_Target_Not_Chosen {
            get {
                return ResourceManager.GetString("Excel_PasteCellReferences_Target_Not_Chosen", resourceCulture);
            }
        }
        
        public static string Excel_PasteCellReferences_Workbook_Not_Saved {
            get {
                return ResourceManager.GetString("Excel_PasteCellReferences_Workbook_Not_Saved", resourceCulture);
            }
        }
        
        /// <summary>
        /// This key has the same Book_Is_Protected suffix as the first PasteCellReferences key, but
        /// under PasteExactFormulas. The two are separate entries, so changing one text leaves the
        /// other as it was.
        /// </summary>
        public static string Excel_PasteExactFormulas_Book_Is_Protected {
            get {
                return ResourceManager.GetString("Excel_PasteExactFormulas_Book_Is_Protected", resourceCulture);
            }
        }
    }
}

#pragma warning restore 1591
