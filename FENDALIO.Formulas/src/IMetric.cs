/*
 * Declares a metric with a settable id and unquoted value.
 */
using MITEZA.Localization;

namespace FENDALIO.Formulas
{
    public interface IMetric
    {
        int Id { get; set; }
        string UnquotedValue { get; set; }
    }
}
