namespace FENDALIO.OfficeWrappers.OfficeWrapperEnums
{
    // Excel enums of the wrappers. Values equal the Excel (Microsoft.Office.Interop.Excel)
    // constants, since the wrappers cast both ways; other spellings share the Excel value.

    public enum ExcelConstants
    {
        /// <summary>
        /// Many members share a number with another member or another enum (-4108 is xlCenter,
        /// XlCenter, xlHAlignCenter and xlVAlignCenter). Enum.ToString on a shared number may
        /// return any of its names. Two case labels with the same number in one switch do not
        /// compile, so a switch names one spelling per number.
        /// </summary>
        xlCenter = -4108,
        XlBottom = -4107,
        XlCenter = -4108,
        XlCenterAcrossSelection = 7,
        XlDistributed = -4117,
        XlFill = 5,
        XlGeneral = 1,
        XlJustify = -4130,
        XlLeft = -4131,
        XlRight = -4152,
        XlTop = -4160,
        xlHAlignCenter = -4108,
        xlHAlignCenterAcrossSelection = 7,
        xlHAlignDistributed = -4117,
        xlHAlignFill = 5,
        xlHAlignGeneral = 1,
        xlHAlignJustify = -4130,
        xlHAlignLeft = -4131,
        xlHAlignRight = -4152,
        xlVAlignBottom = -4107,
        xlVAlignCenter = -4108,
        xlVAlignDistributed = -4117,
        xlVAlignJustify = -4130,
        xlVAlignTop = -4160,
        xlContext = -5002,
        xlLTR = -5003,
        xlRTL = -5004,
        xlDownward = -4170,
        xlUpward = -4171,
        xlHorizontal = -4128,
        xlVertical = -4166,
        /// <summary>
        /// -4142 is Excel's "none" number throughout this file (line style, pattern, underline,
        /// color index, marker, tick labels), so xlColorIndexNone and xlNotApplicable compare
        /// equal.
        /// </summary>
        xlColorIndexNone = -4142,
        xlNotApplicable = -4142,
        Mixed = 2
    }

    public enum ExcelHAlign
    {
        xlHAlignCenter = -4108,
        xlHAlignCenterAcrossSelection = 7,
        xlHAlignDistributed = -4117,
        xlHAlignFill = 5,
        xlHAlignGeneral = 1,
        xlHAlignJustify = -4130,
        xlHAlignLeft = -4131,
        xlHAlignRight = -4152,
        /// <summary>
        /// xlLeft is an alias of -4131, the same number as ExcelConstants.XlLeft.
        /// </summary>
        xlLeft = xlHAlignLeft
    }

    public enum ExcelVAlign
    {
        xlVAlignBottom = -4107,
        xlVAlignCenter = -4108,
        xlVAlignDistributed = -4117,
        xlVAlignJustify = -4130,
        xlVAlignTop = -4160,
        xlCenter = xlVAlignCenter
    }

    public enum TextDirection
    {
        xlContext = -5002,
        /// <summary>
        /// These are Excel's orientation numbers, the same as xlHorizontal, xlUpward and xlDownward
        /// in ExcelConstants, not MsoTextOrientation's 1 to 6. A value therefore cannot be cast
        /// straight between the two enums.
        /// </summary>
        xlTextOrientationHorizontal = -4128,
        xlTextOrientationUpward = -4171,
        xlTextOrientationDownward = -4170,
        Context = xlContext
    }

    public enum ExcelLineStyle
    {
        xlContinuous = 1,
        xlDash = -4115,
        xlDashDot = 4,
        xlDashDotDot = 5,
        xlDot = -4118,
        xlDouble = -4119,
        xlSlantDashDot = 13,
        xlLineStyleNone = -4142,
        xlAutomatic = -4105,
        xlLineStyleAutomatic = xlAutomatic,
        XlContinuous = xlContinuous,
        XlDash = xlDash,
        XlDashDot = xlDashDot,
        XlDashDotDot = xlDashDotDot,
        XlDot = xlDot,
        XlDouble = xlDouble,
        XlSlantDashDot = xlSlantDashDot,
        XlLineStyleNone = xlLineStyleNone,
        XlAutomatic = xlAutomatic,
        LineStyleNone = xlLineStyleNone,
        LineContinuous = xlContinuous,
        /// <summary>
        /// msoLineDot carries xlDot's -4118, not a number from the Office dash styles in
        /// LineDashStyle.
        /// </summary>
        msoLineDot = xlDot
    }

