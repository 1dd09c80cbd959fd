/*
 * Builds and edits the precedents side of a trace. The root cell becomes a model, and a formula
 * root is expanded by tokenizing its formula. Each token becomes a function, a cell or range
 * reference, a named range or a literal. Formula cells and ranges are registered by Guid in the
 * shared _expandableSheetObjects map, so ExpandFormulaCell(id) and the paged ExpandRange(id,
 * offset, max) can expand them later. The helper also draws precedent arrows, and it commits
 * formula edits with an optional bracket-completion retry and an undo step.
 */
using System;
using MITEZA.Trace.Models;
using MITEZA.ExcelWrappers;
using System.Collections.Generic;
using FENDALIO.Formulas;
using System.Linq;
using FENDALIO.ExcelWrappers;
using FENDALIO.Interfaces;
using FENDALIO.Notification;
using FENDALIO.ExcelUndo;
using FENDALIO.Notification.ToastNotification;

namespace MITEZA.Trace
{
    public class TracePrecedentsHelper : TraceHelper
    {
        /// <summary>
        /// Advanced trace is the default. With false, references into closed external workbooks
        /// become unavailable-range models instead of being opened.
        /// </summary>
        public TracePrecedentsHelper(bool isAdvancedTrace = true) : base(isAdvancedTrace: isAdvancedTrace)
        {
        }   
        protected override string UiActionName => UiActionConstants.LaunchTracePrecedentsUi;
        /// <summary>
        /// Builds the root model and, for a formula cell only, expands its first level of children
        /// at once. Screen updating is switched back on in the finally block, even when building or
        /// parsing throws.
        /// </summary>
        protected override IExpression RunTraceAsRoot(Cell sourceCell)
        {
            try
            {          
                // Turned off due to hidden structure in the past sheets.
                _application.ScreenUpdating = false;
                // The root has no parent and no place in a containing formula, hence the null, -1
                // and empty string.
                var root = GetTraceModelFromRange(sourceCell, null, true, null, -1, string.Empty);
                FormulaCell rootCell = root as FormulaCell;
                if (rootCell != null)
                {
                    // In cell edit mode, expansion is skipped and a warning toast is shown. The
                    // root is still returned, with null Children.
                    if (_application.IsExcelEditMode)
                    {
                        ToastNotificationManager.Instance.Show(MITEZA.Localization.ResourceStrings.CannotGetPrecedentsInfoError, ToastNotificationType.Warning);
                    }
                    else
                    {
                        // The using statement covers only the next statement, so the evaluator is
                        // disposed as soon as the children are built.
                        using (var nrEvaluator = new NamedRangeEvaluator(sourceCell))
                            rootCell.Children = ExpandFormulaCell(sourceCell, _homeAddressData, nrEvaluator, rootCell);
                    }
                }

                return root;
            }
            finally
            {
                _application.ScreenUpdating = true;
            }
        }

        public MITEZA.Trace.Models.ArithmeticExpression ExpandFormulaCell(string id)
        {
            var node = _expandableSheetObjects[id];

            // The node is re-resolved from its absolute address on every call, so the live range
            // is fetched fresh and not held between calls.
            var originalAddressData = MITEZA.ExcelWrappers.ExcelAddressParser.Parse(node.FullAddress);

            using (var rangeContext = GetRange(originalAddressData))
            {
                using (var nrEvaluator = new NamedRangeEvaluator(rangeContext.Range))
                {
                    var childnodes = ExpandFormulaCell(rangeContext.Range, originalAddressData, nrEvaluator, node);
                    var isRemote = rangeContext.IsRemote;
                    return childnodes;
                }
            }
        }
        /// <summary>
        /// Only a single cell that has a formula is parsed. A multi-cell range or a plain cell
        /// returns null.
        /// </summary>
        private MITEZA.Trace.Models.ArithmeticExpression ExpandFormulaCell(Range range, ExcelAddressData addressData, NamedRangeEvaluator nrEvaluator, IExpandable parent)
        {
            if (range.IsRangeASingleCell)
            {
                using (Cell singleCell = range.SingleCell)
                {
                    if (singleCell.HasFormula)
                        return (ParseArithmeticExpression(singleCell.Formula.ToString(), addressData, nrEvaluator, parent));
                }
            }
            return null;
        }

