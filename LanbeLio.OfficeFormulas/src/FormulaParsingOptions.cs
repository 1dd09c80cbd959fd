using System;

namespace LanbeLio.OfficeFormulas
{
    /// <summary>
    /// Encapsulates all available formula parsing options.
    /// </summary>
    public class FormulaParsingOptions
    {
        /// <summary>
        /// Once _frozen is set it is never cleared, so a frozen instance can be shared without its
        /// settings changing.
        /// </summary>
        private bool _frozen;
        private bool _allowPartialFormula;
        private bool _ignoreMissingEquals;
        private bool _preserveWhitespace;

        // Ensures that no properties can be set after Freeze is called.
        private void ThrowIfFrozen()
        {
            if (_frozen)
                throw new InvalidOperationException("instance has been frozen");
        }

        /// <summary>
        /// Causes further changes to this object to throw an exception.
        /// The settings contained in this instance will not change.
        /// </summary>
        public void Freeze()
        {
            _frozen = true;
        }

        /// <summary>
        /// Allows partial formulae to be parsed.  Partial formulas are
        /// intended only for interactive parsing.  That is - they may be 
        /// displayed to the user.  Partial formulae are considered invalid 
        /// for use with excel or other application methods.  Partial formulas
        /// are not guaranteed parseable by the grammarLibrary.
        /// </summary>
        public bool AllowPartialFormula
        {
            get
            {
                return _allowPartialFormula;
            }
            set
            {
                this.ThrowIfFrozen();
                _allowPartialFormula = value;
            }
        }

        /// <summary>
        /// Allows formula without opening '=' to be treated as a valid formula rather 
        /// than the literal text [i.e. similar to how metric scripts are parsed].
        /// </summary>
        public bool IgnoreMissingEquals
        {
            get
            {
                return _ignoreMissingEquals;
            }
            set 
            {
                this.ThrowIfFrozen();
                _ignoreMissingEquals = value;
            }
        }

        /// <summary>
        /// Preserves whitespace in the original formula. By default, LanbeLio
        /// functions do not require nor pay attention to extra whitespace in an
        /// un-editing scenario.  This parser removes all extra or redundant whitespace
        /// characters by default.  Hoewver, sometimes is it useful to preserve them, for
        /// instance, when formatting a formula.
        /// </summary>
        public bool PreserveWhitespace
        {
            get
            {
                return _preserveWhitespace;
            }
            set
            {
                this.ThrowIfFrozen();
                _preserveWhitespace = value;
            }
        }
    }
}