    public enum ExcelBorderWeight
    {
        xlHairline = 1,
        xlThin = 2,
        /// <summary>
        /// xlMedium (-4138) breaks the 1, 2, 4 run, so weights cannot be ordered by value: Medium
        /// sorts below Hairline.
        /// </summary>
        xlMedium = -4138,
        xlThick = 4,
        XlHairline = xlHairline,
        XlThin = xlThin,
        XlMedium = xlMedium,
        XlThick = xlThick,
        xlBorderWeightThin = xlThin,
        msoBorderWeightThin = xlThin,
        BorderThin = xlThin
    }

    public enum ExcelBordersIndex
    {
        /// <summary>
        /// Border indices run 5 to 12; every alias below resolves to one of these eight numbers.
        /// </summary>
        XlDiagonalDown = 5,
        XlDiagonalUp = 6,
        XlEdgeLeft = 7,
        XlEdgeTop = 8,
        XlEdgeBottom = 9,
        XlEdgeRight = 10,
        XlInsideVertical = 11,
        XlInsideHorizontal = 12,
        DiagonalDown = XlDiagonalDown,
        DiagonalUp = XlDiagonalUp,
        LeftEdgeVertical = XlEdgeLeft,
        TopEdgeHorizontal = XlEdgeTop,
        BottomEdgeHorizontal = XlEdgeBottom,
        RightEdgeVertical = XlEdgeRight,
        InsideVertical = XlInsideVertical,
        InsideHorizontal = XlInsideHorizontal,
        msoEdgeDiagonalDown = XlDiagonalDown,
        msoEdgeDiagonalUp = XlDiagonalUp,
        msoEdgeLeft = XlEdgeLeft,
        msoEdgeTop = XlEdgeTop,
        msoEdgeBottom = XlEdgeBottom,
        msoEdgeRight = XlEdgeRight,
        EdgeLeft = XlEdgeLeft,
        EdgeTop = XlEdgeTop,
        EdgeBottom = XlEdgeBottom,
        EdgeRight = XlEdgeRight
    }

    public enum ExcelUnderlineStyle
    {
        xlUnderlineStyleNone = -4142,
        xlUnderlineStyleSingle = 2,
        /// <summary>
        /// Single is 2 and Double is -4119 (xlDouble's number), so the styles do not form an
        /// ascending series.
        /// </summary>
        xlUnderlineStyleDouble = -4119,
        xlUnderlineStyleSingleAccounting = 4,
        xlUnderlineStyleDoubleAccounting = 5,
        XlUnderlineStyleNone = xlUnderlineStyleNone,
        XlUnderlineStyleSingle = xlUnderlineStyleSingle,
        XlUnderlineStyleDouble = xlUnderlineStyleDouble,
        XlUnderlineStyleSingleAccounting = xlUnderlineStyleSingleAccounting,
        XlUnderlineStyleDoubleAccounting = xlUnderlineStyleDoubleAccounting,
        None = xlUnderlineStyleNone,
        UnderlineStyleNone = xlUnderlineStyleNone,
        Single = xlUnderlineStyleSingle,
        Double = xlUnderlineStyleDouble,
        SingleAccounting = xlUnderlineStyleSingleAccounting,
        DoubleAccounting = xlUnderlineStyleDoubleAccounting
    }

    public enum ExcelColorIndex
    {
        xlColorIndexAutomatic = -4105,
        xlColorIndexNone = -4142,
        Automatic = xlColorIndexAutomatic,
        NONE = xlColorIndexNone,
        NoColor_xlNone = xlColorIndexNone
    }

