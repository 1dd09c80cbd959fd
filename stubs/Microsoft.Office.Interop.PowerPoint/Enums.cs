// Stand-in for the PowerPoint primary interop assembly (Microsoft.Office.Interop.PowerPoint): its enumerations,
// with the members that the callers name or mirror by value.
namespace Microsoft.Office.Interop.PowerPoint
{
    public enum PpAlertLevel { ppAlertsNone = 1, ppAlertsAll = 2 }

    public enum PpWindowState { ppWindowNormal = 1, ppWindowMinimized = 2, ppWindowMaximized = 3 }

    public enum PpViewType
    {
        ppViewSlide = 1, ppViewSlideMaster = 2, ppViewNotesPage = 3, ppViewHandoutMaster = 4, ppViewNotesMaster = 5,
        ppViewOutline = 6, ppViewSlideSorter = 7, ppViewTitleMaster = 8, ppViewNormal = 9, ppViewPrintPreview = 10,
        ppViewThumbnails = 11, ppViewMasterThumbnails = 12
    }

    public enum PpSelectionType { ppSelectionNone = 0, ppSelectionSlides = 1, ppSelectionShapes = 2, ppSelectionText = 3 }

    public enum PpSaveAsFileType { ppSaveAsDefault = 11 }

    public enum PpSlideLayout
    {
        ppLayoutMixed = -2, ppLayoutTitle = 1, ppLayoutText = 2, ppLayoutTwoColumnText = 3, ppLayoutTable = 4,
        ppLayoutTextAndChart = 5, ppLayoutChartAndText = 6, ppLayoutOrgchart = 7, ppLayoutChart = 8,
        ppLayoutTextAndClipart = 9, ppLayoutClipartAndText = 10, ppLayoutTitleOnly = 11, ppLayoutBlank = 12,
        ppLayoutTextAndObject = 13, ppLayoutObjectAndText = 14, ppLayoutLargeObject = 15, ppLayoutObject = 16,
        ppLayoutTextAndMediaClip = 17, ppLayoutMediaClipAndText = 18, ppLayoutObjectOverText = 19,
        ppLayoutTextOverObject = 20, ppLayoutTextAndTwoObjects = 21, ppLayoutTwoObjectsAndText = 22,
        ppLayoutTwoObjectsOverText = 23, ppLayoutFourObjects = 24, ppLayoutVerticalText = 25,
        ppLayoutClipArtAndVerticalText = 26, ppLayoutVerticalTitleAndText = 27, ppLayoutVerticalTitleAndTextOverChart = 28,
        ppLayoutTwoObjects = 29, ppLayoutObjectAndTwoObjects = 30, ppLayoutTwoObjectsAndObject = 31, ppLayoutCustom = 32,
        ppLayoutSectionHeader = 33, ppLayoutComparison = 34, ppLayoutContentWithCaption = 35, ppLayoutPictureWithCaption = 36
    }

    public enum PpPlaceholderType
    {
        ppPlaceholderMixed = -2, ppPlaceholderTitle = 1, ppPlaceholderBody = 2, ppPlaceholderCenterTitle = 3,
        ppPlaceholderSubtitle = 4, ppPlaceholderVerticalTitle = 5, ppPlaceholderVerticalBody = 6, ppPlaceholderObject = 7,
        ppPlaceholderChart = 8, ppPlaceholderBitmap = 9, ppPlaceholderMediaClip = 10, ppPlaceholderOrgChart = 11,
        ppPlaceholderTable = 12, ppPlaceholderSlideNumber = 13, ppPlaceholderHeader = 14, ppPlaceholderFooter = 15,
        ppPlaceholderDate = 16, ppPlaceholderVerticalObject = 17, ppPlaceholderPicture = 18
    }

    public enum PpTextStyleType { ppDefaultStyle = 1, ppTitleStyle = 2, ppBodyStyle = 3 }

    public enum PpPrintRangeType
    {
        ppPrintAll = 1, ppPrintSelection = 2, ppPrintCurrent = 3, ppPrintSlideRange = 4, ppPrintNamedSlideShow = 5, ppPrintSection = 6
    }

    public enum PpAutoSize { ppAutoSizeMixed = -2, ppAutoSizeNone = 0, ppAutoSizeShapeToFitText = 1 }

    public enum PpParagraphAlignment
    {
        ppAlignmentMixed = -2, ppAlignLeft = 1, ppAlignCenter = 2, ppAlignRight = 3, ppAlignJustify = 4,
        ppAlignDistribute = 5, ppAlignThaiDistribute = 6, ppAlignJustifyLow = 7
    }

    public enum PpBulletType { ppBulletMixed = -2, ppBulletNone = 0, ppBulletUnnumbered = 1, ppBulletNumbered = 2, ppBulletPicture = 3 }

    public enum PpNumberedBulletStyle { ppBulletStyleMixed = -2 }

    public enum PpBorderType { ppBorderTop = 1, ppBorderLeft = 2, ppBorderBottom = 3, ppBorderRight = 4 }

    public enum PpUpdateOption { ppUpdateOptionMixed = -2, ppUpdateOptionManual = 1, ppUpdateOptionAutomatic = 2 }

    public enum PpMouseActivation { ppMouseClick = 1, ppMouseOver = 2 }

    public enum PpColorSchemeIndex { ppSchemeColorMixed = -2, ppNotSchemeColor = 0 }
}
