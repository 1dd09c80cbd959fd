using System;
using System.Collections.Generic;

namespace MITEZA.Utilities
{
	/// <summary>
	/// Sorts names of the form "word number[:suffix]" by the number after the first space, largest
	/// first: "Item 10" comes before "Item 2".
	/// </summary>
	public class ComparerForStringsWithNumbersAfterFirstSpace : IComparer<string>
	{
		public int Compare(string s1, string s2)
		{
			try
			{
				var bookmarkName1 = s1.Contains(":") ? s1.Split(':')[0] : s1;
				var bookmarkName2 = s2.Contains(":") ? s2.Split(':')[0] : s2;

				// Text after the second space is ignored; a non-numeric token throws
				// FormatException, which is not caught.
				var num1 = int.Parse(bookmarkName1.Split(' ')[1]);
				var num2 = int.Parse(bookmarkName2.Split(' ')[1]);

				if (num1 > num2)
					return -1;
				if (num1 == num2)
					return 0;
				return 1;

			}
			catch (IndexOutOfRangeException ex)
			{
				// The check is on the exception type, so it holds for any runtime language.
				if (ex.GetType() == typeof(IndexOutOfRangeException))
				{
					// When either name has no space-separated number, a name with "/" is sent
					// towards the end; if both or neither name has one, the two are treated as equal.
					if (s1.Contains("/") != s2.Contains("/"))
						return s1.Contains("/") ? 1 : -1;
					return 0;
				}
				else
				{
					throw;
				}
			}
		}
	}
}
