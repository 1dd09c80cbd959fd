// Stand-in for the Office shared type library (office.dll, Microsoft.Office.Core): the enums the
// code names, with the host's values, members as callers use them.
namespace Microsoft.Office.Core
{
    public enum MsoTriState
    {
        msoTrue = -1,
        msoFalse = 0,
        msoCTrue = 1,
        msoTriStateMixed = -2,
        msoTriStateToggle = -3
    }

    public enum MsoControlType
    {
        msoControlCustom = 0,
        msoControlButton = 1,
        msoControlEdit = 2,
        msoControlDropdown = 3,
        msoControlComboBox = 4,
        msoControlPopup = 10
    }

    public enum MsoButtonStyle
    {
        msoButtonAutomatic = 0,
        msoButtonIcon = 1,
        msoButtonCaption = 2,
        msoButtonIconAndCaption = 3
    }

    public enum MsoComboStyle
    {
        msoComboNormal = 0,
        msoComboLabel = 1
    }

    public enum MsoBarPosition
    {
        msoBarLeft = 0,
        msoBarTop = 1,
        msoBarRight = 2,
        msoBarBottom = 3,
        msoBarFloating = 4,
        msoBarPopup = 5,
        msoBarMenuBar = 6
    }

    public enum MsoCTPDockPosition
    {
        msoCTPDockPositionLeft = 0,
        msoCTPDockPositionTop = 1,
        msoCTPDockPositionRight = 2,
        msoCTPDockPositionBottom = 3,
        msoCTPDockPositionFloating = 4
    }

    public enum MsoCTPDockPositionRestrict
    {
        msoCTPDockPositionRestrictNone = 0,
        msoCTPDockPositionRestrictNoChange = 1,
        msoCTPDockPositionRestrictNoHorizontal = 2,
        msoCTPDockPositionRestrictNoVertical = 3
    }

    public enum MsoFileDialogType
    {
        msoFileDialogOpen = 1,
        msoFileDialogSaveAs = 2,
        msoFileDialogFilePicker = 3,
        msoFileDialogFolderPicker = 4
    }

    public enum MsoAppLanguageID
    {
        msoLanguageIDInstall = 1,
        msoLanguageIDUI = 2,
        msoLanguageIDHelp = 3,
        msoLanguageIDExeMode = 4,
        msoLanguageIDUIPrevious = 5
    }

    public enum MsoFillType
    {
        msoFillMixed = -2,
        msoFillSolid = 1,
        msoFillPatterned = 2,
        msoFillGradient = 3,
        msoFillTextured = 4,
        msoFillBackground = 5,
        msoFillPicture = 6
    }

    public enum MsoLineDashStyle
    {
        msoLineDashStyleMixed = -2,
        msoLineSolid = 1,
        msoLineSquareDot = 2,
        msoLineRoundDot = 3,
        msoLineDash = 4,
        msoLineDashDot = 5,
        msoLineDashDotDot = 6,
        msoLineLongDash = 7,
        msoLineLongDashDot = 8
    }

    public enum MsoLineStyle
    {
        msoLineStyleMixed = -2,
        msoLineSingle = 1,
        msoLineThinThin = 2,
        msoLineThinThick = 3,
        msoLineThickThin = 4,
        msoLineThickBetweenThin = 5
    }

    public enum MsoColorType
    {
        msoColorTypeMixed = -2,
        msoColorTypeRGB = 1,
        msoColorTypeScheme = 2
    }

    public enum MsoThemeColorIndex
    {
        msoThemeColorMixed = -2,
        msoNotThemeColor = 0,
        msoThemeColorDark1 = 1,
        msoThemeColorLight1 = 2,
        msoThemeColorDark2 = 3,
        msoThemeColorLight2 = 4,
        msoThemeColorAccent1 = 5,
        msoThemeColorAccent2 = 6,
        msoThemeColorAccent3 = 7,
        msoThemeColorAccent4 = 8,
        msoThemeColorAccent5 = 9,
        msoThemeColorAccent6 = 10,
        msoThemeColorHyperlink = 11,
        msoThemeColorFollowedHyperlink = 12,
        msoThemeColorText1 = 13,
        msoThemeColorBackground1 = 14,
        msoThemeColorText2 = 15,
        msoThemeColorBackground2 = 16
    }

    public enum MsoThemeColorSchemeIndex
    {
        msoThemeDark1 = 1,
        msoThemeLight1 = 2,
        msoThemeDark2 = 3,
        msoThemeLight2 = 4,
        msoThemeAccent1 = 5,
        msoThemeAccent2 = 6,
        msoThemeAccent3 = 7,
        msoThemeAccent4 = 8,
        msoThemeAccent5 = 9,
        msoThemeAccent6 = 10,
        msoThemeHyperlink = 11,
        msoThemeFollowedHyperlink = 12
    }

