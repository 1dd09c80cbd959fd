using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

using System.Linq;


namespace FENDALIO.ExcelWrappers
{
	/// <summary>
	/// Parses range addresses into their workbook, worksheet and cell parts
	/// </summary>
	public static class AddressParser
	{

		// regular expression to parse a single cell address, possibly fixed
		private static Regex s_cellAddressParser = new Regex(@"(\$?)([A-Za-z]+?)(\$?)([0-9]+)", RegexOptions.Compiled);

		/// <summary>
		/// CustomRemoveWorkbookName takes in a range in A1 notation, and outputs the same range without
		/// a workbook designation
		/// </summary>
		public static string CustomRemoveWorkbookName(string address, AddressParseTokens tokens)
		{
			string newRng = String.Empty;
			// A leading quote not followed by '[' starts outside sheet context; each later quote
			// toggles the state.
			bool inSheet = ((address[0] == '\'' && address[1] != '[') ? false : true);
			int indexOfColon = -1;
			int prevColon = 0;
			int indexOfQuote = -1;

			for (int i = 0; i < address.Length; i++)
			{
				if (address[i] == '\'')
				{
					inSheet = !inSheet;
					indexOfQuote = i;
				}
				else if (!inSheet && address[i] == ':')
				{
					indexOfColon = i;
					// The segment is passed with the quote offset made relative to it, so
					// helperFunc cuts out the quote and text before the workbook start.
					newRng += helperFunc(address.Substring(prevColon, indexOfColon - prevColon), indexOfQuote - prevColon, tokens.FirstWorkbookNameStart) + ":";
					prevColon = indexOfColon + 1;
				}
			}
			if (!inSheet)
			{
				// A quote after the last colon means the final segment still needs stripping;
				// otherwise it is copied unchanged.
				if (indexOfQuote > prevColon)
				{
					newRng += helperFunc(address.Substring(prevColon, address.Length - prevColon), indexOfQuote - prevColon, tokens.FirstWorkbookNameStart);
				}
				else
				{
					newRng += address.Substring(prevColon);
				}
			}

			// If no colon or trailing quote triggered rewriting, the input is returned as given.
			if (newRng.Equals(String.Empty))
			{
				return address;
			}
			return newRng;
		}

		public static string GetFullAddress(string trimmedToken, string addr)
		{
			///This function should take an address 
			///parse the address, to split the range into segments
			///Takes in the path and returns the full range
			int locOfLastBackslash = addr.LastIndexOf('\\');
			string path;
			// Keeps the directory with its trailing backslash; with no backslash, LastIndexOf is
			// -1 and the path is empty.
			path = addr.Remove(locOfLastBackslash + 1);

			int locOfRng = trimmedToken.IndexOf('!');
			int locOfColon = trimmedToken.IndexOf(':');
			int len = locOfColon - locOfRng;
			 

			// Assumes every union segment uses the same workbook prefix as the first one, whose
			// length drives curLoc.
			string workbook = trimmedToken.Remove(locOfRng);

			string fullUnion = string.Empty;
			int curLoc = 0;
			locOfRng = 0;
			locOfColon = 0;
			len = locOfColon - locOfRng;



			while (curLoc < trimmedToken.Length)
			{
				string fullRng;
				string unionSegment = trimmedToken.Substring(curLoc);
				locOfColon = unionSegment.IndexOf(':');
				int segLen = (locOfColon != -1) ? locOfColon : unionSegment.Length;
				locOfRng = unionSegment.IndexOf('!', 0, segLen);
				// A segment runs from '!' up to the next colon, or to the end when there is none.
				len = segLen - locOfRng;
				if (locOfRng == -1)
					fullRng = unionSegment.Substring(0, segLen) + ":";
				else
					fullRng = "'" + path + workbook + "'" + unionSegment.Substring(locOfRng, len) + ":";
				fullUnion += fullRng;
				// Skips this segment's own prefix, the copied part and one separator.
				curLoc += segLen + 1; //plus one to ignore the comma;
				if (curLoc > trimmedToken.Length)
				{
					break;
				}
			}

			if (fullUnion.Length > 0)
			{
				// Drops the trailing ':' added after the last segment.
				fullUnion = fullUnion.Remove(fullUnion.Length - 1);
			}
			return fullUnion;
		}

		public static string helperFunc(string addr, int locOfQuote, int startPoint)
		{
			// Removes the quote at locOfQuote and everything before startPoint.
			string retString = addr.Remove(locOfQuote).Substring(startPoint);
			string tempString = addr.Substring(locOfQuote + 1);
			retString += tempString;
			return retString;
		}

