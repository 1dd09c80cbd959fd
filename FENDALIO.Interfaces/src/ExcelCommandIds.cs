/*
 * Assigns a fixed integer to each command that can be run by number, as a flat table of public int
 * constants with no methods or state. Callers pass these values as the id argument of the router's
 * ExecuteById and CanExecuteById, so one number must mean the same command on both sides. Comment
 * headers group the later blocks by feature, but both the numbering and the order of declaration
 * have gaps and jumps, so the value, not the position, identifies a command. Two names are aliases
 * that share a value, and every fixed ID sits far below the dynamic range that starts at 10000.
 */
namespace FENDALIO.Interfaces
{
    /// <summary>
    /// Numeric command IDs shared by the router and callers. Values are const, so they are compiled
    /// into every assembly that references them; changing one requires rebuilding all consumers, or
    /// they keep the old number.
    /// </summary>
    public static class ExcelCommandIds
    {
        /// <summary>
        /// IDs are not contiguous: 1, 2, 40, 64, 75, 79 and other gaps are unassigned here. Code
        /// must not loop over a numeric range assuming every value is a command.
        /// </summary>
        public const int DisplayAAToastNotification = 3;
        /// <summary>
        /// Values run one after another from 3 to 39 here. After the unassigned 1 and 2, the first
        /// hole is 40, between FillColorCycle at 39 and UnderlineCycle at 41.
        /// </summary>
        public const int CopyWithLink = 4;
        /// <summary>
        /// ShiftDecimalLeft and ShiftDecimalRight (5, 6) have their own IDs, separate from
        /// DecreaseDecimal and IncreaseDecimal (31, 30), even though the names are close.
        /// </summary>
        public const int ShiftDecimalLeft = 5;
        public const int ShiftDecimalRight = 6;
        public const int DecreaseZoom = 7;
        public const int IncreaseZoom = 8;
        public const int DecreaseIndent = 9;
        public const int IncreaseIndent = 10;
        public const int DecreaseFontSize = 11;
        public const int IncreaseFontSize = 12;
        public const int ToggleGridlines = 13;
        public const int TogglePageBreaks = 14;
        public const int ShowTraceDependentArrows = 15;
        public const int ShowTracePrecedentArrows = 16;
        /// <summary>
        /// The Clever Copy pair sits beside the native copy-right and copy-down IDs (84, 83) but is
        /// a separate command with its own ID.
        /// </summary>
        public const int CleverCopyRight = 17;
        public const int CleverCopyDown = 18;
        /// <summary>
        /// The IsError and IsZero wrapping pair is 19 and 20, while the IfError variant is declared
        /// near the end at 257. Code that handles every conditional wrapping command has to cover
        /// both places.
        /// </summary>
        public const int ConditionalWrappingIsError = 19;
        public const int ConditionalWrappingIsZero = 20;
        public const int FirstSheet = 21;
        public const int LastSheet = 22;
        public const int DeleteRow = 23;
        public const int DeleteColumn = 24;
        public const int InsertRow = 25;
        public const int InsertColumn = 26;
        public const int BlueBlackCycle = 27;
        public const int FontColorCycle = 28;
        public const int NumberCycle = 29;
        public const int IncreaseDecimal = 30;
        public const int DecreaseDecimal = 31;
        public const int PercentCycle = 32;
        public const int CurrencyCycle = 33;
        /// <summary>
        /// UnHideColumn and UnHideRow (34, 35) are distinct from NativeExcelUnhideColumns and
        /// NativeExcelUnhideRows (194, 195). The same split applies to HideColumn and HideRow (43,
        /// 44) against NativeExcelHideColumns and NativeExcelHideRows (187, 188).
        /// </summary>
        public const int UnHideColumn = 34;
        public const int UnHideRow = 35;
        public const int AutoColorCycle = 36;
        public const int CharacterCaseCycle = 37;
        public const int HorizontalAlignmentCycle = 38;
        public const int FillColorCycle = 39;
        public const int UnderlineCycle = 41;
        public const int VerticalAlignmentCycle = 42;
        public const int HideColumn = 43;
        public const int HideRow = 44;
        public const int AutomaticHeaderDetect = 45;
        public const int RowHeaderDetect = 46;
        public const int ColumnHeaderDetect = 47;
        /// <summary>
        /// ClearArrows (48) has its own number, apart from the arrow commands at 15 and 16 and the
        /// trace launchers at 58 and 59.
        /// </summary>
        public const int ClearArrows = 48;
        public const int ZoomCycle = 49;
        public const int ColumnWidthCycle = 50;
        public const int RowHeightCycle = 51;
        public const int BorderCycle = 52;
        public const int LaunchOfficeToolsManager = 53;
        public const int DateCycle = 54;
        public const int MultipleCycle = 55;
        public const int FitToPptShape = 56;
        public const int FitToWordShape = 57;
        /// <summary>
        /// The trace launchers at 58 and 59 are different IDs from ShowTracePrecedentArrows and
        /// ShowTraceDependentArrows (16, 15) and from the native highlight commands at 91 and 90.
        /// </summary>
        public const int LaunchTracePrecedents = 58;
        public const int LaunchTraceDependents = 59;
        /// <summary>
        /// This ID is 238, far out of sequence with its neighbours; the slot at 60 belongs to
        /// CleanUpTool further down. Look up a value before reusing it, since the declaration order
        /// does not follow the numbers.
        /// </summary>
        public const int CleanUpUnUsedStyles = 238;
        public const int PasteExactFormulas = 61;
        public const int FontNameCycle = 62;
        /// <summary>
        /// YearCycle takes 63 and the next value, 64, is unassigned, so the following declaration
        /// jumps to 65.
        /// </summary>
        public const int YearCycle = 63;
        /// <summary>
        /// The toast variants (65 to 67) are separate IDs from DisplayAAToastNotification at 3, so
        /// each severity is routed on its own.
        /// </summary>
        public const int DisplayAAToastNotificationError = 65;
        public const int DisplayAAToastNotificationWarning = 66;
        public const int DisplayAAToastNotificationSuccess = 67;
        public const int PasteCellReferences = 68;
        public const int BinaryNumberCycle = 69;
        public const int SumBorderCycle = 70;
        public const int Login = 71;
        /// <summary>
        /// The three AutoColor scopes take 72 to 74, and each has a matching settings launcher
        /// declared much later at 223 to 225. The 75 that follows is unassigned.
        /// </summary>
        public const int AutoColorSelection = 72;
        public const int AutoColorWorkSheet = 73;
        public const int AutoColorWorkBook = 74;
        /// <summary>
        /// The native block begins at 76 and skips 79, 97 to 100, 102 to 104, 111, 119, 133 and
        /// 134, so neighbouring lines can differ by more than one.
        /// </summary>
        public const int NativeExcelBold = 76;
        public const int NativeExcelCalculateAllWorkbooks = 77;
        public const int NativeExcelCalculateSheet = 78;
        public const int NativeExcelCloseFile = 80;
        public const int NativeExcelCloseWindow = 81;
        /// <summary>
        /// NativeExcelCopyDown and NativeExcelCopyRight are 83 and 84, so down comes before right
        /// here. That is the reverse of CleverCopyRight and CleverCopyDown at 17 and 18.
        /// </summary>
        public const int NativeExcelCopy = 82;
        public const int NativeExcelCopyDown = 83;
        public const int NativeExcelCopyRight = 84;
        public const int NativeExcelCut = 85;
        public const int NativeExcelFind = 86;
        public const int NativeExcelFinishEntry = 87;
        public const int NativeExcelGoTo = 88;
        public const int NativeExcelGroupRowsColumns = 89;
        public const int NativeExcelHighlightCellDependents = 90;
        public const int NativeExcelHighlightCellPrecedents = 91;
        public const int NativeExcelHighlightDown = 92;
        public const int NativeExcelHighlightLeft = 93;
        public const int NativeExcelHighlightRight = 94;
        public const int NativeExcelHighlightUp = 95;
        public const int NativeExcelArrayFormula = 96;
        public const int NativeExcelInsertSumFormula = 101;
        public const int NativeExcelMoveBottomRight = 105;
        public const int NativeExcelMoveA1 = 106;
        public const int NativeExcelMoveUpSelection = 107;
        public const int NativeExcelNewFile = 108;
        public const int NativeExcelNextWorkbook = 109;
        public const int NativeExcelNextWorksheet = 110;
        public const int NativeExcelOpenFile = 112;
        public const int NativeExcelPageLeft = 113;
        public const int NativeExcelPageRight = 114;
        public const int NativeExcelPaste = 115;
        public const int NativeExcelPasteSpecial = 116;
        public const int NativeExcelPrevWorkbook = 117;
        public const int NativeExcelPrevWorksheet = 118;
        public const int NativeExcelPrintFile = 120;
        public const int NativeExcelQuickMoveDown = 121;
        public const int NativeExcelQuickMoveLeft = 122;
        public const int NativeExcelQuickMoveRight = 123;
        public const int NativeExcelQuickMoveUp = 124;
        public const int NativeExcelQuickSelectDown = 125;
        public const int NativeExcelQuickSelectLeft = 126;
        public const int NativeExcelQuickSelectRight = 127;
        public const int NativeExcelQuickSelectUp = 128;
        public const int NativeExcelRecheckCalcWorkbooks = 129;
        public const int NativeExcelRedo = 130;
        public const int NativeExcelRemoveBorders = 131;
        public const int NativeExcelReplace = 132;
        public const int NativeExcelSaveFile = 135;
        public const int NativeExcelSelectAll = 136;
        public const int NativeExcelSelectColumn = 137;
        public const int NativeExcelSelectRow = 138;
        public const int NativeExcelSelectCurrentAndNextSheet = 139;
        public const int NativeExcelSelectCurrentAndPrevSheet = 140;
        public const int NativeExcelSelectToA1 = 141;
        public const int NativeExcelSelectToColA = 142;
        public const int NativeExcelShowControl = 143;
        public const int NativeExcelShowDeleteCells = 144;
        public const int NativeExcelShowFormatCells = 145;
        public const int NativeExcelShowInsertCells = 146;
        public const int NativeExcelShowNameManager = 147;
        public const int NativeExcelShowRightClick = 148;
        public const int NativeExcelShowHideOutlineSymbols = 149;
        public const int NativeExcelShowHideRibbon = 150;
        public const int NativeExcelToggleCellFormula = 151;
        public const int NativeExcelUndo = 152;
        public const int NativeExcelUngroupRowsColumns = 153;
        public const int NativeExcelItalics = 154;
        public const int NativeExcelUnderline = 155;
        /// <summary>
        /// ExportSettings and ImportSettings are 156 and 158, not adjacent, because
        /// SendExcelToPPTAsPicture takes 157 between them.
        /// </summary>
        public const int ExportSettings = 156;
        public const int SendExcelToPPTAsPicture = 157;
        public const int ImportSettings = 158;
        /// <summary>
        /// RefreshSelection, RefreshSelectedSheet and RefreshWorkBook (159 to 161) follow the same
        /// selection, sheet and workbook order as the MELMEFEN refresh trio at 235 to 237. The two
        /// sets share no values.
        /// </summary>
        public const int RefreshSelection = 159;
        public const int RefreshSelectedSheet = 160;
        public const int RefreshWorkBook = 161;
        public const int LaunchDataWizard = 162;
        public const int LaunchFunctionBuilder = 163;
        public const int LaunchFieldSelector = 164;
        public const int LaunchMITemplates = 165;
        public const int LaunchCustomFormulas = 166;
        public const int LaunchEmbedQueries = 167;
        public const int LaunchNewsWire = 168;
        public const int LaunchMISettings = 169;
        public const int LaunchAuditData = 170;
        public const int FocusOnTraceUi = 171;
        public const int RefreshTrace = 172;
        /// <summary>
        /// The Word export trio is 173 to 175. The PowerPoint exports are scattered: picture at
        /// 157, table at 177, text at 178 and chart at 242.
        /// </summary>
        public const int SendExcelToWdAsPicture = 173;
        public const int SendExcelToWdAsText = 174;
        public const int SendExcelToWdAsTable = 175;
        public const int CloseTracePane = 176;
        public const int SendExcelToPPTAsTable = 177;
        public const int SendExcelToPPTAsText = 178;
        /// <summary>
        /// NativeExcelBold2 and NativeExcelCreateDataTable2 are second bindings with their own IDs,
        /// separate from the originals at 76 and 185.
        /// </summary>
        public const int NativeExcelBold2 = 179;
        /// <summary>
        /// The 179 to 195 stretch has several gaps: 180 and 181 come before this line, 183 and 184
        /// after it, and later 189 and 193 are also unassigned.
        /// </summary>
        public const int NativeExcelBorderOutline = 182;
        public const int NativeExcelCreateDataTable = 185;
        public const int NativeExcelCreateDataTable2 = 186;
        public const int NativeExcelHideColumns = 187;
        public const int NativeExcelHideRows = 188;
        public const int NativeExcelInsertHyperLink = 190;
        public const int NativeExcelStrikethrough = 191;
        public const int NativeExcelToggleFullScreen = 192;
        public const int NativeExcelUnhideColumns = 194;
        public const int NativeExcelUnhideRows = 195;
        public const int RefreshObleViaFunctions = 196;
        public const int AutoBackUpSettings = 197;
        public const int CaptureCellStyle = 198;
        public const int ApplyCapturedStyles = 199;
        public const int ClearCapturedStyles = 200;
        public const int LaunchChartBuilder = 201;
        /// <summary>
        /// MoveRowUp and MoveRowDown are 202 and 203, while the column equivalents are far away at
        /// 244 and 245.
        /// </summary>
        public const int MoveRowUp = 202;
        public const int MoveRowDown = 203;
        public const int LaunchScenarioManager = 204;
        public const int EditMITEZAChart = 205;
        public const int RefreshMITEZAChart = 206;
        /// <summary>
        /// EditChart and RefreshChart are aliases that take their values from EditMITEZAChart and
        /// RefreshMITEZAChart, so they are 205 and 206 as well. A switch over these constants
        /// cannot use both names of a pair as case labels, because that would be a duplicate case.
        /// Changing 205 or 206 also changes the alias at the next compile.
        /// </summary>
        public const int EditChart = EditMITEZAChart;
        public const int RefreshChart = RefreshMITEZAChart;
        /// <summary>
        /// The combined paste commands are 207 to 209. Then 210 is unassigned, and the native paste
        /// variants follow at 211 to 216.
        /// </summary>
        public const int PasteValueAndNumberFormat = 207;
        public const int PasteValuesAndColumnWidth = 208;
        public const int PasteFormulasAndColumnWidth = 209;
        public const int NativeExcelPasteFormulas = 211;
        public const int NativeExcelPasteValues = 212;
        public const int NativeExcelPasteFormats = 213;
        public const int NativeExcelPasteNoBorders = 214;
        public const int NativeExcelPasteAsPicture = 215;
        public const int NativeExcelPasteAsLinkedPicture = 216;
        public const int UpdatePlugin = 217;
        public const int ValidateChartingGroup = 218;
        /// <summary>
        /// Each of these settings launchers pairs with an earlier command, in declaration order:
        /// AutoColorCycle 36, BlueBlackCycle 27, FillColorCycle 39, FontColorCycle 28, then the
        /// three AutoColor scopes 72 to 74.
        /// </summary>
        public const int LaunchAutoColorCycleSettings = 219;
        public const int LaunchBlueBlackCycleSettings = 220;
        public const int LaunchFillColorCycleSettings = 221;
        public const int LaunchFontColorCycleSettings = 222;
        public const int LaunchAutoColorSelectionSettings = 223;
        public const int LaunchAutoColorWorkSheetSettings = 224;
        public const int LaunchAutoColorWorkBookSettings = 225;

