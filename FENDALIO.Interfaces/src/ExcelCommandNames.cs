/*
 * Gathers command identifiers as public const strings, so every caller names a command through one
 * shared field instead of retyping the text. The class holds no state and no methods, and it is
 * only read. Because the fields are const, C# copies each value into every assembly that uses it
 * when that assembly is built, so a changed value takes effect there only after that assembly is
 * rebuilt. Code that compares these names sees the value, and in some fields the value differs
 * from the field name. String equality in C# is case-sensitive by default, so letter case counts
 * too.
 */
namespace FENDALIO.Interfaces
{
    /// <summary>
    /// No two fields here share a value, so each name picks out one command. A new field should
    /// keep its value unique, because two fields with the same value cannot be told apart by
    /// anything that compares the text. The order and grouping of the fields mean nothing to the
    /// compiler.
    /// </summary>
    public static class ExcelCommandNames
    {
        /// <summary>
        /// DisplayMessageBox and the four toast names are independent strings. Nothing here links a
        /// toast name to the ToastNotificationType parameter that
        /// ICommandRouter.ExecuteToastNotification takes.
        /// </summary>
        public const string DisplayMessageBox = "DisplayMessageBox";
        /// <summary>
        /// The value of this field is DisplayToastNotification, not the field name. Code that
        /// matches by text must use that value, so referencing the field is better than writing the
        /// literal by hand.
        /// </summary>
        public const string DisplayAAToastNotification = "DisplayToastNotification";
        public const string DisplayToastError = "DisplayToastError";
        public const string DisplayToastWarning = "DisplayToastWarning";
        public const string DisplayToastSuccess = "DisplayToastSuccess";

        /// <summary>
        /// ExportSettings and ImportSettings form a pair. AutoBackUpSettings and
        /// ImportAutobackupSettingsFromServer further down are separate values, not aliases of
        /// these two.
        /// </summary>
        public const string ExportSettings = "ExportSettings";
        public const string ImportSettings = "ImportSettings";