		/// <summary>
		/// Attempts to extract the elements of both the passed in addresses.
		/// For a range of cells e.g. C1:C10, both C1 and C10 will be extracted.
		/// For a single cell text only C1 will be extracted.
		/// </summary>
		/// <param name="address">The input address string.</param>
		/// <param name="begin">The RangeReference from the begin address.</param>
		/// <param name="end">The RangeReference from the end address.</param>
		/// <param name="tokens">The list of tokens passed in for generation of modified address.</param>
		/// <returns>Return true if the addresses was parsed, false if not.</returns>
		public static bool TryExtractElements(string address, out RangeReference begin, out RangeReference end, out AddressParseTokens tokens)
		{
			begin = end = null;
			tokens = null;

			bool inSheetName = false;
			int colonPos = -1;
			for (int idx = 0; idx < address.Length; idx++)
			{
				if (address[idx] == '\'')
				{
					// Both branches toggle, so every quote flips state, including doubled quotes.
					if (idx > 0 && address[idx - 1] != '\'')
						inSheetName = !inSheetName;
					else
						inSheetName = !inSheetName;

				}
				if (!inSheetName && address[idx] == ':')
				{
					colonPos = idx;
					break;
				}
			}

			string addressBegin = null;
			string addressEnd = null;
			if (colonPos != -1)
			{
				addressBegin = address.Substring(0, colonPos);
				addressEnd = address.Substring(colonPos + 1);
			}
			else
			{
				addressBegin = address;
			}


			int firstWbStartPos;

			int firstSheetEndPos;

			if (!TryExtractElementsFromSingleCell(addressBegin, out begin, out firstWbStartPos, out firstSheetEndPos))
			{
				return false;
			}

			tokens = new AddressParseTokens();
			tokens.FirstWorkbookNameStart = firstWbStartPos;
			tokens.FirstSheetQuoteEnd = firstSheetEndPos;
			tokens.FirstCellEnd = -1;

			// The second cell gets its own offsets only when it begins with a quote; they are
			// shifted by the first part's length plus the colon.
			if (!string.IsNullOrEmpty(addressEnd) && address[colonPos + 1] == '\'')
			{
				int secondWbStartPos;
				int secondSheetEndPos;

				if (!TryExtractElementsFromSingleCell(addressEnd, out end, out secondWbStartPos, out secondSheetEndPos))
				{
					return false;
				}
				tokens.FirstCellEnd = addressBegin.Length + 1;
				tokens.SecondSheetQuoteEnd = secondSheetEndPos + addressBegin.Length + 1;
				if (secondWbStartPos != -1)
					tokens.SecondWorkbookNameStart = secondWbStartPos + addressBegin.Length + 1;
			}
			else
			if (!string.IsNullOrEmpty(addressEnd) && !TryExtractElementsFromSingleCell(addressEnd, out end, out firstWbStartPos, out firstSheetEndPos))
				return false;

			return true;
		}

