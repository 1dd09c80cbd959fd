/*
 * Flips the sign of every numeric cell in a plain range selection. Constant values are multiplied
 * by -1. Formulas are wrapped as =-1*(...), or unwrapped when they are already wrapped exactly
 * that way, so running the command twice gives back the original formula. Selections of entire
 * rows, columns or the whole sheet throw InvalidSelectionException, and protection options can
 * make validation return false. The undo step is registered before any cell changes, when
 * DisableUndo equals the enum's enabled value.
 */
using MITEZA.ExcelAutomation;
using FENDALIO.ExcelUndo;
using FENDALIO.ExcelWrappers;
using FENDALIO.Exceptions;
using FENDALIO.Utilities.Helper;
using FENDALIO.UsageTracking;
using MITEZA.Localization;

namespace MITEZA.ExcelFormattingApi
{
    public class NumberToggleCommand : RangeCommandBase
    {
        public NumberToggleCommand(ExcelAutomationContext context, string activityType, string category) : base(context, RangeType.RANGE, false)
        {
            CommandUsageTrackingToken = UsageTracking.EnableUsageTracking(activityType, category);
        }

        protected override bool CommandValidate(Range selection)
        {
            if (selection.IsEntireRow || selection.IsEntireColumn || selection.IsEntireWorksheet)
            {
                throw new InvalidSelectionException();
            }

            if (CheckSelectionForProtectedOptions(selection))
            {
                return false;
            }
            
            return true;
        }

        protected override void Execute(Range selection)
        {
            if (DisableUndo == RegistryOfficeSettings.DisableQuickKeyUndoInExcelEnum.enabled)
            {
                RegisterCommandUndoOnSuccess(RangeUndoStep.Create(selection), ResourceStrings.Excel_Undo_NumberToggle);
            }

            // toggle the sign of the selected numeric cells
            foreach (Cell cell in selection.Cells)
            {
                if (cell.IsNumber())
                {
                    if (cell.HasFormula)
                    {
                        // The formula text starts with '=', which Substring(1) drops before the
                        // prefix test.
                        string formula = cell.Formula.ToString().Substring(1);  // cuts the equal sign
                        string newFormula;

                        // Only the exact prefix "-1*(" plus a final ")" that closes that same
                        // bracket counts as wrapped, so "-1*(A1)+(B1)" is wrapped again.
                        if (formula.StartsWith("-1*(") && formula.EndsWith(")") && WrapperClosesAtEnd(formula))
                        {
                            newFormula = formula.Substring(4);      // cuts the -1*( part
                            newFormula = newFormula.Remove(newFormula.Length - 1);  // cuts the bracket ')'
                            cell.SetFormula("=" + newFormula, true);
                        }
                        else
                        {
                            // For example, "=A1+B1" becomes "=-1*(A1+B1)".
                            newFormula = "=-1*(" + formula + ")";
                            cell.SetFormula(newFormula, true);
                        }
                    }
                    else
                    {
                        // The formula branch handles formulas, so this path covers numeric
                        // constants, read through Value2 as a double.
                        double numericValue = (double)cell.Value2;
                        cell.Value = numericValue * (-1.0);
                    }
                }
            }
        }

        /// <summary>
        /// Scans from index 3, the '(' of "-1*(", keeping a bracket depth and skipping characters
        /// inside single or double quotes. It returns true only when the bracket opened at index 3
        /// closes on the last character. For "-1*(SUM(A1,B1))" the depth runs 1, 2, 1, 0, and
        /// reaches 0 at index 14, the last index, so the result is true and unwrapping gives
        /// "SUM(A1,B1)".
        /// </summary>
        private static bool WrapperClosesAtEnd(string formula)
        {
            int depth = 0;
            char quote = '\0';
            for (int i = 3; i < formula.Length; i++)
            {
                char c = formula[i];
                if (quote != '\0')
                {
                    if (c == quote) quote = '\0';
                }
                else if (c == '"' || c == '\'')
                {
                    quote = c;
                }
                else if (c == '(')
                {
                    depth++;
                }
                else if (c == ')')
                {
                    depth--;
                    if (depth == 0) return i == formula.Length - 1;
                }
            }
            // Reached only when the opening bracket never closes.
            return false;
        }
    }
}
