/*
 * Declares a provider holding metrics in a settable dictionary keyed by int.
 */
using System.Collections.Generic;

namespace FENDALIO.Formulas
{
    public interface IMetricProvider
    {
        Dictionary<int, IMetric> IItems { get; set; }
    }
}