		/// <summary>
		/// Extract that workbook, worksheet and cell elements from a cell address.
		/// </summary>
		/// <param name="addr">The cell address to extract the elments from.  Could be single call "A1", or a
		/// cell and worksheet "Sheet1!A1", or a cell, worksheet and workbook "[Book1.xlsx]Sheet1!A1"</param>
		/// <returns>true if extraction succeeded.</returns>
		static bool TryExtractElementsFromSingleCell(string addr, out RangeReference cell, out int wbStartsAt, out int sheetEndsAt)
		{
			string ws = null;
			string wb = null;
			cell = null;

			bool isQuoted = false;
			int worksheetPos = -1;

			Stack<int> wbStarts = new Stack<int>();
			List<Tuple<int, int>> wbRanges = new List<Tuple<int, int>>();

			for (int ix = 0; ix < addr.Length; ix++)
			{
				// Only the first quote sets isQuoted; it is never reset, so later quotes fall
				// through to the closing-quote check below.
				if (!isQuoted && addr[ix] == '\'')
				{
					isQuoted = true;
				}
				else if (addr[ix] == '[')
				{
					wbStarts.Push(ix);
				}
				else if (addr[ix] == ']')
				{
					// A ']' with no matching '[' makes the address unparseable; both out positions
					// are set to -1 before returning.
					if (wbStarts.Count == 0)
					{
						wbStartsAt = -1;
						sheetEndsAt = -1;
						return false;
					}

					wbRanges.Add(Tuple.Create(wbStarts.Pop(), ix));
				}
				else if (addr[ix] == '\'' && addr[ix - 1] != '\'' && ix < addr.Length - 1 && addr[ix + 1] == '!')
				{
					worksheetPos = ix;
					break;
				}
			}

			if (wbRanges.Any())
			{
				// Only the last bracketed pair is used, so nested or repeated brackets resolve to
				// the innermost-closing final one.
				var last = wbRanges.Last();

				int lastWbClose = last.Item2;
				int lastWbOpen = last.Item1;

				if (isQuoted && worksheetPos != -1)
				{
					string debug = addr.Substring(1, worksheetPos - 1);
					// Offsets come from the full addr, but debug drops the leading quote, hence
					// the -1 shifts: for "'C:\[Book1.xlsx]Sheet1'!A1" the sheet part is
					// "C:\Book1.xlsx" and the wb part is "Sheet1".
					ws = debug.Substring(0, lastWbClose - 1);
					ws = ws.Remove(lastWbOpen - 1, 1);
					wb = debug.Substring(lastWbClose);
					addr = addr.Substring(worksheetPos + 2);
					// since this is a result of our complex parsing of workbook part,
					//we are writing the sheetEnds and wbStarts specifically for due diligence
					wbStartsAt = lastWbOpen;
					sheetEndsAt = worksheetPos;
					return SplitCellAddress(addr, ws, wb, out cell);
				}
				else
				{
					int excLoc = addr.LastIndexOf('!');
					ws = addr.Substring(1, lastWbClose - 1);

					// Fails when '!' comes before the bracket, e.g. a "{...}![Book.xls]Sheet!B34"
					// form; wb then stays null and parsing continues.
					try
					{
						wb = addr.Substring(lastWbClose + 1, excLoc - lastWbClose - 1);
					}
					catch
					{
						//foreign workbooks may be referenced like this: {9002,156895680;8106,156894464}![OURWORK.xls]OUR!B34
						//showing the range in brackets. We need to still handle the cases as they are handled, so that we can
						//identify the cell/worksheet/workbook correctly
					}
					addr = addr.Substring(excLoc + 1);
					// since this is a result of our complex parsing of workbook part,
					//we are writing the sheetEnds and wbStarts specifically for due diligence
					wbStartsAt = lastWbOpen;
					sheetEndsAt = -1;
					return SplitCellAddress(addr, ws, wb, out cell);
				}
			}
			else
			{
				// Without brackets, the text before '!' is a sheet name; it is stored in the local
				// wb, which SplitCellAddress's parameter order sends to Worksheet.
				int excIndex = (addr).IndexOf('!');
				if (excIndex != -1)
				{
					wb = addr.Substring(0, excIndex);
					sheetEndsAt = excIndex;
					wb = wb.Trim(new char[] { '\'' });
					addr = addr.Substring(excIndex + 1);
					wbStartsAt = 0;
					return SplitCellAddress(addr, null, wb, out cell);
				}
				else
				{
					wbStartsAt = -1;
					sheetEndsAt = -1;
					return SplitCellAddress(addr, null, null, out cell);
				}
			}
		}


		/// <summary>
		/// Parameter order is (addr, wb, ws) while RangeReference takes (workbook, worksheet), so
		/// the second argument lands in Workbook and the third in Worksheet; callers above pass
		/// their ws and wb values in that order.
		/// </summary>
		private static bool SplitCellAddress(string addr, string wb, string ws, out RangeReference r)
		{
			r = null;
			Match m = s_cellAddressParser.Match(addr);
			if (!m.Success)
				return false;
			r = new RangeReference(wb, ws, m);
			return true;
		}

		/// <summary>
		/// RangeReference class which stores the decoupled representation
		/// of cells $A$1, $A1, A$1, A1
		/// </summary>
		public class RangeReference
		{
			internal RangeReference(string workbook, string worksheet, Match m)
			{
				Col = m.Groups[2].Value;
				IsColFixed = m.Groups[1].Value == "$";
				int row;
				// The regex group is digits only, so parsing fails only on overflow, which leaves
				// Row at 0.
				int.TryParse(m.Groups[4].Value, out row);
				Row = row;
				IsRowFixed = m.Groups[3].Value == "$";
				Worksheet = worksheet;
				Workbook = workbook;
			}

			public int Row { get; private set; }
			public bool IsRowFixed { get; private set; }
			public string Col { get; private set; }
			public bool IsColFixed { get; private set; }
			public string Worksheet { get; private set; }
			public string Workbook { get; private set; }

			public override string ToString()
			{
				StringBuilder sb = new StringBuilder();
				if (Workbook != null) sb.Append(@"[").Append(Workbook).Append(@"]");
				if (Worksheet != null) sb.Append(Worksheet).Append(@"!");
				if (IsColFixed) sb.Append("$");
				sb.Append(Col);
				if (IsRowFixed) sb.Append("$");
				sb.Append(Row);
				return sb.ToString();
			}
		}

		public class AddressParseTokens
		{
			public int FirstWorkbookNameStart { get; set; }
			public int FirstSheetQuoteEnd { get; set; }
			public int FirstCellEnd { get; set; }
			public int SecondWorkbookNameStart { get; set; }
			public int SecondSheetQuoteEnd { get; set; }
		}
	}
}