        public const string CopyWithLink = "CopyWithLink";
        public const string ShiftDecimalRight = "ShiftDecimalRight";
        public const string ShiftDecimalLeft = "ShiftDecimalLeft";
        public const string IncreaseFontSize = "IncreaseFontSize";
        public const string DecreaseFontSize = "DecreaseFontSize";
        public const string DecreaseZoom = "DecreaseZoom";
        public const string IncreaseZoom = "IncreaseZoom";
        public const string ToggleGridlines = "ToggleGridlines";
        public const string FirstSheet = "FirstSheet";
        public const string LastSheet = "LastSheet";
        public const string DecreaseIndent = "DecreaseIndent";
        public const string IncreaseIndent = "IncreaseIndent";
        public const string TogglePageBreaks = "TogglePageBreaks";
        public const string ShowTraceDependentArrows = "ShowTraceDependentArrows";
        public const string ShowTracePrecedentArrows = "ShowTracePrecendentArrows";
        /// <summary>
        /// CleverCopyRight and CleverCopyDown are different strings from NativeExcelCopyRight and
        /// NativeExcelCopyDown below. The Clever and NativeExcel names therefore never match each
        /// other.
        /// </summary>
        public const string CleverCopyRight = "CleverCopyRight";
        public const string CleverCopyDown = "CleverCopyDown";
        public const string CopyRangeProperties = "CopyRangeProperties";
        /// <summary>
        /// The three ConditionalWrapping names share a prefix but have distinct values. A test on
        /// the prefix alone, such as StartsWith("ConditionalWrapping"), would match all three.
        /// </summary>
        public const string ConditionalWrappingIsError = "ConditionalWrappingIsError";
        public const string ConditionalWrappingIsZero = "ConditionalWrappingIsZero";
        public const string ConditionalWrappingIfError = "ConditionalWrappingIfError";
        public const string DeleteRow = "DeleteRow";
        public const string DeleteColumn = "DeleteColumn";
        public const string InsertRow = "InsertRow";
        public const string InsertColumn = "InsertColumn";
        public const string BlueBlackCycle = "BlueBlackCycle";
        public const string FontColorCycle = "FontColorCycle";
        public const string NumberCycle = "NumberCycle";
        public const string IncreaseDecimal = "IncreaseDecimal";
        public const string DecreaseDecimal = "DecreaseDecimal";
        public const string PercentCycle = "PercentCycle";
        public const string CurrencyCycle = "CurrencyCycle";
        /// <summary>
        /// UnHideColumn and UnHideRow use a capital H and the singular. NativeExcelUnhideColumns
        /// and NativeExcelUnhideRows below use a lower-case h and the plural. Under case-sensitive
        /// comparison these names never match each other.
        /// </summary>
        public const string UnHideColumn = "UnHideColumn";
        public const string UnHideRow = "UnHideRow";
        public const string AutoColorCycle = "AutoColorCycle";
        public const string CharacterCaseCycle = "CharacterCaseCycle";
        public const string HorizontalAlignmentCycle = "HorizontalAlignmentCycle";
        public const string VerticalAlignmentCycle = "VerticalAlignmentCycle";
        public const string FillColorCycle = "FillColorCycle";
        public const string UnderlineCycle = "UnderlineCycle";
        public const string DateCycle = "DateCycle";
        public const string AutomaticHeaderDetect = "AutomaticHeaderDetect";
        public const string ColumnHeaderDetect = "ColumnHeaderDetect";
        public const string RowHeaderDetect = "RowHeaderDetect";
        public const string ClearArrows = "ClearArrows";
        public const string ZoomCycle = "ZoomCycle";
        public const string BorderCycle = "BorderCycle";
        public const string LaunchOfficeToolsManager = "LaunchOfficeToolsManager";
        public const string ColumnWidthCycle = "ColumnWidthCycle";
        public const string MultipleCycle = "MultipleCycle";
        public const string RowHeightCycle = "RowHeightCycle";
        public const string FitToPptShape = "FitToPptShape";
        public const string FitToWordShape = "FitToWordShape";
        public const string LaunchTracePrecedents = "LaunchTracePrecedents";
        public const string LaunchFormulaBuilder = "LaunchFormulaBuilder";
        public const string LaunchTraceDependents = "LaunchTraceDependents";
        public const string RefreshTrace = "RefreshTrace";
        /// <summary>
        /// The value is CloseTrace, which is shorter than the field name, so a text match must use
        /// CloseTrace. It is a separate value from RefreshTrace, FocusOnTraceUi and the LaunchTrace
        /// names around it.
        /// </summary>
        public const string CloseTracePane = "CloseTrace";
        public const string FocusOnTraceUi = "FocusOnTraceUi";
        public const string CleanUpUnUsedStyles = "CleanUpUnUsedStyles";
        public const string PasteExactFormulas = "PasteExactFormulas";
        public const string PasteRangeProperties = "PasteRangeProperties";
        public const string FontNameCycle = "FontNameCycle";
        public const string YearCycle = "YearCycle";
        /// <summary>
        /// Login and ExcelLogin further down are two separate values.
        /// </summary>
        public const string Login = "Login";
        public const string PasteCellReferences = "PasteCellReferences";
        public const string BinaryNumberCycle = "BinaryNumberCycle";
        public const string SumBorderCycle = "SumBorderCycle";
        /// <summary>
        /// HideColumn and HideRow differ from NativeExcelHideColumns and NativeExcelHideRows below
        /// in both prefix and plural, so they are separate names.
        /// </summary>
        public const string HideColumn = "HideColumn";
        public const string HideRow = "HideRow";
        /// <summary>
        /// These four AutoColor names sit beside AutoColorCycle above. AutoColorSelection,
        /// AutoColorWorkSheet and AutoColorWorkBook each have a matching LaunchAutoColor...Settings
        /// name further down, as does AutoColorCycle. AutoColorOnEntry has no such settings name.
        /// </summary>
        public const string AutoColorOnEntry = "AutoColorOnEntry";
        public const string AutoColorSelection = "AutoColorSelection";
        public const string AutoColorWorkSheet = "AutoColorWorkSheet";
        public const string AutoColorWorkBook = "AutoColorWorkBook";
        public const string ApplyFontColor = "ApplyFontColor";
        public const string ApplyFillColor = "ApplyFillColor";

