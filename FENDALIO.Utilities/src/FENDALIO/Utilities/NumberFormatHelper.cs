using System.Globalization;
using System.Text.RegularExpressions;
using FENDALIO.Logging;


namespace FENDALIO.Utilities
{
	public static class NumberFormatHelper
	{
		/// <summary>
		/// Replace all occurrences of "$" with "\$". Opposite is like taking FormatCode and changing "\$" to "$" everywhere, but there's no guarantee that 
		/// "\$" that I add is where it should be.
		/// </summary>
		/// <param name="numberFormat"></param>
		/// <returns></returns>
		public static string NormalizeNumberFormat( string numberFormat )
		{
			var currentCulture = CultureInfo.CurrentCulture;
			// Escaping happens only when the culture's currency symbol is not "$", so a literal
			// dollar sign is never turned into the local currency.
			if(!string.Equals(currentCulture.NumberFormat.CurrencySymbol, "$", System.StringComparison.Ordinal))
			{
				// Every "$" is escaped, including any already escaped or quoted; "\$" becomes
				// "\\$".
				return numberFormat.Replace("$", @"\$"); // Replace all occurrences of "$" with "\$"
			}
			return numberFormat;
		}
		public static bool NormalizeNumberFormat(string oldNumberFormatString, out string newNumberFormatString)
		{
			// On failure the caller still gets the input unchanged, plus a false return.
			newNumberFormatString = oldNumberFormatString;		// default to just returning original format string if anything fails
			try
			{
				var currentCulture = CultureInfo.CurrentCulture;
				if (!string.Equals(currentCulture.NumberFormat.CurrencySymbol, "$", System.StringComparison.Ordinal))		
				{
					newNumberFormatString = numFormatRegex.Replace(oldNumberFormatString, @"\$");  // Replace all occurrences of "$" with "\$"
				}
				return(true);
			}
			catch (System.Exception e)
			{
				Logger.Default.Error(e);
			}
			return(false);
		}


		/// <summary>
		/// The lookbehind skips a "$" that follows a backslash or sits inside a [...] block or a
		/// quoted run, so only bare dollar signs are escaped.
		/// </summary>
		private static Regex numFormatRegex = new Regex(@"\$(?<!(([^\\]*\[[^\]]*)|([^\\]""[^""]*)|([^\\]?\\.)))", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant);


	}
}
