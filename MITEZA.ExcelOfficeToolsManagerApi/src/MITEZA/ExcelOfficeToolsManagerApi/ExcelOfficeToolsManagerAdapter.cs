/*
 * Supplies the Excel side of the shared shortcut and tools manager. The base class reads
 * per-command tables from it: captions, category bit flags, long and short descriptions, commands
 * with settings, recommended ids and the filter list, each rebuilt as a new collection on every
 * read. Settings are not held here: the properties read and write the process-wide CoreSettings
 * singleton, and key and cycle data go to the ExcelQuickKeyManager and ExcelMiCycleManager
 * singletons. Cycle reads and writes first remap the three auto-colour command names to one shared
 * key. Only the theme-colour export touches the host application, and it returns JSON or an empty
 * string.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using Newtonsoft.Json;
using MITEZA.ExcelFormatting;
using FENDALIO.ExcelWrappers;
using FENDALIO.Interfaces;
using FENDALIO.Logging;
using FENDALIO.Notification;
using FENDALIO.Notification.ToastNotification;
using FENDALIO.OfficeWrappers;
using FENDALIO.Settings;
using FENDALIO.Utilities;
using MITEZA.Localization;
using MITEZA.Notification;
using MITEZA.OfficeAutomation;
using MITEZA.OfficeToolsManagerApi;
using MITEZA.OfficeUi.Utilities;
using MITEZA.OfficeWrappers;
using MITEZA.Utilities;
using MITEZA.Settings.QuickKeySettings;
using MITEZA.UiOfficeComBridge;

namespace MITEZA.ExcelOfficeToolsManagerApi
{
    /// <summary>
    /// Excel adapter for the shortcut and tools manager. It supplies the caption, category and
    /// description tables for each command, and it reads and writes Excel-specific settings through
    /// CoreSettings and the Excel quick-key and cycle managers. It also exports the active
    /// workbook's theme colours.
    /// </summary>
    public class ExcelOfficeToolsManagerAdapter : OfficeToolsManagerAdapter
    {
        /// <summary>
        /// Only GetThemeColors uses the host application, to reach the active workbook. Every other
        /// member works on process-wide singletons.
        /// </summary>
        private Application _application;

        /// <summary>
        /// The application reference is stored as given. GetThemeColors reads it and handles its
        /// own failures.
        /// </summary>
        public ExcelOfficeToolsManagerAdapter(Application application)
        {
            // Ownership stays with the caller, because the adapter never disposes or releases this
            // reference. It is not checked for null here either, so a problem with it surfaces
            // only when GetThemeColors runs, inside that method's try block, and not when the
            // adapter is built.
            _application = application;
        }

        /// <summary>
        /// The base class expects a plain int, so the Excel id is cast from its enum.
        /// </summary>
        public override int OfficeApplicationType => (int)OfficeApplicationTypeIds.Excel;

        /// <summary>
        /// This and the following settings properties read and write the shared CoreSettings
        /// singleton directly. A change made here is seen by every other reader of CoreSettings in
        /// the process.
        /// </summary>
        public override bool EnableQuickKeys
        {
            // The adapter name EnableQuickKeys maps onto the CoreSettings member
            // EnableFENDALIOQuickKeys, and both refer to the same stored flag. Nothing is cached
            // on the adapter, so each read returns the singleton's current value, including
            // changes made by any other code in the process.
            get => CoreSettings.Instance.EnableFENDALIOQuickKeys;
            // The value goes straight to the singleton. It is not compared with the old value, and
            // this class raises no event, so whether and when the change is saved is decided by
            // CoreSettings.
            set => CoreSettings.Instance.EnableFENDALIOQuickKeys = value;
        }

        /// <summary>
        /// The flag is phrased negatively and is passed through without inversion. Setting it to
        /// true here stores true in CoreSettings.DontAutoColorDates.
        /// </summary>
        public override bool DontAutoColorDates
        {
            get => CoreSettings.Instance.DontAutoColorDates;
            // This setter writes only the dates flag. The text flag and the on-entry flag below
            // are separate members and stay as they were.
            set => CoreSettings.Instance.DontAutoColorDates = value;
        }

        /// <summary>
        /// This follows the same pattern as the dates flag. The value is copied unchanged in both
        /// directions, so true here means true in CoreSettings.DontAutoColorText.
        /// </summary>
        public override bool DontAutoColorText
        {
            get => CoreSettings.Instance.DontAutoColorText;
            // Dates and text are stored independently, so a caller can exclude one kind of cell
            // from auto-colouring while keeping the other.
            set => CoreSettings.Instance.DontAutoColorText = value;
        }

        /// <summary>
        /// Unlike the two Dont flags above, this one is phrased positively, so true means the
        /// on-entry behaviour is switched on. Take care not to invert it by analogy with its
        /// neighbours.
        /// </summary>
        public override bool AutoColorOnEntryEnabled
        {
            get => CoreSettings.Instance.AutoColorOnEntryEnabled;
            // Each of the three auto-colour flags is its own CoreSettings member. Assigning this
            // one never changes the dates or text flags from within this class.
            set => CoreSettings.Instance.AutoColorOnEntryEnabled = value;
        }

        /// <summary>
        /// This getter builds a new dictionary on every read, so callers should cache the result
        /// rather than read it in a loop. Each key may appear only once. A repeated command id
        /// makes the collection initializer throw ArgumentException on every access, and the whole
        /// caption list then fails to load.
        /// </summary>
        protected override Dictionary<int, string> CommandIdToCaption => new Dictionary<int, string>()
            {
                //Markets - Plus
                        { (int)ToolCaptionCommandIds.CopyWithLink,                  ResourceStrings.Excel_OfficeToolsManager_CopyWithLink },
                        { (int)ToolCaptionCommandIds.ShiftDecimalLeft,              ResourceStrings.Excel_OfficeToolsManager_ShiftDecimalLeft },
                        { (int)ToolCaptionCommandIds.ShiftDecimalRight,             ResourceStrings.Excel_OfficeToolsManager_ShiftDecimalRight },
                        { (int)ToolCaptionCommandIds.DecreaseZoom,                  ResourceStrings.Excel_OfficeToolsManager_DecreaseZoom },
                        { (int)ToolCaptionCommandIds.IncreaseZoom,                  ResourceStrings.Excel_OfficeToolsManager_IncreaseZoom },
                        { (int)ToolCaptionCommandIds.DecreaseIndent,                ResourceStrings.Excel_OfficeToolsManager_DecreaseIndent },
                        { (int)ToolCaptionCommandIds.IncreaseIndent,                ResourceStrings.Excel_OfficeToolsManager_IncreaseIndent },
                        { (int)ToolCaptionCommandIds.DecreaseFontSize,              ResourceStrings.Excel_OfficeToolsManager_DecreaseFontSize },
                        { (int)ToolCaptionCommandIds.IncreaseFontSize,              ResourceStrings.Excel_OfficeToolsManager_IncreaseFontSize },
                        { (int)ToolCaptionCommandIds.ToggleGridlines,               ResourceStrings.Excel_OfficeToolsManager_ToggleGridlines },
                        { (int)ToolCaptionCommandIds.TogglePageBreaks,              ResourceStrings.Excel_OfficeToolsManager_TogglePageBreaks },
                        { (int)ToolCaptionCommandIds.ShowTraceDependentsArrows,     ResourceStrings.Excel_OfficeToolsManager_ShowTraceDependentsArrows },
                        { (int)ToolCaptionCommandIds.ShowTracePrecedentsArrows,     ResourceStrings.Excel_OfficeToolsManager_ShowTracePrecedentArrows },
                        { (int)ToolCaptionCommandIds.CleverCopyRight,               ResourceStrings.Excel_OfficeToolsManager_CleverCopyRight },
                        { (int)ToolCaptionCommandIds.CleverCopyDown,                ResourceStrings.Excel_OfficeToolsManager_CleverCopyDown },
                        { (int)ToolCaptionCommandIds.PasteExactFormulas,            ResourceStrings.Excel_OfficeToolsManager_PasteExactFormulas },
                        { (int)ToolCaptionCommandIds.PasteCellReferences,           ResourceStrings.Excel_OfficeToolsManager_PasteCellReferences },
                        { (int)ToolCaptionCommandIds.ConditionalWrappingIsError,    ResourceStrings.Excel_OfficeToolsManager_ConditionalWrappingIsError },
                        { (int)ToolCaptionCommandIds.ConditionalWrappingIsZero,     ResourceStrings.Excel_OfficeToolsManager_ConditionalWrappingIsZero },
                        { (int)ToolCaptionCommandIds.FirstSheet,                    ResourceStrings.Excel_OfficeToolsManager_FirstSheet },
                        { (int)ToolCaptionCommandIds.LastSheet,                     ResourceStrings.Excel_OfficeToolsManager_LastSheet },
                        { (int)ToolCaptionCommandIds.DeleteRow,                     ResourceStrings.Excel_OfficeToolsManager_DeleteRows },
                        { (int)ToolCaptionCommandIds.DeleteColumn,                  ResourceStrings.Excel_OfficeToolsManager_DeleteColumns },
                        { (int)ToolCaptionCommandIds.InsertRow,                     ResourceStrings.Excel_OfficeToolsManager_InsertRows },
                        { (int)ToolCaptionCommandIds.InsertColumn,                  ResourceStrings.Excel_OfficeToolsManager_InsertColumns },
                        { (int)ToolCaptionCommandIds.MoveRowUp,                     ResourceStrings.Excel_OfficeToolsManager_MoveRowUp },
                        { (int)ToolCaptionCommandIds.MoveRowDown,                   ResourceStrings.Excel_OfficeToolsManager_MoveRowDown },
                        { (int) ToolCaptionCommandIds.MoveColumnLeft,               ResourceStrings.Excel_OfficeToolsManager_MoveColumnLeft },
                        { (int) ToolCaptionCommandIds.MoveColumnRight,              ResourceStrings.Excel_OfficeToolsManager_MoveColumnRight },
                        { (int)ToolCaptionCommandIds.BlueBlackCycle,                ResourceStrings.Excel_OfficeToolsManager_BlueBlackCycle },
                        { (int)ToolCaptionCommandIds.FontColorCycle,                ResourceStrings.Excel_OfficeToolsManager_FontColorCycle },
                        { (int)ToolCaptionCommandIds.NumberCycle,                   ResourceStrings.Excel_OfficeToolsManager_NumberCycle },
                        { (int)ToolCaptionCommandIds.IncreaseDecimal,               ResourceStrings.Excel_OfficeToolsManager_IncreaseDecimal },
                        { (int)ToolCaptionCommandIds.DecreaseDecimal,               ResourceStrings.Excel_OfficeToolsManager_DecreaseDecimal },
                        { (int)ToolCaptionCommandIds.PercentCycle,                  ResourceStrings.Excel_OfficeToolsManager_PercentCycle },
                        { (int)ToolCaptionCommandIds.CurrencyCycle,                 ResourceStrings.Excel_OfficeToolsManager_CurrencyCycle },
                        { (int)ToolCaptionCommandIds.CharacterCaseCycle,            ResourceStrings.Excel_OfficeToolsManager_CharacterCaseCycle },
                        { (int)ToolCaptionCommandIds.HorizontalAlignmentCycle,      ResourceStrings.Excel_OfficeToolsManager_HorizontalAlignmentCycle },
                        { (int)ToolCaptionCommandIds.FillColorCycle,                ResourceStrings.Excel_OfficeToolsManager_FillColorCycle },
                        { (int)ToolCaptionCommandIds.UnderlineCycle,                ResourceStrings.Excel_OfficeToolsManager_UnderlineCycle },
                        { (int)ToolCaptionCommandIds.VerticalAlignmentCycle,        ResourceStrings.Excel_OfficeToolsManager_VerticalAlignmentCycle },
                        { (int)ToolCaptionCommandIds.UnHideColumn,                  ResourceStrings.Excel_OfficeToolsManager_UnhideColumn },
                        { (int)ToolCaptionCommandIds.UnHideRow,                     ResourceStrings.Excel_OfficeToolsManager_UnhideRow },
                        { (int)ToolCaptionCommandIds.HideColumn,                    ResourceStrings.Excel_OfficeToolsManager_HideColumn },
                        { (int)ToolCaptionCommandIds.HideRow,                       ResourceStrings.Excel_OfficeToolsManager_HideRow },
                        { (int)ToolCaptionCommandIds.ClearArrows,                   ResourceStrings.Excel_OfficeToolsManager_ClearArrows },
                        { (int)ToolCaptionCommandIds.ZoomCycle,                     ResourceStrings.Excel_OfficeToolsManager_ZoomCycle },
                        { (int)ToolCaptionCommandIds.ColumnWidthCycle,              ResourceStrings.Excel_OfficeToolsManager_ColumnWidthCycle },
                        { (int)ToolCaptionCommandIds.BorderCycle,                   ResourceStrings.Excel_OfficeToolsManager_BorderCycle },
                        { (int)ToolCaptionCommandIds.RowHeightCycle,                ResourceStrings.Excel_OfficeToolsManager_RowHeightCycle },
                        { (int)ToolCaptionCommandIds.DateCycle,                     ResourceStrings.Excel_OfficeToolsManager_DateCycle },
                        { (int)ToolCaptionCommandIds.MultipleCycle,                 ResourceStrings.Excel_OfficeToolsManager_MultipleCycle },
                        { (int)ToolCaptionCommandIds.OfficeToolsManagerLaunch,      ResourceStrings.Excel_OfficeToolsManager_LaunchOfficeToolsManager },
                        { (int)ToolCaptionCommandIds.ClevershapeFitPptXdShape,      ResourceStrings.Excel_OfficeToolsManager_FitToPowerPointShape },
                        { (int)ToolCaptionCommandIds.ClevershapeFixWordXdShape,     ResourceStrings.Excel_OfficeToolsManager_FitToWordShape },
                        { (int)ToolCaptionCommandIds.TracePrecedentsLaunch,         ResourceStrings.Excel_OfficeToolsManager_LaunchTracePrecedents },
                        { (int)ToolCaptionCommandIds.TraceDependentsLaunch,         ResourceStrings.Excel_OfficeToolsManager_LaunchTraceDependents },
                        { (int)ToolCaptionCommandIds.FontNameCycle,                 ResourceStrings.Excel_OfficeToolsManager_FontNameCycle },
                        { (int)ToolCaptionCommandIds.YearCycle,                     ResourceStrings.Excel_OfficeToolsManager_YearCycle },
                        { (int)ToolCaptionCommandIds.BinaryNumberCycle,             ResourceStrings.Excel_OfficeToolsManager_BinaryNumberCycle },
                        { (int)ToolCaptionCommandIds.SumBorderCycle,                ResourceStrings.Excel_OfficeToolsManager_SumBorderCycle },
                        { (int)ToolCaptionCommandIds.AutoColorSelection,            ResourceStrings.Excel_OfficeToolsManager_AutoColorSelection },
                        { (int)ToolCaptionCommandIds.AutoColorWorkSheet,            ResourceStrings.Excel_OfficeToolsManager_AutoColorWorksheet },
                        { (int)ToolCaptionCommandIds.AutoColorWorkBook,             ResourceStrings.Excel_OfficeToolsManager_AutoColorWorkbook },
                //Excel Native
                        { (int)ToolCaptionCommandIds.NativeExcelBold,               ResourceStrings.Excel_OfficeToolsManager_NativeExcelBold },
                        { (int)ToolCaptionCommandIds.NativeExcelCalculateAllWorkbooks, ResourceStrings.Excel_OfficeToolsManager_NativeExcelCalculateAllWorkbooks },
                        { (int)ToolCaptionCommandIds.NativeExcelCalculateSheet,     ResourceStrings.Excel_OfficeToolsManager_NativeExcelCalculateSheet },
                        { (int)ToolCaptionCommandIds.NativeExcelCloseFile,          ResourceStrings.Excel_OfficeToolsManager_NativeExcelCloseFile },
                        { (int)ToolCaptionCommandIds.NativeExcelCloseWindow,        ResourceStrings.Excel_OfficeToolsManager_NativeExcelCloseWindow },
                        { (int)ToolCaptionCommandIds.NativeExcelCopy,               ResourceStrings.Excel_OfficeToolsManager_NativeExcelCopy },
                        { (int)ToolCaptionCommandIds.NativeExcelCopyDown,           ResourceStrings.Excel_OfficeToolsManager_NativeExcelCopyDown },
                        { (int)ToolCaptionCommandIds.NativeExcelCopyRight,          ResourceStrings.Excel_OfficeToolsManager_NativeExcelCopyRight },
                        { (int)ToolCaptionCommandIds.NativeExcelCut,                ResourceStrings.Excel_OfficeToolsManager_NativeExcelCut },
                        { (int)ToolCaptionCommandIds.NativeExcelFind,               ResourceStrings.Excel_OfficeToolsManager_NativeExcelFind },
                        { (int)ToolCaptionCommandIds.NativeExcelFinishEntry,        ResourceStrings.Excel_OfficeToolsManager_NativeExcelFinishEntry },
                        { (int)ToolCaptionCommandIds.NativeExcelGoTo,               ResourceStrings.Excel_OfficeToolsManager_NativeExcelGoTo },
                        { (int)ToolCaptionCommandIds.NativeExcelGroupRowsColumns,   ResourceStrings.Excel_OfficeToolsManager_NativeExcelGroupRowsColumns },
                        { (int)ToolCaptionCommandIds.NativeExcelHighlightCellDependents, ResourceStrings.Excel_OfficeToolsManager_NativeExcelHighlightCellDependents },
                        { (int)ToolCaptionCommandIds.NativeExcelHighlightCellPrecedents, ResourceStrings.Excel_OfficeToolsManager_NativeExcelHighlightCellPrecedents },
                        { (int)ToolCaptionCommandIds.NativeExcelHighlightDown,      ResourceStrings.Excel_OfficeToolsManager_NativeExcelHighlightDown },
                        { (int)ToolCaptionCommandIds.NativeExcelHighlightLeft,      ResourceStrings.Excel_OfficeToolsManager_NativeExcelHighlightLeft },
                        { (int)ToolCaptionCommandIds.NativeExcelHighlightRight,     ResourceStrings.Excel_OfficeToolsManager_NativeExcelHighlightRight },
                        { (int)ToolCaptionCommandIds.NativeExcelHighlightUp,        ResourceStrings.Excel_OfficeToolsManager_NativeExcelHighlightUp },
                        { (int)ToolCaptionCommandIds.NativeExcelArrayFormula,       ResourceStrings.Excel_OfficeToolsManager_NativeExcelArrayFormula },
                        { (int)ToolCaptionCommandIds.NativeExcelInsertSumFormula,   ResourceStrings.Excel_OfficeToolsManager_NativeExcelInsertSumFormula },
                        { (int)ToolCaptionCommandIds.NativeExcelMoveBottomRight,    ResourceStrings.Excel_OfficeToolsManager_NativeExcelMoveBottomRight },
                        { (int)ToolCaptionCommandIds.NativeExcelMoveA1,             ResourceStrings.Excel_OfficeToolsManager_NativeExcelMoveA1 },
                        { (int)ToolCaptionCommandIds.NativeExcelMoveUpSelection,    ResourceStrings.Excel_OfficeToolsManager_NativeExcelMoveUpSelection },
                        { (int)ToolCaptionCommandIds.NativeExcelNewFile,            ResourceStrings.Excel_OfficeToolsManager_NativeExcelNewFile },
                        { (int)ToolCaptionCommandIds.NativeExcelNextWorkbook,       ResourceStrings.Excel_OfficeToolsManager_NativeExcelNextWorkbook },
                        { (int)ToolCaptionCommandIds.NativeExcelNextWorksheet,      ResourceStrings.Excel_OfficeToolsManager_NativeExcelNextWorksheet },
                        { (int)ToolCaptionCommandIds.NativeExcelOpenFile,           ResourceStrings.Excel_OfficeToolsManager_NativeExcelOpenFile },
                        { (int)ToolCaptionCommandIds.NativeExcelPageLeft,           ResourceStrings.Excel_OfficeToolsManager_NativeExcelPageLeft },
                        { (int)ToolCaptionCommandIds.NativeExcelPageRight,          ResourceStrings.Excel_OfficeToolsManager_NativeExcelPageRight },
                        { (int)ToolCaptionCommandIds.NativeExcelPaste,              ResourceStrings.Excel_OfficeToolsManager_NativeExcelPaste },
                        { (int)ToolCaptionCommandIds.NativeExcelPasteSpecial,       ResourceStrings.Excel_OfficeToolsManager_NativeExcelPasteSpecial },
                        { (int)ToolCaptionCommandIds.NativeExcelPrevWorkbook,       ResourceStrings.Excel_OfficeToolsManager_NativeExcelPrevWorkbook },
                        { (int)ToolCaptionCommandIds.NativeExcelPrevWorksheet,      ResourceStrings.Excel_OfficeToolsManager_NativeExcelPrevWorksheet },
                        { (int)ToolCaptionCommandIds.NativeExcelPrintFile,          ResourceStrings.Excel_OfficeToolsManager_NativeExcelPrintFile },
                        { (int)ToolCaptionCommandIds.NativeExcelQuickMoveDown,      ResourceStrings.Excel_OfficeToolsManager_NativeExcelQuickMoveDown },
                        { (int)ToolCaptionCommandIds.NativeExcelQuickMoveLeft,      ResourceStrings.Excel_OfficeToolsManager_NativeExcelQuickMoveLeft },
                        { (int)ToolCaptionCommandIds.NativeExcelQuickMoveRight,     ResourceStrings.Excel_OfficeToolsManager_NativeExcelQuickMoveRight },
                        { (int)ToolCaptionCommandIds.NativeExcelQuickMoveUp,        ResourceStrings.Excel_OfficeToolsManager_NativeExcelQuickMoveUp },
                        { (int)ToolCaptionCommandIds.NativeExcelQuickSelectDown,    ResourceStrings.Excel_OfficeToolsManager_NativeExcelQuickSelectDown },
                        { (int)ToolCaptionCommandIds.NativeExcelQuickSelectLeft,    ResourceStrings.Excel_OfficeToolsManager_NativeExcelQuickSelectLeft },
                        { (int)ToolCaptionCommandIds.NativeExcelQuickSelectRight,   ResourceStrings.Excel_OfficeToolsManager_NativeExcelQuickSelectRight },
                        { (int)ToolCaptionCommandIds.NativeExcelQuickSelectUp,      ResourceStrings.Excel_OfficeToolsManager_NativeExcelQuickSelectUp },
                        { (int)ToolCaptionCommandIds.NativeExcelRecheckCalcWorkbooks, ResourceStrings.Excel_OfficeToolsManager_NativeExcelRecheckCalcWorkbooks },
                        { (int)ToolCaptionCommandIds.NativeExcelRedo,               ResourceStrings.Excel_OfficeToolsManager_NativeExcelRedo },
                        { (int)ToolCaptionCommandIds.NativeExcelRemoveBorders,      ResourceStrings.Excel_OfficeToolsManager_NativeExcelRemoveBorders },
                        { (int)ToolCaptionCommandIds.NativeExcelReplace,            ResourceStrings.Excel_OfficeToolsManager_NativeExcelReplace },
                        { (int)ToolCaptionCommandIds.NativeExcelSaveFile,           ResourceStrings.Excel_OfficeToolsManager_NativeExcelSaveFile },
                        { (int)ToolCaptionCommandIds.NativeExcelSelectAll,          ResourceStrings.Excel_OfficeToolsManager_NativeExcelSelectAll },
                        { (int)ToolCaptionCommandIds.NativeExcelSelectColumn,       ResourceStrings.Excel_OfficeToolsManager_NativeExcelSelectColumn },
                        { (int)ToolCaptionCommandIds.NativeExcelSelectRow,          ResourceStrings.Excel_OfficeToolsManager_NativeExcelSelectRow },
                        { (int)ToolCaptionCommandIds.NativeExcelSelectCurrentNextSheet, ResourceStrings.Excel_OfficeToolsManager_NativeExcelSelectCurrentAndNextSheet },
                        { (int)ToolCaptionCommandIds.NativeExcelSelectCurrentPrevSheet, ResourceStrings.Excel_OfficeToolsManager_NativeExcelSelectCurrentAndPrevSheet },
                        { (int)ToolCaptionCommandIds.NativeExcelSelectToA1,         ResourceStrings.Excel_OfficeToolsManager_NativeExcelSelectToA1 },
                        { (int)ToolCaptionCommandIds.NativeExcelSelectToColA,       ResourceStrings.Excel_OfficeToolsManager_NativeExcelSelectToColA },
                        { (int)ToolCaptionCommandIds.NativeExcelShowControl,        ResourceStrings.Excel_OfficeToolsManager_NativeExcelShowControl },
                        { (int)ToolCaptionCommandIds.NativeExcelShowDeleteCells,    ResourceStrings.Excel_OfficeToolsManager_NativeExcelShowDeleteCells },
                        { (int)ToolCaptionCommandIds.NativeExcelShowFormatCells,    ResourceStrings.Excel_OfficeToolsManager_NativeExcelShowFormatCells },
                        { (int)ToolCaptionCommandIds.NativeExcelShowInsertCells,    ResourceStrings.Excel_OfficeToolsManager_NativeExcelShowInsertCells },
                        { (int)ToolCaptionCommandIds.NativeExcelShowNameManager,    ResourceStrings.Excel_OfficeToolsManager_NativeExcelShowNameManager },
                        { (int)ToolCaptionCommandIds.NativeExcelShowRightClick,     ResourceStrings.Excel_OfficeToolsManager_NativeExcelShowRightClick },
                        { (int)ToolCaptionCommandIds.NativeExcelShowHideOutlineSymbols, ResourceStrings.Excel_OfficeToolsManager_NativeExcelShowHideOutlineSymbols },
                        { (int)ToolCaptionCommandIds.NativeExcelShowHideRibbon,     ResourceStrings.Excel_OfficeToolsManager_NativeExcelShowHideRibbon },
                        { (int)ToolCaptionCommandIds.NativeExcelToggleCellFormula,  ResourceStrings.Excel_OfficeToolsManager_NativeExcelToggleCellFormula },
                        { (int)ToolCaptionCommandIds.NativeExcelUndo,               ResourceStrings.Excel_OfficeToolsManager_NativeExcelUndo },
                        { (int)ToolCaptionCommandIds.NativeExcelUngroupRowsColumns, ResourceStrings.Excel_OfficeToolsManager_NativeExcelUngroupRowsColumns },
                        { (int)ToolCaptionCommandIds.NativeExcelItalics,            ResourceStrings.Excel_OfficeToolsManager_NativeExcelItalics },
                        { (int)ToolCaptionCommandIds.NativeExcelUnderline,          ResourceStrings.Excel_OfficeToolsManager_NativeExcelUnderline },
                        { (int)ToolCaptionCommandIds.OpenTraceUi,                   ResourceStrings.Excel_OfficeToolsManager_FocusOnTraceUi },
                // Office tools
                        { (int)ToolCaptionCommandIds.ClevershapeSendXdToPpt,        ResourceStrings.Excel_OfficeToolsManager_SendExcelToPPTAsPicture },
                        { (int)ToolCaptionCommandIds.SendToPptAsChart,              ResourceStrings.Excel_OfficeToolsManager_SendExcelToPPTAsChart },
                        { (int)ToolCaptionCommandIds.Refresh,                       ResourceStrings.Excel_OfficeToolsManager_RefreshSelection },
                        { (int)ToolCaptionCommandIds.RefreshSheet,                  ResourceStrings.Excel_OfficeToolsManager_RefreshSelectedSheet },
                        { (int)ToolCaptionCommandIds.RefreshWkBook,                 ResourceStrings.Excel_OfficeToolsManager_RefreshWorkBook },
                        { (int)ToolCaptionCommandIds.AuditDataLaunch,               ResourceStrings.Excel_OfficeToolsManager_LaunchAuditData },
                        { (int)ToolCaptionCommandIds.DataWizardLaunch,              ResourceStrings.Excel_OfficeToolsManager_LaunchDataWizard },
                        { (int)ToolCaptionCommandIds.FunctionBuilderLaunch,         ResourceStrings.Excel_OfficeToolsManager_LaunchFunctionBuilder },
                        { (int)ToolCaptionCommandIds.FieldSelectorLaunch,           ResourceStrings.Excel_OfficeToolsManager_LaunchFieldSelector },
                        { (int)ToolCaptionCommandIds.MetricsToolsLaunch,            ResourceStrings.Excel_OfficeToolsManager_LaunchMITemplates },
                        { (int)ToolCaptionCommandIds.CustomTemplatesManager,        ResourceStrings.Excel_OfficeToolsManager_LaunchCustomFormulas },
                        { (int)ToolCaptionCommandIds.EmbeddedQueries,               ResourceStrings.Excel_OfficeToolsManager_LaunchEmbedQueries },
                        { (int)ToolCaptionCommandIds.OfficeToolSettingsLaunch,      ResourceStrings.Excel_OfficeToolsManager_LaunchMISettings },
                        { (int)ToolCaptionCommandIds.RefreshTrace,                  ResourceStrings.Excel_OfficeToolsManager_RefreshTrace },
                        { (int)ToolCaptionCommandIds.ClevershapeSendXdToWord,       ResourceStrings.Excel_OfficeToolsManager_SendExcelToWdAsPicture },
                        { (int)ToolCaptionCommandIds.ClevershapeSendXdAsTextToWord, ResourceStrings.Excel_OfficeToolsManager_SendExcelToWdAsText },
                        { (int)ToolCaptionCommandIds.ClevershapeSendXdToWordTable,  ResourceStrings.Excel_OfficeToolsManager_SendExcelToWdAsTable },
                        { (int)ToolCaptionCommandIds.SendToPptAsTable,              ResourceStrings.Excel_OfficeToolsManager_SendExcelToPPTAsTable },
                        { (int)ToolCaptionCommandIds.SendToPptAsText,               ResourceStrings.Excel_OfficeToolsManager_SendExcelToPPTAsText },
                //Additional native commands
                        { (int)ToolCaptionCommandIds.NativeExcelBold2,                   ResourceStrings.Excel_OfficeToolsManager_NativeExcelBold2 },
                        { (int)ToolCaptionCommandIds.NativeExcelBorderOutline,           ResourceStrings.Excel_OfficeToolsManager_NativeExcelBorderOutline },
                        { (int)ToolCaptionCommandIds.NativeExcelCreateDataTable,         ResourceStrings.Excel_OfficeToolsManager_NativeExcelCreateDataTable },
                        { (int)ToolCaptionCommandIds.NativeExcelCreateDataTable2,        ResourceStrings.Excel_OfficeToolsManager_NativeExcelCreateDataTable2 },
                        { (int)ToolCaptionCommandIds.NativeExcelHideColumns,             ResourceStrings.Excel_OfficeToolsManager_NativeExcelHideColumns },
                        { (int)ToolCaptionCommandIds.NativeExcelHideRows,                ResourceStrings.Excel_OfficeToolsManager_NativeExcelHideRows },
                        { (int)ToolCaptionCommandIds.NativeExcelInsertHyperlink,        ResourceStrings.Excel_OfficeToolsManager_NativeExcelInsertHyperLink },
                        { (int)ToolCaptionCommandIds.NativeExcelStrikethrough,           ResourceStrings.Excel_OfficeToolsManager_NativeExcelStrikethrough },
                        { (int)ToolCaptionCommandIds.NativeExcelToggleFullScreen,        ResourceStrings.Excel_OfficeToolsManager_NativeExcelToggleFullScreen },
                        { (int)ToolCaptionCommandIds.NativeExcelUnhideColumns,           ResourceStrings.Excel_OfficeToolsManager_NativeExcelUnhideColumns },
                        { (int)ToolCaptionCommandIds.NativeExcelUnhideRows,              ResourceStrings.Excel_OfficeToolsManager_NativeExcelUnhideRows },
                        { (int)ToolCaptionCommandIds.CaptureCellStyle,                   ResourceStrings.Excel_OfficeToolsManager_CaptureCellStyle },
                        { (int)ToolCaptionCommandIds.ApplyCapturedStyles,                ResourceStrings.Excel_OfficeToolsManager_ApplyCapturedStyles },
                        { (int)ToolCaptionCommandIds.ClearCapturedStyles,                ResourceStrings.Excel_OfficeToolsManager_ClearCapturedStyles },
                        { (int)ToolCaptionCommandIds.ScenarioManagerLaunch,              ResourceStrings.Excel_OfficeToolsManager_LaunchScenarioManager },
                        { (int)ToolCaptionCommandIds.LaunchChartBuilder,                 ResourceStrings.Excel_OfficeToolsManager_LaunchChartBuilder },
                        { (int)ToolCaptionCommandIds.PasteValueAndNumberFormat,          ResourceStrings.Excel_OfficeToolsManager_PasteValueAndNumberFormat },
                        { (int)ToolCaptionCommandIds.PasteValuesAndColumnWidth,          ResourceStrings.Excel_OfficeToolsManager_PasteValuesAndColumnWidth },
                        { (int)ToolCaptionCommandIds.PasteFormulasAndColumnWidth,        ResourceStrings.Excel_OfficeToolsManager_PasteFormulasAndColumnWidth },
                        { (int)ToolCaptionCommandIds.EditCaption,                        ResourceStrings.Excel_OfficeToolsManager_EditChartCaption },
                        { (int)ToolCaptionCommandIds.RefreshCaption,                     ResourceStrings.Excel_OfficeToolsManager_RefreshChartCaption },
                        { (int)ToolCaptionCommandIds.IdentifierLookup,                   ResourceStrings.Excel_OfficeToolsManager_IdentifierLookupCaption },
                        { (int)ToolCaptionCommandIds.CleanUpTool,                        ResourceStrings.Excel_CleanUpTool_Title },
                        { (int)ToolCaptionCommandIds.LaunchWebsite1, ResourceStrings.Excel_OfficeToolsManager_LaunchWebsite1 },
                        { (int)ToolCaptionCommandIds.LaunchWebsite2, ResourceStrings.Excel_OfficeToolsManager_LaunchWebsite2 },
                        { (int)ToolCaptionCommandIds.LaunchWebsite3, ResourceStrings.Excel_OfficeToolsManager_LaunchWebsite3 },
                        { (int)ToolCaptionCommandIds.WrapText,       ResourceStrings.Excel_OfficeToolsManager_WrapText },
                        { (int)ToolCaptionCommandIds.ExpandRows,       ResourceStrings.Excel_OfficeToolsManager_ExpandRows },
                        { (int)ToolCaptionCommandIds.ExpandColumns,       ResourceStrings.Excel_OfficeToolsManager_ExpandColumns },
                        { (int)ToolCaptionCommandIds.CollapseRows,       ResourceStrings.Excel_OfficeToolsManager_CollapseRows },
                        { (int)ToolCaptionCommandIds.CollapseColumns, ResourceStrings.Excel_OfficeToolsManager_CollapseColumns },
                        { (int)ToolCaptionCommandIds.MELMEFENFormulaBuilderLaunch, ResourceStrings.Excel_OfficeToolsManager_LaunchMELMEFENFormulaBuilder },
                        { (int)ToolCaptionCommandIds.CopyRangeProperties, ResourceStrings.Excel_OfficeToolsManager_CopyRangeProperties },
                        { (int)ToolCaptionCommandIds.PasteRangeProperties, ResourceStrings.Excel_OfficeToolsManager_PasteRangeProperties },
                        { (int)ToolCaptionCommandIds.LeaderDots, ResourceStrings.Excel_OfficeToolsManager_LeaderDots },
                        { (int)ToolCaptionCommandIds.NumberToggle, ResourceStrings.Excel_OfficeToolsManager_NumberToggle },
                        { (int)ToolCaptionCommandIds.ConditionalWrappingIsErrorIfErrorOption, ResourceStrings.Excel_OfficeToolsManager_ConditionalWrappingIfError },
                        { (int)ToolCaptionCommandIds.NativeExcelPrintArea, ResourceStrings.Excel_OfficeToolsManager_SetPrintArea },
                    };

        /// <summary>
        /// QuickKeyCategoryIds values are combined with '|', so a command can belong to several
        /// categories at once. For example, NativeExcelCopy is in CleverCopying, Common and
        /// NativeExcel. Any filter on this map has to test bits rather than compare for equality.
        /// Like the caption map, this is rebuilt on every read, and a duplicate key throws.
        /// </summary>
        protected override Dictionary<int, QuickKeyCategoryIds> CommandIdToCategoryMap => new Dictionary<int, QuickKeyCategoryIds>()
            {
                //Markets - Plus
                        { (int)ToolCaptionCommandIds.CopyWithLink,                  QuickKeyCategoryIds.OfficeIntegration },
                        { (int)ToolCaptionCommandIds.ShiftDecimalLeft,              QuickKeyCategoryIds.Formatting },
                        { (int)ToolCaptionCommandIds.ShiftDecimalRight,             QuickKeyCategoryIds.Formatting },
                        { (int)ToolCaptionCommandIds.DecreaseZoom,                  QuickKeyCategoryIds.Selection },
                        { (int)ToolCaptionCommandIds.IncreaseZoom,                  QuickKeyCategoryIds.Selection },
                        { (int)ToolCaptionCommandIds.DecreaseIndent,                QuickKeyCategoryIds.Formatting },
                        { (int)ToolCaptionCommandIds.IncreaseIndent,                QuickKeyCategoryIds.Formatting },
                        { (int)ToolCaptionCommandIds.DecreaseFontSize,              QuickKeyCategoryIds.Formatting },
                        { (int)ToolCaptionCommandIds.IncreaseFontSize,              QuickKeyCategoryIds.Formatting },
                        { (int)ToolCaptionCommandIds.ToggleGridlines,               QuickKeyCategoryIds.Selection | QuickKeyCategoryIds.NativeExcel },
                        { (int)ToolCaptionCommandIds.TogglePageBreaks,              QuickKeyCategoryIds.Selection | QuickKeyCategoryIds.NativeExcel },
                        { (int)ToolCaptionCommandIds.ShowTraceDependentsArrows,     QuickKeyCategoryIds.Tracing },
                        { (int)ToolCaptionCommandIds.ShowTracePrecedentsArrows,     QuickKeyCategoryIds.Tracing },
                        { (int)ToolCaptionCommandIds.CleverCopyRight,               QuickKeyCategoryIds.CleverCopying },
                        { (int)ToolCaptionCommandIds.CleverCopyDown,                QuickKeyCategoryIds.CleverCopying },
                        { (int)ToolCaptionCommandIds.PasteExactFormulas,            QuickKeyCategoryIds.CleverCopying },
                        { (int)ToolCaptionCommandIds.PasteCellReferences,           QuickKeyCategoryIds.CleverCopying },
                        { (int)ToolCaptionCommandIds.ConditionalWrappingIsError,    QuickKeyCategoryIds.Formulas },
                        { (int)ToolCaptionCommandIds.ConditionalWrappingIsZero,     QuickKeyCategoryIds.Formulas },
                        { (int)ToolCaptionCommandIds.FirstSheet,                    QuickKeyCategoryIds.Selection },
                        { (int)ToolCaptionCommandIds.LastSheet,                     QuickKeyCategoryIds.Selection },
                        { (int)ToolCaptionCommandIds.DeleteRow,                     QuickKeyCategoryIds.RowsAndColumns },
                        { (int)ToolCaptionCommandIds.DeleteColumn,                  QuickKeyCategoryIds.RowsAndColumns },
                        { (int)ToolCaptionCommandIds.InsertRow,                     QuickKeyCategoryIds.RowsAndColumns },
                        { (int)ToolCaptionCommandIds.InsertColumn,                  QuickKeyCategoryIds.RowsAndColumns },
                        { (int)ToolCaptionCommandIds.MoveRowUp,                     QuickKeyCategoryIds.RowsAndColumns },
                        { (int)ToolCaptionCommandIds.MoveRowDown,                   QuickKeyCategoryIds.RowsAndColumns },
                        { (int) ToolCaptionCommandIds.MoveColumnRight,              QuickKeyCategoryIds.RowsAndColumns },
                        { (int) ToolCaptionCommandIds.MoveColumnLeft,               QuickKeyCategoryIds.RowsAndColumns },
                        { (int)ToolCaptionCommandIds.BlueBlackCycle,                QuickKeyCategoryIds.Formatting },
                        { (int)ToolCaptionCommandIds.FontColorCycle,                QuickKeyCategoryIds.Formatting },
                        { (int)ToolCaptionCommandIds.NumberCycle,                   QuickKeyCategoryIds.Formatting },
                        { (int)ToolCaptionCommandIds.IncreaseDecimal,               QuickKeyCategoryIds.Formatting },
                        { (int)ToolCaptionCommandIds.DecreaseDecimal,               QuickKeyCategoryIds.Formatting },
                        { (int)ToolCaptionCommandIds.PercentCycle,                  QuickKeyCategoryIds.Formatting },
                        { (int)ToolCaptionCommandIds.CurrencyCycle,                 QuickKeyCategoryIds.Formatting },
                        { (int)ToolCaptionCommandIds.CharacterCaseCycle,            QuickKeyCategoryIds.Formatting },
                        { (int)ToolCaptionCommandIds.HorizontalAlignmentCycle,      QuickKeyCategoryIds.Formatting },
                        { (int)ToolCaptionCommandIds.FillColorCycle,                QuickKeyCategoryIds.Formatting },
                        { (int)ToolCaptionCommandIds.UnderlineCycle,                QuickKeyCategoryIds.Formatting },
                        { (int)ToolCaptionCommandIds.VerticalAlignmentCycle,        QuickKeyCategoryIds.Formatting },
                        { (int)ToolCaptionCommandIds.UnHideColumn,                  QuickKeyCategoryIds.RowsAndColumns },
                        { (int)ToolCaptionCommandIds.UnHideRow,                     QuickKeyCategoryIds.RowsAndColumns },
                        { (int)ToolCaptionCommandIds.HideColumn,                    QuickKeyCategoryIds.RowsAndColumns },
                        { (int)ToolCaptionCommandIds.HideRow,                       QuickKeyCategoryIds.RowsAndColumns },
                        { (int)ToolCaptionCommandIds.ClearArrows,                   QuickKeyCategoryIds.Tracing },
                        { (int)ToolCaptionCommandIds.ZoomCycle,                     QuickKeyCategoryIds.Selection },
                        { (int)ToolCaptionCommandIds.RowHeightCycle,                QuickKeyCategoryIds.Formatting },
                        { (int)ToolCaptionCommandIds.ColumnWidthCycle,              QuickKeyCategoryIds.Formatting },
                        { (int)ToolCaptionCommandIds.DateCycle,                     QuickKeyCategoryIds.Formatting },
                        { (int)ToolCaptionCommandIds.MultipleCycle,                 QuickKeyCategoryIds.Formatting },
                        { (int)ToolCaptionCommandIds.OfficeToolsManagerLaunch,      QuickKeyCategoryIds.FendalioSettings },
                        { (int)ToolCaptionCommandIds.ClevershapeFitPptXdShape,      QuickKeyCategoryIds.OfficeIntegration },
                        { (int)ToolCaptionCommandIds.ClevershapeFixWordXdShape,     QuickKeyCategoryIds.OfficeIntegration },
                        { (int)ToolCaptionCommandIds.TracePrecedentsLaunch,         QuickKeyCategoryIds.Tracing },
                        { (int)ToolCaptionCommandIds.TraceDependentsLaunch,         QuickKeyCategoryIds.Tracing },
                        { (int)ToolCaptionCommandIds.FontNameCycle,                 QuickKeyCategoryIds.Formatting },
                        { (int)ToolCaptionCommandIds.YearCycle,                     QuickKeyCategoryIds.Formatting },
                        { (int)ToolCaptionCommandIds.BinaryNumberCycle,             QuickKeyCategoryIds.Formatting },
                        { (int)ToolCaptionCommandIds.BorderCycle,                   QuickKeyCategoryIds.Formatting },
                        { (int)ToolCaptionCommandIds.SumBorderCycle,                QuickKeyCategoryIds.Formatting },
                        { (int)ToolCaptionCommandIds.AutoColorSelection,            QuickKeyCategoryIds.Formatting },
                        { (int)ToolCaptionCommandIds.AutoColorWorkSheet,            QuickKeyCategoryIds.Formatting },
                        { (int)ToolCaptionCommandIds.AutoColorWorkBook,             QuickKeyCategoryIds.Formatting },
                //Excel Native
                        { (int)ToolCaptionCommandIds.NativeExcelBold,               QuickKeyCategoryIds.Formatting | QuickKeyCategoryIds.NativeExcel },
                        { (int)ToolCaptionCommandIds.NativeExcelCalculateAllWorkbooks, QuickKeyCategoryIds.Formulas | QuickKeyCategoryIds.NativeExcel },
                        { (int)ToolCaptionCommandIds.NativeExcelCalculateSheet,     QuickKeyCategoryIds.Formulas | QuickKeyCategoryIds.Common | QuickKeyCategoryIds.NativeExcel },
                        { (int)ToolCaptionCommandIds.NativeExcelCloseFile,          QuickKeyCategoryIds.Workbooks | QuickKeyCategoryIds.Common | QuickKeyCategoryIds.NativeExcel },
                        { (int)ToolCaptionCommandIds.NativeExcelCloseWindow,        QuickKeyCategoryIds.Workbooks | QuickKeyCategoryIds.NativeExcel },
                        { (int)ToolCaptionCommandIds.NativeExcelCopy,               QuickKeyCategoryIds.CleverCopying | QuickKeyCategoryIds.Common | QuickKeyCategoryIds.NativeExcel },
                        { (int)ToolCaptionCommandIds.NativeExcelCopyDown,           QuickKeyCategoryIds.CleverCopying | QuickKeyCategoryIds.NativeExcel },
                        { (int)ToolCaptionCommandIds.NativeExcelCopyRight,          QuickKeyCategoryIds.CleverCopying | QuickKeyCategoryIds.NativeExcel },
                        { (int)ToolCaptionCommandIds.NativeExcelCut,                QuickKeyCategoryIds.CleverCopying | QuickKeyCategoryIds.Common | QuickKeyCategoryIds.NativeExcel },
                        { (int)ToolCaptionCommandIds.NativeExcelFind,               QuickKeyCategoryIds.Tracing | QuickKeyCategoryIds.Common | QuickKeyCategoryIds.NativeExcel },
                        { (int)ToolCaptionCommandIds.NativeExcelFinishEntry,        QuickKeyCategoryIds.Formulas | QuickKeyCategoryIds.Common | QuickKeyCategoryIds.NativeExcel },
                        { (int)ToolCaptionCommandIds.NativeExcelGoTo,               QuickKeyCategoryIds.Selection | QuickKeyCategoryIds.NativeExcel },
                        { (int)ToolCaptionCommandIds.NativeExcelGroupRowsColumns,   QuickKeyCategoryIds.RowsAndColumns | QuickKeyCategoryIds.NativeExcel },
                        { (int)ToolCaptionCommandIds.NativeExcelHighlightCellDependents, QuickKeyCategoryIds.Tracing | QuickKeyCategoryIds.Common | QuickKeyCategoryIds.NativeExcel },
                        { (int)ToolCaptionCommandIds.NativeExcelHighlightCellPrecedents, QuickKeyCategoryIds.Tracing | QuickKeyCategoryIds.Common | QuickKeyCategoryIds.NativeExcel },
                        { (int)ToolCaptionCommandIds.NativeExcelHighlightDown,      QuickKeyCategoryIds.Selection | QuickKeyCategoryIds.Common | QuickKeyCategoryIds.NativeExcel },
                        { (int)ToolCaptionCommandIds.NativeExcelHighlightLeft,      QuickKeyCategoryIds.Selection | QuickKeyCategoryIds.Common | QuickKeyCategoryIds.NativeExcel },
                        { (int)ToolCaptionCommandIds.NativeExcelHighlightRight,     QuickKeyCategoryIds.Selection | QuickKeyCategoryIds.Common | QuickKeyCategoryIds.NativeExcel },
                        { (int)ToolCaptionCommandIds.NativeExcelHighlightUp,        QuickKeyCategoryIds.Selection | QuickKeyCategoryIds.Common | QuickKeyCategoryIds.NativeExcel },
                        { (int)ToolCaptionCommandIds.NativeExcelArrayFormula,       QuickKeyCategoryIds.Formulas | QuickKeyCategoryIds.Common | QuickKeyCategoryIds.NativeExcel },
                        { (int)ToolCaptionCommandIds.NativeExcelInsertSumFormula,   QuickKeyCategoryIds.Formulas | QuickKeyCategoryIds.NativeExcel },
                        { (int)ToolCaptionCommandIds.NativeExcelMoveA1,             QuickKeyCategoryIds.Selection | QuickKeyCategoryIds.Common | QuickKeyCategoryIds.NativeExcel },
                        { (int)ToolCaptionCommandIds.NativeExcelMoveUpSelection,    QuickKeyCategoryIds.Selection | QuickKeyCategoryIds.Common | QuickKeyCategoryIds.NativeExcel },
                        { (int)ToolCaptionCommandIds.NativeExcelNewFile,            QuickKeyCategoryIds.FendalioSettings | QuickKeyCategoryIds.NativeExcel },
                        { (int)ToolCaptionCommandIds.NativeExcelNextWorkbook,       QuickKeyCategoryIds.Selection | QuickKeyCategoryIds.Common | QuickKeyCategoryIds.NativeExcel },
                        { (int)ToolCaptionCommandIds.NativeExcelNextWorksheet,      QuickKeyCategoryIds.Selection | QuickKeyCategoryIds.Common | QuickKeyCategoryIds.NativeExcel },
                        { (int)ToolCaptionCommandIds.NativeExcelOpenFile,           QuickKeyCategoryIds.FendalioSettings | QuickKeyCategoryIds.NativeExcel },
                        { (int)ToolCaptionCommandIds.NativeExcelPageLeft,           QuickKeyCategoryIds.Selection | QuickKeyCategoryIds.Common | QuickKeyCategoryIds.NativeExcel },
                        { (int)ToolCaptionCommandIds.NativeExcelPageRight,          QuickKeyCategoryIds.Selection | QuickKeyCategoryIds.Common | QuickKeyCategoryIds.NativeExcel },
                        { (int)ToolCaptionCommandIds.NativeExcelPaste,              QuickKeyCategoryIds.CleverCopying | QuickKeyCategoryIds.Common | QuickKeyCategoryIds.NativeExcel },
                        { (int)ToolCaptionCommandIds.NativeExcelPasteSpecial,       QuickKeyCategoryIds.CleverCopying | QuickKeyCategoryIds.NativeExcel },
                        { (int)ToolCaptionCommandIds.NativeExcelPrevWorkbook,       QuickKeyCategoryIds.Selection | QuickKeyCategoryIds.Common | QuickKeyCategoryIds.NativeExcel },
                        { (int)ToolCaptionCommandIds.NativeExcelPrevWorksheet,      QuickKeyCategoryIds.Selection | QuickKeyCategoryIds.Common | QuickKeyCategoryIds.NativeExcel },
                        { (int)ToolCaptionCommandIds.NativeExcelPrintFile,          QuickKeyCategoryIds.FendalioSettings | QuickKeyCategoryIds.Common | QuickKeyCategoryIds.NativeExcel },
                        { (int)ToolCaptionCommandIds.NativeExcelQuickMoveDown,      QuickKeyCategoryIds.Selection | QuickKeyCategoryIds.Common | QuickKeyCategoryIds.NativeExcel },
                        { (int)ToolCaptionCommandIds.NativeExcelQuickMoveLeft,      QuickKeyCategoryIds.Selection | QuickKeyCategoryIds.Common | QuickKeyCategoryIds.NativeExcel },
                        { (int)ToolCaptionCommandIds.NativeExcelQuickMoveRight,     QuickKeyCategoryIds.Selection | QuickKeyCategoryIds.Common | QuickKeyCategoryIds.NativeExcel },
                        { (int)ToolCaptionCommandIds.NativeExcelQuickMoveUp,        QuickKeyCategoryIds.Selection | QuickKeyCategoryIds.Common | QuickKeyCategoryIds.NativeExcel },
                        { (int)ToolCaptionCommandIds.NativeExcelQuickSelectDown,    QuickKeyCategoryIds.Selection | QuickKeyCategoryIds.Common | QuickKeyCategoryIds.NativeExcel },
                        { (int)ToolCaptionCommandIds.NativeExcelQuickSelectLeft,    QuickKeyCategoryIds.Selection | QuickKeyCategoryIds.Common | QuickKeyCategoryIds.NativeExcel },
                        { (int)ToolCaptionCommandIds.NativeExcelQuickSelectRight,   QuickKeyCategoryIds.Selection | QuickKeyCategoryIds.Common | QuickKeyCategoryIds.NativeExcel },
                        { (int)ToolCaptionCommandIds.NativeExcelQuickSelectUp,      QuickKeyCategoryIds.Selection | QuickKeyCategoryIds.Common | QuickKeyCategoryIds.NativeExcel },
                        { (int)ToolCaptionCommandIds.NativeExcelRecheckCalcWorkbooks, QuickKeyCategoryIds.Formulas | QuickKeyCategoryIds.NativeExcel },
                        { (int)ToolCaptionCommandIds.NativeExcelRedo,               QuickKeyCategoryIds.FendalioSettings | QuickKeyCategoryIds.Common | QuickKeyCategoryIds.NativeExcel },
                        { (int)ToolCaptionCommandIds.NativeExcelRemoveBorders,      QuickKeyCategoryIds.Formatting | QuickKeyCategoryIds.NativeExcel },
                        { (int)ToolCaptionCommandIds.NativeExcelReplace,            QuickKeyCategoryIds.Tracing | QuickKeyCategoryIds.NativeExcel },
                        { (int)ToolCaptionCommandIds.NativeExcelSaveFile,           QuickKeyCategoryIds.FendalioSettings | QuickKeyCategoryIds.Common | QuickKeyCategoryIds.NativeExcel },
                        { (int)ToolCaptionCommandIds.NativeExcelSelectAll,          QuickKeyCategoryIds.Selection | QuickKeyCategoryIds.Common | QuickKeyCategoryIds.NativeExcel },
                        { (int)ToolCaptionCommandIds.NativeExcelSelectColumn,       QuickKeyCategoryIds.Selection | QuickKeyCategoryIds.Common | QuickKeyCategoryIds.NativeExcel },
                        { (int)ToolCaptionCommandIds.NativeExcelSelectRow,          QuickKeyCategoryIds.Selection | QuickKeyCategoryIds.Common | QuickKeyCategoryIds.NativeExcel },
                        { (int)ToolCaptionCommandIds.NativeExcelSelectCurrentNextSheet, QuickKeyCategoryIds.Selection | QuickKeyCategoryIds.Common | QuickKeyCategoryIds.NativeExcel },
                        { (int)ToolCaptionCommandIds.NativeExcelSelectCurrentPrevSheet, QuickKeyCategoryIds.Selection | QuickKeyCategoryIds.Common | QuickKeyCategoryIds.NativeExcel },
                        { (int)ToolCaptionCommandIds.NativeExcelSelectToA1,         QuickKeyCategoryIds.Selection | QuickKeyCategoryIds.Common | QuickKeyCategoryIds.NativeExcel },
                        { (int)ToolCaptionCommandIds.NativeExcelSelectToColA,       QuickKeyCategoryIds.Selection | QuickKeyCategoryIds.Common | QuickKeyCategoryIds.NativeExcel },
                        { (int)ToolCaptionCommandIds.NativeExcelShowControl,        QuickKeyCategoryIds.Selection | QuickKeyCategoryIds.Common | QuickKeyCategoryIds.NativeExcel },
                        { (int)ToolCaptionCommandIds.NativeExcelShowDeleteCells,    QuickKeyCategoryIds.Selection | QuickKeyCategoryIds.NativeExcel },
                        { (int)ToolCaptionCommandIds.NativeExcelShowFormatCells,    QuickKeyCategoryIds.Formatting | QuickKeyCategoryIds.Common | QuickKeyCategoryIds.NativeExcel },
                        { (int)ToolCaptionCommandIds.NativeExcelShowInsertCells,    QuickKeyCategoryIds.Selection | QuickKeyCategoryIds.NativeExcel },
                        { (int)ToolCaptionCommandIds.NativeExcelShowNameManager,    QuickKeyCategoryIds.FendalioSettings | QuickKeyCategoryIds.NativeExcel },
                        { (int)ToolCaptionCommandIds.NativeExcelShowRightClick,     QuickKeyCategoryIds.FendalioSettings | QuickKeyCategoryIds.Common | QuickKeyCategoryIds.NativeExcel },
                        { (int)ToolCaptionCommandIds.NativeExcelShowHideOutlineSymbols, QuickKeyCategoryIds.Selection | QuickKeyCategoryIds.NativeExcel },
                        { (int)ToolCaptionCommandIds.NativeExcelShowHideRibbon,     QuickKeyCategoryIds.Selection | QuickKeyCategoryIds.Common | QuickKeyCategoryIds.NativeExcel },
                        { (int)ToolCaptionCommandIds.NativeExcelToggleCellFormula,  QuickKeyCategoryIds.Tracing | QuickKeyCategoryIds.NativeExcel },
                        { (int)ToolCaptionCommandIds.NativeExcelUndo,               QuickKeyCategoryIds.FendalioSettings | QuickKeyCategoryIds.Common | QuickKeyCategoryIds.NativeExcel },
                        { (int)ToolCaptionCommandIds.NativeExcelUngroupRowsColumns, QuickKeyCategoryIds.RowsAndColumns | QuickKeyCategoryIds.NativeExcel },
                        { (int)ToolCaptionCommandIds.NativeExcelItalics,            QuickKeyCategoryIds.Formatting | QuickKeyCategoryIds.NativeExcel },
                        { (int)ToolCaptionCommandIds.NativeExcelUnderline,          QuickKeyCategoryIds.Formatting | QuickKeyCategoryIds.NativeExcel },
                        { (int)ToolCaptionCommandIds.OpenTraceUi,                   QuickKeyCategoryIds.Tracing },
                // Office tools
                        { (int)ToolCaptionCommandIds.ClevershapeSendXdToPpt,        QuickKeyCategoryIds.OfficeIntegration },
                        { (int)ToolCaptionCommandIds.SendToPptAsChart,              QuickKeyCategoryIds.OfficeIntegration },
                        { (int)ToolCaptionCommandIds.Refresh,                       QuickKeyCategoryIds.MitezaExcelConnect },
                        { (int)ToolCaptionCommandIds.RefreshSheet,                  QuickKeyCategoryIds.MitezaExcelConnect },
                        { (int)ToolCaptionCommandIds.RefreshWkBook,                 QuickKeyCategoryIds.MitezaExcelConnect },
                        { (int)ToolCaptionCommandIds.DataWizardLaunch,              QuickKeyCategoryIds.MitezaExcelConnect },
                        { (int)ToolCaptionCommandIds.FunctionBuilderLaunch,         QuickKeyCategoryIds.MitezaExcelConnect },
                        { (int)ToolCaptionCommandIds.AuditDataLaunch,               QuickKeyCategoryIds.MitezaExcelConnect },
                        { (int)ToolCaptionCommandIds.FieldSelectorLaunch,           QuickKeyCategoryIds.MitezaExcelConnect },
                        { (int)ToolCaptionCommandIds.MetricsToolsLaunch,            QuickKeyCategoryIds.MitezaExcelConnect },
                        { (int)ToolCaptionCommandIds.CustomTemplatesManager,        QuickKeyCategoryIds.MitezaExcelConnect },
                        { (int)ToolCaptionCommandIds.EmbeddedQueries,               QuickKeyCategoryIds.MitezaExcelConnect },
                        { (int)ToolCaptionCommandIds.OfficeToolSettingsLaunch,      QuickKeyCategoryIds.MitezaExcelConnect },
                        { (int)ToolCaptionCommandIds.RefreshTrace,                  QuickKeyCategoryIds.Tracing },
                        { (int)ToolCaptionCommandIds.ClevershapeSendXdToWord,       QuickKeyCategoryIds.OfficeIntegration },
                        { (int)ToolCaptionCommandIds.ClevershapeSendXdAsTextToWord, QuickKeyCategoryIds.OfficeIntegration },
                        { (int)ToolCaptionCommandIds.ClevershapeSendXdToWordTable,  QuickKeyCategoryIds.OfficeIntegration },
                        { (int)ToolCaptionCommandIds.SendToPptAsTable,              QuickKeyCategoryIds.OfficeIntegration },
                        { (int)ToolCaptionCommandIds.SendToPptAsText,               QuickKeyCategoryIds.OfficeIntegration },

                //Additional native commands
                        { (int)ToolCaptionCommandIds.NativeExcelBold2,                   QuickKeyCategoryIds.Formatting | QuickKeyCategoryIds.NativeExcel },
                        { (int)ToolCaptionCommandIds.NativeExcelBorderOutline,           QuickKeyCategoryIds.Formatting | QuickKeyCategoryIds.NativeExcel },
                        { (int)ToolCaptionCommandIds.NativeExcelCreateDataTable,         QuickKeyCategoryIds.Formatting | QuickKeyCategoryIds.NativeExcel },
                        { (int)ToolCaptionCommandIds.NativeExcelCreateDataTable2,        QuickKeyCategoryIds.Formatting | QuickKeyCategoryIds.NativeExcel },
                        { (int)ToolCaptionCommandIds.NativeExcelHideColumns,             QuickKeyCategoryIds.RowsAndColumns | QuickKeyCategoryIds.NativeExcel },
                        { (int)ToolCaptionCommandIds.NativeExcelHideRows,                QuickKeyCategoryIds.RowsAndColumns | QuickKeyCategoryIds.NativeExcel },
                        { (int)ToolCaptionCommandIds.NativeExcelInsertHyperlink,        QuickKeyCategoryIds.FendalioSettings | QuickKeyCategoryIds.NativeExcel },
                        { (int)ToolCaptionCommandIds.NativeExcelStrikethrough,           QuickKeyCategoryIds.Formatting | QuickKeyCategoryIds.NativeExcel },
                        { (int)ToolCaptionCommandIds.NativeExcelToggleFullScreen,       QuickKeyCategoryIds.Selection | QuickKeyCategoryIds.NativeExcel },
                        { (int)ToolCaptionCommandIds.NativeExcelUnhideColumns,           QuickKeyCategoryIds.RowsAndColumns | QuickKeyCategoryIds.NativeExcel },
                        { (int)ToolCaptionCommandIds.NativeExcelUnhideRows,              QuickKeyCategoryIds.RowsAndColumns | QuickKeyCategoryIds.NativeExcel },
                        { (int)ToolCaptionCommandIds.CaptureCellStyle,                   QuickKeyCategoryIds.Formatting },
                        { (int)ToolCaptionCommandIds.ApplyCapturedStyles,                QuickKeyCategoryIds.Formatting },
                        { (int)ToolCaptionCommandIds.ClearCapturedStyles,                QuickKeyCategoryIds.Formatting },
                        { (int)ToolCaptionCommandIds.LaunchChartBuilder,                 QuickKeyCategoryIds.Charting },
                        { (int)ToolCaptionCommandIds.ScenarioManagerLaunch,              QuickKeyCategoryIds.FendalioSettings },
                        { (int)ToolCaptionCommandIds.PasteValueAndNumberFormat,          QuickKeyCategoryIds.CleverCopying },
                        { (int)ToolCaptionCommandIds.PasteValuesAndColumnWidth,          QuickKeyCategoryIds.CleverCopying },
                        { (int)ToolCaptionCommandIds.PasteFormulasAndColumnWidth,        QuickKeyCategoryIds.CleverCopying },
                        { (int)ToolCaptionCommandIds.EditCaption,                        QuickKeyCategoryIds.Charting },
                        { (int)ToolCaptionCommandIds.RefreshCaption,                     QuickKeyCategoryIds.Charting },
                        { (int)ToolCaptionCommandIds.IdentifierLookup,                   QuickKeyCategoryIds.MitezaExcelConnect },
                        { (int)ToolCaptionCommandIds.CleanUpTool,                        QuickKeyCategoryIds.RowsAndColumns },
                        { (int)ToolCaptionCommandIds.LaunchWebsite1, QuickKeyCategoryIds.FendalioSettings },
                        { (int)ToolCaptionCommandIds.LaunchWebsite2, QuickKeyCategoryIds.FendalioSettings },
                        { (int)ToolCaptionCommandIds.LaunchWebsite3, QuickKeyCategoryIds.FendalioSettings },
                        { (int)ToolCaptionCommandIds.WrapText,       QuickKeyCategoryIds.Formatting | QuickKeyCategoryIds.NativeExcel },
                        { (int)ToolCaptionCommandIds.ExpandRows, QuickKeyCategoryIds.RowsAndColumns },
                        { (int)ToolCaptionCommandIds.ExpandColumns, QuickKeyCategoryIds.RowsAndColumns },
                        { (int)ToolCaptionCommandIds.CollapseRows, QuickKeyCategoryIds.RowsAndColumns },
                        { (int)ToolCaptionCommandIds.CollapseColumns, QuickKeyCategoryIds.RowsAndColumns },
                        { (int)ToolCaptionCommandIds.MELMEFENFormulaBuilderLaunch, QuickKeyCategoryIds.MitezaExcelConnect },
                        { (int)ToolCaptionCommandIds.CopyRangeProperties, QuickKeyCategoryIds.CleverCopying },
                        { (int)ToolCaptionCommandIds.PasteRangeProperties, QuickKeyCategoryIds.CleverCopying },
                        { (int)ToolCaptionCommandIds.LeaderDots, QuickKeyCategoryIds.Formatting },
                        { (int)ToolCaptionCommandIds.NumberToggle, QuickKeyCategoryIds.Formatting },
                        { (int)ToolCaptionCommandIds.ConditionalWrappingIsErrorIfErrorOption, QuickKeyCategoryIds.Formulas },
                     { (int)ToolCaptionCommandIds.NativeExcelPrintArea, QuickKeyCategoryIds.Selection | QuickKeyCategoryIds.NativeExcel },
                    };

        /// <summary>
        /// This is the long description text per command, rebuilt on every read. Several website
        /// commands share a single resource string, which is allowed because only the keys must be
        /// unique.
        /// </summary>
        protected override Dictionary<int, string> CommandIdToDescriptionMap => new Dictionary<int, string>()
            {
                //Markets - Plus
                        { (int)ToolCaptionCommandIds.CopyWithLink,                  ResourceStrings.Excel_OfficeToolsManager_CopyWithLinkDesc },
                        { (int)ToolCaptionCommandIds.ShiftDecimalLeft,              ResourceStrings.Excel_OfficeToolsManager_ShiftDecimalLeftDesc },
                        { (int)ToolCaptionCommandIds.ShiftDecimalRight,             ResourceStrings.Excel_OfficeToolsManager_ShiftDecimalRightDesc },
                        { (int)ToolCaptionCommandIds.DecreaseZoom,                  ResourceStrings.Excel_OfficeToolsManager_DecreaseZoomDesc },
                        { (int)ToolCaptionCommandIds.IncreaseZoom,                  ResourceStrings.Excel_OfficeToolsManager_IncreaseZoomDesc },
                        { (int)ToolCaptionCommandIds.DecreaseIndent,                ResourceStrings.Excel_OfficeToolsManager_DecreaseIndentDesc },
                        { (int)ToolCaptionCommandIds.IncreaseIndent,                ResourceStrings.Excel_OfficeToolsManager_IncreaseIndentDesc },
                        { (int)ToolCaptionCommandIds.DecreaseFontSize,              ResourceStrings.Excel_OfficeToolsManager_DecreaseFontSizeDesc },
                        { (int)ToolCaptionCommandIds.IncreaseFontSize,              ResourceStrings.Excel_OfficeToolsManager_IncreaseFontSizeDesc },
                        { (int)ToolCaptionCommandIds.ToggleGridlines,               ResourceStrings.Excel_OfficeToolsManager_ToggleGridlinesDesc },
                        { (int)ToolCaptionCommandIds.TogglePageBreaks,              ResourceStrings.Excel_OfficeToolsManager_TogglePageBreaksDesc },
                        { (int)ToolCaptionCommandIds.ShowTraceDependentsArrows,     ResourceStrings.Excel_OfficeToolsManager_ShowTraceDependentArrowsDesc },
                        { (int)ToolCaptionCommandIds.ShowTracePrecedentsArrows,     ResourceStrings.Excel_OfficeToolsManager_ShowTracePrecedentArrowsDesc },
                        { (int)ToolCaptionCommandIds.CleverCopyRight,               ResourceStrings.Excel_OfficeToolsManager_CleverCopyRightDesc },
                        { (int)ToolCaptionCommandIds.CleverCopyDown,                ResourceStrings.Excel_OfficeToolsManager_CleverCopyDownDesc },
                        { (int)ToolCaptionCommandIds.PasteExactFormulas,            ResourceStrings.Excel_OfficeToolsManager_PasteExactFormulasDesc },
                        { (int)ToolCaptionCommandIds.PasteCellReferences,           ResourceStrings.Excel_OfficeToolsManager_PasteCellReferencesDesc },
                        { (int)ToolCaptionCommandIds.ConditionalWrappingIsError,    ResourceStrings.Excel_OfficeToolsManager_ConditionalWrappingIsErrorDesc },
                        { (int)ToolCaptionCommandIds.ConditionalWrappingIsZero,     ResourceStrings.Excel_OfficeToolsManager_ConditionalWrappingIsZeroDesc },
                        { (int)ToolCaptionCommandIds.FirstSheet,                    ResourceStrings.Excel_OfficeToolsManager_FirstSheetDesc },
                        { (int)ToolCaptionCommandIds.LastSheet,                     ResourceStrings.Excel_OfficeToolsManager_LastSheetDesc },
                        { (int)ToolCaptionCommandIds.DeleteRow,                     ResourceStrings.Excel_OfficeToolsManager_DeleteRowDesc },
                        { (int)ToolCaptionCommandIds.DeleteColumn,                  ResourceStrings.Excel_OfficeToolsManager_DeleteColumnDesc },
                        { (int)ToolCaptionCommandIds.InsertRow,                     ResourceStrings.Excel_OfficeToolsManager_InsertRowDesc },
                        { (int)ToolCaptionCommandIds.InsertColumn,                  ResourceStrings.Excel_OfficeToolsManager_InsertColumnDesc },
                        { (int)ToolCaptionCommandIds.MoveRowUp,                     ResourceStrings.Excel_OfficeToolsManager_MoveRowUpDesc },
                        { (int)ToolCaptionCommandIds.MoveRowDown,                   ResourceStrings.Excel_OfficeToolsManager_MoveRowDownDesc },
                        { (int) ToolCaptionCommandIds.MoveColumnLeft,               ResourceStrings.Excel_OfficeToolsManager_MoveColumnLeftDesc },
                        { (int) ToolCaptionCommandIds.MoveColumnRight,              ResourceStrings.Excel_OfficeToolsManager_MoveColumnRightDesc },
                        { (int)ToolCaptionCommandIds.BlueBlackCycle,                ResourceStrings.Excel_OfficeToolsManager_BlueBlackCycleDesc },
                        { (int)ToolCaptionCommandIds.FontColorCycle,                ResourceStrings.Excel_OfficeToolsManager_FontColorCycleDesc },
                        { (int)ToolCaptionCommandIds.NumberCycle,                   ResourceStrings.Excel_OfficeToolsManager_NumberCycleDesc },
                        { (int)ToolCaptionCommandIds.IncreaseDecimal,               ResourceStrings.Excel_OfficeToolsManager_IncreaseDecimalDesc },
                        { (int)ToolCaptionCommandIds.DecreaseDecimal,               ResourceStrings.Excel_OfficeToolsManager_DecreaseDecimalDesc },
                        { (int)ToolCaptionCommandIds.PercentCycle,                  ResourceStrings.Excel_OfficeToolsManager_PercentCycleDesc },
                        { (int)ToolCaptionCommandIds.CurrencyCycle,                 ResourceStrings.Excel_OfficeToolsManager_CurrencyCycleDesc },
                        { (int)ToolCaptionCommandIds.CharacterCaseCycle,            ResourceStrings.Excel_OfficeToolsManager_CharacterCaseCycleDesc },
                        { (int)ToolCaptionCommandIds.HorizontalAlignmentCycle,      ResourceStrings.Excel_OfficeToolsManager_HorizontalAlignmentCycleDesc },
                        { (int)ToolCaptionCommandIds.FillColorCycle,                ResourceStrings.Excel_OfficeToolsManager_FillColorCycleDesc },
                        { (int)ToolCaptionCommandIds.UnderlineCycle,                ResourceStrings.Excel_OfficeToolsManager_UnderlineCycleDesc },
                        { (int)ToolCaptionCommandIds.VerticalAlignmentCycle,        ResourceStrings.Excel_OfficeToolsManager_VerticalAlignmentCycleDesc },
                        { (int)ToolCaptionCommandIds.UnHideColumn,                  ResourceStrings.Excel_OfficeToolsManager_UnhideColumnDesc },
                        { (int)ToolCaptionCommandIds.UnHideRow,                     ResourceStrings.Excel_OfficeToolsManager_UnhideRowDesc },
                        { (int)ToolCaptionCommandIds.HideColumn,                    ResourceStrings.Excel_OfficeToolsManager_HideColumnDesc },
                        { (int)ToolCaptionCommandIds.HideRow,                       ResourceStrings.Excel_OfficeToolsManager_HideRowDesc },
                        { (int)ToolCaptionCommandIds.ClearArrows,                   ResourceStrings.Excel_OfficeToolsManager_ClearArrowsDesc },
                        { (int)ToolCaptionCommandIds.ZoomCycle,                     ResourceStrings.Excel_OfficeToolsManager_ZoomCycleDesc },
                        { (int)ToolCaptionCommandIds.ColumnWidthCycle,              ResourceStrings.Excel_OfficeToolsManager_ColumnWidthCycleDesc },
                        { (int)ToolCaptionCommandIds.RowHeightCycle,                ResourceStrings.Excel_OfficeToolsManager_RowHeightCycleDesc },
                        { (int)ToolCaptionCommandIds.DateCycle,                     ResourceStrings.Excel_OfficeToolsManager_DateCycleDesc },
                        { (int)ToolCaptionCommandIds.MultipleCycle,                 ResourceStrings.Excel_OfficeToolsManager_MultipleCycleDesc },
                        { (int)ToolCaptionCommandIds.OfficeToolsManagerLaunch,      ResourceStrings.Excel_OfficeToolsManager_LaunchOfficeToolsManagerDesc },
                        { (int)ToolCaptionCommandIds.ClevershapeFitPptXdShape,      ResourceStrings.Excel_OfficeToolsManager_FitToPptShapeDesc },
                        { (int)ToolCaptionCommandIds.ClevershapeFixWordXdShape,     ResourceStrings.Excel_OfficeToolsManager_FitToWordShapeDesc },
                        { (int)ToolCaptionCommandIds.TracePrecedentsLaunch,         ResourceStrings.Excel_OfficeToolsManager_LaunchTracePrecedentsDesc },
                        { (int)ToolCaptionCommandIds.TraceDependentsLaunch,         ResourceStrings.Excel_OfficeToolsManager_LaunchTraceDependentsDesc },
                        { (int)ToolCaptionCommandIds.FontNameCycle,                 ResourceStrings.Excel_OfficeToolsManager_FontNameCycleDesc },
                        { (int)ToolCaptionCommandIds.YearCycle,                     ResourceStrings.Excel_OfficeToolsManager_YearCycleDesc },
                        { (int)ToolCaptionCommandIds.BinaryNumberCycle,             ResourceStrings.Excel_OfficeToolsManager_BinaryNumberCycleDesc },
                        { (int)ToolCaptionCommandIds.SumBorderCycle,                ResourceStrings.Excel_OfficeToolsManager_SumBorderCycleDesc },
                        { (int)ToolCaptionCommandIds.AutoColorSelection,            ResourceStrings.Excel_OfficeToolsManager_AutoColorSelectionDesc },
                        { (int)ToolCaptionCommandIds.AutoColorWorkSheet,            ResourceStrings.Excel_OfficeToolsManager_AutoColorWorksheetDesc },
                        { (int)ToolCaptionCommandIds.AutoColorWorkBook,             ResourceStrings.Excel_OfficeToolsManager_AutoColorWorkbookDesc },
                //Excel Native
                        { (int)ToolCaptionCommandIds.NativeExcelBold,               ResourceStrings.Excel_OfficeToolsManager_NativeExcelBoldDesc },
                        { (int)ToolCaptionCommandIds.NativeExcelCalculateAllWorkbooks, ResourceStrings.Excel_OfficeToolsManager_NativeExcelCalculateAllWorkbooksDesc },
                        { (int)ToolCaptionCommandIds.NativeExcelCalculateSheet,     ResourceStrings.Excel_OfficeToolsManager_NativeExcelCalculateSheetDesc },
                        { (int)ToolCaptionCommandIds.NativeExcelCloseFile,          ResourceStrings.Excel_OfficeToolsManager_NativeExcelCloseFileDesc },
                        { (int)ToolCaptionCommandIds.NativeExcelCloseWindow,        ResourceStrings.Excel_OfficeToolsManager_NativeExcelCloseWindowDesc },
                        { (int)ToolCaptionCommandIds.NativeExcelCopy,               ResourceStrings.Excel_OfficeToolsManager_NativeExcelCopyDesc },
                        { (int)ToolCaptionCommandIds.NativeExcelCopyDown,           ResourceStrings.Excel_OfficeToolsManager_NativeExcelCopyDownDesc },
                        { (int)ToolCaptionCommandIds.NativeExcelCopyRight,          ResourceStrings.Excel_OfficeToolsManager_NativeExcelCopyRightDesc },
                        { (int)ToolCaptionCommandIds.NativeExcelCut,                ResourceStrings.Excel_OfficeToolsManager_NativeExcelCutDesc },
                        { (int)ToolCaptionCommandIds.NativeExcelFind,               ResourceStrings.Excel_OfficeToolsManager_NativeExcelFindDesc },
                        { (int)ToolCaptionCommandIds.NativeExcelFinishEntry,        ResourceStrings.Excel_OfficeToolsManager_NativeExcelFinishEntryDesc },
                        { (int)ToolCaptionCommandIds.NativeExcelGoTo,               ResourceStrings.Excel_OfficeToolsManager_NativeExcelGotoDesc },
                        { (int)ToolCaptionCommandIds.NativeExcelGroupRowsColumns,   ResourceStrings.Excel_OfficeToolsManager_NativeExcelGroupRowsColumnsDesc },
                        { (int)ToolCaptionCommandIds.NativeExcelHighlightCellDependents, ResourceStrings.Excel_OfficeToolsManager_NativeExcelHighlightCellDependentsDesc },
                        { (int)ToolCaptionCommandIds.NativeExcelHighlightCellPrecedents, ResourceStrings.Excel_OfficeToolsManager_NativeExcelHighlightCellPrecedentDesc },
                        { (int)ToolCaptionCommandIds.NativeExcelHighlightDown,      ResourceStrings.Excel_OfficeToolsManager_NativeExcelHighlightDownDesc },
                        { (int)ToolCaptionCommandIds.NativeExcelHighlightLeft,      ResourceStrings.Excel_OfficeToolsManager_NativeExcelHighlightLeftDesc },
                        { (int)ToolCaptionCommandIds.NativeExcelHighlightRight,     ResourceStrings.Excel_OfficeToolsManager_NativeExcelHighlightRightDesc },
                        { (int)ToolCaptionCommandIds.NativeExcelHighlightUp,        ResourceStrings.Excel_OfficeToolsManager_NativeExcelHighlightUpDesc },
                        { (int)ToolCaptionCommandIds.NativeExcelArrayFormula,       ResourceStrings.Excel_OfficeToolsManager_NativeExcelArrayFormulaDesc },
                        { (int)ToolCaptionCommandIds.NativeExcelInsertSumFormula,   ResourceStrings.Excel_OfficeToolsManager_NativeExcelInsertSumFormulaDesc },
                        { (int)ToolCaptionCommandIds.NativeExcelMoveBottomRight,    ResourceStrings.Excel_OfficeToolsManager_NativeExcelMoveBottomRightDesc },
                        { (int)ToolCaptionCommandIds.NativeExcelMoveA1,             ResourceStrings.Excel_OfficeToolsManager_NativeExcelMoveA1Desc },
                        { (int)ToolCaptionCommandIds.NativeExcelMoveUpSelection,    ResourceStrings.Excel_OfficeToolsManager_NativeExcelMoveUpSelectionDesc },
                        { (int)ToolCaptionCommandIds.NativeExcelNewFile,            ResourceStrings.Excel_OfficeToolsManager_NativeExcelNewFileDesc },
                        { (int)ToolCaptionCommandIds.NativeExcelNextWorkbook,       ResourceStrings.Excel_OfficeToolsManager_NativeExcelNextWorkbookDesc },
                        { (int)ToolCaptionCommandIds.NativeExcelNextWorksheet,      ResourceStrings.Excel_OfficeToolsManager_NativeExcelNextWorksheetDesc },
                        { (int)ToolCaptionCommandIds.NativeExcelOpenFile,           ResourceStrings.Excel_OfficeToolsManager_NativeExcelOpenFileDesc },
                        { (int)ToolCaptionCommandIds.NativeExcelPageLeft,           ResourceStrings.Excel_OfficeToolsManager_NativeExcelPageLeftDesc },
                        { (int)ToolCaptionCommandIds.NativeExcelPageRight,          ResourceStrings.Excel_OfficeToolsManager_NativeExcelPageRightDesc },
                        { (int)ToolCaptionCommandIds.NativeExcelPaste,              ResourceStrings.Excel_OfficeToolsManager_NativeExcelPasteDesc },
                        { (int)ToolCaptionCommandIds.NativeExcelPasteSpecial,       ResourceStrings.Excel_OfficeToolsManager_NativeExcelPasteSpecialDesc },
                        { (int)ToolCaptionCommandIds.NativeExcelPrevWorkbook,       ResourceStrings.Excel_OfficeToolsManager_NativeExcelPrevWorkbookDesc },
                        { (int)ToolCaptionCommandIds.NativeExcelPrevWorksheet,      ResourceStrings.Excel_OfficeToolsManager_NativeExcelPrevWorksheetDesc },
                        { (int)ToolCaptionCommandIds.NativeExcelPrintFile,          ResourceStrings.Excel_OfficeToolsManager_NativeExcelPrintFileDesc },
                        { (int)ToolCaptionCommandIds.NativeExcelQuickMoveDown,      ResourceStrings.Excel_OfficeToolsManager_NativeExcelQuickMoveDownDesc },
                        { (int)ToolCaptionCommandIds.NativeExcelQuickMoveLeft,      ResourceStrings.Excel_OfficeToolsManager_NativeExcelQuickMoveLeftDesc },
                        { (int)ToolCaptionCommandIds.NativeExcelQuickMoveRight,     ResourceStrings.Excel_OfficeToolsManager_NativeExcelQuickMoveRightDesc },
                        { (int)ToolCaptionCommandIds.NativeExcelQuickMoveUp,        ResourceStrings.Excel_OfficeToolsManager_NativeExcelQuickMoveUpDesc },
                        { (int)ToolCaptionCommandIds.NativeExcelQuickSelectDown,    ResourceStrings.Excel_OfficeToolsManager_NativeExcelQuickSelectDownDesc },
                        { (int)ToolCaptionCommandIds.NativeExcelQuickSelectLeft,    ResourceStrings.Excel_OfficeToolsManager_NativeExcelQuickSelectLeftDesc },
                        { (int)ToolCaptionCommandIds.NativeExcelQuickSelectRight,   ResourceStrings.Excel_OfficeToolsManager_NativeExcelQuickSelectRightDesc },
                        { (int)ToolCaptionCommandIds.NativeExcelQuickSelectUp,      ResourceStrings.Excel_OfficeToolsManager_NativeExcelQuickSelectUpDesc },
                        { (int)ToolCaptionCommandIds.NativeExcelRecheckCalcWorkbooks, ResourceStrings.Excel_OfficeToolsManager_NativeExcelRecheckCalcWorkbooksDesc },
                        { (int)ToolCaptionCommandIds.NativeExcelRedo,               ResourceStrings.Excel_OfficeToolsManager_NativeExcelRedoDesc },
                        { (int)ToolCaptionCommandIds.NativeExcelRemoveBorders,      ResourceStrings.Excel_OfficeToolsManager_NativeExcelRemoveBordersDesc },
                        { (int)ToolCaptionCommandIds.NativeExcelReplace,            ResourceStrings.Excel_OfficeToolsManager_NativeExcelReplaceDesc },
                        { (int)ToolCaptionCommandIds.NativeExcelSaveFile,           ResourceStrings.Excel_OfficeToolsManager_NativeExcelSaveFileDesc },
                        { (int)ToolCaptionCommandIds.NativeExcelSelectAll,          ResourceStrings.Excel_OfficeToolsManager_NativeExcelSelectAllDesc },
                        { (int)ToolCaptionCommandIds.NativeExcelSelectColumn,       ResourceStrings.Excel_OfficeToolsManager_NativeExcelSelectColumnDesc },
                        { (int)ToolCaptionCommandIds.NativeExcelSelectRow,          ResourceStrings.Excel_OfficeToolsManager_NativeExcelSelectRowDesc },
                        { (int)ToolCaptionCommandIds.NativeExcelSelectCurrentNextSheet, ResourceStrings.Excel_OfficeToolsManager_NativeExcelSelectCurrentNextSheetDesc },
                        { (int)ToolCaptionCommandIds.NativeExcelSelectCurrentPrevSheet, ResourceStrings.Excel_OfficeToolsManager_NativeExcelSelectCurrentPrevSheetDesc },
                        { (int)ToolCaptionCommandIds.NativeExcelSelectToA1,         ResourceStrings.Excel_OfficeToolsManager_NativeExcelSelectToA1Desc },
                        { (int)ToolCaptionCommandIds.NativeExcelSelectToColA,       ResourceStrings.Excel_OfficeToolsManager_NativeExcelSelectToColaDesc },
                        { (int)ToolCaptionCommandIds.NativeExcelShowControl,        ResourceStrings.Excel_OfficeToolsManager_NativeExcelShowControlDesc },
                        { (int)ToolCaptionCommandIds.NativeExcelShowDeleteCells,    ResourceStrings.Excel_OfficeToolsManager_NativeExcelShowDeleteCellsDesc },
                        { (int)ToolCaptionCommandIds.NativeExcelShowFormatCells,    ResourceStrings.Excel_OfficeToolsManager_NativeExcelShowFormatCellsDesc },
                        { (int)ToolCaptionCommandIds.NativeExcelShowInsertCells,    ResourceStrings.Excel_OfficeToolsManager_NativeExcelShowInsertCellsDesc },
                        { (int)ToolCaptionCommandIds.NativeExcelShowNameManager,    ResourceStrings.Excel_OfficeToolsManager_NativeExcelShowNameManagerDesc },
                        { (int)ToolCaptionCommandIds.NativeExcelShowRightClick,     ResourceStrings.Excel_OfficeToolsManager_NativeExcelShowRightClickDesc },
                        { (int)ToolCaptionCommandIds.NativeExcelShowHideOutlineSymbols, ResourceStrings.Excel_OfficeToolsManager_NativeExcelShowHideOutlineSymbolsDesc },
                        { (int)ToolCaptionCommandIds.NativeExcelShowHideRibbon,     ResourceStrings.Excel_OfficeToolsManager_NativeExcelShowHideRibbonDesc },
                        { (int)ToolCaptionCommandIds.NativeExcelToggleCellFormula,  ResourceStrings.Excel_OfficeToolsManager_NativeExcelToggleCellFormulaDesc },
                        { (int)ToolCaptionCommandIds.NativeExcelUndo,               ResourceStrings.Excel_OfficeToolsManager_NativeExcelUndoDesc },
                        { (int)ToolCaptionCommandIds.NativeExcelUngroupRowsColumns, ResourceStrings.Excel_OfficeToolsManager_NativeExcelUngroupRowsColumnsDesc },
                        { (int)ToolCaptionCommandIds.NativeExcelItalics,            ResourceStrings.Excel_OfficeToolsManager_NativeExcelItalicsDesc },
                        { (int)ToolCaptionCommandIds.NativeExcelUnderline,          ResourceStrings.Excel_OfficeToolsManager_NativeExcelUnderlineDesc },
                        { (int)ToolCaptionCommandIds.OpenTraceUi,                   ResourceStrings.Excel_OfficeToolsManager_FocusOnTraceUiDesc },
                // Office tools
                        { (int)ToolCaptionCommandIds.ClevershapeSendXdToPpt,        ResourceStrings.Excel_OfficeToolsManager_SendToPptAsLinkedPictureDesc },
                        { (int)ToolCaptionCommandIds.SendToPptAsChart,              ResourceStrings.Excel_OfficeToolsManager_SendToPptAsLinkedChartDesc },
                        { (int)ToolCaptionCommandIds.Refresh,                       ResourceStrings.Excel_OfficeToolsManager_RefreshSelectionDesc },
                        { (int)ToolCaptionCommandIds.RefreshSheet,                  ResourceStrings.Excel_OfficeToolsManager_RefreshSelectedSheetDesc },
                        { (int)ToolCaptionCommandIds.RefreshWkBook,                 ResourceStrings.Excel_OfficeToolsManager_RefreshWorkbookDesc },
                        { (int)ToolCaptionCommandIds.AuditDataLaunch,               ResourceStrings.Excel_OfficeToolsManager_LaunchAuditDataDesc },
                        { (int)ToolCaptionCommandIds.FunctionBuilderLaunch,         ResourceStrings.Excel_OfficeToolsManager_LaunchFunctionBuilderDesc },
                        { (int)ToolCaptionCommandIds.DataWizardLaunch,              ResourceStrings.Excel_OfficeToolsManager_LaunchDataWizardDesc },
                        { (int)ToolCaptionCommandIds.FieldSelectorLaunch,           ResourceStrings.Excel_OfficeToolsManager_LaunchFieldSelectorDesc },
                        { (int)ToolCaptionCommandIds.MetricsToolsLaunch,            ResourceStrings.Excel_OfficeToolsManager_LaunchMiTemplatesDesc },
                        { (int)ToolCaptionCommandIds.CustomTemplatesManager,        ResourceStrings.Excel_OfficeToolsManager_LaunchCustomFormulasDesc },
                        { (int)ToolCaptionCommandIds.EmbeddedQueries,               ResourceStrings.Excel_OfficeToolsManager_LaunchEmbedQueriesDesc },
                        { (int)ToolCaptionCommandIds.OfficeToolSettingsLaunch,      ResourceStrings.Excel_OfficeToolsManager_LaunchMiSettingsDesc },
                        { (int)ToolCaptionCommandIds.RefreshTrace,                  ResourceStrings.Excel_OfficeToolsManager_RefreshTraceDesc },
                        { (int)ToolCaptionCommandIds.ClevershapeSendXdToWord,       ResourceStrings.Excel_OfficeToolsManager_SendToWdAsLinkedPictureDesc },
                        { (int)ToolCaptionCommandIds.ClevershapeSendXdAsTextToWord, ResourceStrings.Excel_OfficeToolsManager_SendToWdAsLinkedTextDesc },
                        { (int)ToolCaptionCommandIds.ClevershapeSendXdToWordTable,  ResourceStrings.Excel_OfficeToolsManager_SendToWdAsLinkedTableDesc },
                        { (int)ToolCaptionCommandIds.SendToPptAsTable,              ResourceStrings.Excel_OfficeToolsManager_SendToPptAsLinkedTableDesc },
                        { (int)ToolCaptionCommandIds.SendToPptAsText,               ResourceStrings.Excel_OfficeToolsManager_SendToPptAsLinkedTextDesc },
                //Additional native commands
                        { (int)ToolCaptionCommandIds.NativeExcelBold2,                   ResourceStrings.Excel_OfficeToolsManager_NativeExcelBold2Desc },
                        { (int)ToolCaptionCommandIds.NativeExcelBorderOutline,           ResourceStrings.Excel_OfficeToolsManager_NativeExcelBorderoutlineDesc },
                        { (int)ToolCaptionCommandIds.NativeExcelCreateDataTable,         ResourceStrings.Excel_OfficeToolsManager_NativeExcelCreatedatatableDesc },
                        { (int)ToolCaptionCommandIds.NativeExcelCreateDataTable2,        ResourceStrings.Excel_OfficeToolsManager_NativeExcelCreatedatatable2Desc },
                        { (int)ToolCaptionCommandIds.NativeExcelHideColumns,             ResourceStrings.Excel_OfficeToolsManager_NativeExcelHidecolumnsDesc },
                        { (int)ToolCaptionCommandIds.NativeExcelHideRows,                ResourceStrings.Excel_OfficeToolsManager_NativeExcelHiderowsDesc },
                        { (int)ToolCaptionCommandIds.NativeExcelInsertHyperlink,        ResourceStrings.Excel_OfficeToolsManager_NativeExcelInserthyperlinkDesc },
                        { (int)ToolCaptionCommandIds.NativeExcelStrikethrough,           ResourceStrings.Excel_OfficeToolsManager_NativeExcelStrikethroughDesc },
                        { (int)ToolCaptionCommandIds.NativeExcelToggleFullScreen,        ResourceStrings.Excel_OfficeToolsManager_NativeExcelTogglefullscreenDesc },
                        { (int)ToolCaptionCommandIds.NativeExcelUnhideColumns,           ResourceStrings.Excel_OfficeToolsManager_NativeExcelUnhidecolumnsDesc },
                        { (int)ToolCaptionCommandIds.NativeExcelUnhideRows,              ResourceStrings.Excel_OfficeToolsManager_NativeExcelUnhiderowsDesc },
                        { (int)ToolCaptionCommandIds.CaptureCellStyle,                   ResourceStrings.Excel_OfficeToolsManager_CaptureCellStyleDesc },
                        { (int)ToolCaptionCommandIds.ApplyCapturedStyles,                ResourceStrings.Excel_OfficeToolsManager_ApplyCellStyleDesc },
                        { (int)ToolCaptionCommandIds.ClearCapturedStyles,                ResourceStrings.Excel_OfficeToolsManager_ClearCapturedStylesDesc },
                        { (int)ToolCaptionCommandIds.LaunchChartBuilder,                 ResourceStrings.Excel_OfficeToolsManager_LaunchChartbuilderDesc },
                        { (int)ToolCaptionCommandIds.ScenarioManagerLaunch,              ResourceStrings.Excel_OfficeToolsManager_LaunchScenarioManagerDesc },
                        { (int)ToolCaptionCommandIds.PasteValueAndNumberFormat,          ResourceStrings.Excel_OfficeToolsManager_PasteValueAndNumberFormatDesc },
                        { (int)ToolCaptionCommandIds.PasteValuesAndColumnWidth,          ResourceStrings.Excel_OfficeToolsManager_PasteValuesWithColumnwidthsDesc },
                        { (int)ToolCaptionCommandIds.PasteFormulasAndColumnWidth,        ResourceStrings.Excel_OfficeToolsManager_PasteFormulasWithColumnwidthsDesc },
                        { (int)ToolCaptionCommandIds.BorderCycle,                   ResourceStrings.Excel_OfficeToolsManager_BorderCycleDesc },
                        { (int)ToolCaptionCommandIds.EditCaption,                        ResourceStrings.Excel_OfficeToolsManager_EditChartDesc },
                        { (int)ToolCaptionCommandIds.RefreshCaption,                     ResourceStrings.Excel_OfficeToolsManager_RefreshChartDesc },
                        { (int)ToolCaptionCommandIds.IdentifierLookup,                   ResourceStrings.Excel_OfficeToolsManager_IdentifierLookupDesc },
                        { (int)ToolCaptionCommandIds.RefreshMelmefenSelection,                ResourceStrings.Excel_OfficeToolsManager_RefreshMelmefenSelectionDesc },
                        { (int)ToolCaptionCommandIds.RefreshMelmefenWorksheet,                ResourceStrings.Excel_OfficeToolsManager_RefreshMelmefenWorksheetDesc },
                        { (int)ToolCaptionCommandIds.RefreshMelmefenWorkbook,                 ResourceStrings.Excel_OfficeToolsManager_RefreshMelmefenWorkbookDesc },
                        { (int)ToolCaptionCommandIds.CleanUpTool,                        ResourceStrings.Excel_CleanUpTool_Description },
                        { (int)ToolCaptionCommandIds.LaunchWebsite1,                     ResourceStrings.Excel_OfficeToolsManager_LaunchWebsiteDesc},
                        { (int)ToolCaptionCommandIds.LaunchWebsite2,                     ResourceStrings.Excel_OfficeToolsManager_LaunchWebsiteDesc},
                        { (int)ToolCaptionCommandIds.LaunchWebsite3,                     ResourceStrings.Excel_OfficeToolsManager_LaunchWebsiteDesc},
                        { (int)ToolCaptionCommandIds.WrapText,       ResourceStrings.Excel_OfficeToolsManager_WrapTextDesc },
                        { (int)ToolCaptionCommandIds.ExpandRows, ResourceStrings.Excel_OfficeToolsManager_ExpandRowsDesc },
                        { (int)ToolCaptionCommandIds.ExpandColumns, ResourceStrings.Excel_OfficeToolsManager_ExpandColumnsDesc },
                        { (int)ToolCaptionCommandIds.CollapseRows, ResourceStrings.Excel_OfficeToolsManager_CollapseRowsDesc },
                        { (int)ToolCaptionCommandIds.CollapseColumns, ResourceStrings.Excel_OfficeToolsManager_CollapseColumnsDesc },
                        { (int)ToolCaptionCommandIds.MELMEFENFormulaBuilderLaunch, ResourceStrings.Excel_OfficeToolsManager_LaunchMELMEFENFormulaBuilderDesc },
                        { (int)ToolCaptionCommandIds.CopyRangeProperties, ResourceStrings.Excel_OfficeToolsManager_CopyRangeProperties_Desc },
                        { (int)ToolCaptionCommandIds.PasteRangeProperties, ResourceStrings.Excel_OfficeToolsManager_PasteRangeProperties_Desc },
                        { (int)ToolCaptionCommandIds.LeaderDots, ResourceStrings.Excel_OfficeToolsManager_LeaderDotsDesc },
                        { (int)ToolCaptionCommandIds.NumberToggle, ResourceStrings.Excel_OfficeToolsManager_NumberToggleDesc },
                        { (int)ToolCaptionCommandIds.ConditionalWrappingIsErrorIfErrorOption, ResourceStrings.Excel_OfficeToolsManager_ConditionalWrappingIfErrorDesc },
                        { (int)ToolCaptionCommandIds.NativeExcelPrintArea, ResourceStrings.Excel_OfficeToolsManager_SetPrintAreaDesc },
                    };

        /// <summary>
        /// Short descriptions exist for exactly the five ids returned by GetRecommendedToolIds.
        /// Keep the two lists in step when adding a recommended tool.
        /// </summary>
        protected override Dictionary<int, string> CommandIdToShortDescriptionMap => new Dictionary<int, string>
            {
                { (int) ToolCaptionCommandIds.AutoColorSelection,               ResourceStrings.Excel_OfficeToolsManager_AutoColorSelectionShortDesc  },
                { (int) ToolCaptionCommandIds.CleverCopyDown,                   ResourceStrings.Excel_OfficeToolsManager_CleverCopyDownShortDesc },
                { (int) ToolCaptionCommandIds.HorizontalAlignmentCycle,         ResourceStrings.Excel_OfficeToolsManager_HorizontalAlignmentCycleShortDesc },
                { (int) ToolCaptionCommandIds.TracePrecedentsLaunch,            ResourceStrings.Excel_OfficeToolsManager_LaunchTracePrecedentsShortDesc },
                { (int) ToolCaptionCommandIds.NumberCycle,                       ResourceStrings.Excel_OfficeToolsManager_NumberCycleShortDesc },
            };

        /// <summary>
        /// Indicates whether the command Id has associated settings accessed in the related UI component
        /// </summary>
        protected override HashSet<int> QuickKeysWithSettings => new HashSet<int>
                                                                 {
                        (int)ToolCaptionCommandIds.AutoColorSelection,               
                        (int)ToolCaptionCommandIds.AutoColorWorkBook,                
                        (int)ToolCaptionCommandIds.AutoColorWorkSheet,               
                        (int)ToolCaptionCommandIds.BlueBlackCycle,                   
                        (int)ToolCaptionCommandIds.CharacterCaseCycle,               
                        (int)ToolCaptionCommandIds.ColumnWidthCycle,                 
                        (int)ToolCaptionCommandIds.DecreaseZoom,                     
                        (int)ToolCaptionCommandIds.FillColorCycle,                   
                        (int)ToolCaptionCommandIds.FontColorCycle,                   
                        (int)ToolCaptionCommandIds.FontNameCycle,                    
                        (int)ToolCaptionCommandIds.HorizontalAlignmentCycle,         
                        (int)ToolCaptionCommandIds.IncreaseZoom,                     
                        (int)ToolCaptionCommandIds.MultipleCycle,                    
                        (int)ToolCaptionCommandIds.NumberCycle,                      
                        (int)ToolCaptionCommandIds.PercentCycle,                     
                        (int)ToolCaptionCommandIds.RowHeightCycle,                   
                        (int)ToolCaptionCommandIds.UnderlineCycle,                   
                        (int)ToolCaptionCommandIds.VerticalAlignmentCycle,           
                        (int)ToolCaptionCommandIds.YearCycle,                        
                        (int)ToolCaptionCommandIds.ZoomCycle,                        
                        (int)ToolCaptionCommandIds.LaunchWebsite1,        
                        (int)ToolCaptionCommandIds.LaunchWebsite2,        
                        (int)ToolCaptionCommandIds.LaunchWebsite3,        
                        (int)ToolCaptionCommandIds.ConditionalWrappingIsError,
                        (int)ToolCaptionCommandIds.ConditionalWrappingIsZero, 
                        (int)ToolCaptionCommandIds.ConditionalWrappingIsErrorIfErrorOption
                                                                 };

        /// <summary>
        /// A dictionary of default key bindings for the Excel OTM.
        /// </summary>
        public override Dictionary<int, QuickKeyBinding> DefaultKeyBindings
        {
            // The bindings are built lazily on first read and then reused from the static cache.
            // They serve as the reference set for resetting bindings.
            get
            {
                // The null check means the manager is queried at most once per process while the
                // cache stays set. This holds even when several adapter instances exist, because
                // the field is static.
                if (_defaultKeyBindings == null)
                {
                    // ToDictionary keys each binding by CommandId. It throws if the default list
                    // holds two bindings for the same command.
                    _defaultKeyBindings = ExcelQuickKeyManager.Instance.GetDefaultKeyBindings().BindingsList.ToDictionary(binding => binding.CommandId);
                }

                // Callers receive the cached instance itself, so any edit they make to it changes
                // the defaults for every later reset.
                return _defaultKeyBindings;
            }
        }

        /// <summary>
        /// The JSON of the Quickkey settings
        /// </summary>
        public override string QuickKeySettings
        {
            // The value is read-only here. Cycle settings are changed through
            // UpdateAutoColorSettings and UpdateFormatCycleByCommandName, not by assigning this
            // property.
            get => ExcelMiCycleManager.Instance.CycleSettingsJson;
        }

        /// <summary>
        /// Static dictionary of default key bindings (this object) for reset operations
        /// </summary>
        private static Dictionary<int, QuickKeyBinding> _defaultKeyBindings;

        /// <summary>
        /// These return the Excel singletons, so every adapter instance shares one quick-key
        /// manager and one cycle manager.
        /// </summary>
        public override QuickKeyManager QuickKeyManager => ExcelQuickKeyManager.Instance;

        /// <summary>
        /// QuickKeySettings and UpdateAutoColorSettings reach ExcelMiCycleManager.Instance directly
        /// rather than through this property. Overriding CycleManager alone in a subclass would
        /// therefore not redirect those two members.
        /// </summary>
        public override MiCycleManager CycleManager => ExcelMiCycleManager.Instance;

        /// <summary>
        /// The categories are returned in list order, starting with All and Recommended. A new list
        /// is built on each call.
        /// </summary>
        protected override List<QuickKeyCategoryIds> GetFilterCategories()
        {
            // A fresh list is built on each call, so a caller may sort or trim its copy without
            // affecting the next call. Each category appears once. All and Recommended head the
            // list, and neither is assigned to any command in CommandIdToCategoryMap.
            return new List<QuickKeyCategoryIds>()
            {
                QuickKeyCategoryIds.All,
                QuickKeyCategoryIds.Recommended,
                QuickKeyCategoryIds.MelmefenTools,
                QuickKeyCategoryIds.Visibility,
                QuickKeyCategoryIds.Tracing,
                QuickKeyCategoryIds.RowsAndColumns,
                QuickKeyCategoryIds.Charting,
                QuickKeyCategoryIds.CleverCopying,
                QuickKeyCategoryIds.MitezaExcelConnect,
                QuickKeyCategoryIds.Formatting,
                QuickKeyCategoryIds.Formulas,
                QuickKeyCategoryIds.OfficeIntegration,
                QuickKeyCategoryIds.Selection,
                QuickKeyCategoryIds.FendalioSettings,
                QuickKeyCategoryIds.Workbooks
            };
        }

        /// <summary>
        /// The step sizes are stored as plain ints in CoreSettings. No range check is made here, so
        /// any bounds must be enforced by the caller or by CoreSettings.
        /// </summary>
        public override int IncreaseFontSizeBy
        {
            // The adapter name IncreaseFontSizeBy maps onto the CoreSettings member
            // IncreaseFontSize. The current step is read from the singleton on every access and is
            // not cached here.
            get => CoreSettings.Instance.IncreaseFontSize;
            // The value is handed over as is, so zero or a negative step is stored if a caller
            // supplies one.
            set => CoreSettings.Instance.IncreaseFontSize = value;
        }

        /// <summary>
        /// The decrease step is a separate setting from the increase step, so the two can differ,
        /// for example 2 for increase and 1 for decrease.
        /// </summary>
        public override int DecreaseFontSizeBy
        {
            get => CoreSettings.Instance.DecreaseFontSize;
            // Writing the decrease step leaves IncreaseFontSize untouched.
            set => CoreSettings.Instance.DecreaseFontSize = value;
        }

        /// <summary>
        /// The zoom steps are percentages. For example, a value of 10 asks for zoom to change by 10
        /// percent per key press.
        /// </summary>
        public override int IncreaseZoomBy
        {
            // The adapter name IncreaseZoomBy maps onto the CoreSettings member
            // IncreaseZoomPercentage. The By and Percentage suffixes refer to the same stored
            // number.
            get => CoreSettings.Instance.IncreaseZoomPercentage;
            set => CoreSettings.Instance.IncreaseZoomPercentage = value;
        }

        /// <summary>
        /// The decrease step is its own CoreSettings member, so IncreaseZoomBy and DecreaseZoomBy
        /// can hold different values, such as 10 and 25.
        /// </summary>
        public override int DecreaseZoomBy
        {
            get => CoreSettings.Instance.DecreaseZoomPercentage;
            // The value is stored without any link to the increase step. Changing one zoom step
            // never adjusts the other.
            set => CoreSettings.Instance.DecreaseZoomPercentage = value;
        }

        /// <summary>
        /// These five ids form the Recommended set, and each has an entry in
        /// CommandIdToShortDescriptionMap.
        /// </summary>
        protected override HashSet<int> GetRecommendedToolIds()
        {
            // A new set is returned on each call, so a caller that adds to it does not change what
            // later calls return. The order of the initializer has no meaning, because a HashSet
            // keeps no defined order.
            return new HashSet<int>
            {
                (int)ToolCaptionCommandIds.TracePrecedentsLaunch,
                (int)ToolCaptionCommandIds.CleverCopyDown,
                (int)ToolCaptionCommandIds.NumberCycle,
                (int)ToolCaptionCommandIds.AutoColorSelection,
                (int)ToolCaptionCommandIds.HorizontalAlignmentCycle
            };
        }

        /// <summary>
        /// Validation is left entirely to the shared validator, and its result is passed through
        /// unchanged.
        /// </summary>
        public override bool ValidateCustomNumberFormat(string customNumberFormat)
        {
            // No trimming or pre-check is done, so whatever string arrives, including null, is
            // handed to the validator as is, and the validator's answer alone decides the result.
            return CustomNumberFormatValidator.Instance.ValidateNumberFormat(customNumberFormat);
        }

        /// <summary>
        /// The whole auto-colour cycle is replaced by the deserialized object. Malformed JSON makes
        /// Newtonsoft throw before anything is assigned. The JSON literal "null" yields null, and
        /// that null is assigned as is.
        /// </summary>
        public override void UpdateAutoColorSettings(string cyclesJson)
        {
            // Default Newtonsoft settings are used. JSON properties with no matching member are
            // ignored, and members missing from the JSON keep the values FormatCycle starts with.
            // A null string makes Newtonsoft throw ArgumentNullException before the assignment, so
            // the previous cycle stays in place.
            ExcelMiCycleManager.Instance.AutoColorSettings = JsonConvert.DeserializeObject<FormatCycle>(cyclesJson);
        }

        /// <summary>
        /// Returns the workbook's theme colours as a JSON list of ColorItem. It returns an empty
        /// string when any worksheet is protected or when any step fails. The caller cannot tell
        /// those two cases apart by the return value.
        /// </summary>
        public override string GetThemeColors()
        {
            // The list is declared outside the try so that the serialization after the try can
            // reach it. Execution only gets there when all ten colours have been added.
            var themeList = new List<ColorItem>();

            // All Excel calls run inside this single try: the protected-sheet scan, the toast and
            // the ten colour reads. One catch therefore handles every COM failure in the method.
            try
            {
                // The argument false is passed to GetActiveWorkbook. Every COM wrapper below is
                // disposed through using, so no wrapper is left open on any exit path.
                using (var wkbk = _application.GetActiveWorkbook(false))
                {
                    // The collection wrapper stays open for both the scan and the theme read,
                    // because both sit inside its using block. It is disposed after the last
                    // colour is added or on any early exit.
                    using (var wksheets = wkbk.Worksheets)
                    {
                        // Every sheet is checked before any colour is read. A single protected
                        // sheet stops the export.
                        foreach (Worksheet wk in wksheets)
                        {
                            // Each sheet wrapper is disposed as soon as it has been checked,
                            // including the one that triggers the early return.
                            using (wk)
                            {
                                // The scan stops at the first protected sheet it meets, so sheets
                                // after it are not checked. The order in which sheets are visited
                                // is the collection's enumeration order.
                                if (wk.IsProtected)
                                {
                                    // The user gets a warning toast, and only on the
                                    // protected-sheet path. Failures caught below are logged but
                                    // not shown to the user.
                                    ToastNotificationManager.Instance.Show(ResourceStrings.Settings_AutoColorWorksheetsProtected, ToastNotificationType.Warning);
                                    // Returning from inside the using blocks still disposes the
                                    // sheet, the sheet collection and the workbook.
                                    return string.Empty;
                                }
                            }
                        }

                        // The theme is read only after the scan finishes without finding
                        // protection. If the collection is empty, the loop runs zero times and
                        // execution comes straight here.
                        using (var themeWrapper = wkbk.ThemeWrapper)
                        {
                            // The colour-scheme wrapper comes from the theme wrapper and stays
                            // open across all ten reads. It is disposed before the theme wrapper
                            // that produced it.
                            using (var colorScheme = themeWrapper.ThemeColorScheme)
                            {
                                // Theme colour slots are read as indices 1 to 10 inclusive, so
                                // exactly ten colours are added, in slot order.
                                for (int i = 1; i <= 10; i++)
                                {
                                    // Each colour wrapper is disposed at the end of its own
                                    // iteration, so at most one is open at a time. A throw on any
                                    // index abandons the loop and drops the colours gathered so
                                    // far.
                                    using (var themeColor = colorScheme[i])
                                    {
                                        // RGB holds an OLE colour with red in the low byte. For
                                        // example, the value 255 gives R=255, G=0, B=0.
                                        var color = ColorTranslator.FromOle(themeColor.RGB);
                                        // Both branches below assign the name, so this starting
                                        // value never reaches ColorItem.
                                        string name = string.Empty;

                                        // Colours that are neither known nor named get a
                                        // formatted, upper-case name built from Color.Name. Other
                                        // colours keep their framework name as returned.
                                        if (!color.IsKnownColor && !color.IsNamedColor)
                                        {
                                            // For an unnamed colour, Color.Name is the lowercase
                                            // hex of its ARGB value. For example, RGB 0x7D491F
                                            // gives R=0x1F, G=0x49, B=0x7D, A=255 and the name
                                            // "ff1f497d". FormatColorString is then called with
                                            // false and true, and its output is upper-cased.
                                            name = MITEZA.OfficeUi.Utilities.ColorUtilities.FormatColorString(color.Name, false, true).ToUpper();
                                        }
                                        else
                                        {
                                            // A named colour keeps its framework name in framework
                                            // casing, such as White for a value equal to
                                            // Color.White, while the other branch yields upper
                                            // case. Code that reads the JSON should not assume a
                                            // single casing.
                                            name = color.Name;
                                        }

                                        // The System.Drawing colour is converted to a WPF Media
                                        // colour with alpha, red, green and blue copied over,
                                        // because ColorItem takes the WPF type.
                                        var item = new ColorItem(System.Windows.Media.Color.FromArgb(color.A, color.R, color.G, color.B), name);
                                        // Items are appended in index order, so slot i ends up at
                                        // list position i minus 1. For example, slot 1 is at
                                        // position 0 and slot 10 is at position 9.
                                        themeList.Add(item);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, whether from COM or from formatting, is logged and turned into an
                // empty result. A partly filled list is never serialized.
                Logger.Default.Error(ex);
                // Exceptions thrown by the toast call on the protected path are also caught here,
                // because that call sits inside the same try. In that case the user sees no
                // warning and the failure is only logged.
                return string.Empty;
            }

            // Serialization runs only when all ten slots were read without error.
            return JsonUtilities.ToJson(themeList, false, false);
        }

        /// <summary>
        /// The three auto-colour commands (selection, worksheet and workbook) share one stored
        /// cycle under the key "AutoColorCycle". Editing the cycle through any one of them changes
        /// it for all three. Any other command name is passed through unchanged. For example,
        /// "AutoColorWorkBook" maps to "AutoColorCycle", while "NumberCycle" stays "NumberCycle".
        /// </summary>
        private string commandNameToCycleKey(string commandName)
        {
            // The comparison uses the exact enum member names and is case-sensitive, so
            // "autocolorselection" is not remapped.
            return commandName == Enum.GetName(typeof(ToolCaptionCommandIds), ToolCaptionCommandIds.AutoColorSelection) || commandName == Enum.GetName(typeof(ToolCaptionCommandIds), ToolCaptionCommandIds.AutoColorWorkBook) || commandName == Enum.GetName(typeof(ToolCaptionCommandIds), ToolCaptionCommandIds.AutoColorWorkSheet) ? "AutoColorCycle" : commandName;
        }

        /// <summary>
        /// A null name matches none of the three comparisons in commandNameToCycleKey, so null is
        /// passed on to the base unchanged. For example, "AutoColorSelection" becomes
        /// "AutoColorCycle", while "DateCycle" passes through as "DateCycle".
        /// </summary>
        public override string GetFormatCycleByCommandName(string commandName)
        {
            // The key is remapped first, so the base class reads the shared auto-colour cycle for
            // any of the three auto-colour commands.
            string cycleCommand = commandNameToCycleKey(commandName);
            // The base only ever sees the remapped key. It never receives AutoColorSelection,
            // AutoColorWorkSheet or AutoColorWorkBook from this override.
            return base.GetFormatCycleByCommandName(cycleCommand);
        }

        /// <summary>
        /// The steps string is not parsed or checked here. It is handed to the base exactly as
        /// received, and only the command name is changed.
        /// </summary>
        public override void UpdateFormatCycleByCommandName(string commandName, string formatCycleSteps)
        {
            // Saving uses the same mapping as reading. Without it, an edit made through an
            // auto-colour command would be stored under a key that is never read back.
            string cycleCommand = commandNameToCycleKey(commandName);
            // For example, a call with ("AutoColorWorkSheet", steps) reaches the base as
            // ("AutoColorCycle", steps). A later GetFormatCycleByCommandName("AutoColorSelection")
            // then reads that same entry.
            base.UpdateFormatCycleByCommandName(cycleCommand, formatCycleSteps);
        }

        /// <summary>
        /// Only the three LaunchWebsite ids are accepted. Any other id throws
        /// ArgumentOutOfRangeException rather than returning null or an empty string.
        /// </summary>
        public override string GetLaunchWebsiteSettingByCommandId(int commandId)
        {
            // The arms compare against the enum values cast to int. Any other int, whether it is
            // another command id or a number outside the enum, falls to the discard arm and
            // throws.
            string url = commandId switch
            {
                (int)ToolCaptionCommandIds.LaunchWebsite1 => CoreSettings.Instance.LaunchWebsite1,
                (int)ToolCaptionCommandIds.LaunchWebsite2 => CoreSettings.Instance.LaunchWebsite2,
                (int)ToolCaptionCommandIds.LaunchWebsite3 => CoreSettings.Instance.LaunchWebsite3,
                _ => throw new ArgumentOutOfRangeException(nameof(commandId))
            };

            // Whatever CoreSettings currently holds for the chosen slot is returned, with no
            // default and no check applied here.
            return url;
        }

        /// <summary>
        /// Writes the URL into the matching CoreSettings slot. The URL is not checked here, and an
        /// id outside the three website commands throws ArgumentOutOfRangeException.
        /// </summary>
        public override void SetLaunchWebsiteSettingByCommandId(int commandId, string url)
        {
            // Each case writes exactly one slot. Setting website 2, for example, leaves websites 1
            // and 3 untouched.
            switch (commandId)
            {
                case (int)ToolCaptionCommandIds.LaunchWebsite1:
                    // The given url is stored in LaunchWebsite1 exactly as passed, with no
                    // trimming or format check.
                    CoreSettings.Instance.LaunchWebsite1 = url;
                    break;
                case (int)ToolCaptionCommandIds.LaunchWebsite2:
                    // The same rule applies to slot 2: the value is stored as given, and
                    // GetLaunchWebsiteSettingByCommandId returns it unchanged.
                    CoreSettings.Instance.LaunchWebsite2 = url;
                    break;
                case (int)ToolCaptionCommandIds.LaunchWebsite3:
                    // As in the other two branches, the given url ends up stored in
                    // LaunchWebsite3.
                    url = CoreSettings.Instance.LaunchWebsite3 = url;
                    break;
                default:
                    // The throw happens before any write, so an unknown id leaves all three
                    // website slots as they were.
                    throw new ArgumentOutOfRangeException(nameof(commandId));
            }
        }

        /// <summary>
        /// These are the text settings used by the conditional-wrapping commands, one for each of
        /// the is-zero, is-error and if-error options. They are stored as given in CoreSettings.
        /// </summary>
        public override string WrapIfIsZero
        {
            // The text is read from the singleton on each access and is not parsed here, so its
            // content is only interpreted where the wrapping commands use it.
            get => CoreSettings.Instance.WrapIfIsZero;
            // Any string, including null, is stored as given. How such a value is treated is
            // decided where the wrapping commands read it.
            set => CoreSettings.Instance.WrapIfIsZero = value;
        }

        /// <summary>
        /// WrapIfIsError and WrapIfError are separate CoreSettings members with nearly identical
        /// names. Each belongs to its own option, so keep them apart when editing.
        /// </summary>
        public override string WrapIfIsError
        {
            get => CoreSettings.Instance.WrapIfIsError;
            // Writing the is-error text leaves the if-error and is-zero texts unchanged.
            set => CoreSettings.Instance.WrapIfIsError = value;
        }

        /// <summary>
        /// This is the if-error text, which is distinct from the is-error text above. It pairs with
        /// the ConditionalWrappingIsErrorIfErrorOption command, which is also listed in
        /// QuickKeysWithSettings.
        /// </summary>
        public override string WrapIfError
        {
            get => CoreSettings.Instance.WrapIfError;
            // The value is stored in CoreSettings.WrapIfError without any change, and the getter
            // above returns it unchanged.
            set => CoreSettings.Instance.WrapIfError = value;
        }
    }
}
