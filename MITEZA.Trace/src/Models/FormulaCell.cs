/*
 * Models a formula cell in the trace tree. It stores the formula text, the parent node and the
 * parsed children, and it reads whether the cell's worksheet is protected when it is built.
 * Children can be null until the cell is expanded.
 */
using Newtonsoft.Json;
using MITEZA.ExcelWrappers;

namespace MITEZA.Trace.Models
{
    public class FormulaCell : ExpandableCell, IFormulaCell
    {
        public string formulaString;
        public bool IsSheetProtected;

        public override TraceObjectType TraceType => TraceObjectType.FormulaCell;

        public ArithmeticExpression Children { get; set; }

        public FormulaCell(FENDALIO.ExcelWrappers.Cell cell, ExcelAddressData originalAddress, bool isWbOpen, ExcelAddressData rootAddress, IExpandable parent, ArithmeticExpression children, int start, string originalStr) : base(cell, originalAddress, isWbOpen, rootAddress, start, originalStr)
        {
            this.formulaString = cell.Formula.ToString();
            this.Parent = parent;
            this.Children = children;
            using (FENDALIO.ExcelWrappers.Worksheet xlws = cell.Worksheet)
            {
                IsSheetProtected = xlws.IsProtected;
            }
        }
    }
}