        /// <summary>
        /// Pages through a registered range node. offSet is the index of the first row or cell to
        /// return, and maxResult is the page size.
        /// </summary>
        public List<MITEZA.Trace.Models.IExpression> ExpandRange(string id, int offSet, int maxResult)
        {
            var node = _expandableSheetObjects[id];

            var originalAddressData = MITEZA.ExcelWrappers.ExcelAddressParser.Parse(node.FullAddress);

            using (var rangeContext = GetRange(originalAddressData))
            {
                var childnodes = ExpandRange(rangeContext.Range, offSet, maxResult, rangeContext.IsWorkbookOPen, node);
                var isRemote = rangeContext.IsRemote;
                return childnodes;
            }
        }

        /// <summary>
        /// Chooses how to split the range. A block with several rows and several columns gives one
        /// model per row, built by GetTraceModelFromRange over that row's cells. A single column
        /// gives one model per cell going down, and a single row one per cell going across. A range
        /// that is not multi-cell returns null.
        /// </summary>
        private List<IExpression> ExpandRange(Range range, int offSet, int maxResult, bool isRemoteBookOpen, IExpandable parent)
        {
            if (range.IsRangeAMultiCell)
            {
                if (range.RowCount > 1 && range.ColumnCount > 1)
                {
                    using (Range rows = range.Rows)
                    {
                        List<IExpression> childnodes = new List<IExpression>(maxResult);
                        // The end index is clamped to the row count. For example, 250 rows with
                        // offSet 200 and maxResult 100 give loopTo = min(250, 300) - 1 = 249, so
                        // 50 rows are returned.
                        for (int i = offSet, loopTo = Math.Min(rows.Count, offSet + maxResult) - 1; i <= loopTo; i++)
                        {
                            using (Cell row = rows[i])
                            {
                                using (Range cells = row.Cells)
                                {
                                    // Paged models have no original address or formula position
                                    // because they do not come from formula text. The parent link
                                    // still lets them detect cycles.
                                    MITEZA.Trace.Models.IExpression eachModel = GetTraceModelFromRange(cells, null, isRemoteBookOpen, parent, -1, string.Empty);
                                    childnodes.Add(eachModel);
                                }
                            }
                        }
                        return childnodes;
                    }
                }
                else if (range.RowCount > 1)
                {
                    using (Range rows = range.Rows)
                    {
                        // A single column is walked row by row, one cell per row.
                        return ExpandOneDimensionalRange(offSet, maxResult, rows, isRemoteBookOpen, parent);
                    }
                }
                else
                {
                    using (Range columns = range.Columns)
                    {
                        // A single row is walked column by column, one cell per column.
                        return ExpandOneDimensionalRange(offSet, maxResult, columns, isRemoteBookOpen, parent);
                    }
                }
            }
            else
            {
                return null;
            }
        }

        private List<MITEZA.Trace.Models.IExpression> ExpandOneDimensionalRange(int offSet, int maxResult, Range cols, bool isRemotebookOpen, IExpandable parent)
        {
            List<MITEZA.Trace.Models.IExpression> childnodes = new List<MITEZA.Trace.Models.IExpression>(maxResult);
            // Uses the same clamping as the two-dimensional case. For example, 30 cells with
            // offSet 0 and maxResult 50 give loopTo = 29, so all 30 cells are returned.
            for (int i = offSet, loopTo = Math.Min(cols.Count, offSet + maxResult) - 1; i <= loopTo; i++)
            {
                using (Cell subCell = cols[i])
                {
                    MITEZA.Trace.Models.IExpression eachModel = GetTraceModelFromRange(subCell, null, isRemotebookOpen, parent, -1, string.Empty);
                    childnodes.Add(eachModel);
                }
            }

            return childnodes;
        }

        /// <summary>
        /// Whitespace is kept as tokens, and CondenseConstantExpressions later drops
        /// whitespace-only literal runs. A formula the parser rejects returns null, which leaves
        /// the node without children.
        /// </summary>
        private ArithmeticExpression ParseArithmeticExpression(string formula, ExcelAddressData parentAddressData, NamedRangeEvaluator nrEvaluator, IExpandable parent)
        {
            FENDALIO.Formulas.IFormula parsedFormula;
            if (Formula.TryParse(formula, new FormulaParsingOptions() { PreserveWhitespace = true }, out parsedFormula))
            {
                return ParseTokenizedExpression(parsedFormula.Tokens.ToArray(), parentAddressData, nrEvaluator, parent);
            }

            return null;
        }

