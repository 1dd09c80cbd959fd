namespace FENDALIO.OfficeWrappers.OfficeWrapperEnums
{
    // PowerPoint enums of the wrappers; values equal the PowerPoint (and Office) constants.

    public enum PPTSelectionType
    {
        /// <summary>
        /// None is 0, so an unset PPTSelectionType reads as no selection.
        /// </summary>
        ppSelectionNone = 0,
        ppSelectionSlides = 1,
        ppSelectionShapes = 2,
        ppSelectionText = 3
    }

    public enum PPTViewType
    {
        /// <summary>
        /// Views start at 1; an unset PPTViewType holds 0, which has no name here.
        /// </summary>
        ppViewSlide = 1,
        ppViewSlideMaster = 2,
        ppViewNotesPage = 3,
        ppViewHandoutMaster = 4,
        ppViewNotesMaster = 5,
        ppViewOutline = 6,
        ppViewSlideSorter = 7,
        ppViewTitleMaster = 8,
        ppViewNormal = 9,
        ppViewPrintPreview = 10,
        ppViewThumbnails = 11,
        ppViewMasterThumbnails = 12
    }

    /// <summary>
    /// MsoDistributeCmd.
    /// </summary>
    public enum PPTDistributeCmd
    {
        msoDistributeHorizontally = 0,
        msoDistributeVertically = 1,
        /// <summary>
        /// The pp and PPT spellings are aliases of the two mso values, 0 and 1.
        /// </summary>
        ppDistributeHorizCenterCmd = msoDistributeHorizontally,
        ppDistributeVertMiddleCmd = msoDistributeVertically,
        PPTDistributeHorizontally = msoDistributeHorizontally,
        PPTDistributeVertically = msoDistributeVertically
    }

    public enum PpBorderType
    {
        ppBorderTop = 1,
        ppBorderLeft = 2,
        ppBorderBottom = 3,
        ppBorderRight = 4,
        ppBorderDiagonalDown = 5,
        ppBorderDiagonalUp = 6
    }

    public enum PPTPlaceholderType
    {
        ppPlaceholderMixed = -2,
        ppPlaceholderTitle = 1,
        ppPlaceholderBody = 2,
        ppPlaceholderCenterTitle = 3,
        ppPlaceholderSubtitle = 4,
        ppPlaceholderVerticalTitle = 5,
        ppPlaceholderVerticalBody = 6,
        ppPlaceholderObject = 7,
        ppPlaceholderChart = 8,
        ppPlaceholderBitmap = 9,
        ppPlaceholderMediaClip = 10,
        ppPlaceholderOrgChart = 11,
        ppPlaceholderTable = 12,
        ppPlaceholderSlideNumber = 13,
        ppPlaceholderHeader = 14,
        ppPlaceholderFooter = 15,
        ppPlaceholderDate = 16,
        ppPlaceholderVerticalObject = 17,
        ppPlaceholderPicture = 18
    }

    public enum PPTAutoSize
    {
        ppAutoSizeMixed = -2,
        ppAutoSizeNone = 0,
        ppAutoSizeShapeToFitText = 1
    }

    public enum PPTAlertLevel
    {
        /// <summary>
        /// ppAlertsNone is 1, not 0, so "no alerts" cannot be tested as zero.
        /// </summary>
        ppAlertsNone = 1,
        ppAlertsAll = 2
    }

    public enum PPTPrintRangeType
    {
        ppPrintAll = 1,
        ppPrintSelection = 2,
        ppPrintCurrent = 3,
        ppPrintSlideRange = 4,
        ppPrintNamedSlideShow = 5
    }

    public enum PPTUpdateOption
    {
        ppUpdateOptionMixed = -2,
        ppUpdateOptionManual = 1,
        ppUpdateOptionAutomatic = 2
    }

    public enum PPTWindowState
    {
        /// <summary>
        /// Mixed is -2 and Normal is 1, so an unset PPTWindowState (0) has no name.
        /// </summary>
        ppWindowMixed = -2,
        ppWindowNormal = 1,
        ppWindowMinimized = 2,
        ppWindowMaximized = 3
    }
}
