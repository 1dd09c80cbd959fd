/*
 * Reads and writes paragraph and font formatting of the current Word selection through wrapper
 * objects obtained from an application wrapper. Initialize must run first: it stores that wrapper
 * and picks centimeters or inches from the current culture's region, and every other member
 * depends on both. Each method fetches a fresh Selection wrapper and disposes it and its child
 * wrappers in using blocks. Indents travel in points inside Word and in centimeters or inches
 * outside it, while line spacing is given in lines or points depending on its rule. The color
 * methods pick their target (selected text, the word under the caret, or the paragraph) from the
 * shape of the selection.
 */
using System;
using System.Globalization;
using System.Runtime.InteropServices;
using FENDALIO.Logging;
using static FENDALIO.WordWrappers.WordEnums;
using FENDALIO.WordWrappers;
using Microsoft.Office.Interop.Word;
using MITEZA.WordWrappers;
using FENDALIO.OfficeWrappers.OfficeWrapperEnums;
using WordColor = FENDALIO.WordWrappers.WordEnums.WordColor;

namespace MITEZA.WordDocumentTools
{
    public abstract class FormattingProvider
    {
        /// <summary>
        /// Set only by Initialize; it is null until then, so any other call made before Initialize
        /// fails.
        /// </summary>
        protected ApplicationWrapper _application;
        /// <summary>
        /// True means user-facing indents are in centimeters, false means inches.
        /// </summary>
        protected bool _isMetric;

        public void Initialize(ApplicationWrapper applicationWrapper)
        {
            _application = applicationWrapper;
            // If no RegionInfo can be built for the culture, metric is the default. For example, a
            // culture whose region reports IsMetric as false gives inches.
            _isMetric = !TryGetRegionInfo(CultureInfo.CurrentCulture, out var region) || region.IsMetric;
        }

        /// <summary>
        /// Returns the left indent of the selection's paragraph format in centimeters or inches,
        /// depending on _isMetric.
        /// </summary>
        public double GetLeftIndent() => PointsToUnits(GetLeftIndentPoints());

        public double GetRightIndent() => PointsToUnits(GetRightIndentPoints());

        /// <summary>
        /// Pairs with GetLineSpacingRule: under the AtLeast and Exactly rules the value is points
        /// and is returned unchanged, while under any other rule it is converted to lines by the
        /// application wrapper.
        /// </summary>
        public double GetLineSpacing()
        {
            using (var selectionWrapper = _application.Selection)
            using (var paragraphFormat = selectionWrapper.ParagraphFormat)
            {
                var retVal = paragraphFormat.LineSpacing;
                var rule = paragraphFormat.LineSpacingRule;
                if (rule == WordLineSpacing.wdLineSpaceAtLeast || rule == WordLineSpacing.wdLineSpaceExactly)
                {
                    return retVal;
                }

                return _application.PointsToLines((float)retVal);
            }
        }

        public WordLineSpacing GetLineSpacingRule()
        {
            using (var selectionWrapper = _application.Selection)
            using (var paragraphFormat = selectionWrapper.ParagraphFormat)
            {
                return paragraphFormat.LineSpacingRule;
            }
        }

        private double GetLeftIndentPoints()
        {
            using (var selectionWrapper = _application.Selection)
            using (var paragraphFormat = selectionWrapper.ParagraphFormat)
            {
                return paragraphFormat.LeftIndent;
            }
        }

        private double GetRightIndentPoints()
        {
            using (var selectionWrapper = _application.Selection)
            using (var paragraphFormat = selectionWrapper.ParagraphFormat)
            {
                return paragraphFormat.RightIndent;
            }
        }

        /// <summary>
        /// The cast to float drops precision before the conversion, so very small or large point
        /// values are rounded.
        /// </summary>
        protected double PointsToUnits(double indentPoints)
        {
            return _isMetric ? _application.PointsToCentimeters((float)indentPoints) : _application.PointsToInches((float)indentPoints);
        }

        /// <summary>
        /// The RegionInfo constructor throws ArgumentException for LCIDs it cannot map to a region,
        /// such as neutral or invariant cultures. That case is reported as false instead of
        /// propagating.
        /// </summary>
        private bool TryGetRegionInfo(CultureInfo cultureInfo, out RegionInfo regionInfo)
        {
            var success = true;

            try
            {
                regionInfo = new RegionInfo(cultureInfo.LCID);
            }
            catch (ArgumentException)
            {
                success = false;
                regionInfo = null;
            }

            return success;
        }

