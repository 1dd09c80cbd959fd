// Stand-in for the Word primary interop assembly (Microsoft.Office.Interop.Word): its enumerations, with the
// members and values that the callers name or mirror by value (FENDALIO.WordWrappers.WordEnums).
namespace Microsoft.Office.Interop.Word
{
    public enum WdAlertLevel
    {
        wdAlertsAll = -1, wdAlertsMessageBox = -2, wdAlertsNone = 0
    }

    public enum WdAnimation
    {
        wdAnimationBlinkingBackground = 2, wdAnimationLasVegasLights = 1, wdAnimationMarchingBlackAnts = 4, wdAnimationMarchingRedAnts = 5, wdAnimationNone = 0, wdAnimationShimmer = 6, wdAnimationSparkleText = 3
    }

    public enum WdAutoFitBehavior
    {
        wdAutoFitContent = 1, wdAutoFitFixed = 0, wdAutoFitWindow = 2
    }

    public enum WdBorderType
    {
        wdBorderBottom = -3, wdBorderDiagonalDown = -7, wdBorderDiagonalUp = -8, wdBorderHorizontal = -5, wdBorderLeft = -2, wdBorderRight = -4, wdBorderTop = -1, wdBorderVertical = -6
    }

    public enum WdCollapseDirection
    {
        wdCollapseStart = 1, wdCollapseEnd = 0
    }

    public enum WdColor
    {
        wdColorAqua = 13421619, wdColorAutomatic = -16777216, wdColorBlack = 0, wdColorBlue = 16711680, wdColorBlueGray = 10053222, wdColorBrightGreen = 65280, wdColorBrown = 13209, wdColorDarkBlue = 8388608, wdColorDarkGreen = 13056, wdColorDarkRed = 128, wdColorDarkTeal = 6697728, wdColorDarkYellow = 32896, wdColorGold = 52479, wdColorGray05 = 15987699, wdColorGray10 = 15132390, wdColorGray125 = 14737632, wdColorGray15 = 14277081, wdColorGray20 = 13421772, wdColorGray25 = 12632256, wdColorGray30 = 11776947, wdColorGray35 = 10921638, wdColorGray375 = 10526880, wdColorGray40 = 10066329, wdColorGray45 = 9211020, wdColorGray50 = 8421504, wdColorGray55 = 7566195, wdColorGray60 = 6710886, wdColorGray625 = 6316128, wdColorGray65 = 5855577, wdColorGray70 = 5000268, wdColorGray75 = 4210752, wdColorGray80 = 3355443, wdColorGray85 = 2500134, wdColorGray875 = 2105376, wdColorGray90 = 1644825, wdColorGray95 = 789516, wdColorGreen = 32768, wdColorIndigo = 10040115, wdColorLavender = 16751052, wdColorLightBlue = 16737843, wdColorLightGreen = 13434828, wdColorLightOrange = 39423, wdColorLightTurquoise = 16777164, wdColorLightYellow = 10092543, wdColorLime = 52377, wdColorOliveGreen = 13107, wdColorOrange = 26367, wdColorPaleBlue = 16764057, wdColorPink = 16711935, wdColorPlum = 6697881, wdColorRed = 255, wdColorRose = 13408767, wdColorSeaGreen = 6723891, wdColorSkyBlue = 16763904, wdColorTan = 10079487, wdColorTeal = 8421376, wdColorTurquoise = 16776960, wdColorViolet = 8388736, wdColorWhite = 16777215, wdColorYellow = 65535
    }

    public enum WdConditionCode
    {
        wdFirstRow = 0, wdLastRow = 1, wdOddRowBanding = 2, wdEvenRowBanding = 3, wdFirstColumn = 4, wdLastColumn = 5, wdOddColumnBanding = 6, wdEvenColumnBanding = 7, wdNECell = 8, wdNWCell = 9, wdSECell = 10, wdSWCell = 11
    }

    public enum WdHeaderFooterIndex
    {
        wdHeaderFooterPrimary = 1, wdHeaderFooterEvenPages = 3, wdHeaderFooterFirstPage = 2
    }

