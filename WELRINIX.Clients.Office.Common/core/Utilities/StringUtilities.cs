/*
 * Thin wrappers that pin formatting, parsing and case conversion to the invariant culture, so
 * results such as 1.5 printed or parsed as "1.5" don't depend on the current thread culture.
 */
using System;
using System.Globalization;
using Newtonsoft.Json.Linq;

namespace WELRINIX.Clients.Office.Common.Utilities
{
    public static class StringUtilities
    {
        /// <summary>
        /// Following Convert, a null object gives an empty string.
        /// </summary>
        public static string ToInvariant(object value)
        {
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        public static string ToInvariant(string value)
        {
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        public static string ToInvariant(int number)
        {
            return number.ToString(CultureInfo.InvariantCulture);
        }

        public static string ToInvariant(long number)
        {
            return Convert.ToString(number, CultureInfo.InvariantCulture);
        }

        public static string ToInvariant(DateTime value)
        {
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        public static string Format(string format, params object[] args)
        {
            return String.Format(CultureInfo.InvariantCulture, format, args);
        }

        /// <summary>
        /// Convert.ChangeType needs the token to implement IConvertible and throws
        /// InvalidCastException otherwise.
        /// </summary>
        public static object ChangeType(JToken token, Type resultType)
        {
            return Convert.ChangeType(token, resultType, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Null passes through as null instead of throwing.
        /// </summary>
        public static string ToLower(string value)
        {
            return value == null ? null : value.ToLowerInvariant();
        }

        public static string ToUpper(string value)
        {
            return value == null ? null : value.ToUpperInvariant();
        }

        /// <summary>
        /// The text is parsed and range-checked as a 16-bit integer, so "40000" throws
        /// OverflowException; the result is then widened to int.
        /// </summary>
        public static int ToInt16(string number)
        {
            return Convert.ToInt16(number, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Following Convert, a null string gives 0 here, just as null gives false in ToBoolean and
        /// DateTime.MinValue in ToDateTime. Other malformed text throws FormatException.
        /// </summary>
        public static int ToInt32(string number)
        {
            return Convert.ToInt32(number, CultureInfo.InvariantCulture);
        }

        public static int ToInt32(object number)
        {
            return Convert.ToInt32(number, CultureInfo.InvariantCulture);
        }

        public static long ToInt64(string number)
        {
            return Convert.ToInt64(number, CultureInfo.InvariantCulture);
        }

        public static double ToDouble(object number)
        {
            return Convert.ToDouble(number, CultureInfo.InvariantCulture);
        }

        public static bool ToBoolean(string value)
        {
            return Convert.ToBoolean(value, CultureInfo.InvariantCulture);
        }

        public static DateTime ToDateTime(string value)
        {
            return Convert.ToDateTime(value, CultureInfo.InvariantCulture);
        }
    }
}
