/*
 * Shifts the decimal point of each numeric value in the selection's part of the used range,
 * dividing by ten for a left shift and multiplying by ten for a right shift. CommandValidate
 * throws on protected cells, and returns false when the selection misses the used range, when any
 * non-empty cell fails to parse as a number after '=' is removed, or when CheckCellCountThreshold
 * reports too many cells. Execute takes a range undo snapshot before any change, passes
 * RangeCallback to ProperEnumerate over the intersection, and registers the snapshot only after
 * DoCellCallback has set _registerUndo. DoCellCallback rewrites each cell that qualifies.
 */
using System.Linq;
using MITEZA.ExcelAutomation;
using MITEZA.ExcelFormatting;
using FENDALIO.ExcelUndo;
using FENDALIO.ExcelWrappers;
using FENDALIO.SystemConfiguration;
using FENDALIO.UsageTracking;
using MITEZA.Localization;

namespace MITEZA.ExcelFormattingApi
{
    public class ShiftDecimalCommand : RangeCommandBase
    {
        private const double ExcelEpsilon = 2.2250738585073E-308;

        private static readonly NumberType[] SkipNumberTypes = new[]
        {
            NumberType.DATE_TIME_TYPE,
            NumberType.TIME_TYPE,
        };

        /// <summary>
        /// "0." followed by 200 '#' characters writes up to 200 decimal places with no trailing
        /// zeros and no exponent notation.
        /// </summary>
        private static readonly string TextNumberFormat = $"0.{new string('#', 200)}"; //200 max amount of decimal places

        private readonly bool _toLeft;
        private bool _registerUndo;

        protected override int CellCountWarningThreshold
        {
            get { return 5625; }
        }

        public ShiftDecimalCommand(ExcelAutomationContext context, bool toLeft)
            : base(context, RangeType.RANGE, false)
        {
            _toLeft = toLeft;
            CommandUsageTrackingToken = UsageTracking.EnableUsageTracking(toLeft ? "ShiftDecimalLeft" : "ShiftDecimalRight", "FORMATTING");
        }

        protected override bool CommandValidate(Range selection)
        {
            base.CommandValidate(selection);

            if (CheckSelectionForProtectedCells(selection))
            {
                throw new System.Exception(ProtectedSheetWarning);
            }

            using (Worksheet sheet = selection.Worksheet)
            {
                using (Range usedRange = sheet.UsedRange)
                {
                    using (Range intersection = Range.Intersect(selection, usedRange))
                    {
                        // Selections lying wholly outside the used range have nothing to shift.
                        if (intersection == null)
                        {
                            return false;
                        }

                        // Check for numbers and formulas only evaluating to numbers
                        using (Range cells = intersection.Cells)
                        {
                            foreach (Range cell in cells)
                            {
                                using (cell)
                                {
                                    if (cell.Value != null)
                                    {
                                        double d;
                                        // '=' is removed before parsing, so "=5" is checked as
                                        // "5". A single text cell such as "abc" makes the whole
                                        // command refuse.
                                        string cellValue = cell.Value.ToString().Replace("=", string.Empty);

                                        if (!double.TryParse(cellValue, out d))
                                        {
                                            return false;
                                        }
                                    }
                                }
                            }
                        }

                        if (CheckCellCountThreshold(intersection))
                        {
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        protected override void Execute(Range selection)
        {
            UngroupAndSelectActiveSheet();

            UndoStep undoStep = null;

            if (this.SingleStepUndoEnabled())
            {
                undoStep = RangeUndoStep.Create(selection);
            }

            using (Worksheet sheet = selection.Worksheet)
            {
                using (Range usedRange = sheet.UsedRange)
                {
                    using (Range intersection = Range.Intersect(selection, usedRange))
                    {
                        intersection.ProperEnumerate(RangeCallback, true, false, false, null);
                    }
                }
            }

            if (_registerUndo && this.SingleStepUndoEnabled())
            {
                RegisterCommandUndoOnSuccess(undoStep, ResourceStrings.Excel_Undo_ShiftDecimal);
            }
        }

        protected override void DoCellCallback(Range cell, string formula, string value)
        {
            using (new CultureContext(Cultures.EnUsCulture, false))
            {
                double d;
                // A cell counts as a formula when its formula text contains '=' anywhere.
                bool isFormula = formula.Contains("=");
                // Commas become dots, and parsing runs under the en-US culture, so "1,5" is read
                // as 1.5.
                formula = formula.Replace(",",".");

                if (double.TryParse(formula.Replace("=", string.Empty), out d))
                {
                    // Right shifts skip values at or beyond this magnitude, because multiplying
                    // them by ten would go past the largest double.
                    if (!_toLeft && (d >= 1.7976931348623158E+307 || d <= -1.7976931348623158E+307))
                    {
                        return;
                    }

                    // Left shifts skip values this close to zero, and that includes 0 itself, so
                    // zero cells are never rewritten.
                    if (_toLeft && (d <= 2.2250738585073E-307 && d >= -2.2250738585073E-307))
                    {
                        return;
                    }

                    var format = new NumberFormat(cell.NumberFormat, value);
                    // Cells formatted as dates or times are left as they are.
                    if (SkipNumberTypes.Any(numberType => numberType == format.Type))
                    {
                        return;
                    }

                    bool isPercent = format.Type == NumberType.PERCENTAGE_TYPE;
                    // For example, 12.5 becomes 1.25 on a left shift and 125 on a right shift.
                    double shiftedValue = _toLeft ? d/10 : d*10;

                    if (isFormula)
                    {
                        // The formula is replaced by a constant formula holding the result, so
                        // "=12.5" shifted left becomes "=1.25". Only formulas whose text is a
                        // plain number get this far, because the parse above must succeed.
                        cell.SetFormula(string.Format("={0}", shiftedValue), false);
                    }
                    else if (isPercent)
                    {
                        // Percentage cells get the value written out through TextNumberFormat,
                        // which avoids exponent notation.
                        cell.SetFormula(shiftedValue.ToString(TextNumberFormat), false);
                    }
                    else
                    {
                        cell.SetFormula(shiftedValue, false);
                    }

                    // This is set only after a cell was actually changed, which is what lets
                    // Execute register the undo step.
                    _registerUndo = this.SingleStepUndoEnabled();
                }
            }
        }
    }
}
