/*
 * Declares a cloneable formula token with a start position, culture-selectable text and an
 * optional numeric value.
 */
using System;

namespace FENDALIO.Formulas
{
    public interface IFormulaToken : ICloneable
    {
        IFormulaToken Clone();
        string ToString(bool useEnglishCulture);
        bool TryGetNumericValue(out double val);
        int TokenStart { get; }
    }
}