        /// <summary>
        /// Merges each run of adjacent Literal expressions into one trimmed Literal placed at the
        /// run's start, and passes every other expression through in order. For example, literals
        /// "+" at 3, " " at 4 and "2" at 5 followed by a cell become Literal "+ 2" at 3, then the
        /// cell.
        /// </summary>
        private static List<IExpression> CondenseConstantExpressions(IEnumerable<IExpression> expressions)
        {
            List<IExpression> result = new List<IExpression>();
            string curLiteral = "";
            int startIndex = -1;
            foreach (var exp in expressions)
            {
                if (exp is Literal)
                {
                    Literal literal = exp as Literal;
                    // The start index is taken only while the accumulated text is still empty,
                    // which marks the beginning of a run.
                    if (string.IsNullOrEmpty(curLiteral))
                    {
                        startIndex = literal.IndexStart;
                    }
                    curLiteral += literal.Value;
                }
                else
                {
                    // A run that is only whitespace yields no Literal.
                    if (!string.IsNullOrWhiteSpace(curLiteral))
                    {
                        result.Add(new Literal(curLiteral.Trim(), startIndex));
                        curLiteral = "";
                    }

                    result.Add(exp);

                }

            }
            // Flushes a run that reaches the end of the list, since no non-literal follows to
            // trigger the flush inside the loop.
            if (!string.IsNullOrWhiteSpace(curLiteral))
            {
                result.Add(new Literal(curLiteral.Trim(), startIndex));
            }
            return result;
        }

        /// <summary>
        /// Parses a tokenized formula into a trace expression
        /// </summary>
        /// <param name="tokens">The tokenized formula</param>
        /// <returns></returns>
        private ArithmeticExpression ParseTokenizedExpression(IEnumerable<IFormulaToken> tokens, ExcelAddressData parentAddressData, NamedRangeEvaluator nrEvaluator, IExpandable parent)
        {
            // Each token becomes one of three things: a Function whose parameters are parsed
            // recursively, the parse of a parameter's own tokens, or a single interpreted cell,
            // range, name or literal.
            var expressionTokens = tokens.ToArray().SplitTokens(true);
            List<IExpression> expressions = new List<IExpression>();
            for (int i = 0; i < expressionTokens.Length; i++)
            {
                IFormulaToken token = expressionTokens[i];
                if (token is BaseFunction)
                {
                    BaseFunction function = token as BaseFunction;
                    Function funcLogicModel = new Function(
                        function.Name,
                        ParseTokenizedFunctionParameters(function.Parameters, parentAddressData, nrEvaluator, parent),
                        token.TokenStart, token.ToString());

                    expressions.Add(funcLogicModel);
                }
                else if (token is FormulaParameter)
                {
                    FormulaParameter argument = token as FormulaParameter;
                    // Returns the parameter's own parse straight away.
                    // ParseTokenizedFunctionParameters passes each parameter token in a list of
                    // its own.
                    return ParseTokenizedExpression(argument.FormulaValue.Tokens, parentAddressData, nrEvaluator, parent);
                }
                else
                {
                    expressions.Add(TryInterpretCellToken(token, parentAddressData, nrEvaluator, parent));
                }
            }

            // IndexStart comes from the first expression before condensing, so it can point at a
            // whitespace literal that condensing removed. It is -1 when there are no tokens.
            return new ArithmeticExpression(CondenseConstantExpressions(expressions), expressions.Count > 0 ? expressions.First().IndexStart : -1, string.Empty);
        }

        /// <summary>
        /// Produces one ArithmeticExpression for each token in the function's Parameters, in the
        /// same order.
        /// </summary>
        private List<ArithmeticExpression> ParseTokenizedFunctionParameters(IEnumerable<IFormulaToken> tokens, ExcelAddressData parentAddressData, NamedRangeEvaluator nrEvaluator, IExpandable parent)
        {
            List<ArithmeticExpression> parameters = new List<ArithmeticExpression>();
            foreach (var token in tokens)
            {
                parameters.Add(ParseTokenizedExpression(new List<IFormulaToken>() { token }, parentAddressData, nrEvaluator, parent));
            }
            return parameters;
        }


