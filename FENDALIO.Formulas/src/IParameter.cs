/*
 * Declares a parameter with display and evaluated values and a set flag.
 */
namespace FENDALIO.Formulas
{
    public interface IParameter
    {
        void ClearValue();

        string DisplayValue { get; set; }
        string EvaluatedValue { get; }
        bool IsValueSet { get; set; }
    }
}
