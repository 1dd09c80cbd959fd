/*
 * Two lookup tables for native spreadsheet commands. The first gives readable member names to
 * built-in control identifier strings of the kind the Office ribbon's idMso attribute takes. The
 * second is a set of integer command numbers. The identifiers are static readonly strings rather
 * than consts, so they are read at run time. The set supports fast membership checks, and every
 * number in it is below DynamicCommanIdHelper.DYNAMIC_ID_START, so IsStaticId treats each one as a
 * fixed number.
 */
using System.Collections.Generic;

namespace FENDALIO.Interfaces
{
    /// <summary>
    /// Member names describe the action rather than copy the identifier. For example,
    /// NativeExcelCopyDown holds FillDown, NativeExcelInsertSumFormula holds AutoSum, and
    /// NativeExcelRecheckCalcWorkbooks holds CalculateNow, while NativeExcelCalculateAllWorkbooks
    /// holds CalculateFull.
    /// </summary>
    public static class ExcelidMso
    {
        // AddIn:  Natives
        public static readonly string NativeExcelCloseWindow = "FileClose";
        public static readonly string NativeExcelBold = "Bold";
        public static readonly string NativeExcelCalculateAllWorkbooks = "CalculateFull";
        public static readonly string NativeExcelCopyDown = "FillDown";
        public static readonly string NativeExcelCopyRight = "FillRight";
        public static readonly string NativeExcelFontSizeDecrease = "FontSizeDecrease";
        public static readonly string NativeExcelFontSizeIncrease = "FontSizeIncrease";
        public static readonly string NativeExcelGoTo = "GoTo";
        public static readonly string NativeExcelGroupRowsColumns = "OutlineGroup";
        public static readonly string NativeExcelInsertSumFormula = "AutoSum";
        public static readonly string NativeExcelItalics = "Italic";
        public static readonly string NativeExcelNewFile = "FileNewDefault";
        public static readonly string NativeExcelOpenFile = "FileOpen";
        public static readonly string NativeExcelPasteSpecial = "PasteSpecialDialog";
        public static readonly string NativeExcelRecheckCalcWorkbooks = "CalculateNow";
        public static readonly string NativeExcelRemoveBorders = "BorderNone";
        public static readonly string NativeExcelReplace = "ReplaceDialog";
        public static readonly string NativeExcelShowDeleteCells = "CellsDelete";
        public static readonly string NativeExcelShowInsertCells = "CellInsertDialog";
        public static readonly string NativeExcelShowNameManager = "NameManager";
        public static readonly string NativeExcelShowHideOutlineSymbols = "OutlineSymbolsShowHide";
        public static readonly string NativeExcelToggleCellFormula = "ShowFormulas";
        public static readonly string NativeExcelUnderline = "Underline";
        public static readonly string NativeExcelUngroupRowsColumns = "OutlineUngroup";
        public static readonly string NativeExcelBorderOutline = "BorderOutside";
        public static readonly string NativeExcelCreateDataTable = "TableInsertExcel";
        public static readonly string NativeExcelHideColumns = "ColumnsHide";
        public static readonly string NativeExcelHideRows = "RowsHide";
        public static readonly string NativeExcelInsertHyperLink = "HyperlinkInsert";
        public static readonly string NativeExcelInsertLinkGallery = "InsertLinkGallery";
        public static readonly string NativeExcelStrikethrough = "Strikethrough";
        public static readonly string NativeExcelToggleFullScreen = "ViewFullScreenView";
        public static readonly string NativeExcelUnhideColumns = "ColumnsUnhide";
        public static readonly string NativeExcelUnhideRows = "RowsUnhide";
        public static readonly string NativePasteWithColumnWidths = "PasteWithColumnWidths";
        public static readonly string NativePasteFormulas = "PasteFormulas";
        /// <summary>
        /// Named without the Native prefix that most neighbours carry, so a search by that prefix
        /// will not find it.
        /// </summary>
        public static readonly string PasteValuesAndNumberFormatting = "PasteValuesAndNumberFormatting";
        public static readonly string NativePasteValues = "PasteValues";
        public static readonly string NativePasteFormatting = "PasteFormatting";
        public static readonly string NativePasteNoBorders = "PasteNoBorders";
        public static readonly string NativeExcelPasteAsPicture = "PasteAsPicture";
        public static readonly string NativeExcelPasteAsLinkedPicture = "PastePictureLink";
        public static readonly string NativeExcelWrapText = "WrapText";
        public static readonly string NativeSetPrintArea = "PrintAreaSetPrintArea";
    }

    public static class UnprotectedNativeExcelQuickKeys
    {
        /// <summary>
        /// Only membership matters here: the order of the listed numbers has no effect, and a
        /// repeated number would be stored once. The field reference is readonly, but the set's
        /// contents can still be changed through Add or Remove.
        /// </summary>
        public static readonly HashSet<int> CommandIds = new HashSet<int>()
        {
            76, 179, 182, 77, 83, 84, 185, 186, 88, 89,
            187, 188, 190, 101, 154, 108, 112, 116, 120, 129,
            131, 132, 135, 144, 146, 147, 149, 191, 151, 192,
            155, 153, 194, 195, 243, 258, 81, 136
        };
    }
}