        /// <summary>
        /// Resolves one token in this order: a quoted string stays a literal; otherwise the text is
        /// tried as a direct reference, qualified with the parent's workbook and sheet when it
        /// lacks them; then as a name through the evaluator; and last as any address GetRange can
        /// still open. Text that none of these resolve becomes a Literal holding the trimmed token
        /// text as written, before any qualification.
        /// </summary>
        private IExpression TryInterpretCellToken(IFormulaToken token, ExcelAddressData parentAddressData, NamedRangeEvaluator nrEvaluator, IExpandable parent)
        {
            string formulaValue = token.ToString().Trim();
            string formulaValueOriginal = formulaValue;

            // A leading double quote marks a string constant, which is never looked up as a
            // reference.
            if (!formulaValue.StartsWith("\""))
            {
                MITEZA.ExcelWrappers.ExcelAddressData addressData;
                addressData = MITEZA.ExcelWrappers.ExcelAddressParser.Parse(formulaValue);

                // Qualification happens only when the parent sits in a named workbook. A bare B2
                // then takes the parent's workbook, path and sheet. Sheet2!B2 keeps Sheet2 but
                // takes the parent's workbook.
                if (!string.IsNullOrEmpty(parentAddressData.WorkbookName))
                {
                    if (string.IsNullOrEmpty(addressData.WorkbookName))
                    {
                        addressData = new MITEZA.ExcelWrappers.ExcelAddressData()
                        {
                            PathName = parentAddressData.PathName,
                            WorkbookName = parentAddressData.WorkbookName,
                            WorksheetName = addressData.WorksheetName ?? parentAddressData.WorksheetName,
                            RangeAddress = addressData.RangeAddress
                        };

                        // formulaValue is rewritten to the qualified form, so the element check
                        // below sees the full reference.
                        formulaValue = addressData.ToString();
                    }

                    // Runs when the sheet name is still null or empty, which includes an empty
                    // name that the ?? above did not replace. The text is then written relative to
                    // the parent's address.
                    if (string.IsNullOrEmpty(addressData.WorksheetName))
                    {
                        addressData.PathName = parentAddressData.PathName;
                        formulaValue = addressData.ToString(parentAddressData, isWorkbookOpen: false);
                    }
                }

                AddressParser.RangeReference currentSheetRef;
                AddressParser.RangeReference tmpWookbookRef;
                AddressParser.AddressParseTokens elements;
                // Only text that the address parser can split into reference elements is handled
                // here as a direct cell or range reference.
                if (AddressParser.TryExtractElements(formulaValue, out currentSheetRef, out tmpWookbookRef, out elements))
                {
                    IExpression trace = null;
                    // True when the reference's workbook differs from the home workbook.
                    var isWorkbookOpen = _homeAddressData.IsDifferentWorkbook(addressData);
                    // A basic trace does not open an external workbook that is closed. The
                    // reference becomes an unavailable-range model showing its absolute address.
                    if (!IsAdvancedTrace && isWorkbookOpen && !IsWorkbookOpen(addressData))
                    {
                        formulaValue = addressData.ToString();
                        trace = GetTraceModelFromUnavailableRange(formulaValue, token.TokenStart, token.ToString());
                        return trace;
                    }

                    using (var rangeContext = GetRange(addressData))
                    {
                        // A null range means the reference could not be opened. A remote reference
                        // is shown with its full address, and a local one in local form.
                        if (rangeContext.Range == null)
                        {
                            if (rangeContext.IsRemote)
                            {
                                formulaValue = addressData.ToString();
                            }
                            else
                            {
                                formulaValue = addressData.ToStringAsLocal();
                            }
                            trace = GetTraceModelFromUnavailableRange(formulaValue, token.TokenStart, token.ToString());
                        }
                        else
                        {
                            // The workbook-open flag comes from the range context, and the token's
                            // start and text are kept for display and naming.
                            trace = GetTraceModelFromRange(rangeContext.Range, addressData, rangeContext.IsWorkbookOPen, parent, token.TokenStart, token.ToString());
                        }
                    }
                    return trace;
                }

                Range rng;
                // Names are tried only after direct references fail. A named range's address is
                // built from the range itself, and its workbook is treated as open.
                if (nrEvaluator.TryGetRange(formulaValue, out rng))
                {
                    ExcelAddressData originalAddress = new ExcelAddressData(rng);
                    return GetTraceModelFromRange(rng, originalAddress, isWorkbookOpen: true, parent: parent, start: token.TokenStart, originalStr: token.ToString());
                }
                // Last resort: the parsed address may still open even though no reference elements
                // were extracted. The ?. copes with a null context, and the range is disposed
                // after use.
                using (var rangeContext = GetRange(addressData))
                using (var namedRange = rangeContext?.Range)
                {
                    if (namedRange != null)
                    {
                        return GetTraceModelFromRange(namedRange, addressData, isWorkbookOpen: true, parent: parent, start: token.TokenStart, originalStr: token.ToString());
                    }

                    return new Literal(formulaValueOriginal, token.TokenStart);
                }
            }

            return new Literal(formulaValueOriginal, token.TokenStart);
        }