    public enum ExcelPattern
    {
        xlPatternAutomatic = -4105,
        xlPatternNone = -4142,
        xlPatternSolid = 1,
        xlPatternGray50 = -4125,
        xlPatternGray75 = -4126,
        xlPatternGray25 = -4124,
        xlPatternLinearGradient = 4000,
        xlPatternRectangularGradient = 4001,
        None = xlPatternNone,
        Solid = xlPatternSolid,
        XlPatternLinearGradient = xlPatternLinearGradient,
        XlPatternRectangularGradient = xlPatternRectangularGradient
    }

    /// <summary>
    /// Application.CutCopyMode: False (0) when nothing is marked, else xlCopy (1) or xlCut (2).
    /// </summary>
    public enum ExcelCutCopyMode
    {
        /// <summary>
        /// 0 doubles as False, so default(ExcelCutCopyMode) and an unset field read as "nothing
        /// marked".
        /// </summary>
        xlCopyModeNone = 0,
        xlCopyModeCopy = 1,
        xlCopyModeCut = 2,
        False = xlCopyModeNone,
        None = xlCopyModeNone,
        NoMode = xlCopyModeNone,
        Off = xlCopyModeNone,
        SelectionCopy = xlCopyModeCopy,
        SelectionCut = xlCopyModeCut
    }

    public enum ExcelSheetVisibility
    {
        /// <summary>
        /// Visible is -1 and VeryHidden is 2, so a "!= 0" test is true for both; compare with the
        /// named value instead.
        /// </summary>
        xlSheetVisible = -1,
        xlSheetHidden = 0,
        xlSheetVeryHidden = 2,
        ExcelSheetVisible = xlSheetVisible,
        Hidden = xlSheetHidden,
        VeryHidden = xlSheetVeryHidden
    }

    public enum ExcelCellType
    {
        xlCellTypeAllFormatConditions = -4172,
        xlCellTypeAllValidation = -4174,
        xlCellTypeBlanks = 4,
        xlCellTypeComments = -4144,
        xlCellTypeConstants = 2,
        xlCellTypeFormulas = -4123,
        xlCellTypeLastCell = 11,
        xlCellTypeSameFormatConditions = -4173,
        xlCellTypeSameValidation = -4175,
        xlCellTypeVisible = 12,
        LastCell = xlCellTypeLastCell
    }

    public enum ExcelReferenceStyle
    {
        xlA1 = 1,
        xlR1C1 = -4150,
        ExcelReferenceStyle_A1 = xlA1
    }

    public enum ExcelAutoFilterOperator
    {
        xlAnd = 1,
        xlOr = 2,
        xlTop10Items = 3,
        xlBottom10Items = 4,
        xlTop10Percent = 5,
        xlBottom10Percent = 6,
        xlFilterValues = 7,
        xlFilterCellColor = 8,
        xlFilterFontColor = 9,
        xlFilterIcon = 10,
        xlFilterDynamic = 11
    }

    public enum ExcelAutoFillType
    {
        /// <summary>
        /// xlFillDefault is 0, so an unset ExcelAutoFillType reads as Default.
        /// </summary>
        xlFillDefault = 0,
        xlFillCopy = 1,
        xlFillSeries = 2,
        xlFillFormats = 3,
        xlFillValues = 4,
        Default = xlFillDefault
    }

    public enum ExcelSearchOrder
    {
        xlByRows = 1,
        xlByColumns = 2,
        ByRows = xlByRows
    }

    public enum ExcelSearchDirection
    {
        xlNext = 1,
        xlPrevious = 2,
        Next = xlNext
    }

    public enum ExcelLookAt
    {
        xlWhole = 1,
        xlPart = 2,
        Part = xlPart
    }

