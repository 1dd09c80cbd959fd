/*
 * Holds one process-wide callback that turns a parameter's display text into its evaluated text;
 * Initialize installs it, Default hands it out, and Evaluate forwards each call to it.
 */
namespace LanbeLio.OfficeFormulas.Parameters
{
    public class EvaluationManager
    {
        public delegate string EvaluateParameterDelegate(string displayValue);

        private static EvaluationManager _default;
        public static void Initialize(EvaluateParameterDelegate evaluateDelegate)
        {
            _default = new EvaluationManager(evaluateDelegate);
        }

        public static EvaluationManager Default
        {
            get
            {
                // Initialize must run before any evaluation, or this throws; calling Initialize
                // again replaces the instance.
                if(_default == null)
                    throw new System.InvalidOperationException("Cannot use EvaluationManager before initialization");
                return _default;
            }
        }

        private EvaluateParameterDelegate _evaluateParameterDelegate;
        private EvaluationManager(EvaluateParameterDelegate evaluateDelegate)
        {
            _evaluateParameterDelegate = evaluateDelegate;
        }

        public string Evaluate(string displayValue)
        {
            return _evaluateParameterDelegate.Invoke(displayValue);
        }

    }
}