        /// <summary>
        /// Every field from here through NativeExcelPasteAsLinkedPicture starts with NativeExcel in
        /// both its name and its value. More NativeExcel names come again after
        /// SendExcelToPPTAsChart, so the prefix does not mark one unbroken block.
        /// </summary>
        public const string NativeExcelBold = "NativeExcelBold";
        public const string NativeExcelCalculateAllWorkbooks = "NativeExcelCalculateAllWorkbooks";
        public const string NativeExcelCalculateSheet = "NativeExcelCalculateSheet";
        public const string NativeExcelCloseFile = "NativeExcelCloseFile";
        public const string NativeExcelCloseWindow = "NativeExcelCloseWindow";
        public const string NativeExcelCopy = "NativeExcelCopy";
        public const string NativeExcelCopyDown = "NativeExcelCopyDown";
        public const string NativeExcelCopyRight = "NativeExcelCopyRight";
        public const string NativeExcelCut = "NativeExcelCut";
        public const string NativeExcelFind = "NativeExcelFind";
        public const string NativeExcelFinishEntry = "NativeExcelFinishEntry";
        public const string NativeExcelGoTo = "NativeExcelGoTo";
        public const string NativeExcelGroupRowsColumns = "NativeExcelGroupRowsColumns";
        public const string NativeExcelHighlightCellDependents = "NativeExcelHighlightCellDependents";
        public const string NativeExcelHighlightCellPrecedents = "NativeExcelHighlightCellPrecedents";
        public const string NativeExcelHighlightDown = "NativeExcelHighlightDown";
        public const string NativeExcelHighlightLeft = "NativeExcelHighlightLeft";
        public const string NativeExcelHighlightRight = "NativeExcelHighlightRight";
        public const string NativeExcelHighlightUp = "NativeExcelHighlightUp";
        public const string NativeExcelArrayFormula = "NativeExcelArrayFormula";
        public const string NativeExcelInsertSumFormula = "NativeExcelInsertSumFormula";
        public const string NativeExcelMoveBottomRight = "NativeExcelMoveBottomRight";
        public const string NativeExcelMoveA1 = "NativeExcelMoveA1";
        public const string NativeExcelMoveUpSelection = "NativeExcelMoveUpSelection";
        public const string NativeExcelNewFile = "NativeExcelNewFile";
        public const string NativeExcelNextWorkbook = "NativeExcelNextWorkbook";
        public const string NativeExcelNextWorksheet = "NativeExcelNextWorksheet";
        public const string NativeExcelOpenFile = "NativeExcelOpenFile";
        public const string NativeExcelPageLeft = "NativeExcelPageLeft";
        public const string NativeExcelPageRight = "NativeExcelPageRight";
        public const string NativeExcelPaste = "NativeExcelPaste ";
        public const string NativeExcelPasteSpecial = "NativeExcelPasteSpecial";
        public const string NativeExcelPrevWorkbook = "NativeExcelPrevWorkbook";
        public const string NativeExcelPrevWorksheet = "NativeExcelPrevWorksheet";
        public const string NativeExcelPrintFile = "NativeExcelPrintFile";
        public const string NativeExcelQuickMoveDown = "NativeExcelQuickMoveDown";
        public const string NativeExcelQuickMoveLeft = "NativeExcelQuickMoveLeft";
        public const string NativeExcelQuickMoveRight = "NativeExcelQuickMoveRight";
        public const string NativeExcelQuickMoveUp = "NativeExcelQuickMoveUp";
        public const string NativeExcelQuickSelectDown = "NativeExcelQuickSelectDown";
        public const string NativeExcelQuickSelectLeft = "NativeExcelQuickSelectLeft";
        public const string NativeExcelQuickSelectRight = "NativeExcelQuickSelectRight";
        public const string NativeExcelQuickSelectUp = "NativeExcelQuickSelectUp";
        public const string NativeExcelRecheckCalcWorkbooks = "NativeExcelRecheckCalcWorkbooks";
        public const string NativeExcelRedo = "NativeExcelRedo";
        public const string NativeExcelRemoveBorders = "NativeExcelRemoveBorders";
        public const string NativeExcelReplace = "NativeExcelReplace";
        public const string NativeExcelSaveFile = "NativeExcelSaveFile";
        public const string NativeExcelSelectAll = "NativeExcelSelectAll";
        public const string NativeExcelSelectColumn = "NativeExcelSelectColumn";
        public const string NativeExcelSelectRow = "NativeExcelSelectRow";
        public const string NativeExcelSelectCurrentAndNextSheet = "NativeExcelSelectCurrentAndNextSheet";
        public const string NativeExcelSelectCurrentAndPrevSheet = "NativeExcelSelectCurrentAndPrevSheet";
        public const string NativeExcelSelectToA1 = "NativeExcelSelectToA1";
        public const string NativeExcelSelectToColA = "NativeExcelSelectToColA";
        public const string NativeExcelShowControl = "NativeExcelShowControl";
        public const string NativeExcelShowDeleteCells = "NativeExcelShowDeleteCells";
        public const string NativeExcelShowFormatCells = "NativeExcelShowFormatCells";
        public const string NativeExcelShowInsertCells = "NativeExcelShowInsertCells";
        public const string NativeExcelShowNameManager = "NativeExcelShowNameManager";
        public const string NativeExcelShowRightClick = "NativeExcelShowRightClick";
        public const string NativeExcelShowHideOutlineSymbols = "NativeExcelShowHideOutlineSymbols";
        public const string NativeExcelShowHideRibbon = "NativeExcelShowHideRibbon";
        public const string NativeExcelToggleCellFormula = "NativeExcelToggleCellFormula";
        public const string NativeExcelUndo = "NativeExcelUndo";
        public const string NativeExcelUngroupRowsColumns = "NativeExcelUngroupRowsColumns";
        public const string NativeExcelItalics = "NativeExcelItalics";
        public const string NativeExcelUnderline = "NativeExcelUnderline";
        //Paste Formulas
        public const string NativeExcelPasteFormulas = "NativeExcelPasteFormulas";
        public const string NativeExcelPasteValues = "NativeExcelPasteValues";
        public const string NativeExcelPasteFormats = "NativeExcelPasteFormats";
        public const string NativeExcelPasteNoBorders = "NativeExcelPasteNoBorders";
        public const string NativeExcelPasteAsPicture = "NativeExcelPasteAsPicture";
        public const string NativeExcelPasteAsLinkedPicture = "NativeExcelPasteAsLinkedPicture";
        /// <summary>
        /// The SendExcelTo names target either PPT or Wd. The PPT set is split, with
        /// SendExcelToPPTAsPicture here and its AsTable, AsText and AsChart variants further down,
        /// so the names for one target are not all listed together.
        /// </summary>
        public const string SendExcelToPPTAsPicture = "SendExcelToPPTAsPicture";
        public const string SendExcelToWdAsPicture = "SendExcelToWdAsPicture";
        public const string SendExcelToWdAsText = "SendExcelToWdAsText";
        public const string SendExcelToWdAsTable = "SendExcelToWdAsTable";
        public const string LaunchAuditData = "LaunchAuditData";
        /// <summary>
        /// RefreshSelection, RefreshSelectedSheet and RefreshWorkBook have MELMEFEN-prefixed
        /// counterparts further down with different values. A match on one never reaches the other.
        /// </summary>
        public const string RefreshSelection = "RefreshSelection";
        public const string RefreshSelectedSheet = "RefreshSelectedSheet";
        public const string RefreshWorkBook = "RefreshWorkBook";
        public const string LaunchDataWizard = "LaunchDataWizard";
        public const string LaunchFunctionBuilder = "LaunchFunctionBuilder";
        public const string LaunchFieldSelector = "LaunchFieldSelector";
        public const string LaunchMITemplates = "LaunchMITemplates";
        public const string LaunchCustomFormulas = "LaunchCustomFormulas";
        public const string LaunchEmbedQueries = "LaunchEmbedQueries";
        public const string LaunchNewsWire = "LaunchNewsWire";
        public const string LaunchMISettings = "LaunchMISettings";
        public const string SendExcelToPPTAsTable = "SendExcelToPPTAsTable";
        public const string SendExcelToPPTAsText = "SendExcelToPPTAsText";
        public const string SendExcelToPPTAsChart = "SendExcelToPPTAsChart";
        /// <summary>
        /// NativeExcelBold2 and NativeExcelCreateDataTable2 are distinct strings from
        /// NativeExcelBold and NativeExcelCreateDataTable. Matching one never matches its numbered
        /// twin.
        /// </summary>
        public const string NativeExcelBold2 = "NativeExcelBold2";
        public const string NativeExcelBorderOutline = "NativeExcelBorderOutline";
        public const string NativeExcelCreateDataTable = "NativeExcelCreateDataTable";
        public const string NativeExcelCreateDataTable2 = "NativeExcelCreateDataTable2";
        public const string NativeExcelHideColumns = "NativeExcelHideColumns";
        public const string NativeExcelHideRows = "NativeExcelHideRows";
        public const string NativeExcelInsertHyperLink = "NativeExcelInsertHyperLink";
        public const string NativeExcelStrikethrough = "NativeExcelStrikethrough";
        public const string NativeExcelToggleFullScreen = "NativeExcelToggleFullScreen";
        public const string NativeExcelUnhideColumns = "NativeExcelUnhideColumns";
        public const string NativeExcelUnhideRows = "NativeExcelUnhideRows";
        // Update ObleVia Functions
        public const string RefreshObleViaFunctions = "RefreshObleViaFunctions";