    public enum ExcelFindLookIn
    {
        /// <summary>
        /// xlFormulas (-4123) and xlComments (-4144) have the same numbers as
        /// xlCellTypeFormulas/xlCellTypeComments and xlPasteFormulas/xlPasteComments; xlValues
        /// (-4163) equals xlPasteValues.
        /// </summary>
        xlFormulas = -4123,
        xlComments = -4144,
        xlValues = -4163,
        Formulas = xlFormulas
    }

    public enum ExcelDirection
    {
        /// <summary>
        /// xlDown and xlToRight have the numbers of xlShiftDown and xlShiftToRight.
        /// </summary>
        xlDown = -4121,
        xlToLeft = -4159,
        xlToRight = -4161,
        xlUp = -4162
    }

    public enum ExcelPasteType
    {
        xlPasteAll = -4104,
        xlPasteAllExceptBorders = 7,
        xlPasteFormats = -4122,
        xlPasteFormulas = -4123,
        xlPasteComments = -4144,
        xlPasteValues = -4163,
        xlPasteColumnWidths = 8,
        xlPasteValidation = 6,
        xlPasteFormulasAndNumberFormats = 11,
        xlPasteValuesAndNumberFormats = 12
    }

    public enum ExcelPasteSpecialOperation
    {
        xlPasteSpecialOperationNone = -4142,
        xlPasteSpecialOperationAdd = 2,
        xlPasteSpecialOperationSubtract = 3,
        xlPasteSpecialOperationMultiply = 4,
        xlPasteSpecialOperationDivide = 5
    }

    public enum ExcelPictureAppearance
    {
        xlScreen = 1,
        xlPrinter = 2,
        AsOnScreen = xlScreen,
        Screen = xlScreen,
        AsPrinted = xlPrinter,
        Print = xlPrinter
    }

    public enum ExcelCopyPictureFormat
    {
        xlPicture = -4147,
        xlBitmap = 2,
        Metafile = xlPicture
    }

    public enum ExcelDataLabelPosition
    {
        xlLabelPositionCenter = -4108,
        /// <summary>
        /// Above is 0, so an unset ExcelDataLabelPosition reads as Above, not Center (-4108).
        /// </summary>
        xlLabelPositionAbove = 0,
        xlLabelPositionBelow = 1,
        xlLabelPositionLeft = -4131,
        xlLabelPositionRight = -4152,
        xlLabelPositionOutsideEnd = 2,
        xlLabelPositionInsideEnd = 3,
        xlLabelPositionInsideBase = 4,
        xlLabelPositionBestFit = 5,
        xlLabelPositionMixed = 6,
        xlLabelPositionCustom = 7
    }

    public enum ExcelCategoryType
    {
        xlCategoryScale = 2,
        xlTimeScale = 3,
        xlAutomaticScale = -4105,
        AutomaticScale = xlAutomaticScale
    }

    public enum ExcelCalculation
    {
        /// <summary>
        /// xlCalculationAutomatic shares -4105 with every "automatic" member in this file;
        /// Semiautomatic is the lone positive value.
        /// </summary>
        xlCalculationAutomatic = -4105,
        xlCalculationManual = -4135,
        xlCalculationSemiautomatic = 2,
        Manual = xlCalculationManual
    }

    public enum ExcelWindowState
    {
        /// <summary>
        /// Window states are all negative and not ordered by meaning: Maximized -4137, Minimized
        /// -4140, Normal -4143.
        /// </summary>
        xlMaximized = -4137,
        xlMinimized = -4140,
        xlNormal = -4143
    }

    public enum ExcelWindowView
    {
        xlNormalView = 1,
        xlPageBreakPreview = 2,
        xlPageLayoutView = 3,

        // Values the wrappers use besides Excel's views: not read/restored, no valid view, a chart sheet window
        NoChange = -1,
        /// <summary>
        /// InvalidView is 0, so default(ExcelWindowView) and an unset field read as InvalidView.
        /// </summary>
        InvalidView = 0,
        /// <summary>
        /// 1000 stays clear of Excel's 1 to 3, so a chart sheet window never matches a real view.
        /// </summary>
        ChartsheetView = 1000
    }

