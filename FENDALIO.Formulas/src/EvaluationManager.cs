/*
 * Process-wide holder for a caller-supplied delegate that turns a parameter's display text into
 * its evaluated text; Initialize must run before Default is read, and
 * FormulaParameter.EvaluatedValue depends on it.
 */
using System;

namespace FENDALIO.Formulas
{
    public class EvaluationManager
    {
        public delegate string EvaluateParameterDelegate(string displayValue);

        private static EvaluationManager _default;
        private EvaluateParameterDelegate _evaluateParameterDelegate;

        /// <summary>
        /// Each call replaces the shared instance, so later evaluations use the newest delegate.
        /// </summary>
        public static void Initialize(EvaluateParameterDelegate evaluateDelegate)
        {
            _default = new EvaluationManager(evaluateDelegate);
        }

        public static EvaluationManager Default
        {
            get
            {
                if (_default != null)
                {
                    return _default;
                }

                // Reached whenever Default is read before any Initialize call.
                throw new InvalidOperationException("Cannot use EvaluationManager before initialization");
            }
        }

        private EvaluationManager(EvaluateParameterDelegate evaluateDelegate)
        {
            _evaluateParameterDelegate = evaluateDelegate;
        }

        public string Evaluate(string displayValue)
        {
            return _evaluateParameterDelegate(displayValue);
        }
    }
}