    public enum WdInformation
    {
        wdActiveEndAdjustedPageNumber = 1, wdActiveEndPageNumber = 3, wdActiveEndSectionNumber = 2, wdAtEndOfRowMarker = 31, wdCapsLock = 21, wdEndOfRangeColumnNumber = 17, wdEndOfRangeRowNumber = 14, wdFirstCharacterColumnNumber = 9, wdFirstCharacterLineNumber = 10, wdFrameIsSelected = 11, wdHeaderFooterType = 33, wdHorizontalPositionRelativeToPage = 5, wdHorizontalPositionRelativeToTextBoundary = 7, wdInClipboard = 38, wdInCommentPane = 26, wdInEndnote = 36, wdInFootnote = 35, wdInFootnoteEndnotePane = 25, wdInHeaderFooter = 28, wdInMasterDocument = 34, wdInWordMail = 37, wdMaximumNumberOfColumns = 18, wdMaximumNumberOfRows = 15, wdNumberOfPagesInDocument = 4, wdNumLock = 22, wdOverType = 23, wdReferenceOfType = 32, wdRevisionMarking = 24, wdSelectionMode = 20, wdStartOfRangeColumnNumber = 16, wdStartOfRangeRowNumber = 13, wdVerticalPositionRelativeToPage = 6, wdVerticalPositionRelativeToTextBoundary = 8, wdWithInTable = 12, wdZoomPercentage = 19
    }

    public enum WdInlineShapeType
    {
        wdInlineShapeChart = 12, wdInlineShapeDiagram = 13, wdInlineShapeEmbeddedOLEObject = 1, wdInlineShapeHorizontalLine = 6, wdInlineShapeLinkedOLEObject = 2, wdInlineShapeLinkedPicture = 4, wdInlineShapeLinkedPictureHorizontalLine = 8, wdInlineShapeLockedCanvas = 14, wdInlineShapeOLEControlObject = 5, wdInlineShapeOWSAnchor = 11, wdInlineShapePicture = 3, wdInlineShapePictureBullet = 9, wdInlineShapePictureHorizontalLine = 7, wdInlineShapeScriptAnchor = 10, wdInlineShapeSmartArt = 15
    }

    public enum WdLineStyle
    {
        wdLineStyleNone = 0, wdLineStyleSingle = 1, wdLineStyleDot = 2, wdLineStyleDashSmallGap = 3, wdLineStyleDashLargeGap = 4, wdLineStyleDashDot = 5, wdLineStyleDashDotDot = 6, wdLineStyleDouble = 7, wdLineStyleTriple = 8, wdLineStyleThinThickSmallGap = 9, wdLineStyleThickThinSmallGap = 10, wdLineStyleThinThickThinSmallGap = 11, wdLineStyleThinThickMedGap = 12, wdLineStyleThickThinMedGap = 13, wdLineStyleThinThickThinMedGap = 14, wdLineStyleThinThickLargeGap = 15, wdLineStyleThickThinLargeGap = 16, wdLineStyleThinThickThinLargeGap = 17, wdLineStyleSingleWavy = 18, wdLineStyleDoubleWavy = 19, wdLineStyleDashDotStroked = 20, wdLineStyleEmboss3D = 21, wdLineStyleEngrave3D = 22, wdLineStyleOutset = 23, wdLineStyleInset = 24
    }

    public enum WdLineWidth
    {
        wdLineWidth025pt = 2, wdLineWidth050pt = 4, wdLineWidth075pt = 6, wdLineWidth100pt = 8, wdLineWidth150pt = 12, wdLineWidth225pt = 18, wdLineWidth300pt = 24, wdLineWidth450pt = 36, wdLineWidth600pt = 48
    }

    public enum WdPreferredWidthType
    {
        wdPreferredWidthAuto = 1, wdPreferredWidthPercent = 2, wdPreferredWidthPoints = 3
    }

    public enum WdProtectionType
    {
        wdAllowOnlyComments = 1, wdAllowOnlyFormFields = 2, wdAllowOnlyReading = 3, wdAllowOnlyRevisions = 0, wdNoProtection = -1
    }

    public enum WdRecoveryType
    {
        wdFormatOriginalFormatting = 16, wdFormatPlainText = 22, wdFormatSurroundingFormattingWithEmphasis = 20, wdListCombineWithExistingList = 24, wdListContinueNumbering = 7, wdListDontMerge = 25, wdListRestartNumbering = 8, wdPasteDefault = 0, wdSingleCellTable = 6, wdSingleCellText = 5, wdTableAppendTable = 10, wdTableInsertAsRows = 11, wdTableOriginalFormatting = 12, wdTableOverwriteCells = 23, wdUseDestinationStylesRecovery = 19, wdChartPicture = 13, wdChart = 14, wdChartLinked = 15
    }

