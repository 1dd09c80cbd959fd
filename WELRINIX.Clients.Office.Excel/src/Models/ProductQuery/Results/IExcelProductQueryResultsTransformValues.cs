using WELRINIX.Clients.Office.Common.Models.ProductQuery.Results;

namespace WELRINIX.Clients.Office.Excel.Models.ProductQuery.Results
{
    /// <summary>
    /// Represents the functions which modify values during a transformation.
    /// </summary>
    public interface IExcelProductQueryResultsTransformValues
    {
        /// <summary>
        /// Transforms a value based on the supplied key groups.
        /// </summary>
        /// <param name="rowKeyGroup">The key group in the row axis to use for the transformation.</param>
        /// <param name="columnKeyGroup">The key group in the column axis to use for the transformation.</param>
        /// <returns>The transformed value.</returns>
        object TransformValue(KeyGroup rowKeyGroup, KeyGroup columnKeyGroup);
    }
}
