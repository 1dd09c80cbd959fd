' Stand-in for Excel's primary interop assembly (Microsoft.Office.Interop.Excel): the enums the
' code names, with Excel's values.
Namespace Microsoft.Office.Interop.Excel

    Public Enum Constants
        xlAutomatic = -4105
        xlNone = -4142
        xlSolid = 1
        xlCenter = -4108
        xlLeft = -4131
        xlRight = -4152
        xlTop = -4160
        xlBottom = -4107
    End Enum

    Public Enum XlArrangeStyle
        xlArrangeStyleCascade = 7
        xlArrangeStyleHorizontal = -4128
        xlArrangeStyleTiled = 1
        xlArrangeStyleVertical = -4166
    End Enum

    Public Enum XlAutoFillType
        xlFillDefault = 0
        xlFillCopy = 1
        xlFillSeries = 2
        xlFillFormats = 3
        xlFillValues = 4
    End Enum

    Public Enum XlAutoFilterOperator
        xlAnd = 1
        xlOr = 2
        xlTop10Items = 3
        xlBottom10Items = 4
        xlTop10Percent = 5
        xlBottom10Percent = 6
        xlFilterValues = 7
        xlFilterCellColor = 8
        xlFilterFontColor = 9
        xlFilterIcon = 10
        xlFilterDynamic = 11
    End Enum

    Public Enum XlAxisCrosses
        xlAxisCrossesAutomatic = -4105
        xlAxisCrossesCustom = -4114
        xlAxisCrossesMaximum = 2
        xlAxisCrossesMinimum = 4
    End Enum

    Public Enum XlAxisGroup
        xlPrimary = 1
        xlSecondary = 2
    End Enum

    Public Enum XlAxisType
        xlCategory = 1
        xlValue = 2
        xlSeriesAxis = 3
    End Enum

    Public Enum XlBackground
        xlBackgroundAutomatic = -4105
        xlBackgroundOpaque = 3
        xlBackgroundTransparent = 2
    End Enum

    Public Enum XlBordersIndex
        xlDiagonalDown = 5
        xlDiagonalUp = 6
        xlEdgeLeft = 7
        xlEdgeTop = 8
        xlEdgeBottom = 9
        xlEdgeRight = 10
        xlInsideVertical = 11
        xlInsideHorizontal = 12
    End Enum

    Public Enum XlBorderWeight
        xlHairline = 1
        xlThin = 2
        xlMedium = -4138
        xlThick = 4
    End Enum

    Public Enum XlLineStyle
        xlContinuous = 1
        xlDash = -4115
        xlDashDot = 4
        xlDashDotDot = 5
        xlDot = -4118
        xlDouble = -4119
        xlSlantDashDot = 13
        xlLineStyleNone = -4142
    End Enum

    Public Enum XlPattern
        xlPatternAutomatic = -4105
        xlPatternNone = -4142
        xlPatternSolid = 1
        xlPatternLinearGradient = 4000
        xlPatternRectangularGradient = 4001
    End Enum

    Public Enum XlBuiltInDialog
        xlDialogOpen = 1
        xlDialogSaveAs = 5
        xlDialogPrint = 8
        xlDialogFormatNumber = 42
    End Enum

    Public Enum XlCalculation
        xlCalculationAutomatic = -4105
        xlCalculationManual = -4135
        xlCalculationSemiautomatic = 2
    End Enum

    Public Enum XlCategoryType
        xlCategoryScale = 2
        xlTimeScale = 3
        xlAutomaticScale = -4105
    End Enum

    Public Enum XlCellType
        xlCellTypeAllFormatConditions = -4172
        xlCellTypeAllValidation = -4174
        xlCellTypeBlanks = 4
        xlCellTypeComments = -4144
        xlCellTypeConstants = 2
        xlCellTypeFormulas = -4123
        xlCellTypeLastCell = 11
        xlCellTypeSameFormatConditions = -4173
        xlCellTypeSameValidation = -4175
        xlCellTypeVisible = 12
    End Enum

    Public Enum XlChartElementPosition
        xlChartElementPositionAutomatic = -4105
        xlChartElementPositionCustom = -4114
    End Enum

    Public Enum XlChartType
        xlArea = 1
        xlLine = 4
        xlPie = 5
        xlColumnClustered = 51
        xlColumnStacked = 52
        xlBarClustered = 57
        xlXYScatter = -4169
    End Enum

    Public Enum XlColorIndex
        xlColorIndexAutomatic = -4105
        xlColorIndexNone = -4142
    End Enum

    Public Enum XlCommentDisplayMode
        xlNoIndicator = 0
        xlCommentIndicatorOnly = -1
        xlCommentAndIndicator = 1
    End Enum

    Public Enum XlCopyPictureFormat
        xlBitmap = 2
        xlPicture = -4147
    End Enum

    Public Enum XlCutCopyMode
        xlCopy = 1
        xlCut = 2
    End Enum

    Public Enum XlDataLabelPosition
        xlLabelPositionCenter = -4108
        xlLabelPositionAbove = 0
        xlLabelPositionBelow = 1
        xlLabelPositionLeft = -4131
        xlLabelPositionRight = -4152
        xlLabelPositionOutsideEnd = 2
        xlLabelPositionInsideEnd = 3
        xlLabelPositionInsideBase = 4
        xlLabelPositionBestFit = 5
    End Enum

    Public Enum XlDeleteShiftDirection
        xlShiftToLeft = -4159
        xlShiftUp = -4162
    End Enum

    Public Enum XlInsertShiftDirection
        xlShiftDown = -4121
        xlShiftToRight = -4161
    End Enum

    Public Enum XlDirection
        xlDown = -4121
        xlToLeft = -4159
        xlToRight = -4161
        xlUp = -4162
    End Enum

    Public Enum XlDisplayDrawingObjects
        xlDisplayShapes = -4104
        xlHide = 3
        xlPlaceholders = 2
    End Enum

    Public Enum XlDisplayUnit
        xlHundreds = -2
        xlThousands = -3
        xlTenThousands = -4
        xlHundredThousands = -5
        xlMillions = -6
        xlTenMillions = -7
        xlHundredMillions = -8
        xlThousandMillions = -9
        xlMillionMillions = -10
    End Enum

    Public Enum XlFileFormat
        xlAddIn = 18
        xlCSV = 6
        xlTemplate = 17
        xlWorkbookNormal = -4143
        xlOpenXMLWorkbook = 51
        xlWorkbookDefault = 51
        xlOpenXMLWorkbookMacroEnabled = 52
        xlOpenXMLAddIn = 55
        xlExcel8 = 56
    End Enum

    Public Enum XlFixedFormatQuality
        xlQualityStandard = 0
        xlQualityMinimum = 1
    End Enum

    Public Enum XlFixedFormatType
        xlTypePDF = 0
        xlTypeXPS = 1
    End Enum

    Public Enum XlHAlign
        xlHAlignCenter = -4108
        xlHAlignCenterAcrossSelection = 7
        xlHAlignDistributed = -4117
        xlHAlignFill = 5
        xlHAlignGeneral = 1
        xlHAlignJustify = -4130
        xlHAlignLeft = -4131
        xlHAlignRight = -4152
    End Enum

    Public Enum XlVAlign
        xlVAlignBottom = -4107
        xlVAlignCenter = -4108
        xlVAlignDistributed = -4117
        xlVAlignJustify = -4130
        xlVAlignTop = -4160
    End Enum

    Public Enum XlLinkType
        xlLinkTypeExcelLinks = 1
        xlLinkTypeOLELinks = 2
    End Enum

    Public Enum XlListObjectSourceType
        xlSrcExternal = 0
        xlSrcRange = 1
        xlSrcXml = 2
        xlSrcQuery = 3
    End Enum

    Public Enum XlMarkerStyle
        xlMarkerStyleAutomatic = -4105
        xlMarkerStyleNone = -4142
        xlMarkerStyleSquare = 1
        xlMarkerStyleDiamond = 2
        xlMarkerStyleTriangle = 3
        xlMarkerStyleCircle = 8
    End Enum

    Public Enum XlMousePointer
        xlDefault = -4143
        xlNorthwestArrow = 1
        xlWait = 2
        xlIBeam = 3
    End Enum

    Public Enum XlPasteSpecialOperation
        xlPasteSpecialOperationNone = -4142
        xlPasteSpecialOperationAdd = 2
        xlPasteSpecialOperationSubtract = 3
        xlPasteSpecialOperationMultiply = 4
        xlPasteSpecialOperationDivide = 5
    End Enum

    Public Enum XlPasteType
        xlPasteAll = -4104
        xlPasteFormulas = -4123
        xlPasteValues = -4163
        xlPasteFormats = -4122
        xlPasteComments = -4144
        xlPasteValidation = 6
        xlPasteAllExceptBorders = 7
        xlPasteColumnWidths = 8
        xlPasteFormulasAndNumberFormats = 11
        xlPasteValuesAndNumberFormats = 12
    End Enum

    Public Enum XlPictureAppearance
        xlScreen = 1
        xlPrinter = 2
    End Enum

    Public Enum XlPlacement
        xlMoveAndSize = 1
        xlMove = 2
        xlFreeFloating = 3
    End Enum

    Public Enum XlRangeValueDataType
        xlRangeValueDefault = 10
        xlRangeValueXMLSpreadsheet = 11
        xlRangeValueMSPersistXML = 12
    End Enum

    Public Enum XlReferenceType
        xlAbsolute = 1
        xlAbsRowRelColumn = 2
        xlRelRowAbsColumn = 3
        xlRelative = 4
    End Enum

    Public Enum XlReferenceStyle
        xlA1 = 1
        xlR1C1 = -4150
    End Enum

    Public Enum XlSaveAsAccessMode
        xlNoChange = 1
        xlShared = 2
        xlExclusive = 3
    End Enum

    Public Enum XlSearchDirection
        xlNext = 1
        xlPrevious = 2
    End Enum

    Public Enum XlSearchOrder
        xlByRows = 1
        xlByColumns = 2
    End Enum

    Public Enum XlLookAt
        xlWhole = 1
        xlPart = 2
    End Enum

    Public Enum XlFindLookIn
        xlFormulas = -4123
        xlValues = -4163
        xlComments = -4144
    End Enum

    Public Enum XlSheetType
        xlWorksheet = -4167
        xlChart = -4109
    End Enum

    Public Enum XlSheetVisibility
        xlSheetVisible = -1
        xlSheetHidden = 0
        xlSheetVeryHidden = 2
    End Enum

    Public Enum XlSpecialCellsValue
        xlNumbers = 1
        xlTextValues = 2
        xlLogical = 4
        xlErrors = 16
    End Enum

    Public Enum XlThemeFont
        xlThemeFontNone = 0
        xlThemeFontMajor = 1
        xlThemeFontMinor = 2
    End Enum

    Public Enum XlTickLabelOrientation
        xlTickLabelOrientationAutomatic = -4105
        xlTickLabelOrientationDownward = -4170
        xlTickLabelOrientationHorizontal = -4128
        xlTickLabelOrientationUpward = -4171
        xlTickLabelOrientationVertical = -4166
    End Enum

    Public Enum XlTickLabelPosition
        xlTickLabelPositionHigh = -4127
        xlTickLabelPositionLow = -4134
        xlTickLabelPositionNextToAxis = 4
        xlTickLabelPositionNone = -4142
    End Enum

    Public Enum XlTimeUnit
        xlDays = 0
        xlMonths = 1
        xlYears = 2
    End Enum

    Public Enum XlUnderlineStyle
        xlUnderlineStyleNone = -4142
        xlUnderlineStyleSingle = 2
        xlUnderlineStyleDouble = -4119
        xlUnderlineStyleSingleAccounting = 4
        xlUnderlineStyleDoubleAccounting = 5
    End Enum

    Public Enum XlWindowState
        xlMaximized = -4137
        xlMinimized = -4140
        xlNormal = -4143
    End Enum

    Public Enum XlWindowView
        xlNormalView = 1
        xlPageBreakPreview = 2
        xlPageLayoutView = 3
    End Enum

    Public Enum XlYesNoGuess
        xlGuess = 0
        xlYes = 1
        xlNo = 2
    End Enum

    Public Enum XlSortOrder
        xlAscending = 1
        xlDescending = 2
    End Enum

    Public Enum XlSortOn
        xlSortOnValues = 0
        xlSortOnCellColor = 1
        xlSortOnFontColor = 2
        xlSortOnIcon = 3
    End Enum

    Public Enum XlSortDataOption
        xlSortNormal = 0
        xlSortTextAsNumbers = 1
    End Enum

    Public Enum XlSortOrientation
        xlSortColumns = 1
        xlSortRows = 2
    End Enum

    Public Enum XlSortMethod
        xlPinYin = 1
        xlStroke = 2
    End Enum

    Public Enum XlRowCol
        xlRows = 1
        xlColumns = 2
    End Enum

    Public Enum XlLegendPosition
        xlLegendPositionBottom = -4107
        xlLegendPositionCorner = 2
        xlLegendPositionCustom = -4161
        xlLegendPositionLeft = -4131
        xlLegendPositionRight = -4152
        xlLegendPositionTop = -4160
    End Enum

    Public Enum XlPageOrientation
        xlPortrait = 1
        xlLandscape = 2
    End Enum

    Public Enum XlXLMMacroType
        xlCommand = 2
        xlFunction = 1
        xlNotXLM = 3
    End Enum

    Public Enum XlEnableSelection
        xlNoRestrictions = 0
        xlUnlockedCells = 1
        xlNoSelection = -4142
    End Enum

    Public Enum XlChartItem
        xlChartArea = 2
        xlChartTitle = 4
        xlPlotArea = 19
        xlLegend = 24
        xlAxis = 21
        xlSeries = 3
        xlDataLabel = 0
    End Enum

    Public Enum XlChartLocation
        xlLocationAsNewSheet = 1
        xlLocationAsObject = 2
        xlLocationAutomatic = 3
    End Enum

    Public Enum XlMouseButton
        xlNoButton = 0
        xlPrimaryButton = 1
        xlSecondaryButton = 2
    End Enum

    Public Enum XlThemeColor
        xlThemeColorDark1 = 1
        xlThemeColorLight1 = 2
        xlThemeColorDark2 = 3
        xlThemeColorLight2 = 4
        xlThemeColorAccent1 = 5
        xlThemeColorAccent2 = 6
        xlThemeColorAccent3 = 7
        xlThemeColorAccent4 = 8
        xlThemeColorAccent5 = 9
        xlThemeColorAccent6 = 10
        xlThemeColorHyperlink = 11
        xlThemeColorFollowedHyperlink = 12
    End Enum

    Public Enum XlUpdateLinks
        xlUpdateLinksUserSetting = 1
        xlUpdateLinksNever = 2
        xlUpdateLinksAlways = 3
    End Enum
End Namespace
