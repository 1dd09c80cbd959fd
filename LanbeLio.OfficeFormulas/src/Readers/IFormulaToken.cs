using System;

namespace LanbeLio.OfficeFormulas.Readers
{
    /// <summary>
    /// A token read from formula text; ToString can produce English-culture output regardless of
    /// the user's locale.
    /// </summary>
    public interface IFormulaToken : ICloneable
    {
        IFormulaToken               Clone();
        string                      ToString(bool useEnglishCulture);

        /// <summary>
        /// Converts the token contents into a numeric value.
        /// </summary>
        /// <param name="val">The converted value</param>
        /// <returns>True if the token is a numeric value</returns>
        bool                        TryGetNumericValue( out double val );

        /// <summary>
        /// Indicates the position in the source text where this token was found.
        /// </summary>
        int TokenStart { get; }
    }
}
