namespace FENDALIO.Formulas
{
    /// <summary>
    /// How string parameter values are written back into formula text.
    /// </summary>
    public enum StringDisplayFormat
    {
        /// <summary>
        /// Non-quoted
        /// </summary>
        Unquoted,
        /// <summary>
        /// Enclosed in double quotes
        /// </summary>
        DoubleQuoted
    }
}