        // Unit 21: Style Capture
        public const string AutoBackUpSettings = "AutoBackUpSettings";
        public const string CaptureCellStyle = "CaptureCellStyle";
        public const string ApplyCapturedStyles = "ApplyCapturedStyles";
        public const string ClearCapturedStyles = "ClearCapturedStyles";

        /// <summary>
        /// LaunchChartBuilder and LaunchTaskPaneChartBuilder further down are separate values.
        /// </summary>
        public const string LaunchChartBuilder = "LaunchChartBuilder";
        public const string EditMITEZAChart = "EditMITEZAChart";
        public const string RefreshMITEZAChart = "RefreshMITEZAChart";
        public const string ValidateChartingGroup = "ValidateChartingGroup";

        // Scenario
        public const string LaunchScenarioManager = "LaunchScenarioManager";
        public const string ApplyScenario = "ApplyScenario";

        /// <summary>
        /// Each of the four move directions is its own value. Rows only move up or down, and
        /// columns only move left or right.
        /// </summary>
        public const string MoveRowUp = "MoveRowUp";
        public const string MoveRowDown = "MoveRowDown";
        public const string MoveColumnLeft = "MoveColumnLeft";
        public const string MoveColumnRight = "MoveColumnRight";
        /// <summary>
        /// This name and value use the singular "Value", while the next one uses "Values". An exact
        /// text match must follow each spelling as written.
        /// </summary>
        public const string PasteValueAndNumberFormat = "PasteValueAndNumberFormat";
        public const string PasteValuesAndColumnWidth = "PasteValuesAndColumnWidth";
        public const string PasteFormulasAndColumnWidth = "PasteFormulasAndColumnWidth";
        public const string ExportChart = "ExportChart";
        public const string UpdatePlugin = "UpdatePlugin";
        public const string LaunchAutoColorCycleSettings = "LaunchAutoColorCycleSettings";
        public const string LaunchAutoColorSelectionSettings = "LaunchAutoColorSelectionSettings";
        public const string LaunchAutoColorWorkSheetSettings = "LaunchAutoColorWorkSheetSettings";
        public const string LaunchAutoColorWorkBookSettings = "LaunchAutoColorWorkBookSettings";
        public const string LaunchBlueBlackCycleSettings = "LaunchBlueBlackCycleSettings";
        public const string LaunchFillColorCycleSettings = "LaunchFillColorCycleSettings";
        public const string LaunchFontColorCycleSettings = "LaunchFontColorCycleSettings";
        public const string LaunchNewConfiguration = "LaunchNewConfiguration";