    public enum WdRelativeHorizontalPosition
    {
        wdRelativeHorizontalPositionMargin = 0, wdRelativeHorizontalPositionPage = 1, wdRelativeHorizontalPositionColumn = 2, wdRelativeHorizontalPositionCharacter = 3, wdRelativeHorizontalPositionLeftMarginArea = 4, wdRelativeHorizontalPositionRightMarginArea = 5, wdRelativeHorizontalPositionInnerMarginArea = 6, wdRelativeHorizontalPositionOuterMarginArea = 7
    }

    public enum WdRelativeVerticalPosition
    {
        wdRelativeVerticalPositionMargin = 0, wdRelativeVerticalPositionPage = 1, wdRelativeVerticalPositionParagraph = 2, wdRelativeVerticalPositionLine = 3, wdRelativeVerticalPositionTopMarginArea = 4, wdRelativeVerticalPositionBottomMarginArea = 5, wdRelativeVerticalPositionInnerMarginArea = 6, wdRelativeVerticalPositionOuterMarginArea = 7
    }

    public enum WdRowAlignment
    {
        wdAlignRowLeft = 0, wdAlignRowCenter = 1, wdAlignRowRight = 2
    }

    public enum WdRowHeightRule
    {
        wdRowHeightAuto = 0, wdRowHeightAtLeast = 1, wdRowHeightExactly = 2
    }

    public enum WdRulerStyle
    {
        wdAdjustNone = 0, wdAdjustProportional = 1, wdAdjustFirstColumn = 2, wdAdjustSameWidth = 3
    }

    public enum WdSaveOptions
    {
        wdDoNotSaveChanges = 0, wdPromptToSaveChanges = -2, wdSaveChanges = -1
    }

    public enum WdSeekView
    {
        wdSeekCurrentPageFooter = 10, wdSeekCurrentPageHeader = 9, wdSeekEndnotes = 8, wdSeekEvenPagesFooter = 6, wdSeekEvenPagesHeader = 3, wdSeekFirstPageFooter = 5, wdSeekFirstPageHeader = 2, wdSeekFootnotes = 7, wdSeekMainDocument = 0, wdSeekPrimaryFooter = 4, wdSeekPrimaryHeader = 1
    }

    public enum WdSelectionType
    {
        wdNoSelection = 0, wdSelectionBlock = 6, wdSelectionColumn = 4, wdSelectionFrame = 3, wdSelectionInlineShape = 7, wdSelectionIP = 1, wdSelectionNormal = 2, wdSelectionRow = 5, wdSelectionShape = 8
    }

    public enum WdSpecialPane
    {
        wdPaneComments = 15, wdPaneCurrentPageFooter = 17, wdPaneCurrentPageHeader = 16, wdPaneEndnoteContinuationNotice = 12, wdPaneEndnoteContinuationSeparator = 13, wdPaneEndnotes = 8, wdPaneEndnoteSeparator = 14, wdPaneEvenPagesFooter = 6, wdPaneEvenPagesHeader = 3, wdPaneFirstPageFooter = 5, wdPaneFirstPageHeader = 2, wdPaneFootnoteContinuationNotice = 9, wdPaneFootnoteContinuationSeparator = 10, wdPaneFootnotes = 7, wdPaneFootnoteSeparator = 11, wdPaneNone = 0, wdPanePrimaryFooter = 4, wdPanePrimaryHeader = 1, wdPaneRevisions = 18, wdPaneRevisionsHoriz = 19, wdPaneRevisionsVert = 20
    }

    public enum WdStatistic
    {
        wdStatisticCharacters = 3, wdStatisticCharactersWithSpaces = 5, wdStatisticFarEastCharacters = 6, wdStatisticLines = 1, wdStatisticPages = 2, wdStatisticParagraphs = 4, wdStatisticWords = 0
    }

