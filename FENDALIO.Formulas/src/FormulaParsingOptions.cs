using System;
using MITEZA.Localization;

namespace FENDALIO.Formulas
{
    /// <summary>
    /// Parse settings. After Freeze is called, every setter throws.
    /// </summary>
    public class FormulaParsingOptions
    {
        bool _frozen = false;
        bool _allowPartialFormula = false;
        bool _ignoreMissingEquals = false;
        bool _preserveWhitespace = false;

        private void ThrowIfFrozen()
        {
            if (_frozen)
            {
                throw new InvalidOperationException(ResourceStrings.Formula_InstanceFrozen);
            }
        }

        public void Freeze()
        {
            _frozen = true;
        }

        /// <remarks>
        /// This option is for editing purposes. It is used on partial formulas as reader creates.
        /// </remarks>
        public bool AllowPartialFormula
        {
            get
            {
                return _allowPartialFormula;
            }
            set
            {
                ThrowIfFrozen();

                _allowPartialFormula = value;
            }
        }

        /// <summary>
        /// Creates a formula as if the preceding = sign was missing.
        /// </summary>
        /// <remarks>
        /// If the = is present, it will be included in the formula.
        /// </remarks>
        public bool IgnoreMissingEquals
        {
            get
            {
                return _ignoreMissingEquals;
            }
            set
            {
                ThrowIfFrozen();

                _ignoreMissingEquals = value;
            }
        }
        public bool PreserveWhitespace
        {
            get
            {
                return _preserveWhitespace;
            }
            set
            {
                ThrowIfFrozen();
                _preserveWhitespace = value;
            }
        }
    }
}