    public enum ExcelInsertShiftDirection
    {
        xlShiftDown = -4121,
        xlShiftToRight = -4161,

        // Other spellings callers use
        Down = xlShiftDown,
        Right = xlShiftToRight,
        ToTheRight = xlShiftToRight
    }

    public enum ExcelCommentDisplayMode
    {
        xlCommentIndicatorOnly = -1,
        xlNoIndicator = 0,
        xlCommentAndIndicator = 1
    }

    public enum ExcelMousePointer
    {
        /// <summary>
        /// xlDefault (-4143) is the same number as ExcelWindowState.xlNormal and
        /// ExcelFileFormat.xlWorkbookNormal.
        /// </summary>
        xlDefault = -4143,
        xlNorthwestArrow = 1,
        xlWait = 2,
        xlIBeam = 3,
        Wait = xlWait
    }

    public enum ExcelPlacement
    {
        xlMoveAndSize = 1,
        xlMove = 2,
        xlFreeFloating = 3,
        DoNotMoveAndDoNotSize = xlFreeFloating
    }

    public enum ExcelPrintLocation
    {
        xlPrintNoComments = -4142,
        xlPrintSheetEnd = 1,
        xlPrintInPlace = 16,
        PrintAsDisplayed = xlPrintInPlace
    }

    /// <summary>
    /// The type of an Excel shape (MsoShapeType).
    /// </summary>
    public enum ExcelShapeType
    {
        msoShapeTypeMixed = -2,
        msoAutoShape = 1,
        msoChart = 3,
        msoGroup = 6,
        msoEmbeddedOLEObject = 7,
        msoFormControl = 8,
        msoLine = 9,
        msoLinkedPicture = 11,
        msoPicture = 13,
        msoTextBox = 17,
        msoSmartArt = 24,
        Chart = msoChart
    }

    /// <summary>
    /// The UpdateLinks argument of Workbooks.Open: 0 (None) updates nothing, the other values are
    /// XlUpdateLinks.
    /// </summary>
    public enum ExcelUpdateLinks
    {
        None = 0,
        xlUpdateLinksUserSetting = 1,
        xlUpdateLinksNever = 2,
        xlUpdateLinksAlways = 3
    }

    /// <summary>
    /// XlChartType; Default (xlChartTypeMissing) is no Excel value and means "let the host pick".
    /// </summary>
    public enum ExcelChartType
    {
        xlChartTypeMissing = -1,
        xlArea = 1,
        xlLine = 4,
        xlPie = 5,
        xlBubble = 15,
        xlColumnClustered = 51,
        xlColumnStacked = 52,
        xlColumnStacked100 = 53,
        xlBarClustered = 57,
        xlBarStacked = 58,
        xlBarStacked100 = 59,
        xlLineStacked = 63,
        xlLineStacked100 = 64,
        xlLineMarkers = 65,
        xlLineMarkersStacked = 66,
        xlLineMarkersStacked100 = 67,
        xlPieOfPie = 68,
        xlPieExploded = 69,
        xlBarOfPie = 71,
        xlXYScatterSmooth = 72,
        xlXYScatterSmoothNoMarkers = 73,
        xlXYScatterLines = 74,
        xlXYScatterLinesNoMarkers = 75,
        xlAreaStacked = 76,
        xlAreaStacked100 = 77,
        xlDoughnutExploded = 80,
        xlRadarMarkers = 81,
        xlRadarFilled = 82,
        xlSurface = 83,
        xl3DColumn = -4100,
        xl3DLine = -4101,
        xl3DPie = -4102,
        xl3DArea = -4098,
        xlDoughnut = -4120,
        xlRadar = -4151,
        xlXYScatter = -4169,
        xlCombination = -4111,
        Default = xlChartTypeMissing
    }

    public enum ExcelAxisGroup
    {
        xlPrimary = 1,
        xlSecondary = 2
    }

    public enum ExcelAxisType
    {
        xlCategory = 1,
        xlValue = 2,
        xlSeriesAxis = 3
    }