    public enum WdStoryType
    {
        wdMainTextStory = 1, wdCommentsStory = 4, wdEndnoteContinuationNoticeStory = 17, wdEndnoteContinuationSeparatorStory = 16, wdEndnoteSeparatorStory = 15, wdEndnotesStory = 3, wdEvenPagesFooterStory = 8, wdEvenPagesHeaderStory = 6, wdFirstPageFooterStory = 11, wdFirstPageHeaderStory = 10, wdFootnoteContinuationNoticeStory = 14, wdFootnoteContinuationSeparatorStory = 13, wdFootnoteSeparatorStory = 12, wdFootnotesStory = 2, wdPrimaryFooterStory = 9, wdPrimaryHeaderStory = 7, wdTextFrameStory = 5
    }

    public enum WdStyleType
    {
        wdStyleTypeParagraph = 1, wdStyleTypeCharacter = 2, wdStyleTypeTable = 3, wdStyleTypeList = 4, wdStyleTypeParagraphOnly = 5, wdStyleTypeLinked = 6
    }

    public enum WdTableDirection
    {
        wdTableDirectionRtl = 0, wdTableDirectionLtr = 1
    }

    public enum WdTextureIndex
    {
        wdTextureNone = 0, wdTexture2Pt5Percent = 25, wdTexture5Percent = 50, wdTexture7Pt5Percent = 75, wdTexture10Percent = 100, wdTexture12Pt5Percent = 125, wdTexture15Percent = 150, wdTexture17Pt5Percent = 175, wdTexture20Percent = 200, wdTexture22Pt5Percent = 225, wdTexture25Percent = 250, wdTexture27Pt5Percent = 275, wdTexture30Percent = 300, wdTexture32Pt5Percent = 325, wdTexture35Percent = 350, wdTexture37Pt5Percent = 375, wdTexture40Percent = 400, wdTexture42Pt5Percent = 425, wdTexture45Percent = 450, wdTexture47Pt5Percent = 475, wdTexture50Percent = 500, wdTexture52Pt5Percent = 525, wdTexture55Percent = 550, wdTexture57Pt5Percent = 575, wdTexture60Percent = 600, wdTexture62Pt5Percent = 625, wdTexture65Percent = 650, wdTexture67Pt5Percent = 675, wdTexture70Percent = 700, wdTexture72Pt5Percent = 725, wdTexture75Percent = 750, wdTexture77Pt5Percent = 775, wdTexture80Percent = 800, wdTexture82Pt5Percent = 825, wdTexture85Percent = 850, wdTexture87Pt5Percent = 875, wdTexture90Percent = 900, wdTexture92Pt5Percent = 925, wdTexture95Percent = 950, wdTexture97Pt5Percent = 975, wdTextureSolid = 1000, wdTextureDarkHorizontal = -1, wdTextureDarkVertical = -2, wdTextureDarkDiagonalDown = -3, wdTextureDarkDiagonalUp = -4, wdTextureDarkCross = -5, wdTextureDarkDiagonalCross = -6, wdTextureHorizontal = -7, wdTextureVertical = -8, wdTextureDiagonalDown = -9, wdTextureDiagonalUp = -10, wdTextureCross = -11, wdTextureDiagonalCross = -12
    }

    public enum WdUnderline
    {
        wdUnderlineNone = 0, wdUnderlineSingle = 1, wdUnderlineWords = 2, wdUnderlineDouble = 3, wdUnderlineDotted = 4, wdUnderlineThick = 6, wdUnderlineDash = 7, wdUnderlineDotDash = 9, wdUnderlineDotDotDash = 10, wdUnderlineWavy = 11, wdUnderlineDottedHeavy = 20, wdUnderlineDashHeavy = 23, wdUnderlineDotDashHeavy = 25, wdUnderlineDotDotDashHeavy = 26, wdUnderlineWavyHeavy = 27, wdUnderlineDashLong = 39, wdUnderlineWavyDouble = 43, wdUnderlineDashLongHeavy = 55
    }

    public enum WdUnits
    {
        wdCharacter = 1, wdCell = 12, wdCharacterFormatting = 13, wdColumn = 9, wdItem = 16, wdLine = 5, wdParagraph = 4, wdParagraphFormatting = 14, wdRow = 10, wdScreen = 7, wdSection = 8, wdSentence = 3, wdStory = 6, wdTable = 15, wdWindow = 11, wdWord = 2
    }

    public enum WdViewType
    {
        wdConflictView = 8, wdMasterView = 5, wdNormalView = 1, wdOutlineView = 2, wdPrintPreview = 4, wdPrintView = 3, wdReadingView = 7, wdWebView = 6
    }

