/*
 * Holds Word enumerations for the wrappers, each carrying the numbers of Word's own constants, so
 * a value can be cast to or from the Word object model by number. Other spellings are aliases of
 * an existing value, not new members, so either name compares equal. Because aliases share a
 * value, a stored number cannot tell which name was used, and ToString on such a value may return
 * any one of its names.
 */
namespace FENDALIO.OfficeWrappers.OfficeWrapperEnums
{
    // Word enums of the wrappers; values equal the Word constants (Wd*), other spellings share
    // the Word value.

    public enum WordLineSpacing
    {
        /// <summary>
        /// 0 is also the value of an unset field, so a fresh TextFormat line spacing rule reads as
        /// single spacing.
        /// </summary>
        wdLineSpaceSingle = 0,
        wdLineSpace1pt5 = 1,
        wdLineSpaceDouble = 2,
        wdLineSpaceAtLeast = 3,
        wdLineSpaceExactly = 4,
        wdLineSpaceMultiple = 5,
        /// <summary>
        /// Every alias below equals a wd value, so a switch cannot list an alias and its target as
        /// separate cases; the compiler rejects the duplicate label.
        /// </summary>
        WordLineSpaceSingle = wdLineSpaceSingle,
        WordLineSpace1pt5 = wdLineSpace1pt5,
        WordLineSpaceDouble = wdLineSpaceDouble,
        WordLineSpaceAtLeast = wdLineSpaceAtLeast,
        WordLineSpaceExactly = wdLineSpaceExactly,
        WordLineSpaceMultiple = wdLineSpaceMultiple,
        Single = wdLineSpaceSingle,
        OneAndHalf = wdLineSpace1pt5,
        OnePointFive = wdLineSpace1pt5,
        Double = wdLineSpaceDouble,
        AtLeast = wdLineSpaceAtLeast,
        Exactly = wdLineSpaceExactly,
        Multiple = wdLineSpaceMultiple,

        /// <summary>
        /// No Word rule: a spacing value typed by the user.
        /// </summary>
        Custom = 6
    }

    public enum WordParagraphAlignment
    {
        /// <summary>
        /// Left is 0, so an alignment that was never set reads as left aligned.
        /// </summary>
        wdAlignParagraphLeft = 0,
        wdAlignParagraphCenter = 1,
        wdAlignParagraphRight = 2,
        wdAlignParagraphJustify = 3,
        WordParagraphAlignmentLeft = wdAlignParagraphLeft,
        WordParagraphAlignmentCenter = wdAlignParagraphCenter,
        WordParagraphAlignmentRight = wdAlignParagraphRight,
        WordParagraphAlignmentJustify = wdAlignParagraphJustify
    }

    public enum WordUnderline
    {
        /// <summary>
        /// Values skip 5 and 8 to 10, so casting any other Word underline number gives a value with
        /// no name here.
        /// </summary>
        wdUnderlineNone = 0,
        wdUnderlineSingle = 1,
        wdUnderlineWords = 2,
        wdUnderlineDouble = 3,
        wdUnderlineDotted = 4,
        wdUnderlineThick = 6,
        wdUnderlineDash = 7,
        wdUnderlineWavy = 11,
        None = wdUnderlineNone,
        Single = wdUnderlineSingle,
        Double = wdUnderlineDouble
    }

    public enum WordColor
    {
        /// <summary>
        /// -16777216 is 0xFF000000 as a signed int, above the 24-bit colour range, so no real
        /// colour can equal automatic.
        /// </summary>
        wdColorAutomatic = -16777216,
        /// <summary>
        /// Colours pack red in the low byte, green in the next and blue in the third: red 255 is
        /// 0x0000FF, blue 16711680 is 0xFF0000, and teal 8421376 is 0x808000, half green plus half
        /// blue.
        /// </summary>
        wdColorBlack = 0,
        wdColorBlue = 16711680,
        wdColorTurquoise = 16776960,
        wdColorBrightGreen = 65280,
        wdColorPink = 16711935,
        wdColorRed = 255,
        wdColorYellow = 65535,
        wdColorWhite = 16777215,
        wdColorDarkBlue = 8388608,
        wdColorTeal = 8421376,
        wdColorGreen = 32768,
        wdColorViolet = 8388736,
        wdColorDarkRed = 128,
        wdColorDarkYellow = 32896,
        wdColorGray50 = 8421504,
        wdColorGray25 = 12632256,
        Green = wdColorGreen,
        Red = wdColorRed
    }