    public enum MsoGradientStyle
    {
        msoGradientMixed = -2,
        msoGradientHorizontal = 1,
        msoGradientVertical = 2,
        msoGradientDiagonalUp = 3,
        msoGradientDiagonalDown = 4,
        msoGradientFromCorner = 5,
        msoGradientFromTitle = 6,
        msoGradientFromCenter = 7
    }

    public enum MsoGradientColorType
    {
        msoGradientColorMixed = -2,
        msoGradientOneColor = 1,
        msoGradientTwoColors = 2,
        msoGradientPresetColors = 3,
        msoGradientMultiColor = 4
    }

    /// <summary>
    /// Only the Mixed member is defined here, while the library's enum names every pattern. The
    /// other enums in this file that hold just a Mixed member likewise leave out the library's
    /// named values. Those values still cast in, but they have no name.
    /// </summary>
    public enum MsoPatternType
    {
        msoPatternMixed = -2
    }

    public enum MsoPresetGradientType
    {
        msoPresetGradientMixed = -2
    }

    public enum MsoPresetTexture
    {
        msoPresetTextureMixed = -2
    }

    public enum MsoTextureType
    {
        msoTextureTypeMixed = -2,
        msoTexturePreset = 1,
        msoTextureUserDefined = 2
    }

    public enum MsoTextureAlignment
    {
        msoTextureAlignmentMixed = -2,
        msoTextureTopLeft = 0
    }

    public enum MsoShadowStyle
    {
        msoShadowStyleMixed = -2,
        msoShadowStyleInnerShadow = 1,
        msoShadowStyleOuterShadow = 2
    }

    public enum MsoShadowType
    {
        msoShadowMixed = -2
    }

    public enum MsoReflectionType
    {
        msoReflectionTypeMixed = -2,
        msoReflectionTypeNone = 0
    }

    public enum MsoTextUnderlineType
    {
        msoUnderlineMixed = -2,
        msoNoUnderline = 0,
        msoUnderlineWords = 1,
        msoUnderlineSingleLine = 2,
        msoUnderlineDoubleLine = 3
    }

    public enum MsoParagraphAlignment
    {
        msoAlignMixed = -2,
        msoAlignLeft = 1,
        msoAlignCenter = 2,
        msoAlignRight = 3,
        msoAlignJustify = 4,
        msoAlignDistribute = 5
    }

    public enum MsoTextDirection
    {
        msoTextDirectionMixed = -2,
        msoTextDirectionLeftToRight = 1,
        msoTextDirectionRightToLeft = 2
    }

    public enum MsoAutoShapeType
    {
        msoShapeMixed = -2,
        msoShapeRectangle = 1,
        msoShapeNotPrimitive = 138
    }

    /// <summary>
    /// This stub has no members, while the library's enum names the chart elements. Any value cast
    /// to it has no name here.
    /// </summary>
    public enum MsoChartElementType
    {
    }

    public enum MsoAutoSize
    {
        msoAutoSizeMixed = -2,
        msoAutoSizeNone = 0,
        msoAutoSizeShapeToFitText = 1,
        msoAutoSizeTextToFitShape = 2
    }

    public enum MsoHorizontalAnchor
    {
        msoHorizontalAnchorMixed = -2,
        msoAnchorNone = 1,
        msoAnchorCenter = 2
    }

    public enum MsoVerticalAnchor
    {
        msoVerticalAnchorMixed = -2,
        msoAnchorTop = 1,
        msoAnchorTopBaseline = 2,
        msoAnchorMiddle = 3,
        msoAnchorBottom = 4,
        msoAnchorBottomBaseLine = 5
    }

    public enum MsoHyperlinkType
    {
        msoHyperlinkRange = 0,
        msoHyperlinkShape = 1,
        msoHyperlinkInlineShape = 2
    }

    public enum MsoPresetTextEffect
    {
        msoTextEffectMixed = -2
    }

    public enum MsoScaleFrom
    {
        msoScaleFromTopLeft = 0,
        msoScaleFromMiddle = 1,
        msoScaleFromBottomRight = 2
    }

    public enum MsoTextOrientation
    {
        msoTextOrientationMixed = -2,
        msoTextOrientationHorizontal = 1,
        msoTextOrientationUpward = 2,
        msoTextOrientationDownward = 3,
        msoTextOrientationVerticalFarEast = 4,
        msoTextOrientationVertical = 5,
        msoTextOrientationHorizontalRotatedFarEast = 6
    }

    public enum MsoShapeType
    {
        msoShapeTypeMixed = -2,
        msoAutoShape = 1,
        msoCallout = 2,
        msoChart = 3,
        msoComment = 4,
        msoFreeform = 5,
        msoGroup = 6,
        msoEmbeddedOLEObject = 7,
        msoFormControl = 8,
        msoLine = 9,
        msoLinkedOLEObject = 10,
        msoLinkedPicture = 11,
        msoOLEControlObject = 12,
        msoPicture = 13,
        msoPlaceholder = 14,
        msoTextEffect = 15,
        msoMedia = 16,
        msoTextBox = 17,
        msoScriptAnchor = 18,
        msoTable = 19,
        msoCanvas = 20,
        msoDiagram = 21,
        msoInk = 22,
        msoInkComment = 23,
        msoSmartArt = 24
    }