    public enum WdWindowState
    {
        wdWindowStateMaximize = 1, wdWindowStateMinimize = 2, wdWindowStateNormal = 0
    }

    public enum WdWrapSideType
    {
        wdWrapBoth = 0, wdWrapLeft = 1, wdWrapRight = 2, wdWrapLargest = 3
    }

    public enum WdWrapType
    {
        wdWrapBehind = 5, wdWrapFront = 3, wdWrapInline = 7, wdWrapNone = 3, wdWrapSquare = 0, wdWrapThrough = 2, wdWrapTight = 1, wdWrapTopBottom = 4
    }

    public enum WdWrapTypeMerged
    {
        wdWrapMergeBehind = 3, wdWrapMergeFront = 4, wdWrapMergeInline = 0, wdWrapMergeSquare = 1, wdWrapMergeThrough = 5, wdWrapMergeTight = 2, wdWrapMergeTopBottom = 6
    }

    /// <summary>
    /// This stub has only four alignments. The real enum also has the distribute value and the low,
    /// medium and high justify values, so code cannot name those against this stub.
    /// </summary>
    public enum WdParagraphAlignment { wdAlignParagraphLeft = 0, wdAlignParagraphCenter = 1, wdAlignParagraphRight = 2, wdAlignParagraphJustify = 3 }

    public enum WdLineSpacing { wdLineSpaceSingle = 0, wdLineSpace1pt5 = 1, wdLineSpaceDouble = 2, wdLineSpaceAtLeast = 3, wdLineSpaceExactly = 4, wdLineSpaceMultiple = 5 }

    public enum XlRowCol { xlRows = 1, xlColumns = 2 }

    /// <summary>
    /// Only two of the real enum's many chart types are here, and they keep the real values.
    /// Casting any other number still compiles, but it prints as a bare number rather than a name.
    /// </summary>
    public enum XlChartType { xlPie = 5, xlColumnClustered = 51 }

    public enum XlAxisGroup { xlPrimary = 1, xlSecondary = 2 }

    public enum XlColorIndex { xlColorIndexAutomatic = -4105, xlColorIndexNone = -4142 }

    /// <summary>
    /// This holds one member of a larger real enumeration, as do XlMarkerStyle,
    /// XlTickLabelOrientation, WdDisplayUnit and WdAxisCrosses below.
    /// </summary>
    public enum XlDataLabelPosition { xlLabelPositionCenter = -4108 }

    public enum XlMarkerStyle { xlMarkerStyleNone = -4142 }

    public enum XlTickLabelOrientation { xlTickLabelOrientationAutomatic = -4105 }

    public enum WdCategoryType { wdAutomaticScale = -4105, wdCategoryScale = 2, wdTimeScale = 3 }

    public enum WdDisplayUnit { wdNone = -4142 }

    public enum WdTickLabelPosition { wdTickLabelPositionHigh = -4127, wdTickLabelPositionLow = -4134, wdTickLabelPositionNextToAxis = 4, wdTickLabelPositionNone = -4142 }

    public enum WdAxisCrosses { wdAxisCrossesAutomatic = -4105 }

    public enum WdGoToItem
    {
        wdGoToBookmark = -1, wdGoToComment = 6, wdGoToEndnote = 5, wdGoToEquation = 10, wdGoToField = 7, wdGoToFootnote = 4, wdGoToGrammaticalError = 14, wdGoToGraphic = 8, wdGoToHeading = 11, wdGoToLine = 3, wdGoToObject = 9, wdGoToPage = 1, wdGoToPercent = 12, wdGoToProofReadingError = 15, wdGoToSection = 0, wdGoToSpellingError = 13, wdGoToTable = 2
    }

    public enum WdGoToDirection
    {
        wdGoToAbsolute = 1, wdGoToFirst = 1, wdGoToLast = -1, wdGoToNext = 2, wdGoToPrevious = 3, wdGoToRelative = 2
    }

    public enum WdColorIndex
    {
        wdAuto = 0, wdBlack = 1, wdBlue = 2, wdTurquoise = 3, wdBrightGreen = 4, wdPink = 5, wdRed = 6, wdYellow = 7, wdWhite = 8, wdDarkBlue = 9, wdTeal = 10, wdGreen = 11, wdViolet = 12, wdDarkRed = 13, wdDarkYellow = 14, wdGray50 = 15, wdGray25 = 16, wdNoHighlight = wdAuto
    }
}
