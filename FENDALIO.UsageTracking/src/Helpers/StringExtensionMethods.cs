/*
 * String helpers for shortening text and for turning null into a database NULL before values are
 * bound to SQL parameters.
 */
using ResourceStrings = MITEZA.Localization.ResourceStrings;

using System;

namespace FENDALIO.UsageTracking.Helpers
{
    internal static class StringExtensionMethods
    {
        // Returns string with max length. 
        internal static string Truncate(this string source, int length)
        {
            // Negative lengths are rejected; null and empty strings come back unchanged;
            // "abcdef".Truncate(3) gives "abc".
            if (length < 0)
            {
                throw new ArgumentException(ResourceStrings.UsageTracking_LenghtCannotBeNegative, ResourceStrings.UsageTracking_LenghtParamCaption);
            }
            else if (String.IsNullOrEmpty(source) || source.Length <= length)
            {
                return source;
            }
            else
            {
                return source.Substring(0, length);
            }
        }

        /// <summary>
        /// DBNull.Value makes the parameter store SQL NULL; any other string, including empty,
        /// passes through.
        /// </summary>
        internal static object PrepForDB(this string source)
        {
            if (source == null)
            {
                return DBNull.Value;
            }

            return source;
        }

        /// <summary>
        /// Same as Truncate except that null becomes DBNull.Value: ("abcdefghij", 8) gives
        /// "abcdefgh".
        /// </summary>
        internal static object PrepForDB(this string source, int length)
        {
            if (length < 0)
            {
                throw new ArgumentException(ResourceStrings.UsageTracking_LenghtCannotBeNegative, ResourceStrings.UsageTracking_LenghtParamCaption);
            }
            if (source == null)
            {
                return DBNull.Value;
            }
            else if ((source == string.Empty) || source.Length <= length)
            {
                return source;
            }

            return source.Substring(0, length);
        }
    }
}