    public enum MsoDistributeCmd
    {
        msoDistributeHorizontally = 0,
        msoDistributeVertically = 1
    }

    public enum XlTimeUnit
    {
        xlDays = 0,
        xlMonths = 1,
        xlYears = 2
    }

    public enum MsoZOrderCmd
    {
        msoBringToFront = 0,
        msoSendToBack = 1,
        msoBringForward = 2,
        msoSendBackward = 3,
        msoBringInFrontOfText = 4,
        msoSendBehindText = 5
    }

    public enum MsoPictureColorType
    {
        msoPictureMixed = -2,
        msoPictureAutomatic = 1,
        msoPictureGrayscale = 2,
        msoPictureBlackAndWhite = 3,
        msoPictureWatermark = 4
    }

    public enum MsoBevelType
    {
        msoBevelTypeMixed = -2,
        msoBevelNone = 1
    }

    public enum MsoExtrusionColorType
    {
        msoExtrusionColorTypeMixed = -2,
        msoExtrusionColorAutomatic = 1,
        msoExtrusionColorCustom = 2
    }

    public enum MsoPresetCamera
    {
        msoPresetCameraMixed = -2
    }

    public enum MsoPresetExtrusionDirection
    {
        msoPresetExtrusionDirectionMixed = -2
    }

    public enum MsoLightRigType
    {
        msoLightRigMixed = -2
    }

    public enum MsoPresetLightingDirection
    {
        msoPresetLightingDirectionMixed = -2
    }

    public enum MsoPresetLightingSoftness
    {
        msoPresetLightingSoftnessMixed = -2
    }

    public enum MsoPresetMaterial
    {
        msoPresetMaterialMixed = -2
    }

    public enum MsoPresetThreeDFormat
    {
        msoPresetThreeDFormatMixed = -2
    }

    // Chart enums of the shared library (charts in PowerPoint and Word)

    public enum XlChartType
    {
        /// <summary>
        /// Only two of the library's chart types are defined. Other chart-type values still cast
        /// in, but they have no name here.
        /// </summary>
        xlPie = 5,
        xlColumnClustered = 51
    }

    public enum XlRowCol
    {
        xlRows = 1,
        xlColumns = 2
    }

    public enum XlChartElementPosition
    {
        xlChartElementPositionAutomatic = -4105,
        xlChartElementPositionCustom = -4114
    }

    public enum XlLegendPosition
    {
        xlLegendPositionBottom = -4107,
        xlLegendPositionCorner = 2,
        xlLegendPositionCustom = -4161,
        xlLegendPositionLeft = -4131,
        xlLegendPositionRight = -4152,
        xlLegendPositionTop = -4160
    }

    public enum XlCategoryType
    {
        xlCategoryScale = 2,
        xlTimeScale = 3,
        xlAutomaticScale = -4105
    }

    public enum XlAxisCrosses
    {
        xlAxisCrossesAutomatic = -4105,
        xlAxisCrossesCustom = -4114,
        xlAxisCrossesMaximum = 2,
        xlAxisCrossesMinimum = 4
    }

    public enum XlDisplayUnit
    {
        xlHundreds = -2,
        xlThousands = -3,
        xlMillions = -6
    }

    public enum XlTickLabelPosition
    {
        xlTickLabelPositionHigh = -4127,
        xlTickLabelPositionLow = -4134,
        xlTickLabelPositionNextToAxis = 4,
        xlTickLabelPositionNone = -4142
    }

    public enum XlTickLabelOrientation
    {
        xlTickLabelOrientationAutomatic = -4105,
        xlTickLabelOrientationDownward = -4170,
        xlTickLabelOrientationHorizontal = -4128,
        xlTickLabelOrientationUpward = -4171,
        xlTickLabelOrientationVertical = -4166
    }

    public enum XlColorIndex
    {
        xlColorIndexAutomatic = -4105,
        xlColorIndexNone = -4142
    }

    public enum XlMarkerStyle
    {
        xlMarkerStyleAutomatic = -4105,
        xlMarkerStyleNone = -4142
    }

    public enum XlDataLabelPosition
    {
        xlLabelPositionCenter = -4108,
        xlLabelPositionAbove = 0,
        xlLabelPositionBelow = 1,
        xlLabelPositionLeft = -4131,
        xlLabelPositionRight = -4152,
        xlLabelPositionOutsideEnd = 2,
        xlLabelPositionInsideEnd = 3,
        xlLabelPositionInsideBase = 4,
        xlLabelPositionBestFit = 5
    }

    public enum XlAxisType
    {
        xlCategory = 1,
        xlSeriesAxis = 3,
        xlValue = 2
    }

    public enum XlAxisGroup
    {
        xlPrimary = 1,
        xlSecondary = 2
    }
}
