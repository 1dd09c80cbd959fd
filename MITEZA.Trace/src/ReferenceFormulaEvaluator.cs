/*
 * Turns a lookup function found in a traced formula into an Excel formula of the form
 * =CELL("address", INDEX(...)), whose value is the address of the cell the lookup lands on. The
 * constructor maps VLOOKUP, HLOOKUP, INDEX and MATCH to parser methods, and TryGetFormulaString
 * picks one by the function's Value. The trace helper then either evaluates that formula to text
 * and parses it as a range, or runs it and goes to the result. Parsers read the Function by
 * argument index and then by part within the argument, and use the helper to evaluate
 * sub-expressions in Excel.
 */
using MITEZA.Trace;
using MITEZA.Trace.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using FENDALIO.ExcelWrappers;
using FENDALIO.OfficeWrappers;
using FENDALIO.ComWrappers;
using TraceType = MITEZA.Trace.Models.TraceObjectType;

namespace MITEZA.Trace
{
    public class ReferenceFormulaEvaluator
    {
        const string indirectStr = "INDIRECT(";
        private ITraceHelper _traceHelper;
        private Function _function;
        /// <summary>
        /// Keys use the default case-sensitive comparer, so only upper-case names such as "VLOOKUP"
        /// are found.
        /// </summary>
        private Dictionary<string, Func<Function, string>> _functionParserMap = new Dictionary<string, Func<Function, string>>();

        public ReferenceFormulaEvaluator(ITraceHelper traceHelper, Function function)
        {
            this._functionParserMap.Add("VLOOKUP", this.ParseVlookupFormula);
            this._functionParserMap.Add("HLOOKUP", this.ParseHlookupFormula);
            this._functionParserMap.Add("INDEX", this.ParseIndexFormula);
            this._functionParserMap.Add("MATCH", this.ParseMatchFormula);
            this._traceHelper = traceHelper;
            this._function = function;
        }

        public bool IsFormulaImplemented(string formulaSignature)
        {
            return this._functionParserMap.ContainsKey(formulaSignature);
        }

        /// <summary>
        /// Try to get the string to go-to reference cell-range/cell.
        /// returns false  if no parser for the function is not available.
        /// </summary>
        /// <param name="signature">function name</param>
        /// <param name="function">function to be evaluated</param>
        /// <param name="formula">resultant string formula</param>
        /// <returns>returns false  if no parser for the function is not available</returns>
        public bool TryGetFormulaString(string signature, Function function, out string formula)
        {
            formula = string.Empty;
            // An unknown name and a parser returning an empty string both give false.
            if (this._functionParserMap.ContainsKey(signature))
            {
                formula = this._functionParserMap[signature](function);
                return !string.IsNullOrEmpty(formula);
            }
            return false;
        }

