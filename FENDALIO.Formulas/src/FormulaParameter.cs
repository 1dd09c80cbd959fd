/*
 * A parameter whose text contained a function call, kept as a parsed IFormula. Its display text is
 * the formula's string form and its tokens are the formula's tokens. Its evaluated text is fetched
 * once through EvaluationManager and cached.
 */
using System;
using System.Collections.Generic;

namespace FENDALIO.Formulas
{
    public class FormulaParameter : BaseParameter, IFormulaTokenContainer
    {
        #region Private Data
        IFormula _formulaValue;
        /// <summary>
        /// Filled on the first read of EvaluatedValue.
        /// </summary>
        string _evaluatedValue;
        #endregion

        #region Constructors

        public FormulaParameter(IFormula formula, int tokenStart)
            : base(tokenStart)
        {
            // A null formula is rejected, so a newly built parameter always reports IsValueSet as
            // true.
            if (formula == null)
            {
                throw new ArgumentNullException("formula");
            }

            _formulaValue = formula;
        }

        #endregion

        #region Public Properties

        public IFormula FormulaValue
        {
            get { return _formulaValue; }
        }

        public override bool IsValueSet
        {
            get
            {
                return _formulaValue != null;
            }
            set
            {
                // Do nothing
            }
        }

        public override void ClearValue()
        {
            _formulaValue = null;
        }

        public override string DisplayValue
        {
            get
            {
                // For a Formula this is ToString(false), the form with useEnglishCulture off.
                return _formulaValue.ToString();
            }
            set
            {
                //Do nothing
            }
        }

        public override string EvaluatedValue
        {
            get
            {
                if (_evaluatedValue == null)
                {
                    // Throws InvalidOperationException when EvaluationManager was not initialized;
                    // a null result is not cached, so the next read asks the delegate again.
                    _evaluatedValue = EvaluationManager.Default.Evaluate(DisplayValue);
                }

                return _evaluatedValue;

            }
            set
            {
                // Do Nothing
            }
        }

        #endregion

        #region IParameter Members

        public override BaseParameter Clone()
        {
            // The formula is cloned and the offset kept, but the cached evaluated text is not
            // copied, so the clone evaluates again.
            return new FormulaParameter(FormulaValue.Clone(), ((IFormulaToken)this).TokenStart);
        }

        #endregion

        #region IFormulaTokenContainer Members

        IEnumerable<IFormulaToken> IFormulaTokenContainer.Tokens
        {
            get
            {
                return _formulaValue.Tokens;
            }
        }

        #endregion
    }
}
