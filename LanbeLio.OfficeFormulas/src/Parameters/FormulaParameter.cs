/*
 * Wraps a nested formula as a function parameter: the display text comes from the formula's
 * ToString, the evaluated text is computed once through the shared EvaluationManager and then
 * cached, and the formula's own tokens are exposed to token walkers.
 */
using LanbeLio.OfficeFormulas.Readers;
using System.Collections.Generic;

namespace LanbeLio.OfficeFormulas.Parameters
{
    public class FormulaParameter : BaseParameter, IFormulaTokenContainer
    {
        private IFormula _formulaValue;
        private string _evaluatedValue;

        public FormulaParameter(IFormula formula, int tokenStart) : base(tokenStart)
        {
            if (formula == null) { throw new System.ArgumentNullException("p"); }
            _formulaValue = formula;
        }

        /// <summary>
        /// Gets the value of the parameter.
        /// </summary>
        public IFormula FormulaValue
        {
            get { return _formulaValue; }
        }

        public override bool IsValueSet
        {
            get { return _formulaValue != null; }
            // Assignments are ignored; the flag follows whether a formula is held.
            set {}
        }

        public override void ClearValue()
        {
            _formulaValue = null;
        }

        /// <summary>
        /// Gets and sets the actual display string of the parameter.
        /// </summary>
        public override string DisplayValue
        {
            get { return _formulaValue.ToString(); }
            set {}
        }

        public override string EvaluatedValue
        {
            get
            {
                // Only the first read calls the evaluator, so EvaluationManager.Initialize must
                // have run; the result then stays cached because no member resets it.
                if (_evaluatedValue == null)
                {
                    _evaluatedValue = EvaluationManager.Default.Evaluate(DisplayValue);
                }
                return _evaluatedValue;
            }
            set {}
        }

        public override BaseParameter Clone()
        {
            // The copy clones the formula and keeps the token start but begins with no cached
            // evaluation.
            return new FormulaParameter(FormulaValue.Clone(), ((IFormulaToken)this).TokenStart);
        }

        IEnumerable<IFormulaToken> IFormulaTokenContainer.Tokens { get { return _formulaValue.Tokens; } }
    }
}
