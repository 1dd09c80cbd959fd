/*
 * Reads a cell's value through Excel interop, evaluating formulas on the given worksheet where it
 * can. EvaluateCellValue decides whether the cell holds a formula and hands formulas to
 * EvaluateFormula. EvaluateFormula evaluates ranges and '=' strings, and falls back to the cell's
 * stored value when evaluation is not usable.
 */
using Microsoft.Office.Interop.Excel;
using System;

namespace WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions
{
    public static class ExcelUtility
    {
        private const int ERROR_VALUE = unchecked(-2146826273);

        public static object EvaluateCellValue(Range cell,
                                               Worksheet worksheet)
        {
            bool isFormula;

            return EvaluateCellValue(cell, worksheet, out isFormula);
        }

        public static object EvaluateCellValue(Range cell,
                                               Worksheet worksheet,
                                               out bool isFormula)
        {
            isFormula = false;
            // Starts as true, so a failing HasFormula read treats the cell as a formula; a DBNull
            // result is treated the same way.
            object hasFormula = true;
            try
            {
                hasFormula = cell.HasFormula;
            }
            catch
            {
            }

            if (hasFormula == System.DBNull.Value || (bool)hasFormula)
            {
                isFormula = true;
                return EvaluateFormula(cell, cell, worksheet);
            }

            return cell.Value;
        }

        public static object EvaluateFormula(object oEval,
                                             Range cell,
                                             Worksheet worksheet)
        {
            if (oEval is Range)
            {
                Range range = (Range)oEval;
                range = range.Cells[1, 1];

                object value = worksheet.Evaluate(range.Formula);
                // An array result is replaced by the top-left cell's stored value.
                if (value is System.Array)
                {
                    return range.Value;
                }

                return value;
            }

            if (oEval is string && !string.IsNullOrEmpty((string)oEval) && ((string)oEval)[0] == '=')
            {
                // Don't try to evaluate strings likely to be functions
                if (((string)oEval).Length < 256)
                {
                    if (worksheet != null)
                    {
                        var evalResult = worksheet.Evaluate(oEval);
                        // A result equal to ERROR_VALUE falls back to the cell's stored value. Any
                        // other result is evaluated again, so a result that is itself a Range or
                        // an '=' string is resolved further.
                        if (evalResult is int && ((int)evalResult) == ERROR_VALUE)
                        {
                            return cell.Value;
                        }
                        return EvaluateFormula(evalResult, cell, worksheet);
                    }
                }
                else
                {
                    return cell.Value;
                }
            }

            // Non-formula values, and short '=' strings when there is no worksheet, are returned
            // unchanged.
            return oEval;
        }
    }
}