        /// <summary>
        /// Maps a range to its model. A single formula cell becomes a FormulaCell, a single plain
        /// cell a BasicCell, and a multi-cell range or a whole row or column a ListRange; anything
        /// else gives null. Only the FormulaCell and ListRange results are registered under their
        /// Guid string, which is what ExpandFormulaCell(id) and ExpandRange(id) look up. Each
        /// FormulaCell gets a new Guid, so tracing the same cell twice adds two entries.
        /// </summary>
        protected IExpression GetTraceModelFromRange(Range xlRange, ExcelAddressData originalAddress, bool isWorkbookOpen, IExpandable parent, int start, string originalStr)
        {
            if (xlRange.IsRangeASingleCell)
            {
                using (Cell c = xlRange.SingleCell)
                {
                    if (c.HasFormula)
                    {
                        // Children are left null here. RunTraceAsRoot or ExpandFormulaCell(id)
                        // fills them in later.
                        var f = new FormulaCell(c, originalAddress, isWorkbookOpen, _homeAddressData, parent, null, start, originalStr);
                        _expandableSheetObjects[f.Id.ToString()] = f;
                        return f;
                    }
                    else
                        return new BasicCell(c, originalAddress, isWorkbookOpen, _homeAddressData, start, originalStr);
                }
            }
            else if (xlRange.IsRangeAMultiCell || xlRange.IsEntireColumn || xlRange.IsEntireRow)
            {
                var f = new ListRange(xlRange, originalAddress, isWorkbookOpen, _homeAddressData, parent, start, originalStr);
                _expandableSheetObjects[f.Id.ToString()] = f;            
                if (xlRange.IsEntireColumn || xlRange.IsEntireRow)
                    f.IsNotEntireRowOrCol = false;    // EntireRow and EntireCol always have unlimited rows anyway               
                return f;
            }
            else
                return null;

        }        

        /// <summary>
        /// The argument is a remove flag: false draws the precedent arrows, and RemoveArrows passes
        /// true to clear them.
        /// </summary>
        protected override void ShowArrows(Range range)
        {
            range.ShowPrecedents(false);
        }

        protected override void RemoveArrows(Range range)
        {
            range.ShowPrecedents(true);
        }

        /// <summary>
        /// Arrows are offered only for a range that has precedents.
        /// </summary>
        protected override bool canShowArrows(Range range)
        {
            return range.HasPrecedents;
        }

        /// <summary>
        /// Appends missing closing parentheses to a formula that is only short of them. It returns
        /// false, leaving goodString equal to the input, when the brackets already balance, when a
        /// ')' ever outnumbers the '(' before it, or when any double quote appears. For example,
        /// "=SUM(A1,MAX(B1" ends with a balance of 2 and becomes "=SUM(A1,MAX(B1))".
        /// </summary>
        private static bool TryAutoCompleteBrackets(string badString, out string goodString)
        {
            // Start by assuming its fine.
            goodString = badString;

            int parenBalance = 0;
            for (int i = 0; i < badString.Length; i++)
            {
                switch (badString[i])
                {
                    case '(':
                        parenBalance += 1;
                        break;
                    case ')':
                        parenBalance -= 1;
                        break;
                    case '\"':
                        return false; // Strings are not handled
                }

                if (parenBalance < 0)
                    return false; // Oops, too many right parens

            }

            if (parenBalance == 0)
                return false; // No changes needed. Would have gone straight to a real error

            while (parenBalance > 0)
            {
                goodString += ")";
                --parenBalance;
            }

            return true;
        }