    public enum ExcelRowCol
    {
        xlRows = 1,
        xlColumns = 2
    }

    public enum ExcelDisplayUnit
    {
        /// <summary>
        /// Do not derive the scale from the number: -2 to -9 match 10^2 to 10^9, but
        /// xlMillionMillions (10^12) is -10.
        /// </summary>
        xlHundreds = -2,
        xlThousands = -3,
        xlTenThousands = -4,
        xlHundredThousands = -5,
        xlMillions = -6,
        xlTenMillions = -7,
        xlHundredMillions = -8,
        xlThousandMillions = -9,
        xlMillionMillions = -10,
        xlDisplayUnitCustom = -4114,
        xlDisplayUnitNone = -4142
    }

    public enum ExcelLegendPosition
    {
        xlLegendPositionBottom = -4107,
        xlLegendPositionCorner = 2,
        xlLegendPositionCustom = -4161,
        xlLegendPositionLeft = -4131,
        xlLegendPositionRight = -4152,
        xlLegendPositionTop = -4160
    }

    public enum ExcelMarkerStyle
    {
        xlMarkerStyleAutomatic = -4105,
        xlMarkerStyleCircle = 8,
        xlMarkerStyleDash = -4115,
        xlMarkerStyleDiamond = 2,
        xlMarkerStyleDot = -4118,
        xlMarkerStyleNone = -4142,
        xlMarkerStylePicture = -4147,
        xlMarkerStylePlus = 9,
        xlMarkerStyleSquare = 1,
        xlMarkerStyleStar = 5,
        xlMarkerStyleTriangle = 3,
        xlMarkerStyleX = -4168
    }

    public enum ExcelTickLabelPosition
    {
        xlTickLabelPositionHigh = -4127,
        xlTickLabelPositionLow = -4134,
        xlTickLabelPositionNextToAxis = 4,
        xlTickLabelPositionNone = -4142
    }

    public enum ExcelThemeColor
    {
        xlThemeColorDark1 = 1,
        xlThemeColorLight1 = 2,
        xlThemeColorDark2 = 3,
        xlThemeColorLight2 = 4,
        xlThemeColorAccent1 = 5,
        xlThemeColorAccent2 = 6,
        xlThemeColorAccent3 = 7,
        xlThemeColorAccent4 = 8,
        xlThemeColorAccent5 = 9,
        xlThemeColorAccent6 = 10,
        xlThemeColorHyperlink = 11,
        xlThemeColorFollowedHyperlink = 12
    }

    public enum ExcelThemeFont
    {
        xlThemeFontNone = 0,
        xlThemeFontMajor = 1,
        xlThemeFontMinor = 2
    }

    public enum ExcelXLMMacroType
    {
        xlFunction = 1,
        xlCommand = 2,
        xlNotXLM = 3
    }

    public enum ExcelSortDataOption
    {
        xlSortNormal = 0,
        xlSortTextAsNumbers = 1
    }

    public enum ExcelSortMethod
    {
        xlPinYin = 1,
        xlStroke = 2
    }

    public enum ExcelSortOn
    {
        xlSortOnValues = 0,
        xlSortOnCellColor = 1,
        xlSortOnFontColor = 2,
        xlSortOnIcon = 3
    }

    public enum ExcelSortOrder
    {
        xlAscending = 1,
        xlDescending = 2
    }

    public enum ExcelSortOrientation
    {
        xlSortColumns = 1,
        xlSortRows = 2
    }

    public enum ExcelFileFormat
    {
        xlWorkbookNormal = -4143,
        xlCSV = 6,
        xlExcel12 = 50,
        xlOpenXMLWorkbook = 51,
        xlOpenXMLWorkbookMacroEnabled = 52,
        xlOpenXMLTemplateMacroEnabled = 53,
        xlOpenXMLTemplate = 54,
        xlExcel8 = 56,
        /// <summary>
        /// xlWorkbookDefault repeats 51 as a literal, so it equals xlOpenXMLWorkbook and may print
        /// as that name.
        /// </summary>
        xlWorkbookDefault = 51
    }

