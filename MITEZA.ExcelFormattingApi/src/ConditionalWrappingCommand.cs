/*
 * Toggles a wrapper around the formula of each cell in the selection. A formula already wrapped in
 * the IF or IFERROR form that returns replaceString is unwrapped back to its inner formula, and
 * any other formula is wrapped. The constructor builds a matching regex and a format string, and
 * caches both by (ifCaseFormat, replaceString). Execute limits the work to the part of the
 * selection inside the used range, registers a single undo step, and enumerates the cells.
 * DoCellCallback rewrites each cell's formula and sets IsDirty.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using FENDALIO.ExcelUndo;
using FENDALIO.ExcelWrappers;
using FENDALIO.UsageTracking;
using MITEZA.ExcelAutomation;
using MITEZA.Localization;

namespace MITEZA.ExcelFormattingApi
{
    public class ConditionalWrappingCommand : RangeCommandBase
    {
        private readonly Regex _extractWrappedFormulaRegex;
        private readonly string _wrapFormatString;
        private static readonly Dictionary<Tuple<string, string>, Regex> WrappingRegexCache =
            new Dictionary<Tuple<string, string>, Regex>();

        private static readonly Dictionary<Tuple<string, string>, string> WrappingFormatCache =
            new Dictionary<Tuple<string, string>, string>();

        public ConditionalWrappingCommand(
            ExcelAutomationContext context,
            string ifCaseFormat,
            string replaceString,
            string activityType,
            string category
        )
            : base(context, RangeType.CellsRange)
        {
            // The tracking token is set before the regex and the format are built.
            CommandUsageTrackingToken = UsageTracking.EnableUsageTracking(activityType, category);
            // Both helpers return the cached instance when the same (ifCaseFormat, replaceString)
            // pair has been seen before.
            _extractWrappedFormulaRegex = GetWrappingRegex(ifCaseFormat, replaceString);
            _wrapFormatString = GetWrappingFormat(ifCaseFormat, replaceString, activityType);
        }

        protected override bool CommandValidate(Range selection)
        {
            // The base result is ignored. A selection that holds protected cells is rejected with
            // an exception, not a false return.
            base.CommandValidate(selection);

            if (CheckSelectionForProtectedCells(selection))
            {
                throw new Exception(ProtectedSheetWarning);
            }

            return true;
        }

        protected override void Execute(Range selection)
        {
            // IsDirty is reset here and is only set back to true by DoCellCallback when a formula
            // actually changes.
            IsDirty = false;
            using (var ws = selection.Worksheet)
            {
                using (var usedRange = ws.UsedRange)
                {
                    // Cells of the selection outside the used range are never visited. A selection
                    // wholly outside it does nothing and registers no undo.
                    using (var validRange = Range.Intersect(selection, usedRange))
                    {
                        if (validRange != null)
                        {
                            if (SingleStepUndoEnabled())
                            {
                                // The undo step captures the whole selection before any cell is
                                // rewritten.
                                RegisterCommandUndoOnSuccess(RangeUndoStep.Create(selection),
                                    ResourceStrings.Excel_Undo_ConditionalWrapping);
                            }

                            validRange.ProperEnumerate(RangeCallback);
                        }
                    }
                }
            }
        }

        protected override void DoCellCallback(Range cell, string formula, string value)
        {
            // The formula is trimmed before matching. The inequality check below therefore also
            // compares against the trimmed text.
            formula = formula.Trim();
            var replacementString = _wrapFormatString;
            var match = _extractWrappedFormulaRegex.Match(formula);
            var replacementFormula = formula;

            if (match.Success)
            {
                // Unwrap example: "=IFERROR(A1/B1,\"N/M\")" with replaceString "N/M" matches the
                // IFERROR branch and captures "A1/B1", so the result is "=A1/B1".
                replacementFormula = "=" + (formula.StartsWith("=IF") ? "" : "=") + match.Groups["formula"];
            }
            else if (formula.StartsWith("="))
            {
                // Wrap example: the IF format "=IF(X,\"N/M\",{0})" and the formula "=A1/B1" give
                // "=IF(X,\"N/M\",A1/B1)". Trim('=') strips '=' from both ends. Constants are left
                // unchanged because they do not start with "=".
                replacementFormula = string.Format(replacementString, formula.Trim('='));
            }

            if (formula != replacementFormula)
            {
                IsDirty = true;
                // The formula is written only when it changes.
                cell.SetFormula(replacementFormula);
            }
        }

        private static Regex GetWrappingRegex(string ifCaseFormat, string replaceString)
        {
            var key = new Tuple<string, string>(ifCaseFormat, replaceString);
            if (WrappingRegexCache.ContainsKey(key))
            {
                return WrappingRegexCache[key];
            }

            // Escaping makes characters such as '.', '(' or '/' in replaceString match literally.
            replaceString = Regex.Escape(replaceString);

            var pattern = "(=IF\\(.*?(?'formula'.*).*?,\"" + replaceString + "\",(\\'formula')\\))" // =IF(...,"N/M",('formula'))
                          + "|"
                          + "(=IFERROR\\((?'formula'.*),\"" + replaceString + "\"\\))"; // =IFERROR(...,"N/M")

            // The regex is not anchored, so a wrapped form anywhere in the formula counts as a
            // match. IgnoreCase also lets "=iferror(" match.
            var regex = new Regex(pattern, RegexOptions.CultureInvariant |
                                           RegexOptions.IgnoreCase |
                                           RegexOptions.Compiled);
            WrappingRegexCache.Add(key, regex);
            return regex;
        }

        private static string GetWrappingFormat(string ifCaseFormat, string replaceString, string activityType)
        {
            // The key holds only ifCaseFormat and replaceString, so activityType is not part of
            // the cached lookup.
            var key = new Tuple<string, string>(ifCaseFormat, replaceString);
            if (WrappingFormatCache.ContainsKey(key))
            {
                return WrappingFormatCache[key];
            }

            var format = ""; // =IF(...,"N/M",{0})
            if (activityType == "ConditionalWrappingIfError")
            {
                // In the IfError form, the cell formula is inserted only where ifCaseFormat itself
                // contains a {0} placeholder.
                format = "=" + ifCaseFormat + ",\"" + replaceString + "\")";
            }
            else
            {
                // Any other braces in ifCaseFormat or replaceString are read by string.Format as
                // placeholders too.
                format = "=IF(" + ifCaseFormat + ",\"" + replaceString + "\",{0})";
            }

            WrappingFormatCache.Add(key, format);

            return format;
        }
    }
}