        // LIM
        public const string LimUnlink = "LimUnlink";
        public const string LimUpdate = "LimUpdate";
        public const string LimValidate = "LimValidate";
        public const string LimChangeDisplayName = "LimChangeDisplayName";
        public const string LimChangeScenario = "LimChangeScenario";
        public const string LimChangeSourceUpdate = "LimChangeSourceUpdate";
        /// <summary>
        /// IdentifierLookup, IdLookup, CountryIDLookup and DataItemLookup are four distinct values.
        /// IdLookup and CountryIDLookup also differ in the case of "Id" and "ID".
        /// </summary>
        public const string IdentifierLookup = "IdentifierLookup";

        // Migration Media
        public const string CleanUpTool = "CleanUpTool";
        public const string LegacyQuickKeyMigration = "LegacyQuickKeyMigration";
        public const string LegacyUnsupportedQuickKeysExport = "LegacyUnsupportedQuickKeysExport";
        public const string PromptLegacySettingsMigration = "PromptLegacySettingsMigration";

        public const string MELMEFENRefreshSelection = "MELMEFENRefreshSelection";
        public const string MELMEFENRefreshSelectedSheet = "MELMEFENRefreshSelectedSheet";
        public const string MELMEFENRefreshWorkBook = "MELMEFENRefreshWorkBook";