    public enum ExcelPageOrientation
    {
        xlPortrait = 1,
        xlLandscape = 2
    }

    public enum ExcelInternationalSeparators
    {
        xlCountryCode = 1,
        xlCountrySetting = 2,
        xlDecimalSeparator = 3,
        xlThousandsSeparator = 4,
        xlListSeparator = 5
    }

    public enum ExcelDisplayDrawingObjects
    {
        xlDisplayShapes = -4104,
        xlPlaceholders = 2,
        xlHide = 3
    }

    public enum ExcelEnableSelection
    {
        /// <summary>
        /// Same numbers as XlEnableSelection below, but a separate type, so moving a value between
        /// them takes an explicit cast.
        /// </summary>
        xlNoRestrictions = 0,
        xlUnlockedCells = 1,
        xlNoSelection = -4142
    }

    public enum ExcelYesNoGuess
    {
        /// <summary>
        /// xlGuess is 0, so an unset value reads as Guess; Yes is an alias of 1.
        /// </summary>
        xlGuess = 0,
        xlYes = 1,
        xlNo = 2,
        Yes = xlYes
    }

    public enum ColorEntityType
    {
        Regular = 0,
        FontAutomatic = -1,
        Indexed = -2,
        Transparent = -3,
        ClearAll = -4,
        MixedColorEntity = -5,
        NoColorEntity = -6,
        SimpleColorEntity = 1,
        /// <summary>
        /// ceManual, NORMAL and Regular are all 0, the value an unset ColorEntityType holds; every
        /// other kind except SimpleColorEntity (1) is negative.
        /// </summary>
        ceManual = Regular,
        NORMAL = Regular,
        ColorIndex = Indexed,
        NoFill = Transparent,
        NONE = NoColorEntity
    }

    public enum XlAxisCrosses
    {
        xlAxisCrossesAutomatic = -4105,
        xlAxisCrossesCustom = -4114,
        xlAxisCrossesMaximum = 2,
        xlAxisCrossesMinimum = 4
    }

    public enum XlChartElementPosition
    {
        xlChartElementPositionAutomatic = -4105,
        xlChartElementPositionCustom = -4114
    }

    public enum XlChartItem
    {
        /// <summary>
        /// xlDataLabel is 0 and no member uses 1.
        /// </summary>
        xlDataLabel = 0,
        xlChartArea = 2,
        xlSeries = 3,
        xlChartTitle = 4,
        xlWalls = 5,
        xlCorners = 6,
        xlDataTable = 7,
        xlTrendline = 8,
        xlErrorBars = 9,
        xlXErrorBars = 10,
        xlYErrorBars = 11,
        xlLegendEntry = 12,
        xlLegendKey = 13,
        xlShape = 14,
        xlMajorGridlines = 15,
        xlMinorGridlines = 16,
        xlAxisTitle = 17,
        xlUpBars = 18,
        xlPlotArea = 19,
        xlDownBars = 20,
        xlAxis = 21,
        xlSeriesLines = 22,
        xlFloor = 23,
        xlLegend = 24,
        xlHiLoLines = 25,
        xlDropLines = 26,
        xlRadarAxisLabels = 27,
        xlNothing = 28,
        xlLeaderLines = 29,
        xlDisplayUnitLabel = 30,
        xlPivotChartFieldButton = 31,
        xlPivotChartDropZone = 32
    }

    public enum XlChartLocation
    {
        xlLocationAsNewSheet = 1,
        xlLocationAsObject = 2,
        xlLocationAutomatic = 3
    }

    public enum XlEnableSelection
    {
        xlNoRestrictions = 0,
        xlUnlockedCells = 1,
        xlNoSelection = -4142
    }

    public enum XlMouseButton
    {
        xlNoButton = 0,
        xlPrimaryButton = 1,
        xlSecondaryButton = 2
    }
}