        // LIM
        public const int LimUnlink = 226;
        public const int LimUpdate = 227;
        public const int LimValidate = 228;
        public const int LimChangeDisplayName = 229;
        public const int LimChangeScenario = 230;
        public const int LimChangeSourceUpdate = 231;
        /// <summary>
        /// IdentifierLookup at 232 carries on the LIM numbering straight after
        /// LimChangeSourceUpdate at 231, though its name has no Lim prefix.
        /// </summary>
        public const int IdentifierLookup = 232;

        // Migration Media
        public const int CleanUpTool = 60;
        public const int LegacyQuickKeyMigration = 233;
        public const int LegacyUnsupportedQuickKeysExport = 234;

        // MELMEFEN Refresh
        public const int MELMEFENRefreshSelection = 235;
        /// <summary>
        /// The MELMEFEN refresh trio 235 to 237 is followed by CleanUpUnUsedStyles at 238, which is
        /// declared near the top of the class.
        /// </summary>
        public const int MELMEFENRefreshSelectedSheet = 236;
        public const int MELMEFENRefreshWorkBook = 237;

        // Formatting Enhancements
        public const int LaunchWebsite1 = 239;
        public const int LaunchWebsite2 = 240;
        public const int LaunchWebsite3 = 241;
        public const int SendExcelToPPTAsChart = 242;
        public const int WrapText = 243;
        /// <summary>
        /// Expand and collapse (246 to 249) are declared before MoveColumnLeft and MoveColumnRight
        /// (244, 245), so the declaration order is not numeric.
        /// </summary>
        public const int ExpandRows = 246;
        public const int CollapseRows = 247;
        public const int ExpandColumns = 248;
        public const int CollapseColumns = 249;
        public const int MoveColumnLeft  = 244;
        public const int MoveColumnRight = 245;

