/*
 * Converts legacy result objects into FunctionResponse payloads of nested DataFormatStructure cell
 * arrays. Visit(object) dispatches on the runtime type to a typed overload. Each overload turns
 * Value text into numbers, OLE dates or strings through GetParsedValue. The function-array
 * overload also rebuilds a worksheet call for each item through BuildRequest. BuildRequest looks
 * up a dispatch id in a map that is built once and shared by every instance, and evaluates each
 * parameter text through the FunctionModel, caching results per visitor instance.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using WELRINIX.Clients.Office.Excel.Legacy.Results;
using WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions;
using WELRINIX.Services.Common.Client.DataContract;

namespace WELRINIX.Clients.Office.Excel.Legacy
{
    /// <summary>
    /// Transforms legacy MELMEFEN results into function results
    /// </summary>
    public class LegacyResultVisitor
    {
        /// <summary>
        /// Marker text returned in place of data when a value's type is unsupported or its text
        /// won't parse, so callers get this string rather than an exception.
        /// </summary>
        private const string InvalidDataType = "(Invalid DataTypeId)";
		private readonly FunctionModel functionModel;

		/// <summary>
		/// Static and built lazily by EnsureFunctionDispIdMap from the FunctionModel of whichever
		/// instance gets there first; later instances reuse it even if their model differs.
		/// </summary>
		static Dictionary<Results.FunctionName, int> MelmefenFunctionToDispId;
		/// <summary>
		/// Per-instance map from parameter text to evaluated value, so a visitor reused across a
		/// batch evaluates each distinct expression once; failed or null evaluations are not stored
		/// and are retried.
		/// </summary>
		readonly Dictionary<string, object> evaluationCache;

		public LegacyResultVisitor(FunctionModel functionModel)
		{
			this.functionModel = functionModel;
			evaluationCache = new Dictionary<string, object>();
		}

		/// <summary>
		/// Double-checked build: the unlocked null test keeps the common path lock-free, and the
		/// locked re-test stops two threads from both building the map.
		/// </summary>
		void EnsureFunctionDispIdMap()
		{
			if (MelmefenFunctionToDispId == null)
			{
				lock (typeof(LegacyResultVisitor))
				{
					if (MelmefenFunctionToDispId == null)
					{
						var map = new Dictionary<Results.FunctionName, int>();

						foreach (var descriptor in functionModel.LegacyDescriptors.Where(d => d.LegacyFunction))
						{
							// Legacy names are matched case-insensitively against the FunctionName
							// enum; names matching no member are skipped, and on duplicates the
							// first descriptor wins.
							if (Enum.TryParse(descriptor.LegacyName, true, out FunctionName legacyName) && !map.ContainsKey(legacyName))
							{
								map.Add(legacyName, descriptor.ExternalDispId);
							}
						}

						// The map is filled completely before being published through a volatile
						// write, so a thread passing the unlocked null check never sees a
						// half-built dictionary.
						System.Threading.Volatile.Write(ref MelmefenFunctionToDispId, map);
					}
				}
			}
		}

		/// <summary>
		/// Returns the dispatch id for the function's name, or -1 when the name isn't in the map;
		/// BuildRequest turns -1 into an exception.
		/// </summary>
		int GetDispId(LanbeLioFunction function)
		{
			EnsureFunctionDispIdMap();

			if (!MelmefenFunctionToDispId.TryGetValue(function.FunctionName, out int dispId))
			{
				dispId = -1;
			}

			return dispId;
		}

		/// <summary>
		/// Returns true with a value when FunctionModel.Evaluate gives a non-null result, and false
		/// with the original text when it returns null or throws.
		/// </summary>
		bool TryEvaluate(string expression, out object result)
		{
			result = expression;
			// if already parsed, return stored value
			if (evaluationCache.TryGetValue(expression, out result))
			{
				return true;
			}

			try
			{
				result = functionModel.Evaluate(expression);

				if (result != null)
				{
					// Value types and strings are cached as evaluated. For any other object the
					// expression itself is kept, as a double if it parses invariantly ("2.5" gives
					// 2.5), otherwise as its own text.
					if (result.GetType().IsValueType || result is string)
					{
						evaluationCache.Add(expression, result);
						return true;
					}
					else if (Double.TryParse(expression, NumberStyles.Any, CultureInfo.InvariantCulture, out double value))
					{
						evaluationCache.Add(expression, value);
						result = value;
						return true;
					}
					else
					{
						evaluationCache.Add(expression, expression);
						result = expression;
						return true;
					}
				}
			}
			catch (Exception)
			{
				// Catch all exceptions and treat expression as unevaluable
			}

			// Null and failed evaluations end here uncached, so BuildRequest falls back to its own
			// quote and number handling.
			result = expression;
			return false;
		}

		/// <summary>
		/// Constructs an Excel worksheet function from a legacy request
		/// </summary>
		/// <param name="function">The legacy request function</param>
		object[] BuildRequest(LanbeLioFunction function)
		{
			var dispId = GetDispId(function);
			if (dispId == -1)
			{
				throw new ApplicationException("Unknown legacy MELMEFEN function encountered");
			}

			// Slot 0 holds the dispatch id and slots 1 to MaxIndexSet+1 hold the parameters in
			// index order; MaxIndexSet 2 gives a 4-slot array [dispId, p0, p1, p2].
			var request = new object[function.Parameters.MaxIndexSet + 2];
			request[0] = dispId;

			for (int i = 0; i <= function.Parameters.MaxIndexSet; i++)
			{
				string formulaParameter = null;
				if (function.Parameters.TryGetParameter(i, out BaseParameter parameter))
				{
					formulaParameter = parameter.DisplayValue.Trim();
				}

				object evaluatedParameter;

				// Indexes with no parameter, or with display text that is blank after trimming,
				// become Type.Missing, so Excel sees an omitted argument while later arguments
				// keep their positions.
				if (String.IsNullOrEmpty(formulaParameter))
				{
					evaluatedParameter = Type.Missing;
				}
				else if (!TryEvaluate(formulaParameter, out evaluatedParameter))
				{
					// Fallbacks when evaluation fails: text wrapped in double quotes loses them
					// ("Sales" in quotes gives Sales), invariant numbers become doubles ("1,234.5"
					// gives 1234.5, since NumberStyles.Any allows group separators), and anything
					// else passes as raw text.
					if (formulaParameter[0] == '\"' && formulaParameter[formulaParameter.Length - 1] == '\"')
					{
						evaluatedParameter = formulaParameter.Substring(1, formulaParameter.Length - 2);
					}
					else if (Double.TryParse(formulaParameter, NumberStyles.Any, CultureInfo.InvariantCulture, out double result))
					{
						evaluatedParameter = result;
					}
					else
					{
						evaluatedParameter = formulaParameter;
					}
				}

				request[i + 1] = evaluatedParameter;
			}

			return request;
		}

		/// <summary>
		/// Visit the specified MELMEFENFunction result.
		/// </summary>
		/// <remarks>
		/// Generates a 2 dimensional array with 3 components
		/// Component 1: Style information, a 1 dimensional array
		/// Component 2: Result - name of the MELMEFEN function executed
		/// Component 3: Formula request - array of parameters.  The first parameter is the function ID.
		/// </remarks>		
		public FunctionResponse Visit(ArrayFunctionResult result)
		{
			// The payload is { styleArray, countArray }: one empty style cell, then one
			// single-cell row per item holding its value, an "=name" formula and the rebuilt
			// request.
			var styleArray = new[] { new[] { new DataFormatStructure { Data = null, Format = String.Empty, HorizontalAlignment = DataFormatHorizontalAlignment.Unset } } };
			var countArray = new DataFormatStructure[result.ResultItemsList.Count][];
			for (int i = 0; i < result.ResultItemsList.Count; i++)
			{
				var resultItem = result.ResultItemsList[i];

				// This is a direct cast, so an item whose function is not a LanbeLioFunction
				// throws InvalidCastException.
				var functionResultPair = (LanbeLioFunction)resultItem.Function;
				string name = resultItem.Function.ToString();

				object data;
				// Only scalar and error item results are accepted; an error contributes its raw
				// text as the cell value, and any other kind aborts the whole response.
				if (resultItem.Result is ScalarResult)
				{
					data = GetParsedValue(((ScalarResult)resultItem.Result).Value);
				}
				else if (resultItem.Result is ErrorResult)
				{
					data = ((ErrorResult)resultItem.Result).Value.StringValue;
				}
				else
				{
					throw new ApplicationException("Unexpected MELMEFEN response");
				}

				// BuildRequest runs for each item, so one unknown legacy function name fails the
				// entire array.
				countArray[i] = new[] { new DataFormatStructure { Data = data, Formula = String.Format("={0}", name), FormulaRequest = BuildRequest(functionResultPair), Format = String.Empty, HorizontalAlignment = DataFormatHorizontalAlignment.Unset } };
			}

			return new FunctionResponse { Result = new object[] { styleArray, countArray } };
		}

		public FunctionResponse Visit(ArrayValueResult result)
		{
			// Same shape as the function array, one single-cell row per value, but with no formula
			// or request because plain values carry no function.
			var styleArray = new[] { new[] { new DataFormatStructure { Data = null, Format = String.Empty, HorizontalAlignment = DataFormatHorizontalAlignment.Unset } } };
			var countArray = new DataFormatStructure[result.ResultItemsList.Count][];
			for (int i = 0; i < result.ResultItemsList.Count; i++)
			{
				var value = result.ResultItemsList[i];

				var data = GetParsedValue(value);

				countArray[i] = new[] { new DataFormatStructure { Data = data, Format = String.Empty, HorizontalAlignment = DataFormatHorizontalAlignment.Unset } };
			}

			return new FunctionResponse { Result = new object[] { styleArray, countArray } };
		}

		public FunctionResponse Visit(ScalarResult result)
		{
			// A scalar comes back as a one-element payload holding a 1x1 cell grid, with no style
			// array in front of it, unlike the array visitors.
			var countArray = new[] { new[] { new DataFormatStructure { Data = GetParsedValue(result.Value), Format = String.Empty, HorizontalAlignment = DataFormatHorizontalAlignment.Unset } } };

			return new FunctionResponse { Result = new object[] { countArray } };
		}

		public FunctionResponse Visit(ErrorResult result)
		{
			// Errors pass through as their raw text and are not wrapped in a cell grid.
			return new FunctionResponse { Result = new object[] { result.Value.StringValue } };
		}

		public FunctionResponse Visit(MatrixFunctionResult result)
		{
			var styleArray = new[] { new[] { new DataFormatStructure { Data = null, Format = String.Empty, HorizontalAlignment = DataFormatHorizontalAlignment.Unset } } };

			var countArray = new DataFormatStructure[result.ResultItemsList.Count][];
			// Rows may differ in length; the widest row sets the column count, so every output row
			// has the same width.
			int maxRange = 0;
			foreach (var row in result.ResultItemsList)
			{
				maxRange = Math.Max(row.ResultItemsList.Count, maxRange);
			}

			for (int i = 0; i < result.ResultItemsList.Count; i++)
			{
				var row = result.ResultItemsList[i];

				var dataRow = new DataFormatStructure[maxRange];

				for (int j = 0; j < maxRange; j++)
				{
					// Short rows are padded with cells whose Data is left unset; rows of 3 and 1
					// items give a second row of one value followed by two empty cells.
					if (j >= row.ResultItemsList.Count)
					{
						dataRow[j] = new DataFormatStructure { Format = String.Empty, HorizontalAlignment = DataFormatHorizontalAlignment.Unset };
						continue;
					}

					var resultItem = row.ResultItemsList[j];

					DataFormatStructure formatStructure;
					if (resultItem is Value)
					{
						formatStructure = new DataFormatStructure { Data = GetParsedValue((Value)resultItem), Format = String.Empty, HorizontalAlignment = DataFormatHorizontalAlignment.Unset };
					}
					else
					{
						throw new ApplicationException("Unexpected MELMEFEN response");
					}

					dataRow[j] = formatStructure;
				}

				countArray[i] = dataRow;
			}

			return new FunctionResponse { Result = new object[] { styleArray, countArray } };
		}

        /// <summary>
        /// Returns a clone only for a ScalarResult; any other input, including null, gives null.
        /// </summary>
        public BaseResult GetClonedBaseResult(object result)
        {
            BaseResult clonedResult = null;
            if (result is ScalarResult)
            {
                clonedResult = (result as ScalarResult).Clone();
            }
            return clonedResult;
        }

		/// <summary>
		/// Dispatches on runtime type, checked in this order; types without a branch, such as
		/// ArrayMixedResult, throw.
		/// </summary>
		public FunctionResponse Visit(object result)
		{
			if (result is ScalarResult)
			{
				return Visit((ScalarResult)result);
			}
			if (result is ErrorResult)
			{
				return Visit((ErrorResult)result);
			}
			if (result is ArrayFunctionResult)
			{
				return Visit((ArrayFunctionResult)result);
			}
			if (result is ArrayValueResult)
			{
				return Visit((ArrayValueResult)result);
			}
			if (result is MatrixFunctionResult)
			{
				return Visit((MatrixFunctionResult)result);
			}

			throw new ApplicationException("Unexpected Legacy MELMEFEN result");
		}

		/// <summary>
		/// Convert the specified Value instance from a string to its native type
		/// </summary>
		object GetParsedValue(Value value)
		{
			// For numeric, date and text types, empty text maps to the model's NullValueObject
			// instead of an empty string.
			switch (value.DataType)
			{
				case DataTypeId.Integer:
				case DataTypeId.Numeric:
					if (String.IsNullOrEmpty(value.StringValue))
					{
						return functionModel.NullValueObject;
					}

					return ParseNumeric(value);
				case DataTypeId.Date:
				// Dates are tried in the current culture first and then in the invariant culture,
				// so text that parses both ways is read the local way; text failing both gives the
				// marker. NoCurrentDateDefault gives time-only text the date 1 Jan 0001, which
				// ToOADate treats as a bare time, so "12:00" becomes 0.5.
				case DataTypeId.DateTime:
				case DataTypeId.Time:
					if (String.IsNullOrEmpty(value.StringValue))
					{
						return functionModel.NullValueObject;
					}
					// User's local date format
					if (DateTime.TryParse(value.StringValue, CultureInfo.CurrentCulture, DateTimeStyles.NoCurrentDateDefault, out DateTime dtValue1))
					{
						return ParseDateTime(dtValue1, value);
					}
					// Invariant date format
					if (DateTime.TryParse(value.StringValue, CultureInfo.InvariantCulture, DateTimeStyles.NoCurrentDateDefault, out DateTime dtValue2))
					{
						return ParseDateTime(dtValue2, value);
					}

					return InvalidDataType;
				// Text, bit and error values are returned as strings; bits are not converted to
				// booleans or numbers.
				case DataTypeId.VarChar:
				case DataTypeId.Bit:
				case DataTypeId.Error:
					if (!String.IsNullOrEmpty(value.StringValue))
					{
						return value.StringValue;
					}

					return functionModel.NullValueObject;
				default:
					// Unrecognised DataTypeId values produce the marker string instead of
					// throwing.
					return InvalidDataType;
			};
		}

		/// <summary>
		/// Float with AllowThousands accepts signs, exponents and commas as group separators, so
		/// "-1,234.5" gives -1234.5 and "1,234.5e1" gives 12345.
		/// </summary>
		static object ParseNumeric(Value value)
		{
			// The server writes numbers in the invariant form, so they are parsed as the request
			// parameters are, whatever the user's decimal separator.
			if (Double.TryParse(value.StringValue, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out double result))
			{
				return result;
			}

			return InvalidDataType;
		}
		/// <summary>
		/// Converts to an OLE Automation date serial, the number Excel stores for dates: 2000-01-01
		/// gives 36526, and noon on that day gives 36526.5.
		/// </summary>
		static object ParseDateTime(DateTime dtValue, Value value)
		{
			// return the date as a number
			return dtValue.ToOADate();
		}
	}	
}