        /// <summary>
        /// Inverse of PointsToUnits, using the same metric choice made in Initialize.
        /// </summary>
        protected double UnitsToPoints(double indentValue)
        {
            return _isMetric ? _application.CentimetersToPoints((float)indentValue) : _application.InchesToPoints((float)indentValue);
        }

        public double GetParagraphBeforeValue()
        {
            using (var selectionWrapper = _application.Selection)
            using (var paragraphFormat = selectionWrapper.ParagraphFormat)
            {
                return paragraphFormat.SpaceBefore;
            }
        }

        public double GetParagraphAfterValue()
        {
            using (var selectionWrapper = _application.Selection)
            using (var paragraphFormat = selectionWrapper.ParagraphFormat)
            {
                return paragraphFormat.SpaceAfter;
            }
        }

        /// <summary>
        /// Mirrors GetLineSpacing, so a captured value and rule pair can be written back. The rule
        /// is set first, so the value that follows is read under the new rule.
        /// </summary>
        public void SetLineSpacing(WordLineSpacing rule, float value)
        {
            using (var selectionWrapper = _application.Selection)
            using (var paragraphFormat = selectionWrapper.ParagraphFormat)
            {
                paragraphFormat.LineSpacingRule = rule;

                if (rule == WordLineSpacing.wdLineSpaceMultiple)
                {
                    // Under Multiple the value is a line count and is converted to points before
                    // it is stored.
                    paragraphFormat.LineSpacing = _application.LinesToPoints(value);
                }
                else if (rule == WordLineSpacing.wdLineSpaceExactly || rule == WordLineSpacing.wdLineSpaceAtLeast)
                {
                    // For Single, 1.5 lines, Double or any other rule, no branch runs, so only the
                    // rule changes and the value is ignored.
                    paragraphFormat.LineSpacing = value;
                }
            }
        }