        /// <summary>
        /// Execute function and go-to reference cell-range/cell.
        /// </summary>
        public void ExecuteAndGoToReference()
        {
            var signature = this._function.Value;
            var formula = string.Empty;
            if (this.TryGetFormulaString(signature, this._function, out formula))
            {
                this._traceHelper.ExecuteFormulaAndGotoAddress(formula);
            }
            else
            {
                // This is raised both for unmapped functions and for a parser that returned an
                // empty formula.
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Execute function and evaluate to range object.
        /// </summary>
        /// <returns>cell range</returns>
        public bool TryExecuteAndGetCellRange(out Range range)
        {
            range = null;
            var function = this._function;
            var signature = this._function.Value;
            var formula = string.Empty;
            if(this.TryGetFormulaString(signature, function, out formula))
            {
                var targetAddress = this._traceHelper.EvaluateToString(formula);
                return this._traceHelper.TryParseAsRange(targetAddress, out range);
            }

            // This is also reached when a mapped parser returns an empty string, e.g. a MATCH
            // whose array does not parse as a range.
            throw new NotImplementedException();
        }

        #region private methods

        /// <summary>
        /// Returns true when lookupValue is an evaluated result rather than a literal; the lookup
        /// parsers then build an IFERROR that tries both the unquoted and the quoted form. A
        /// constant is returned trimmed, with false, and is placed into MATCH as written.
        /// </summary>
        private bool ParseLookupValue(Function function, out string lookupValue)
        {
            // If lookup value is multicell then return the evaluated address.
            if (function[0].Count > 1)
            {
                // A multi-part lookup value is rebuilt as one expression, using source text for
                // non-constant parts and values for constants, and then evaluated as a whole.
                var lookupValueAssByExpression = string.Concat(function[0].Select(f => f.TraceType != TraceType.Constant ? f.OriginalExpressionString : f.Value));
                lookupValue = this._traceHelper.EvaluateToString(lookupValueAssByExpression);
                return true;
            }

            // If lookup is constant.
            if (function[0][0].TraceType == TraceType.Constant)
            {
                lookupValue = function[0][0].Value.Trim();
                return false;
            }

            if (function[0][0] is BasicCell)
            {
                var cellToLookup = function[0][0] as BasicCell;
                var datetimeQualifierCharacters = new List<string> { "m", "d", "y", "h", "mm", "s" };
                // For a non-zero cell whose number format contains date or time letters, the raw
                // Value2 number is used rather than evaluated text, so MATCH compares numbers.
                if (cellToLookup.Value2 != 0 && !string.IsNullOrEmpty(cellToLookup.NumberFormat) && datetimeQualifierCharacters.FirstOrDefault(c => cellToLookup.NumberFormat.Contains(c)) != null)
                {
                    lookupValue = cellToLookup.Value2.ToString();
                }
                else
                {
                    lookupValue = this._traceHelper.EvaluateToString(function[0][0].OriginalExpressionString);
                }

                return true;
            }

            lookupValue = this._traceHelper.EvaluateToString(function[0][0].OriginalExpressionString);
            return true;
        }

        private string ParseVlookupFormula(Function function)
        {
            var matchFormulaFormat = "MATCH({0}, {1}, {2})";
            var lookupValue = string.Empty;
            // If lookup is not constant, evaluate address to string.
            if (this.ParseLookupValue(function, out lookupValue))
            {
                Range lookaupRange;
                // When the evaluated value parses as a range, the quoted text form is tried first;
                // otherwise the unquoted form is tried first. Example: a value of 42 that is not a
                // range gives IFERROR(MATCH(42, arr, 0), MATCH("42", arr, 0)).
                if (this._traceHelper.TryParseAsRange(lookupValue, out lookaupRange))
                {
                    matchFormulaFormat = "IFERROR(MATCH(\"{3}\", {1}, {2}), MATCH({0}, {1}, {2}))";
                }
                else
                {
                    matchFormulaFormat = "IFERROR(MATCH({0}, {1}, {2}), MATCH(\"{3}\", {1}, {2}))";
                }
            }

            //Evalauate a range/address.
            var lookupArray = string.Empty;

            //It can not be single cell. Excel will not allow to do this.
            if (function[1].Count == 2)
            {
                var start = function[1][0].OriginalExpressionString.Trim();
                var end = function[1][1].OriginalExpressionString.Trim();

                //If reference argument contain INDIRECT function inside, we have to replace this function to result that it returns.
                if (start.ToUpper().Contains(indirectStr))
                {
                    start = this.FilterIndirectFunctionOutOfFormula(start);
                }
                if (end.ToUpper().Contains(indirectStr))
                {
                    end = this.FilterIndirectFunctionOutOfFormula(end);
                }
                // Two parts are the two ends of a range split at ':' and are joined back, so A2
                // and D10 give A2:D10.
                lookupArray = start + ":" + end;
            }
            else
            {
                lookupArray = function[1][0].OriginalExpressionString.Trim();
            }

            var matchingColumnNum = function[2][0].OriginalExpressionString.Trim();
            // With three arguments, Excel's approximate-match default of 1 is kept. With a fourth
            // argument the match type is 0 unless its text parses as a boolean true. "TRUE" gives
            // 1, while "FALSE", "0" and even "1" give 0, because bool.TryParse rejects digits.
            var isRangesort = 1;
            if (function.Count >= 4)
            {
                isRangesort = 0;
                var astxtRangeLookup = true;
                if (function[3].Count > 0 && bool.TryParse(function[3][0].Value.Trim(), out astxtRangeLookup))
                {
                    isRangesort = astxtRangeLookup == false ? 0 : 1;
                }
            }

            //We will search lookup column address and intersect it with reference array if it is possible.
            var lookupArrayAddress = string.Empty;
            string lookupColumnAddress = string.Empty;
            Range lookupArrayRange = null;
            // If the array does not parse, lookupArrayAddress stays empty and MATCH gets an empty
            // second argument.
            if (this._traceHelper.TryParseAsRange(lookupArray, out lookupArrayRange))
            {
                using (lookupArrayRange)
                {
                    lookupColumnAddress = this._traceHelper.FindLookupColumn(lookupArrayRange);
                    // The sheet part is quoted so that sheet names containing spaces stay valid.
                    lookupArrayAddress = "'" + lookupArrayRange.Address.SheetPart + "'!" + lookupColumnAddress;
                }
            }

            //Match function to determine according row;
            var MatchFormulaString = string.Format(matchFormulaFormat, lookupValue.Replace(" ", ""), lookupArrayAddress, isRangesort, lookupValue);
            // The first format stripped spaces from {0}. For the plain template the value is
            // formatted again without stripping, so a constant such as "New York" keeps its space.
            if (matchFormulaFormat == "MATCH({0}, {1}, {2})") MatchFormulaString = string.Format(matchFormulaFormat, lookupValue, lookupArrayAddress, isRangesort);

            //A syntax of function is: = object that you want to refer (MATCH (lookupvalue, lookuparray, [range_lookup])).
            return string.Format("=CELL(\"address\", INDEX({0}, {1}, {2}))", lookupArray, MatchFormulaString, matchingColumnNum);
        }

        /// <summary>
        /// Replaces the INDIRECT(...) call found first in formula, and any identical copies, with
        /// the text it evaluates to. The scan starts after "INDIRECT(" and counts nested
        /// parentheses until it reaches the ')' that closes INDIRECT. For INDIRECT(CONCAT(B1,C1))
        /// the inner pair balances and the argument is CONCAT(B1,C1). If no closing ')' is found,
        /// the argument runs to the end of the text.
        /// </summary>
        private string FilterIndirectFunctionOutOfFormula(string formula)
        {
            const string indirectSignature = "INDIRECT(";

            var indirectFunctionStartsAt = formula.ToUpper().IndexOf(indirectSignature);
            var openBracketsCount = 0;
            var indirectFunctionFinishesAt = indirectFunctionStartsAt + indirectSignature.Length;
            
            while(indirectFunctionFinishesAt < formula.Count())
            {
                var curentCharacter = formula[indirectFunctionFinishesAt];
                if (curentCharacter == '(')
                {
                    openBracketsCount++;
                }
                else if (curentCharacter == ')')
                {
                    if (openBracketsCount <= 0)
                    {
                        break;
                    }
                    openBracketsCount--;
                }
                indirectFunctionFinishesAt++;
            }
            var indirectArgStart = indirectFunctionStartsAt + indirectSignature.Length;
            var indirectArg = formula.Substring(indirectArgStart, indirectFunctionFinishesAt - indirectArgStart);

            return formula.Replace(indirectSignature + indirectArg + ")", this._traceHelper.EvaluateToString(indirectArg));
        }

        private string ParseCellFormula(Function function)
        {
            return function.OriginalExpressionString;
        }

        private string ParseIndexFormula(Function function)
        {
            // INDEX already yields a reference, so its expression is wrapped in CELL unchanged.
            return string.Format("=CELL(\"address\", {0})",function.OriginalExpressionString);
        }

        /// <summary>
        /// Counterpart of ParseVlookupFormula for rows. MATCH runs along one row of the table to
        /// pick the column, and the original row index supplies the row.
        /// </summary>
        private string ParseHlookupFormula(Function function)
        {
            var matchFormulaFormat = "MATCH({0}, {1}, {2})";
            var lookupValue = string.Empty;
            // If lookup is not constant, evaluate address to string.
            if (this.ParseLookupValue(function, out lookupValue))
            {
                Range lookaupRange;
                if (this._traceHelper.TryParseAsRange(lookupValue, out lookaupRange))
                {
                    matchFormulaFormat = "IFERROR(MATCH(\"{3}\", {1}, {2}), MATCH({0}, {1}, {2}))";
                }
                else
                {
                    matchFormulaFormat = "IFERROR(MATCH({0}, {1}, {2}), MATCH(\"{3}\", {1}, {2}))";
                }
            }

            //Evalauate a range/address.
            var lookupArray = string.Empty;

            //It can not be single cell. Excel will not allow to do this.
            if (function[1].Count == 2)
            {
                var start = function[1][0].OriginalExpressionString.Trim();
                var end = function[1][1].OriginalExpressionString.Trim();

                //If reference argument contain INDIRECT function inside, we have to replace this function to result that it returns.
                if (start.ToUpper().Contains(indirectStr))
                {
                    start = this.FilterIndirectFunctionOutOfFormula(start);
                }
                if (end.ToUpper().Contains(indirectStr))
                {
                    end = this.FilterIndirectFunctionOutOfFormula(end);
                }
                lookupArray = start + ":" + end;
            }
            else
            {
                lookupArray = function[1][0].OriginalExpressionString.Trim();
            }

            var matchingRowNum = function[2][0].OriginalExpressionString.Trim();
            var isRangesort = 1;
            // This follows the same match-type rule as ParseVlookupFormula.
            if (function.Count >= 4)
            {
                isRangesort = 0;
                var astxtRangeLookup = true;
                if (function[3].Count > 0 && bool.TryParse(function[3][0].Value.Trim(), out astxtRangeLookup))
                {
                    isRangesort = astxtRangeLookup == false ? 0 : 1;
                }
            }

            //We will search lookup row address and intersect it with reference array if it is possible.
            var lookupArrayAddress = string.Empty;
            Range lookupArrayRange = null;
            // Intersecting the entire sheet row of rows[0L] with the table limits MATCH to the
            // table's own columns.
            if (this._traceHelper.TryParseAsRange(lookupArray, out lookupArrayRange))
            {
                using (lookupArrayRange)
                using (var rows = lookupArrayRange.Rows)
                using (var firstRow = rows[0L]) // first row
                using (var entireRow = firstRow.EntireRow)
                using (var intersection = Range.Intersect(entireRow, lookupArrayRange))
                {
                    lookupArrayAddress = "'" + intersection.Address.SheetPart + "'!" + intersection.Address.RangePart;
                }
            }

            //Match function to determine according row;
            var MatchFormulaString = string.Format(matchFormulaFormat, lookupValue.Replace(" ", ""), lookupArrayAddress, isRangesort, lookupValue);
            if (matchFormulaFormat == "MATCH({0}, {1}, {2})") MatchFormulaString = string.Format(matchFormulaFormat, lookupValue, lookupArrayAddress, isRangesort);

            //A syntax of function is: =CELL("address", INDEX(Array, Condition row number, Match Function)).
            return string.Format("=CELL(\"address\", INDEX({0}, {1}, {2}))", lookupArray, matchingRowNum, MatchFormulaString);
        }

        /// <summary>
        /// Rebuilds MATCH as an INDEX into its own lookup array at the position MATCH returns, so
        /// that CELL yields the matched cell's address. Returns an empty string, and so no formula,
        /// when the array does not parse as a range.
        /// </summary>
        private string ParseMatchFormula(Function function)
        {
            // A lookup array tokenized as start and end cells is joined back into one range.
            var lookupArray = function[1].Count == 2 ? function[1][0].OriginalExpressionString.Trim() + ":" + function[1][1].OriginalExpressionString.Trim() : function[1][0].OriginalExpressionString.Trim();
            Range lookupArrayRange = null;
            string matchFormulaString;
            if (this._traceHelper.TryParseAsRange(lookupArray, out lookupArrayRange))
            {
                using (lookupArrayRange)
                {
                    // A one-cell array can only match at its single cell, so MATCH is not
                    // evaluated.
                    if (lookupArrayRange.ColumnCount == 1 && lookupArrayRange.RowCount == 1)
                    {
                        matchFormulaString = string.Format("=CELL(\"address\", INDEX({0}, 1, 1))", lookupArray);
                    }
                    else
                    {
                        // The whole MATCH expression is evaluated in Excel to get the position,
                        // e.g. 3.
                        var matchTypeValue = this._traceHelper.EvaluateToString(function.OriginalExpressionString);
                        // Arrays with more than one row are treated as vertical, and the position
                        // picks the row; a one-row array uses the position as the column. Example:
                        // position 3 in A1:A10 gives INDEX(A1:A10, 3, 1).
                        if (lookupArrayRange.RowCount > 1)
                        {
                            matchFormulaString = string.Format("=CELL(\"address\", INDEX({0}, {1}, 1))", lookupArray, matchTypeValue);
                        }
                        else
                        {
                            matchFormulaString = string.Format("=CELL(\"address\", INDEX({0}, 1, {1}))", lookupArray, matchTypeValue);
                        }
                    }
                }
            }
            else
            {
                return string.Empty;
            }

            return matchFormulaString;
        }

        #endregion
    }
}
