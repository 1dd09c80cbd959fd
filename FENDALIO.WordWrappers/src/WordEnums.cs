namespace FENDALIO.WordWrappers
{
    /// <summary>
    /// Provides Microsoft Word enumerations
    /// </summary>
    public static class WordEnums
    {
        /// <summary>
        /// Specifies the axis group for the axis returned by the GetAxis method.
        /// </summary>
        public enum ExcelAxisGroup
        {
            /// <summary>
            /// Return the primary axis.
            /// </summary>
            xlPrimary = 1,
            /// <summary>
            /// Return the secondary axis.
            /// </summary>
            xlSecondary = 2,
        }

        /// <summary>
        /// Specifies the chart axis.
        /// </summary>
        public enum ExcelAxisType
        {
            /// <summary>
            /// The category axis.
            /// </summary>
            xlCategory = 1,
            /// <summary>
            /// The depth axis for a 3-D chart.
            /// </summary>
            xlSeriesAxis = 3,
            /// <summary>
            /// The value axis.
            /// </summary>
            xlValue = 2,
        }

        /// <summary>
        /// Specifies the type of category axis (x axis).
        /// </summary>
        public enum ExcelCategoryType
        {
            /// <summary>
            /// The category axis type will be determined automatically, derived from the data.
            /// </summary>
            xlAutomaticScale = -4105,
            /// <summary>
            /// The category axis will be discrete category axis.
            /// </summary>
            xlCategoryScale = 2,
            /// <summary>
            /// The category axis will a time-based axis.
            /// </summary>
            xlTimeScale = 3,
        }

        /// <summary>
        /// Specifies the position of the legend on the chart.
        /// </summary>
        public enum ExcelLegendPosition
        {
            /// <summary>
            /// Position the legend at the bottom.
            /// </summary>
            xlLegendPositionBottom = -4107,
            /// <summary>
            /// Position the legend in the corner.
            /// </summary>
            xlLegendPositionCorner = 2,
            /// <summary>
            /// Undocumented.
            /// </summary>
            xlLegendPositionCustom = -4161,
            /// <summary>
            /// Position the legend to the left.
            /// </summary>
            xlLegendPositionLeft = -4131,
            /// <summary>
            /// Position the legend to the right.
            /// </summary>
            xlLegendPositionRight = -4152,
            /// <summary>
            /// Position the legend at the top.
            /// </summary>
            xlLegendPositionTop = -4160,
        }

        /// <summary>
        /// Specifies whether data series are in rows or columns.
        /// </summary>
        public enum ExcelRowCol
        {
            /// <summary>
            /// Data series are in columns.
            /// </summary>
            xlColumns = 2,
            /// <summary>
            /// Data series are in rows.
            /// </summary>
            xlRows = 1,
        }

        /// <summary>
        /// Sets the associated tick label position in various ways.
        /// </summary>
        public enum ExcelTickLabelPosition
        {
            /// <summary>
            /// Tick labels will appear at high end of chart.
            /// </summary>
            xlTickLabelPositionHigh = -4127,
            /// <summary>
            /// Tick labels will appear at low end of chart.
            /// </summary>
            xlTickLabelPositionLow = -4134,
            /// <summary>
            /// Tick labels will appear next to axis.
            /// </summary>
            xlTickLabelPositionNextToAxis = 4,
            /// <summary>
            /// No tick labels will appear.
            /// </summary>
            xlTickLabelPositionNone = -4142,
        }

        /// <summary>
        /// Specifies the level of alert messages that appear during the execution of a Visual Basic program.
        /// </summary>
        public enum WordAlertLevel
        {
            /// <summary>
            /// Display all alert messages.
            /// </summary>
            wdAlertsAll = -1,
            /// <summary>
            /// Display alert message boxes when displayed in code.
            /// </summary>
            wdAlertsMessageBox = -2,
            /// <summary>
            /// Suppress all alert messages.
            /// </summary>
            wdAlertsNone = 0,
            // Other spellings of the same values, as callers name them.
            None = wdAlertsNone,
        }

        /// <summary>
        /// Specifies the animation type.
        /// </summary>
        public enum WordAnimation
        {
            /// <summary>
            /// Blinking background animation style.
            /// </summary>
            wdAnimationBlinkingBackground = 2,
            /// <summary>
            /// Las Vegas lights animation style.
            /// </summary>
            wdAnimationLasVegasLights = 1,
            /// <summary>
            /// Marching black ants animation style.
            /// </summary>
            wdAnimationMarchingBlackAnts = 4,
            /// <summary>
            /// Marching red ants animation style.
            /// </summary>
            wdAnimationMarchingRedAnts = 5,
            /// <summary>
            /// No animation.
            /// </summary>
            wdAnimationNone = 0,
            /// <summary>
            /// Shimmer animation style.
            /// </summary>
            wdAnimationShimmer = 6,
            /// <summary>
            /// Sparkle text animation style.
            /// </summary>
            wdAnimationSparkleText = 3,
        }

        /// <summary>
        /// Specifies the autofit behavior.
        /// </summary>
        public enum WordAutoFitBehavior
        {
            /// <summary>
            /// Columns resize to fit their contents.
            /// </summary>
            wdAutoFitContent = 1,
            /// <summary>
            /// Columns keep fixed widths.
            /// </summary>
            wdAutoFitFixed = 0,
            /// <summary>
            /// The table is sized to the width of the window.
            /// </summary>
            wdAutoFitWindow = 2,
        }

        /// <summary>
        /// Specifies the border to return or set.
        /// </summary>
        public enum WordBorderType
        {
            /// <summary>
            /// Bottom border.
            /// </summary>
            wdBorderBottom = -3,
            /// <summary>
            /// Line from top left to bottom right of each cell.
            /// </summary>
            wdBorderDiagonalDown = -7,
            /// <summary>
            /// Line from bottom left to top right of each cell.
            /// </summary>
            wdBorderDiagonalUp = -8,
            /// <summary>
            /// Horizontal lines between rows.
            /// </summary>
            wdBorderHorizontal = -5,
            /// <summary>
            /// Left border.
            /// </summary>
            wdBorderLeft = -2,
            /// <summary>
            /// Right border.
            /// </summary>
            wdBorderRight = -4,
            /// <summary>
            /// Top border.
            /// </summary>
            wdBorderTop = -1,
            /// <summary>
            /// Vertical lines between columns.
            /// </summary>
            wdBorderVertical = -6,
            // Other spellings of the same values, as callers name them.
            Right = wdBorderRight,
            WordBorderHorizontal = wdBorderHorizontal,
            WordBorderVertical = wdBorderVertical,
        }
        
        /// <summary>
        /// Built-in table styles; the values are negative, as for all built-in styles, so they
        /// never clash with indexes of user styles.
        /// </summary>
        public enum WordBuiltinStyle
		{
			wdStyleTableLightGridAccent1 = -175,
			wdStyleTableLightListAccent1 = -174,
			wdStyleTableLightShadingAccent1 = -173,
			wdStyleTableColorfulGrid = -172,
			wdStyleTableColorfulList = -171,
			wdStyleTableColorfulShading = -170,
			wdStyleTableDarkList = -169,
			wdStyleTableMediumGrid3 = -168,
			wdStyleTableMediumGrid2 = -167,
			wdStyleTableMediumGrid1 = -166,
			/// <summary>
			/// The default table style with no borders or shading.
			/// </summary>
			wdStyleNormalTable = -106,
		}

        /// <summary>
        /// Specifies the direction the selection will move next time it is collapsed.
        /// </summary>
        public enum WordCollapseDirection
        {
            /// <summary>
            /// The selection will collapse to the start of the selection and the end anchor will move to the start anchor.
            /// </summary>
            wdCollapseStart = 1,
            /// <summary>
            /// The selection will collapse to the end of the selection and the start anchor will move to the end anchor.
            /// </summary>
            wdCollapseEnd = 0,
            // Other spellings of the same values, as callers name them.
            End = wdCollapseEnd,
        }

        /// <summary>
        /// Specifies a color.
        /// </summary>
        public enum WordColor
		{
			/// <summary>
			/// Colors are packed as blue times 65536 plus green times 256 plus red, e.g. wdColorRed
			/// is 255 and wdColorBlue is 16711680.
			/// </summary>
			wdColorAqua = 13421619,
			/// <summary>
			/// The default color of the text border.
			/// </summary>
			wdColorAutomatic = -16777216,
			/// <summary>
			/// All three channels zero.
			/// </summary>
			wdColorBlack = 0,
			/// <summary>
			/// 255 * 65536: only the blue byte set.
			/// </summary>
			wdColorBlue = 16711680,
			wdColorBlueGray = 10053222,
			/// <summary>
			/// 255 * 256: only the green byte set.
			/// </summary>
			wdColorBrightGreen = 65280,
			wdColorBrown = 13209,
			wdColorDarkBlue = 8388608,
			wdColorDarkGreen = 13056,
			wdColorDarkRed = 128,
			wdColorDarkTeal = 6697728,
			wdColorDarkYellow = 32896,
			wdColorGold = 52479,
			/// <summary>
			/// Grays have equal channels, e.g. wdColorGray50 is 128 * 65536 + 128 * 256 + 128 =
			/// 8421504.
			/// </summary>
			wdColorGray05 = 15987699,
			wdColorGray10 = 15132390,
			wdColorGray125 = 14737632,
			wdColorGray15 = 14277081,
			wdColorGray20 = 13421772,
			wdColorGray25 = 12632256,
			wdColorGray30 = 11776947,
			wdColorGray35 = 10921638,
			wdColorGray375 = 10526880,
			wdColorGray40 = 10066329,
			wdColorGray45 = 9211020,
			wdColorGray50 = 8421504,
			wdColorGray55 = 7566195,
			wdColorGray60 = 6710886,
			wdColorGray625 = 6316128,
			wdColorGray65 = 5855577,
			wdColorGray70 = 5000268,
			wdColorGray75 = 4210752,
			wdColorGray80 = 3355443,
			wdColorGray85 = 2500134,
			wdColorGray875 = 2105376,
			wdColorGray90 = 1644825,
			wdColorGray95 = 789516,
			wdColorGreen = 32768,
			wdColorIndigo = 10040115,
			wdColorLavender = 16751052,
			wdColorLightBlue = 16737843,
			wdColorLightGreen = 13434828,
			wdColorLightOrange = 39423,
			wdColorLightTurquoise = 16777164,
			wdColorLightYellow = 10092543,
			wdColorLime = 52377,
			wdColorOliveGreen = 13107,
			wdColorOrange = 26367,
			wdColorPaleBlue = 16764057,
			wdColorPink = 16711935,
			wdColorPlum = 6697881,
			wdColorRed = 255,
			wdColorRose = 13408767,
			wdColorSeaGreen = 6723891,
			wdColorSkyBlue = 16763904,
			wdColorTan = 10079487,
			wdColorTeal = 8421376,
			wdColorTurquoise = 16776960,
			wdColorViolet = 8388736,
			/// <summary>
			/// All three channels at 255: 16777215.
			/// </summary>
			wdColorWhite = 16777215,
			/// <summary>
			/// Red and green at 255 with no blue: 255 * 256 + 255 = 65535.
			/// </summary>
			wdColorYellow = 65535,
		}

        /// <summary>
        /// Specifies which table or cell component a set of conditional formatting attributes applies to.
        /// </summary>
        public enum WordConditionCode
        {
            /// <summary>
            /// First row of the table.
            /// </summary>
            wdFirstRow = 0,
            /// <summary>
            /// Last row of the table.
            /// </summary>
            wdLastRow = 1,
            /// <summary>
            /// Odd-numbered table rows.
            /// </summary>
            wdOddRowBanding = 2,
            /// <summary>
            /// Even-numbered table rows.
            /// </summary>
            wdEvenRowBanding = 3,
            /// <summary>
            /// First column of the table.
            /// </summary>
            wdFirstColumn = 4,
            /// <summary>
            /// Last column of the table.
            /// </summary>
            wdLastColumn = 5,
            /// <summary>
            /// Odd-numbered table columns.
            /// </summary>
            wdOddColumnBanding = 6,
            /// <summary>
            /// Even-numbered table columns.
            /// </summary>
            wdEvenColumnBanding = 7,
            /// <summary>
            /// Rightmost cell of the top row.
            /// </summary>
            wdNECell = 8,
            /// <summary>
            /// Leftmost cell of the top row.
            /// </summary>
            wdNWCell = 9,
            /// <summary>
            /// Rightmost cell of the last row.
            /// </summary>
            wdSECell = 10,
            /// <summary>
            /// Leftmost cell of the last row.
            /// </summary>
            wdSWCell = 11,
        }

        /// <summary>
        /// General purpose constants used by various Word methods and properties.
        /// </summary>
        public enum WordConstants
		{
			/// <summary>
			/// Constants shared by several methods of the word processor.
			/// </summary>
			wdAutoPosition = 0,
			/// <summary>
			/// Used as a count to move as far as possible backward.
			/// </summary>
			wdBackward = -1073741823,
			wdCreatorCode = 1297307460,
			wdFirst = 1,
			/// <summary>
			/// Used as a count to move as far as possible forward.
			/// </summary>
			wdForward = 1073741823,
			/// <summary>
			/// Passed to a boolean-like property to switch it to the other state.
			/// </summary>
			wdToggle = 9999998,
			/// <summary>
			/// Returned when a property has mixed values over a range, e.g. mixed bold text.
			/// </summary>
			wdUndefined = 9999999,
		}

        /// <summary>
        /// Specifies the direction for the Go To method to move.
        /// </summary>
        public enum WordGoToDirection
        {
            /// <summary>
            /// The range will return the specified item.
            /// </summary>
            wdGoToAbsolute = 1,
            /// <summary>
            /// The range will return the first item.
            /// </summary>
            wdGoToFirst = 1,
            /// <summary>
            /// The range will return the last item.
            /// </summary>
            wdGoToLast = -1,
            /// <summary>
            /// The range will return the next item.
            /// </summary>
            wdGoToNext = 2,
            /// <summary>
            /// The range will return the previous item.
            /// </summary>
            wdGoToPrevious = 3,
            /// <summary>
            /// The range will return the specified item.
            /// </summary>
            wdGoToRelative = 2,
        }

        /// <summary>
        /// Specifies the item to view to when using the GoTo method.
        /// </summary>
        public enum WordGoToItem
        {
            /// <summary>
            /// Go to a bookmark.
            /// </summary>
            wdGoToBookmark = -1,
            /// <summary>
            /// Go to a comment.
            /// </summary>
            wdGoToComment = 6,
            /// <summary>
            /// Go to an endnote.
            /// </summary>
            wdGoToEndnote = 5,
            /// <summary>
            /// Go to an equation.
            /// </summary>
            wdGoToEquation = 10,
            /// <summary>
            /// Go to a field.
            /// </summary>
            wdGoToField = 7,
            /// <summary>
            /// Go to a footnote.
            /// </summary>
            wdGoToFootnote = 4,
            /// <summary>
            /// Go to a grammatical error.
            /// </summary>
            wdGoToGrammaticalError = 14,
            /// <summary>
            /// Go to a graphic.
            /// </summary>
            wdGoToGraphic = 8,
            /// <summary>
            /// Go to a heading.
            /// </summary>
            wdGoToHeading = 11,
            /// <summary>
            /// Go to a line.
            /// </summary>
            wdGoToLine = 3,
            /// <summary>
            /// Go to an object.
            /// </summary>
            wdGoToObject = 9,
            /// <summary>
            /// Go to a page.
            /// </summary>
            wdGoToPage = 1,
            /// <summary>
            /// Go to a percent specified of the document.
            /// </summary>
            wdGoToPercent = 12,
            /// <summary>
            /// Go to a proofreading error.
            /// </summary>
            wdGoToProofReadingError = 15,
            /// <summary>
            /// Go to a section.
            /// </summary>
            wdGoToSection = 0,
            /// <summary>
            /// Go to a spelling error.
            /// </summary>
            wdGoToSpellingError = 13,
            /// <summary>
            /// Go to a table.
            /// </summary>
            wdGoToTable = 2,
        }

        /// <summary>
        /// Specifies the page for a header and footer.
        /// </summary>
        public enum WordHeaderFooterIndex
        {
            /// <summary>
            /// Apply the specified properties to the header or footer that occurs on odd-numbered pages of the section or to the primary footer (all the pages, except for the first page when the DifferentFirstPageHeaderFooter property is set to True.
            /// </summary>
            wdHeaderFooterPrimary = 1,
            /// <summary>
            /// Apply the specified properties to the header or footer that occurs on even-numbered pages of the section. Supported only in the Header or Footer object.
            /// </summary>
            wdHeaderFooterEvenPages = 3,
            /// <summary>
            /// Apply the specified properties to the header or footer that occurs on the first page of the section. Supported only in the Header or Footer object.
            /// </summary>
            wdHeaderFooterFirstPage = 2,
        }

        /// <summary>
        /// Specifies the type of header or footer in a section.
        /// </summary>
        public enum WordHeaderFooterType
        {
            /// <summary>
            /// Undefined.
            /// </summary>
            wdNone = -1,
            /// <summary>
            /// The specified header or footer token applies to the header for even-numbered pages.
            /// </summary>
            wdEvenPageHeader = 0,
            /// <summary>
            /// The specified header or footer token applies to the header for odd-numbered pages.
            /// </summary>
            wdOddPageHeader = 1,
            /// <summary>
            /// The specified header or footer token applies to the footer for even-numbered pages.
            /// </summary>
            wdEvenPageFooter = 2,
            /// <summary>
            /// The specified header or footer token applies to the footer for odd-numbered pages.
            /// </summary>
            wdOddPageFooter = 3,
            /// <summary>
            /// The specified header or footer token applies to the header for the first page of the section.
            /// </summary>
            wdFirstPageHeader = 4,
            /// <summary>
            /// The specified header or footer token applies to the footer for the first page of the section.
            /// </summary>
            wdFirstPageFooter = 5,
        }

        /// <summary>
        /// Specifies the type of information to return with the Information property.
        /// </summary>
        public enum WordInformation
		{
			/// <summary>
			/// Page number as shown, taking page-number restarts into account.
			/// </summary>
			wdActiveEndAdjustedPageNumber = 1,
			/// <summary>
			/// Physical page number of the end of the range.
			/// </summary>
			wdActiveEndPageNumber = 3,
			wdActiveEndSectionNumber = 2,
			wdAtEndOfRowMarker = 31,
			wdCapsLock = 21,
			wdEndOfRangeColumnNumber = 17,
			wdEndOfRangeRowNumber = 14,
			wdFirstCharacterColumnNumber = 9,
			wdFirstCharacterLineNumber = 10,
			wdFrameIsSelected = 11,
			wdHeaderFooterType = 33,
			wdHorizontalPositionRelativeToPage = 5,
			wdHorizontalPositionRelativeToTextBoundary = 7,
			wdInClipboard = 38,
			wdInCommentPane = 26,
			wdInEndnote = 36,
			wdInFootnote = 35,
			wdInFootnoteEndnotePane = 25,
			/// <summary>
			/// True when the range is in a header or footer.
			/// </summary>
			wdInHeaderFooter = 28,
			wdInMasterDocument = 34,
			wdInWordMail = 37,
			wdMaximumNumberOfColumns = 18,
			wdMaximumNumberOfRows = 15,
			wdNumberOfPagesInDocument = 4,
			wdNumLock = 22,
			wdOverType = 23,
			wdReferenceOfType = 32,
			wdRevisionMarking = 24,
			wdSelectionMode = 20,
			wdStartOfRangeColumnNumber = 16,
			wdStartOfRangeRowNumber = 13,
			wdVerticalPositionRelativeToPage = 6,
			wdVerticalPositionRelativeToTextBoundary = 8,
			/// <summary>
			/// True when the range is inside a table.
			/// </summary>
			wdWithInTable = 12,
			wdZoomPercentage = 19,
			// Other spellings of the same values, as callers name them.
			HorizontalPositionRelativeToPage = wdHorizontalPositionRelativeToPage,
			VerticalPositionRelativeToPage = wdVerticalPositionRelativeToPage,
			WordActiveEndPageNumber = wdActiveEndPageNumber,
			WordInEndnote = wdInEndnote,
		}

        /// <summary>
        /// Specifies the type of an inline shape.
        /// </summary>
        public enum WordInlineShapeType
		{
			/// <summary>
			/// Inline shape kinds, as returned for each inline shape.
			/// </summary>
			wdInlineShapeChart = 12,
			wdInlineShapeDiagram = 13,
			wdInlineShapeEmbeddedOLEObject = 1,
			wdInlineShapeHorizontalLine = 6,
			wdInlineShapeLinkedOLEObject = 2,
			wdInlineShapeLinkedPicture = 4,
			wdInlineShapeLinkedPictureHorizontalLine = 8,
			wdInlineShapeLockedCanvas = 14,
			wdInlineShapeOLEControlObject = 5,
			wdInlineShapeOWSAnchor = 11,
			wdInlineShapePicture = 3,
			wdInlineShapePictureBullet = 9,
			wdInlineShapePictureHorizontalLine = 7,
			wdInlineShapeScriptAnchor = 10,
			wdInlineShapeSmartArt = 15,
			// Other spellings of the same values, as callers name them.
			LinkedPicture = wdInlineShapeLinkedPicture,
			Picture = wdInlineShapePicture,
			PictureHorizontalLine = wdInlineShapePictureHorizontalLine,
		}

        /// <summary>
        /// Specifies a line style.
        /// </summary>
        public enum WordLineStyle
        {
            /// <summary>
            /// No line. Corresponds to the methods' False setting.
            /// </summary>
            wdLineStyleNone = 0,
            /// <summary>
            /// Single line. Corresponds to the methods' True setting.
            /// </summary>
            wdLineStyleSingle = 1,
            /// <summary>
            /// Border and line styles beyond none and single.
            /// </summary>
            wdLineStyleDot = 2,
            wdLineStyleDashSmallGap = 3,
            wdLineStyleDashLargeGap = 4,
            wdLineStyleDashDot = 5,
            wdLineStyleDashDotDot = 6,
            /// <summary>
            /// Two parallel lines.
            /// </summary>
            wdLineStyleDouble = 7,
            /// <summary>
            /// Three parallel lines.
            /// </summary>
            wdLineStyleTriple = 8,
            wdLineStyleThinThickSmallGap = 9,
            wdLineStyleThickThinSmallGap = 10,
            wdLineStyleThinThickThinSmallGap = 11,
            wdLineStyleThinThickMedGap = 12,
            wdLineStyleThickThinMedGap = 13,
            wdLineStyleThinThickThinMedGap = 14,
            wdLineStyleThinThickLargeGap = 15,
            wdLineStyleThickThinLargeGap = 16,
            wdLineStyleThinThickThinLargeGap = 17,
            wdLineStyleSingleWavy = 18,
            wdLineStyleDoubleWavy = 19,
            wdLineStyleDashDotStroked = 20,
            wdLineStyleEmboss3D = 21,
            wdLineStyleEngrave3D = 22,
            wdLineStyleOutset = 23,
            wdLineStyleInset = 24,
        }

        /// <summary>
        /// Specifies a line width.
        /// </summary>
        public enum WordLineWidth
        {
            /// <summary>
            /// 0.25 point.
            /// </summary>
            wdLineWidth025pt = 2,
            /// <summary>
            /// 0.5 point.
            /// </summary>
            wdLineWidth050pt = 4,
            /// <summary>
            /// 0.75 point.
            /// </summary>
            wdLineWidth075pt = 6,
            /// <summary>
            /// 1.0 point.
            /// </summary>
            wdLineWidth100pt = 8,
            /// <summary>
            /// 1.5 point.
            /// </summary>
            wdLineWidth150pt = 12,
            /// <summary>
            /// 2.25 point.
            /// </summary>
            wdLineWidth225pt = 18,
            /// <summary>
            /// 3.0 point.
            /// </summary>
            wdLineWidth300pt = 24,
            /// <summary>
            /// 4.5 points.
            /// </summary>
            wdLineWidth450pt = 36,
            /// <summary>
            /// 6.0 points.
            /// </summary>
            wdLineWidth600pt = 48,
        }

        /// <summary>
        /// Specifies the movement type.
        /// </summary>
        public enum WordMovementType
        {
            /// <summary>
            /// Extends the selection. If you move the selection right by word, for example, the selection could be extended to include the first word to the right of the original location of the insertion point. A paragraph mark at the end of a paragraph is not included in the selection unless the original insertion point is before the mark.
            /// </summary>
            wdExtend = 1,
            /// <summary>
            /// Moves the selection or repositions the insertion point. If you move the selection right by word, for example, the selection will be collapsed to a start-anchor insertion point and then moved right to include the first word. The previous selection is replaced by the new one.
            /// </summary>
            wdMove = 0,
        }

        /// <summary>
        /// Specifies the preferred-width measurement rule for a table or cell.
        /// </summary>
        public enum WordPreferredWidthType
        {
            /// <summary>
            /// The object's width is equal to the width of contents.
            /// </summary>
            wdPreferredWidthAuto = 1,
            /// <summary>
            /// The object's width is a percentage of the overall page width.
            /// </summary>
            wdPreferredWidthPercent = 2,
            /// <summary>
            /// The object's width, in points.
            /// </summary>
            wdPreferredWidthPoints = 3,
        }

        /// <summary>
        /// Specifies the type of protection for a form or a document.
        /// </summary>
        public enum WordProtectionType
		{
			/// <summary>
			/// Protection levels; wdNoProtection is -1 while allowing only revisions is 0, so a
			/// zero value still means protected.
			/// </summary>
			wdAllowOnlyComments = 1,
			wdAllowOnlyFormFields = 2,
			wdAllowOnlyReading = 3,
			wdAllowOnlyRevisions = 0,
			wdNoProtection = -1,
			// Other spellings of the same values, as callers name them.
			NoProtection = wdNoProtection,
		}

        /// <summary>
        /// Specifies the Paste Special actions and paste options.
        /// </summary>
        public enum WordRecoveryType
        {
            /// <summary>
            /// Retains the format depending on how you paste the text. If you are pasting text inside a bulleted or numbered lists or within a table, the text is converted to match the destination format. If you are pasting text in a paragraph by itself, the text retains its original format. This constant corresponds to the Paste HTML Format command on the Edit menu in Word.
            /// </summary>
            wdFormatOriginalFormatting = 16,
            /// <summary>
            /// Strips out any character formatting. This constant corresponds to the Paste Text Only command on the Edit menu in Word.
            /// </summary>
            wdFormatPlainText = 22,
            /// <summary>
            /// Adopts the formatting of the target text in the document you are pasting the text into. If the source data does not exactly match the destination style, the  wdUseDestinationStylesRecovery constant matches the source style as closely as possible with the styles in the destination document. This constant corresponds to the Merge Formatting command on the Edit menu in Word.
            /// </summary>
            wdFormatSurroundingFormattingWithEmphasis = 20,
            /// <summary>
            /// Converts the pasted list to match the list formatting at the insertion point. That is, any paragraphs at the insertion point are switched to the style of the pasted list, and list settings are converted to match the paragraph's list settings at the paste location.
            /// </summary>
            wdListCombineWithExistingList = 24,
            /// <summary>
            /// Combines list numbering at the insertion point with a pasted list by modifying the number of the first pasted list item. That is, the first pasted list item is renumbered to continue the sequence of numbers existing in preceding lists.
            /// </summary>
            wdListContinueNumbering = 7,
            /// <summary>
            /// Inserts pasted lists as separate lists, with paragraph formatting that matches the paste point.
            /// </summary>
            wdListDontMerge = 25,
            /// <summary>
            /// List numbering at the insertion point does not continue into the pasted list, and the first pasted item in the list is renumbered to the beginning the sequence of numbers in the pasted list.
            /// </summary>
            wdListRestartNumbering = 8,
            /// <summary>
            /// Pastes the copied text, keeping each of the attributes with the selection.
            /// </summary>
            wdPasteDefault = 0,
            /// <summary>
            /// Converts the selection to paragraphs of text if the pasted data contains a block of information. If you are pasting text in a single table cell, text retains its original format.
            /// </summary>
            wdSingleCellTable = 6,
            /// <summary>
            /// Converts the pasted data to a block of text in a single table cell or paragraph or as unformatted text in the current paragraph. This constant corresponds to the Paste Text Only command on the Edit menu in Word.
            /// </summary>
            wdSingleCellText = 5,
            /// <summary>
            /// Appends paragraphs to the cell if you paste in data that contains more rows than the number of rows selected in the target table.
            /// </summary>
            wdTableAppendTable = 10,
            /// <summary>
            /// Pastes in the selection as new rows.
            /// </summary>
            wdTableInsertAsRows = 11,
            /// <summary>
            /// Pastes in the source table and removes a destination table, but keeps the formatting of the selected columns.
            /// </summary>
            wdTableOriginalFormatting = 12,
            /// <summary>
            /// Changes the contents of the selected columns without changing the format of those columns.
            /// </summary>
            wdTableOverwriteCells = 23,
            /// <summary>
            /// Keeps the destination text formatting and replaces the copied formatting. It also replaces any style that has the same name in the destination document. This constant corresponds to the Use Destination Styles command on the Edit menu in Word.
            /// </summary>
            wdUseDestinationStylesRecovery = 19,
            /// <summary>
            /// Copies the selection that the copied chart picture or chart as a picture, thus preserving all the chart's text and objects.
            /// </summary>
            wdChartPicture = 13,
            /// <summary>
            /// Copies the selection that the copied chart picture.
            /// </summary>
            wdChart = 14,
            /// <summary>
            /// Copies the selection that the copied chart in as a Microsoft Office Graphic Object.
            /// </summary>
            wdChartLinked = 15,
        }

        /// <summary>
        /// Specifies what to measure the distance from when positioning an anchored object or text box horizontally.
        /// </summary>
        public enum WordRelativeHorizontalPosition
        {
            /// <summary>
            /// Measures the horizontal distance of a shape from the margins of the document.
            /// </summary>
            wdRelativeHorizontalPositionMargin = 0,
            /// <summary>
            /// Measures the horizontal distance of a shape from the edges of the page including the margins.
            /// </summary>
            wdRelativeHorizontalPositionPage = 1,
            /// <summary>
            /// When you select wdRelativeHorizontalPositionColumn in Microsoft Word, this constant measures the horizontal distance of the selected shape from the columns of text in a document.
            /// </summary>
            wdRelativeHorizontalPositionColumn = 2,
            /// <summary>
            /// In Microsoft Word, when you select this setting, wdRelativeHorizontalPositionCharacter, measures the horizontal distance of the selected shape from the document text.
            /// </summary>
            wdRelativeHorizontalPositionCharacter = 3,
            /// <summary>
            /// Measures the horizontal distance of a shape from the left margin of a page.
            /// </summary>
            wdRelativeHorizontalPositionLeftMarginArea = 4,
            /// <summary>
            /// Measures the horizontal distance of a shape from the right margin of a page.
            /// </summary>
            wdRelativeHorizontalPositionRightMarginArea = 5,
            /// <summary>
            /// When you select this setting in Word, wdRelativeHorizontalPositionInnerMarginArea, measures the horizontal distance of the selected shape from the inner margin of a page. The inner margin is the space between the margin and the binding for a page number that is odd.
            /// </summary>
            wdRelativeHorizontalPositionInnerMarginArea = 6,
            /// <summary>
            /// In Word, when you select this setting, wdRelativeHorizontalPositionOuterMarginArea, measures the horizontal distance of the selected shape from the outer margin. The outer margin is the space between the margin and the outside edge of the page.
            /// </summary>
            wdRelativeHorizontalPositionOuterMarginArea = 7,
        }

        /// <summary>
        /// Specifies what to measure the distance from when positioning an anchored object or text box vertically.
        /// </summary>
        public enum WordRelativeVerticalPosition
        {
            /// <summary>
            /// Measures the vertical distance of a shape from a point in a document's vertical margin. This setting is equivalent to selecting the option Margin for Vertical–Relative to: in Microsoft Word.
            /// </summary>
            wdRelativeVerticalPositionMargin = 0,
            /// <summary>
            /// Measures the vertical distance of a shape from a point in a page that includes the vertical margins. This setting is equivalent to selecting the option Page for Vertical–Relative to: in Microsoft Word.
            /// </summary>
            wdRelativeVerticalPositionPage = 1,
            /// <summary>
            /// Measures the vertical distance of a shape from a point in a document's text area. This setting is equivalent to selecting the option Paragraph for Vertical–Relative to: in Microsoft Word.
            /// </summary>
            wdRelativeVerticalPositionParagraph = 2,
            /// <summary>
            /// Measures the vertical distance of a shape from a point in a document's text or drawing canvas, positioned relative to a vertical line.
            /// </summary>
            wdRelativeVerticalPositionLine = 3,
            /// <summary>
            /// Measures the vertical distance of a shape from the top margin of a page.
            /// </summary>
            wdRelativeVerticalPositionTopMarginArea = 4,
            /// <summary>
            /// Measures the vertical distance of a shape from the bottom margin of a page.
            /// </summary>
            wdRelativeVerticalPositionBottomMarginArea = 5,
            /// <summary>
            /// Measures the vertical distance of a shape from the inner margin of a page.
            /// </summary>
            wdRelativeVerticalPositionInnerMarginArea = 6,
            /// <summary>
            /// Measures the vertical distance of a shape from the outer margin of a page.
            /// </summary>
            wdRelativeVerticalPositionOuterMarginArea = 7,
        }

        /// <summary>
        /// Specifies the row alignment with respect to the text column.
        /// </summary>
        public enum WordRowAlignment
        {
            /// <summary>
            /// Aligns the row with the left edge of the text column.
            /// </summary>
            wdAlignRowLeft = 0,
            /// <summary>
            /// Aligns the row with the center of the text column.
            /// </summary>
            wdAlignRowCenter = 1,
            /// <summary>
            /// Aligns the row with the right edge of the text column.
            /// </summary>
            wdAlignRowRight = 2,
        }

        /// <summary>
        /// Specifies the row height rule.
        /// </summary>
        public enum WordRowHeightRule
        {
            /// <summary>
            /// Row height is automatically adjusted to accommodate the tallest item in the row. 
            /// </summary>
            wdRowHeightAuto = 0,
            /// <summary>
            /// Minimum row height is specified.
            /// </summary>
            wdRowHeightAtLeast = 1,
            /// <summary>
            /// Row height is exactly as specified.
            /// </summary>
            wdRowHeightExactly = 2,
        }

        /// <summary>
        /// Specifies what styles of column adjustments occur in a table.
        /// </summary>
        public enum WordRulerStyle
        {
            /// <summary>
            /// Adjusts nothing.
            /// </summary>
            wdAdjustNone = 0,
            /// <summary>
            /// Adjusts columns proportionately so the table width remains the same.
            /// </summary>
            wdAdjustProportional = 1,
            /// <summary>
            /// Changes the width of the selected column at the expense of the preceding column.
            /// </summary>
            wdAdjustFirstColumn = 2,
            /// <summary>
            /// Moves the selected column and changes the size of the page to accommodate the column. The size of all the other columns stay the same.
            /// </summary>
            wdAdjustSameWidth = 3,
        }

        /// <summary>
        /// Specifies how or whether to save your changes when closing an object.
        /// </summary>
        public enum WordSaveOptions
        {
            /// <summary>
            /// Close without saving changes.
            /// </summary>
            wdDoNotSaveChanges = 0,
            /// <summary>
            /// Prompt to save changes.
            /// </summary>
            wdPromptToSaveChanges = -2,
            /// <summary>
            /// Save changes without prompting you.
            /// </summary>
            wdSaveChanges = -1,
        }

        /// <summary>
        /// Specifies which pane or view to move the selection to.
        /// </summary>
        public enum WordSeekView
		{
			/// <summary>
			/// Panes the selection can move to in print layout.
			/// </summary>
			wdSeekCurrentPageFooter = 10,
			wdSeekCurrentPageHeader = 9,
			wdSeekEndnotes = 8,
			wdSeekEvenPagesFooter = 6,
			wdSeekEvenPagesHeader = 3,
			wdSeekFirstPageFooter = 5,
			wdSeekFirstPageHeader = 2,
			wdSeekFootnotes = 7,
			/// <summary>
			/// The main text, away from headers, footers and notes.
			/// </summary>
			wdSeekMainDocument = 0,
			wdSeekPrimaryFooter = 4,
			wdSeekPrimaryHeader = 1,
		}

        /// <summary>
        /// Indicates the type of selection that is made.
        /// </summary>
        public enum WordSelectionType
        {
            /// <summary>
            /// No selection.
            /// </summary>
            wdNoSelection = 0,
            /// <summary>
            /// Block selection.
            /// </summary>
            wdSelectionBlock = 6,
            /// <summary>
            /// Column selection.
            /// </summary>
            wdSelectionColumn = 4,
            /// <summary>
            /// Frame selection.
            /// </summary>
            wdSelectionFrame = 3,
            /// <summary>
            /// Inline shape selection.
            /// </summary>
            wdSelectionInlineShape = 7,
            /// <summary>
            /// Insertion point.
            /// </summary>
            wdSelectionIP = 1,
            /// <summary>
            /// Normal selection.
            /// </summary>
            wdSelectionNormal = 2,
            /// <summary>
            /// Row selection.
            /// </summary>
            wdSelectionRow = 5,
            /// <summary>
            /// Shape selection.
            /// </summary>
            wdSelectionShape = 8,
            // Other spellings of the same values, as callers name them.
            WordNoSelection = wdNoSelection,
            WordSelectionBlock = wdSelectionBlock,
            WordSelectionColumn = wdSelectionColumn,
            WordSelectionFrame = wdSelectionFrame,
            WordSelectionIP = wdSelectionIP,
            WordSelectionInlineShape = wdSelectionInlineShape,
            WordSelectionNormal = wdSelectionNormal,
            WordSelectionRow = wdSelectionRow,
            WordSelectionShape = wdSelectionShape,
        }

        /// <summary>
        /// Specifies what special pane to return.
        /// </summary>
        public enum WordSpecialPane
        {
            /// <summary>
            /// The comments pane.
            /// </summary>
            wdPaneComments = 15,
            /// <summary>
            /// The current page footer pane.
            /// </summary>
            wdPaneCurrentPageFooter = 17,
            /// <summary>
            /// The current page header pane.
            /// </summary>
            wdPaneCurrentPageHeader = 16,
            /// <summary>
            /// The endnote continuation notice pane.
            /// </summary>
            wdPaneEndnoteContinuationNotice = 12,
            /// <summary>
            /// The endnote continuation separator pane.
            /// </summary>
            wdPaneEndnoteContinuationSeparator = 13,
            /// <summary>
            /// The endnote pane.
            /// </summary>
            wdPaneEndnotes = 8,
            /// <summary>
            /// The endnote separator pane.
            /// </summary>
            wdPaneEndnoteSeparator = 14,
            /// <summary>
            /// The even pages footer pane.
            /// </summary>
            wdPaneEvenPagesFooter = 6,
            /// <summary>
            /// The even pages header pane.
            /// </summary>
            wdPaneEvenPagesHeader = 3,
            /// <summary>
            /// The first page footer pane.
            /// </summary>
            wdPaneFirstPageFooter = 5,
            /// <summary>
            /// The first page header pane.
            /// </summary>
            wdPaneFirstPageHeader = 2,
            /// <summary>
            /// The footnote continuation notice pane.
            /// </summary>
            wdPaneFootnoteContinuationNotice = 9,
            /// <summary>
            /// The footnote continuation separator pane.
            /// </summary>
            wdPaneFootnoteContinuationSeparator = 10,
            /// <summary>
            /// The footnote pane.
            /// </summary>
            wdPaneFootnotes = 7,
            /// <summary>
            /// The footnote separator pane.
            /// </summary>
            wdPaneFootnoteSeparator = 11,
            /// <summary>
            /// No pane.
            /// </summary>
            wdPaneNone = 0,
            /// <summary>
            /// The primary footer pane.
            /// </summary>
            wdPanePrimaryFooter = 4,
            /// <summary>
            /// The primary header pane.
            /// </summary>
            wdPanePrimaryHeader = 1,
            /// <summary>
            /// The revisions pane.
            /// </summary>
            wdPaneRevisions = 18,
            /// <summary>
            /// The horizontal revisions pane.
            /// </summary>
            wdPaneRevisionsHoriz = 19,
            /// <summary>
            /// The vertical revisions pane.
            /// </summary>
            wdPaneRevisionsVert = 20,
        }

        /// <summary>
        /// Specifies what count to return with the ComputeStatistics method.
        /// </summary>
        public enum WordStatistic
		{
			/// <summary>
			/// Counts for ComputeStatistics; words are 0 and lines are 1.
			/// </summary>
			wdStatisticCharacters = 3,
			wdStatisticCharactersWithSpaces = 5,
			wdStatisticFarEastCharacters = 6,
			wdStatisticLines = 1,
			wdStatisticPages = 2,
			wdStatisticParagraphs = 4,
			wdStatisticWords = 0,
			// Other spellings of the same values, as callers name them.
			WordStatisticPages = wdStatisticPages,
		}

        /// <summary>
        /// Specifies the type of story.
        /// </summary>
        public enum WordStoryType
        {
            /// <summary>
            /// The main text story.
            /// </summary>
            wdMainTextStory = 1,
            /// <summary>
            /// The comments story.
            /// </summary>
            wdCommentsStory = 4,
            /// <summary>
            /// The endnote continuation notice story.
            /// </summary>
            wdEndnoteContinuationNoticeStory = 17,
            /// <summary>
            /// The endnote continuation separator story.
            /// </summary>
            wdEndnoteContinuationSeparatorStory = 16,
            /// <summary>
            /// The endnote separator story.
            /// </summary>
            wdEndnoteSeparatorStory = 15,
            /// <summary>
            /// The endnotes story.
            /// </summary>
            wdEndnotesStory = 3,
            /// <summary>
            /// The even pages footer story.
            /// </summary>
            wdEvenPagesFooterStory = 8,
            /// <summary>
            /// The even pages header story.
            /// </summary>
            wdEvenPagesHeaderStory = 6,
            /// <summary>
            /// The first page footer story.
            /// </summary>
            wdFirstPageFooterStory = 11,
            /// <summary>
            /// The first page header story.
            /// </summary>
            wdFirstPageHeaderStory = 10,
            /// <summary>
            /// The footnote continuation notice story.
            /// </summary>
            wdFootnoteContinuationNoticeStory = 14,
            /// <summary>
            /// The footnote continuation separator story.
            /// </summary>
            wdFootnoteContinuationSeparatorStory = 13,
            /// <summary>
            /// The footnote separator story.
            /// </summary>
            wdFootnoteSeparatorStory = 12,
            /// <summary>
            /// The footnotes story.
            /// </summary>
            wdFootnotesStory = 2,
            /// <summary>
            /// The primary footer story.
            /// </summary>
            wdPrimaryFooterStory = 9,
            /// <summary>
            /// The primary header story.
            /// </summary>
            wdPrimaryHeaderStory = 7,
            /// <summary>
            /// The text frame story.
            /// </summary>
            wdTextFrameStory = 5,
        }

        /// <summary>
        /// Specifies a style type.
        /// </summary>
        public enum WordStyleType
        {
            /// <summary>
            /// Paragraph style.
            /// </summary>
            wdStyleTypeParagraph = 1,
            /// <summary>
            /// Character style.
            /// </summary>
            wdStyleTypeCharacter = 2,
            /// <summary>
            /// Table style.
            /// </summary>
            wdStyleTypeTable = 3,
            /// <summary>
            /// List style.
            /// </summary>
            wdStyleTypeList = 4,
            /// <summary>
            /// Paragraph style only.
            /// </summary>
            wdStyleTypeParagraphOnly = 5,
            /// <summary>
            /// Linked style.
            /// </summary>
            wdStyleTypeLinked = 6,
        }

        /// <summary>
        /// Specifies the direction of the table text.
        /// </summary>
        public enum WordTableDirection
        {
            /// <summary>
            /// Sets the text direction to right-to-left with respect to the row and column structure of the table.
            /// </summary>
            wdTableDirectionRtl = 0,
            /// <summary>
            /// Sets the text direction to left-to-right with respect to the row and column structure of the table. 
            /// </summary>
            wdTableDirectionLtr = 1,
        }

        /// <summary>
        /// Specifies the character used to separate fields.
        /// </summary>
        public enum WordTableFieldSeparator
        {
            /// <summary>
            /// Inserts a paragraph mark between fields.
            /// </summary>
            wdSeparateByParagraphs = 0,
            /// <summary>
            /// Separates fields with a tab character.
            /// </summary>
            wdSeparateByTabs = 1,
            /// <summary>
            /// Separates fields with a comma.
            /// </summary>
            wdSeparateByCommas = 2,
            /// <summary>
            /// Separates fields with the default list separator.
            /// </summary>
            wdSeparateByDefaultListSeparator = 3,
        }

        /// <summary>
        /// Specifies the color and the density of a background shade element.
        /// </summary>
        public enum WordTextureIndex
        {
            /// <summary>
            /// Shading density in tenths of a percent, e.g. 125 is 12.5 percent and 1000 is solid.
            /// </summary>
            wdTextureNone = 0,
            wdTexture2Pt5Percent = 25,
            wdTexture5Percent = 50,
            wdTexture7Pt5Percent = 75,
            wdTexture10Percent = 100,
            wdTexture12Pt5Percent = 125,
            wdTexture15Percent = 150,
            wdTexture17Pt5Percent = 175,
            wdTexture20Percent = 200,
            wdTexture22Pt5Percent = 225,
            wdTexture25Percent = 250,
            wdTexture27Pt5Percent = 275,
            wdTexture30Percent = 300,
            wdTexture32Pt5Percent = 325,
            wdTexture35Percent = 350,
            wdTexture37Pt5Percent = 375,
            wdTexture40Percent = 400,
            wdTexture42Pt5Percent = 425,
            wdTexture45Percent = 450,
            wdTexture47Pt5Percent = 475,
            wdTexture50Percent = 500,
            wdTexture52Pt5Percent = 525,
            wdTexture55Percent = 550,
            wdTexture57Pt5Percent = 575,
            wdTexture60Percent = 600,
            wdTexture62Pt5Percent = 625,
            wdTexture65Percent = 650,
            wdTexture67Pt5Percent = 675,
            wdTexture70Percent = 700,
            wdTexture72Pt5Percent = 725,
            wdTexture75Percent = 750,
            wdTexture77Pt5Percent = 775,
            wdTexture80Percent = 800,
            wdTexture82Pt5Percent = 825,
            wdTexture85Percent = 850,
            wdTexture87Pt5Percent = 875,
            wdTexture90Percent = 900,
            wdTexture92Pt5Percent = 925,
            wdTexture95Percent = 950,
            wdTexture97Pt5Percent = 975,
            wdTextureSolid = 1000,
            /// <summary>
            /// Negative values are patterns, not densities.
            /// </summary>
            wdTextureDarkHorizontal = -1,
            wdTextureDarkVertical = -2,
            wdTextureDarkDiagonalDown = -3,
            wdTextureDarkDiagonalUp = -4,
            wdTextureDarkCross = -5,
            wdTextureDarkDiagonalCross = -6,
            wdTextureHorizontal = -7,
            wdTextureVertical = -8,
            wdTextureDiagonalDown = -9,
            wdTextureDiagonalUp = -10,
            wdTextureCross = -11,
            wdTextureDiagonalCross = -12,
        }

        /// <summary>
        /// Specifies an underline type.
        /// </summary>
        public enum WordUnderline
        {
            /// <summary>
            /// No underline.
            /// </summary>
            wdUnderlineNone = 0,
            /// <summary>
            /// A single line.
            /// </summary>
            wdUnderlineSingle = 1,
            /// <summary>
            /// A single line that skips words (includes space after word).
            /// </summary>
            wdUnderlineWords = 2,
            /// <summary>
            /// A double line.
            /// </summary>
            wdUnderlineDouble = 3,
            /// <summary>
            /// A series of dots.
            /// </summary>
            wdUnderlineDotted = 4,
            /// <summary>
            /// A single thick-weight line.
            /// </summary>
            wdUnderlineThick = 6,
            /// <summary>
            /// A series of short dashes.
            /// </summary>
            wdUnderlineDash = 7,
            /// <summary>
            /// An alternating series of dots and dashes.
            /// </summary>
            wdUnderlineDotDash = 9,
            /// <summary>
            /// Two dots followed by one dash of variable length.
            /// </summary>
            wdUnderlineDotDotDash = 10,
            /// <summary>
            /// A wavy line.
            /// </summary>
            wdUnderlineWavy = 11,
            /// <summary>
            /// A series of thick-weight dots.
            /// </summary>
            wdUnderlineDottedHeavy = 20,
            /// <summary>
            /// A series of thick-weight dashes.
            /// </summary>
            wdUnderlineDashHeavy = 23,
            /// <summary>
            /// An alternating series of thick-weight dots and dashes.
            /// </summary>
            wdUnderlineDotDashHeavy = 25,
            /// <summary>
            /// Two dots followed by one dash of variable length in thick weight line.
            /// </summary>
            wdUnderlineDotDotDashHeavy = 26,
            /// <summary>
            /// A thick-weight wavy line.
            /// </summary>
            wdUnderlineWavyHeavy = 27,
            /// <summary>
            /// A series of long dashes.
            /// </summary>
            wdUnderlineDashLong = 39,
            /// <summary>
            /// A double wavy line.
            /// </summary>
            wdUnderlineWavyDouble = 43,
            /// <summary>
            /// A series of thick-weight, long dashes.
            /// </summary>
            wdUnderlineDashLongHeavy = 55,
        }

        /// <summary>
        /// Specifies the unit of measurement.
        /// </summary>
        public enum WordUnits
		{
			/// <summary>
			/// Units for moving and extending ranges and the selection.
			/// </summary>
			wdCharacter = 1,
			/// <summary>
			/// A table cell, usable only inside a table.
			/// </summary>
			wdCell = 12,
			wdCharacterFormatting = 13,
			wdColumn = 9,
			wdItem = 16,
			wdLine = 5,
			wdParagraph = 4,
			wdParagraphFormatting = 14,
			wdRow = 10,
			wdScreen = 7,
			wdSection = 8,
			wdSentence = 3,
			wdStory = 6,
			/// <summary>
			/// A whole table, usable only inside a table.
			/// </summary>
			wdTable = 15,
			wdWindow = 11,
			wdWord = 2,
		}

        /// <summary>
        /// Specifies the Word view type.
        /// </summary>
        public enum WordViewType
        {
            /// <summary>
            /// Conflict view. Same behavior as wdReadingView.
            /// </summary>
            wdConflictView = 8,
            /// <summary>
            /// Master document view.
            /// </summary>
            wdMasterView = 5,
            /// <summary>
            /// Normal view.
            /// </summary>
            wdNormalView = 1,
            /// <summary>
            /// Outline view.
            /// </summary>
            wdOutlineView = 2,
            /// <summary>
            /// Print preview.
            /// </summary>
            wdPrintPreview = 4,
            /// <summary>
            /// Print view.
            /// </summary>
            wdPrintView = 3,
            /// <summary>
            /// Reading view.
            /// </summary>
            wdReadingView = 7,
            /// <summary>
            /// Web Layout view.
            /// </summary>
            wdWebView = 6,
            // Other spellings of the same values, as callers name them.
            Outline = wdOutlineView,
        }

        /// <summary>
        /// The state of the document window relative to the applications window.
        /// </summary>
        public enum WordWindowState
        {
            /// <summary>
            /// The window is maximized to fill the screen.
            /// </summary>
            wdWindowStateMaximize = 1,
            /// <summary>
            /// The window is a minimized with an icon in the Windows taskbar.
            /// </summary>
            wdWindowStateMinimize = 2,
            /// <summary>
            /// The window is restored to its original size and position.
            /// </summary>
            wdWindowStateNormal = 0,
        }

        /// <summary>
        /// Specifies which sides of the shape that text will wrap around.
        /// </summary>
        public enum WordWrapSideType
        {
            /// <summary>
            /// Wrap text around both sides of the shape.
            /// </summary>
            wdWrapBoth = 0,
            /// <summary>
            /// Wrap text around left side of the shape.
            /// </summary>
            wdWrapLeft = 1,
            /// <summary>
            /// Wrap text around right side of the shape.
            /// </summary>
            wdWrapRight = 2,
            /// <summary>
            /// Wrap text around the widest side of the shape. For example, if the shape is in the center of the page, text wraps on both sides. If the shape is on the left side of the page, text wraps on the right side.
            /// </summary>
            wdWrapLargest = 3,
        }

        /// <summary>
        /// Specifies the formatting of text surrounding a shape.
        /// </summary>
        public enum WordWrapType
		{
			/// <summary>
			/// Text wrapping around a floating shape.
			/// </summary>
			wdWrapBehind = 5,
			wdWrapFront = 3,
			wdWrapInline = 7,
			/// <summary>
			/// Same value as wdWrapFront, so converting the value back to a name cannot tell them
			/// apart.
			/// </summary>
			wdWrapNone = 3,
			wdWrapSquare = 0,
			wdWrapThrough = 2,
			wdWrapTight = 1,
			wdWrapTopBottom = 4,
		}

        /// <summary>
        /// Specifies the formatting of text surrounding a shape.
        /// </summary>
        public enum WordWrapTypeMerged
		{
			/// <summary>
			/// Wrap types where inline is one of the choices; these values do not match
			/// WordWrapType, so the two cannot be cast into each other.
			/// </summary>
			wdWrapMergeBehind = 3,
			wdWrapMergeFront = 4,
			/// <summary>
			/// Zero here means inline, while in WordWrapType inline is 7.
			/// </summary>
			wdWrapMergeInline = 0,
			wdWrapMergeSquare = 1,
			wdWrapMergeThrough = 5,
			wdWrapMergeTight = 2,
			wdWrapMergeTopBottom = 6,
		}
    }
}
