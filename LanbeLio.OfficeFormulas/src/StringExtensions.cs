using System.Linq;

namespace LanbeLio.OfficeFormulas
{
    /// <summary>
    /// Text helpers of the parameter view models.
    /// </summary>
    public static class StringExtensions
    {
        /// <summary>
        /// The text without any of its white space ("1 Y" gives "1Y").
        /// </summary>
        public static string StripWhitespace(this string value)
        {
            return new string(value.Where(c => !char.IsWhiteSpace(c)).ToArray());
        }
    }
}
