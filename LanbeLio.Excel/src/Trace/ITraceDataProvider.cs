using System.Collections.Generic;

namespace LanbeLio.Excel.Trace
{
    /// <summary>
    /// What the basic trace window asks of the tool that traces: the entries, navigation to one of
    /// them, the formula of a dependent and restoring what navigation unhid.
    /// </summary>
    public interface ITraceDataProvider
    {
        TraceType TraceType { get; }

        IEnumerable<TracedParameter> RunTrace();

        bool GoToSelection(TracedParameter selectedParam);

        void ReHideAll();

        (string formulaText, IEnumerable<TracedParameter> toPrecedence) GetDependentFormulaInfo(TracedParameter parameter);
    }
}