    public enum WordColorIndex
    {
        /// <summary>
        /// These are palette positions, not colours; wdNoHighlight shares 0 with wdAuto, so no
        /// highlight and automatic are the same number.
        /// </summary>
        wdAuto = 0,
        wdBlack = 1,
        wdBlue = 2,
        wdTurquoise = 3,
        wdBrightGreen = 4,
        wdPink = 5,
        wdRed = 6,
        wdYellow = 7,
        wdWhite = 8,
        wdDarkBlue = 9,
        wdTeal = 10,
        wdGreen = 11,
        wdViolet = 12,
        wdDarkRed = 13,
        wdDarkYellow = 14,
        wdGray50 = 15,
        wdGray25 = 16,
        wdNoHighlight = wdAuto
    }

    public enum WordStoryType
    {
        /// <summary>
        /// Numbering starts at 1, so an unset value of 0 matches no story.
        /// </summary>
        wdMainTextStory = 1,
        wdFootnotesStory = 2,
        wdEndnotesStory = 3,
        wdCommentsStory = 4,
        wdTextFrameStory = 5,
        wdEvenPagesHeaderStory = 6,
        wdPrimaryHeaderStory = 7,
        wdEvenPagesFooterStory = 8,
        wdPrimaryFooterStory = 9,
        wdFirstPageHeaderStory = 10,
        wdFirstPageFooterStory = 11,
        wdFootnoteSeparatorStory = 12,
        wdFootnoteContinuationSeparatorStory = 13,
        wdFootnoteContinuationNoticeStory = 14,
        wdEndnoteSeparatorStory = 15,
        wdEndnoteContinuationSeparatorStory = 16,
        wdEndnoteContinuationNoticeStory = 17
    }

    public enum WordWrapType
    {
        wdWrapSquare = 0,
        wdWrapTight = 1,
        wdWrapThrough = 2,
        wdWrapNone = 3,
        wdWrapTopBottom = 4,
        wdWrapBehind = 5,
        /// <summary>
        /// Value 6 has no member here, and front shares 3 with none.
        /// </summary>
        wdWrapInline = 7,
        wdWrapFront = wdWrapNone
    }

    public enum WordWrapTypeMerged
    {
        /// <summary>
        /// Inline is 0 here but 7 in WordWrapType, and square is 1 here but 0 there, so the two
        /// enums must be mapped by name, never cast into each other.
        /// </summary>
        wdWrapMergeInline = 0,
        wdWrapMergeSquare = 1,
        wdWrapMergeTight = 2,
        wdWrapMergeBehind = 3,
        wdWrapMergeFront = 4,
        wdWrapMergeThrough = 5,
        wdWrapMergeTopBottom = 6,
        wdPictureWrapTypeInline = wdWrapMergeInline,
        wdPictureWrapTypeSquare = wdWrapMergeSquare,
        wdPictureWrapTypeTight = wdWrapMergeTight,
        wdPictureWrapTypeBehind = wdWrapMergeBehind,
        wdPictureWrapTypeFront = wdWrapMergeFront,
        wdPictureWrapTypeThrough = wdWrapMergeThrough,
        wdPictureWrapTypeTopBottom = wdWrapMergeTopBottom
    }

    public enum WordWrapSideType
    {
        wdWrapSideBoth = 0,
        wdWrapSideLeft = 1,
        wdWrapSideRight = 2,
        wdWrapSideLargest = 3
    }

