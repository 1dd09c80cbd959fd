/*
 * A parameter value with a set flag, a method to clear it, a display string and an evaluated
 * string.
 */
using System;

namespace LanbeLio.OfficeFormulas.Parameters
{
    public interface IParameter
    {
        Boolean IsValueSet { get; set; }
        void                ClearValue();
        String              DisplayValue { get; set; }
        String              EvaluatedValue { get; }
    }
}