        /// <summary>
        /// Writes the user's formula into the single cell at address. If that fails and the formula
        /// is only missing closing brackets, the user is asked whether to use the completed
        /// version. A successful edit registers an undo step holding the previous formula, and a
        /// failed one writes the previous formula back.
        /// </summary>
        public bool CommitFormulaEdit(string address, string formula)
        {
            var xlAddressData = ExcelAddressParser.Parse(address);
            using (var rangeContext = GetRange(xlAddressData))
            using (Range cells = rangeContext.Range)
            using (Cell cell = cells.SingleCell)
            {

                // Captured before any attempt, so both the undo step and the failure path have the
                // formula as it was before the edit.
                var oldFormula = cell.Formula.ToString();
                string fixedFormula;
                bool editReady = TryCommitCellEdit(cell, formula);
                // The prompt appears only when the first attempt failed and bracket completion
                // produced a longer formula.
                if (!editReady && TryAutoCompleteBrackets(formula, out fixedFormula))
                {
                    if (YesNoPrompt.Show(string.Format(MITEZA.Localization.ResourceStrings.Trace_EditFormula_AutoCorrect, fixedFormula)) == YesNoPromptResult.Yes)
                        editReady = TryCommitCellEdit(cell, fixedFormula);
                }

                if (editReady)
                {
                    UndoStep step = EditCellFormulaUndoStep.Create(address, oldFormula);
                    UndoService.RegisterUndoStep(_application, step, MITEZA.Localization.ResourceStrings.Trace_EditFormula_UndoText, true);
                }
                else
                    cell.Formula = oldFormula;

                return editReady;
            }
        }

        /// <summary>
        /// Tries a formula on the cell with calculation set to manual and screen updating on. The
        /// edit is rejected when the cell then shows #NAME?, when ISERROR on the cell's address
        /// evaluates to True, or when setting the formula throws. A rejected edit writes back the
        /// cell text captured before the write.
        /// </summary>
        private static bool TryCommitCellEdit(Cell cell, string formula)
        {
            using (Worksheet ws = cell.Worksheet)
            using (FENDALIO.ExcelWrappers.Workbook wb = ws.Workbook)
            {
                // The state is pushed before the write and popped in the finally block, whether
                // the edit succeeds, is rejected or throws.
                var xlState = new ExcelState(wb);
                xlState.Calculation = ExcelState.ExcelCalculationStatus.xlCalculationManual;
                xlState.ScreenUpdating = ExcelState.ExcelStatus.xlScreenUpdatingOn;
                xlState.Push();

                string currentFormula = cell.Text;
                try 
                {
                    cell.Formula = formula;
                    // ISERROR is evaluated on the cell's address, so any error result, not only
                    // #NAME?, rejects the edit.
                    string isError = _application.EvaluateToString("=ISERROR(" + cell.Address?.ToString() + ")");
                    if (cell.Text == "#NAME?" || isError == "True")
                    {
                        cell.Formula = currentFormula;
                        return false;
                    }

                    return true;
                }
                catch (Exception)
                {
                    cell.Formula = currentFormula;
                    return false;
                }
                finally
                {
                    xlState.Pop();
                }
            }
        }

        /// <summary>
        /// Checks worksheet protection first and then a read-only workbook, and reports the first
        /// block found in Reason. Reason is empty when editing is allowed.
        /// </summary>
        public bool CanEditFormula(ExcelAddressData excelAddressData, out string Reason)
        {
            using (var rangeContext = GetRange(excelAddressData))
            using (Worksheet ws = rangeContext.Range.Worksheet)
            {
                if (ws.IsProtected)
                {
                    Reason = "Cannot edit formulas in a protected worksheet";
                    return false;
                }

                using (FENDALIO.ExcelWrappers.Workbook wb = ws.Workbook)
                {
                    if (wb.IsReadOnly)
                    {
                        Reason = "Workbook is read only";
                        return false;
                    }
                }

                Reason = "";
                return true;
            }

            
        }

    }
}