        /// <summary>
        /// The three LaunchWebsite names differ only in their final digit.
        /// </summary>
        public const string LaunchWebsite1 = "LaunchWebsite1";
        public const string LaunchWebsite2 = "LaunchWebsite2";
        public const string LaunchWebsite3 = "LaunchWebsite3";
        public const string ExcelLogin = "ExcelLogin";
        public const string WrapText = "WrapText";
        public const string ExpandRows = "ExpandRows";
        public const string CollapseRows = "CollapseRows";
        public const string ExpandColumns = "ExpandColumns";
        public const string CollapseColumns = "CollapseColumns";
        public const string LaunchTaskPaneChartBuilder = "LaunchTaskPaneChartBuilder";
        /// <summary>
        /// The value ends in Ui, which the field name lacks. A text match must use
        /// LaunchOpenInWebUi.
        /// </summary>
        public const string LaunchOpenInWeb = "LaunchOpenInWebUi";
        public const string ImportAutobackupSettingsFromServer = "ImportAutobackupSettingsFromServer";
        /// <summary>
        /// LaunchMELMEFENFormulaBuilder is itself a prefix of
        /// LaunchMELMEFENFormulaBuilderOnRightClick. A StartsWith test on the shorter value would
        /// therefore also match the longer one, so exact comparison is needed to tell them apart.
        /// </summary>
        public const string LaunchMELMEFENFormulaBuilder = "LaunchMELMEFENFormulaBuilder";
        public const string LaunchMELMEFENFormulaBuilderOnRightClick  = "LaunchMELMEFENFormulaBuilderOnRightClick";
        public const string LaunchMELMEFENScreenBuilderOnRightClick  = "LaunchMELMEFENScreenBuilderOnRightClick";

        // Country ID
        public const string CountryIDLookup = "CountryIDLookup";
        public const string DataItemLookup = "DataItemLookup";
        public const string GotoCompanyTearsheet = "GotoCompanyTearsheet";
        public const string IdLookup = "IdLookup";

        public const string LeaderDots = "LeaderDots";
        public const string NumberToggle = "NumberToggle";

        public const string NativeSetPrintArea = "NativeSetPrintArea";

        /// <summary>
        /// ExcelMultiStepUndo and ExcelMultiStepRedo are distinct values from NativeExcelUndo and
        /// NativeExcelRedo above.
        /// </summary>
        public const string ExcelMultiStepUndo = "ExcelMultiStepUndo";
        public const string ExcelMultiStepRedo = "ExcelMultiStepRedo";
    }
}