        /// <summary>
        /// Returns true only for a collapsed caret inside a single word where neither the character
        /// before nor the one after is a lone whitespace character. Any exception, for example from
        /// moving past a document edge, yields false.
        /// </summary>
        private bool IsSingleCursorMiddleOfWord()
        {
            try
            {
                using (var selectionWrapper = _application.Selection)
                using (var rangeWrapper = selectionWrapper.Range)
                using (var wordsWrapper = rangeWrapper.Words)
                {
                    if (rangeWrapper.Start != rangeWrapper.End || wordsWrapper.Count != 1)
                    {
                        return false;
                    }

                    // Widens the range one character to the left so it covers the character before
                    // the caret. With the caret in "wo|rd" the range becomes "o", which is not
                    // whitespace, so the check continues.
                    rangeWrapper.Start--;
                    if (rangeWrapper.Text.Length == 1 && string.IsNullOrWhiteSpace(rangeWrapper.Text))
                    {
                        return false;
                    }

                    // Restores the start, then widens the end so the range covers the character
                    // after the caret.
                    rangeWrapper.Start++;
                    rangeWrapper.End++;
                    if (rangeWrapper.Text.Length == 1 && string.IsNullOrWhiteSpace(rangeWrapper.Text))
                    {
                        return false;
                    }

                    // Returns the range to its original collapsed position before the wrapper is
                    // disposed.
                    rangeWrapper.End--;
                }

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Chooses one of three targets. A selection with text gets the color directly. A bare
        /// caret inside a word colors that whole word. Otherwise a space is written at the caret
        /// and colored.
        /// </summary>
        public void ApplyFontColor(int color, bool focusDocument)
        {
            try
            {
                // Set when the range is non-empty (Start differs from End) and its Text is not
                // null or empty.
                var isNonWhiteSpaceHighlightSelected = false;
                using (var selectionWrapper = _application.Selection)
                using (var activeRangeWrapper = selectionWrapper.Range)
                {
                    if (activeRangeWrapper.Start != activeRangeWrapper.End && !string.IsNullOrEmpty(activeRangeWrapper.Text))
                    {
                        isNonWhiteSpaceHighlightSelected = true;
                    }
                }

                // The word test runs only when no text is selected, because of short-circuit
                // evaluation.
                var isSingleCursorMiddleOfWord = !isNonWhiteSpaceHighlightSelected && IsSingleCursorMiddleOfWord();

                if (isNonWhiteSpaceHighlightSelected)
                {
                    // Apply format to the selected text
                    using (var selectionWrapper = _application.Selection)
                    using (var activeRangeWrapper = selectionWrapper.Range)
                    using (var fontWrapper = activeRangeWrapper.Font)
                    {
                        fontWrapper.Color = (WdColor)color;
                        if (focusDocument)
                        {
                            activeRangeWrapper.Select();
                        }
                    }
                }
                else if (isSingleCursorMiddleOfWord)
                {
                    // Colors the word that contains the caret and leaves the caret where it was.
                    using (var selectionWrapper = _application.Selection)
                    using (var activeRangeWrapper = selectionWrapper.Range)
                    using (var wordsWrapper = activeRangeWrapper.Words)
                    using (var firstWordRangeWrapper = wordsWrapper[0])
                    using (var fontWrapper = firstWordRangeWrapper.Font)
                    {
                        fontWrapper.Color = (WdColor)color;
                        if (focusDocument)
                        {
                            activeRangeWrapper.Select();
                        }
                    }
                }
                else // No selection
                {
                    using (var selectionWrapper = _application.Selection)
                    using (var activeRangeWrapper = selectionWrapper.Range)
                    using (var fontWrapper = activeRangeWrapper.Font)
                    {
                        // Writing the text changes the range's content to a single space, which
                        // the color below is then applied to.
                        activeRangeWrapper.Text = " ";
                        if (focusDocument)
                        {
                            activeRangeWrapper.Select();
                        }

                        fontWrapper.Color = (WdColor)color; // set the font color of the inserted text
                    }
                }
            }
            catch (COMException ex)
            {
                // This one COM error code is ignored silently. Every other COM error is logged and
                // rethrown, and non-COM exceptions are not caught.
                if (ex.ErrorCode != -2146823683)
                {
                    Logger.Default.Error(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// With a collapsed caret the whole paragraph's background shading is set. With a range,
        /// only the selected characters' font shading is set. There is no try block, so COM errors
        /// reach the caller.
        /// </summary>
        public void ApplyFillColor(int color, bool focusDocument)
        {
            using (var selWrapper = _application.Selection)
            using (var activeRangeWrapper = selWrapper.Range)
            {
                if (activeRangeWrapper.Start == activeRangeWrapper.End)
                {
                    using (var paraFormat = selWrapper.ParagraphFormat)
                    using (var shadingWrapper = paraFormat.Shading)
                    {
                        shadingWrapper.BackgroundPatternColor = (WordColor)color;
                    }
                }
                else
                {
                    using (var fontWrapper = selWrapper.Font)
                    using (var shadingWrapper = fontWrapper.Shading)
                    {
                        shadingWrapper.BackgroundPatternColor = (WordColor)color;
                    }
                }

                // Reselects the range that was active before the change.
                activeRangeWrapper.Select();
            }
        }

        public void ApplyHighlightColor(int color)
        {
            try
            {
                using (var selWrapper = _application.Selection)
                using (var activeRangeWrapper = selWrapper.Range)
                {
                    // Same COM error filter as ApplyFontColor: that code is swallowed and every
                    // other COM error is logged and rethrown.
                    activeRangeWrapper.HightlightColorIndex = (WordColorIndex)color;
                }
            }
            catch (COMException ex)
            {
                if (ex.ErrorCode != -2146823683)
                {
                    Logger.Default.Error(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// The value is in centimeters or inches, per _isMetric, and is converted to points, so on
        /// a metric system 2.54 gives 72 points. isRight picks the right indent, otherwise the left
        /// indent is set.
        /// </summary>
        public void ApplyIndentation(float value, bool isRight)
        {
            float valueInPoints;
            if (_isMetric)
            {
                valueInPoints = _application.CentimetersToPoints(value);
            }
            else
            {
                valueInPoints = _application.InchesToPoints(value);
            }
            using (var selectionWrapper = _application.Selection)
            using (var paragraphFormat = selectionWrapper.ParagraphFormat)
            {
                if (isRight)
                {
                    paragraphFormat.RightIndent = valueInPoints;
                }
                else
                {
                    paragraphFormat.LeftIndent = valueInPoints;
                }
            }
        }
    }
}