        // Launch ChartBuilder in TaskPane
        public const int LaunchTaskPaneChartBuilder = 250;
        public const int ImportAutobackupSettingsFromServer = 251;

        // Launch MELMEFEN Formula Builder in TaskPane
        public const int LaunchMELMEFENFormulaBuilder = 252;

        // MM Feature for Range Properties Copy-Paste
        public const int CopyRangeProperties = 253;
        public const int PasteRangeProperties = 254;
        public const int LeaderDots = 255;
        /// <summary>
        /// NumberToggle at 256 is a separate ID from NumberCycle at 29.
        /// </summary>
        public const int NumberToggle = 256;
        public const int ConditionalWrappingIfError = 257;
        public const int NativeSetPrintArea = 258;
        public const int LaunchMELMEFENFormulaBuilderOnRightClick = 259;
        /// <summary>
        /// The highest fixed value is 260, on this line. No declared command uses any value from
        /// 261 up to 9999.
        /// </summary>
        public const int LaunchMELMEFENScreenBuilderOnRightClick = 260;

        /// <summary>
        /// Fixed IDs stay below this value. IDs from 10000 upward are kept for commands that get
        /// their number at run time, so a new fixed ID must stay below 10000 to avoid clashing with
        /// them.
        /// </summary>
        public const int DYNAMIC_ID_START = 10000;
    }
}