    public enum WordUnits
    {
        /// <summary>
        /// Numbering starts at 1, so a default 0 names no unit.
        /// </summary>
        wdCharacter = 1,
        wdWord = 2,
        wdSentence = 3,
        wdParagraph = 4,
        wdLine = 5,
        wdStory = 6,
        wdScreen = 7,
        wdSection = 8,
        wdColumn = 9,
        wdRow = 10,
        wdWindow = 11,
        wdCell = 12
    }

    public enum WordLineStyle
    {
        wdLineStyleNone = 0,
        wdLineStyleSingle = 1,
        wdLineStyleDot = 2,
        wdLineStyleDashSmallGap = 3,
        wdLineStyleDashLargeGap = 4,
        /// <summary>
        /// Styles 5 and 6 have no member, so the double style jumps to 7.
        /// </summary>
        wdLineStyleDouble = 7,
        None = wdLineStyleNone,
        Single = wdLineStyleSingle
    }

    public enum WordLineWidth
    {
        /// <summary>
        /// Widths count eighths of a point: 2 is 0.25 pt, 36 is 4.5 pt and 48 is 6 pt.
        /// </summary>
        wdLineWidth025pt = 2,
        wdLineWidth050pt = 4,
        wdLineWidth075pt = 6,
        wdLineWidth100pt = 8,
        wdLineWidth150pt = 12,
        wdLineWidth225pt = 18,
        wdLineWidth300pt = 24,
        wdLineWidth450pt = 36,
        wdLineWidth600pt = 48,
        Line_450Point_ = wdLineWidth450pt
    }

    public enum WordHeaderFooterIndex
    {
        /// <summary>
        /// As with stories, 0 is not a valid index, so an unset value matches no header or footer.
        /// </summary>
        wdHeaderFooterPrimary = 1,
        wdHeaderFooterFirstPage = 2,
        wdHeaderFooterEvenPages = 3
    }

    public enum WordRelativeHorizontalPosition
    {
        /// <summary>
        /// Both relative position enums run 0 to 7 without gaps; 0 measures from the margin and is
        /// what an unset field holds.
        /// </summary>
        wdRelativeHorizontalPositionMargin = 0,
        wdRelativeHorizontalPositionPage = 1,
        wdRelativeHorizontalPositionColumn = 2,
        wdRelativeHorizontalPositionCharacter = 3,
        wdRelativeHorizontalPositionLeftMarginArea = 4,
        wdRelativeHorizontalPositionRightMarginArea = 5,
        wdRelativeHorizontalPositionInnerMarginArea = 6,
        wdRelativeHorizontalPositionOuterMarginArea = 7
    }

    public enum WordRelativeVerticalPosition
    {
        wdRelativeVerticalPositionMargin = 0,
        wdRelativeVerticalPositionPage = 1,
        wdRelativeVerticalPositionParagraph = 2,
        wdRelativeVerticalPositionLine = 3,
        wdRelativeVerticalPositionTopMarginArea = 4,
        wdRelativeVerticalPositionBottomMarginArea = 5,
        wdRelativeVerticalPositionInnerMarginArea = 6,
        wdRelativeVerticalPositionOuterMarginArea = 7
    }

    public enum WordWindowState
    {
        wdWindowStateNormal = 0,
        wdWindowStateMaximize = 1,
        wdWindowStateMinimize = 2
    }

    public enum WordFileFormat
    {
        /// <summary>
        /// Format numbers have gaps, so 16 and 17 cannot be reached by counting from the earlier
        /// members.
        /// </summary>
        wdFormatDocument = 0,
        wdFormatTemplate = 1,
        wdFormatText = 2,
        wdFormatRTF = 6,
        wdFormatHTML = 8,
        wdFormatXMLDocument = 12,
        wdFormatDocumentDefault = 16,
        wdFormatPDF = 17
    }

    public enum WordDataLabelPosition
    {
        /// <summary>
        /// Negative constants mix with small positive ones; an unset value is 0, which means above,
        /// not center.
        /// </summary>
        xlLabelPositionCenter = -4108,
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
}
