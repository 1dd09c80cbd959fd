using LanbeLio.OfficeFormulas.Functions;
using LanbeLio.OfficeFormulas.Parameters;
using System;
using System.Collections.Generic;

namespace LanbeLio.OfficeFormulas
{
	/// <summary>
	/// The interface that all IFunctionSignature implementations must implement
	/// </summary>
	public interface IFunctionSignature : ICloneable
	{
		/// <summary>
		/// Get/Set the Id.
		/// </summary>
		int Id { get; set; }

		/// <summary>
		/// Get/Set the DisplayName
		/// </summary>
		string DisplayName { get; set; }

		/// <summary>
		/// Get/Set the Function name
		/// </summary>
		FunctionName Name { get; set; }

		/// <summary>
		/// Define the parameters attributes
		/// </summary>
		Dictionary<int, ParameterAttributes> ParametersAttributes { get; set; }

		/// <summary>
		/// If all required Parameters are filled out return true.
		/// </summary>
		/// <param name="f">BaseFunction</param>
		/// <returns>bool</returns>
		bool AreRequiredParametersSet(LanbeLioFunction f);

		/// <summary>
		/// Return a string representation of the function including all parameter values.
		/// </summary>
		/// <param name="f">BaseFunction</param>
		/// <returns>string</returns>
		string GetDisplayString(LanbeLioFunction f);

		/// <summary>
		/// Retrieve a parameter for the specified function and parameter id.
		/// </summary>
		/// <param name="function">BaseFunction</param>
		/// <param name="parameterId">int</param>
		/// <returns>IParameter</returns>
		IParameter GetParameter(LanbeLioFunction function, int parameterId);

		/// <summary>
		/// Attempt to retrieve a parameter for the specified function and parameter id.
		/// </summary>
		/// <param name="function">BaseFunction</param>
		/// <param name="parameterId">int</param>
		/// <param name="result">IParameter</param>
		/// <returns>bool</returns>
		bool TryGetParameter(LanbeLioFunction function, int parameterId, out IParameter result);

		/// <summary>
		/// Determine if the parameter exists.
		/// </summary>
		/// <param name="function">BaseFunction</param>
		/// <param name="parameterId">int</param>
		/// <returns>bool</returns>
		bool ParameterExists(LanbeLioFunction function, int parameterId);

		/// <summary>
		/// Determine if the parameter is required.
		/// </summary>
		/// <param name="parameterId">int</param>
		/// <returns>bool</returns>
		bool IsRequired(int parameterId);

		/// <summary>
		/// Set the parameter value to match the display value.
		/// </summary>
		/// <param name="function">BaseFunction</param>
		/// <param name="parameterId">int</param>
		/// <param name="displayValue">string</param>
		void SetParameterValue(LanbeLioFunction function, int parameterId, string displayValue);

		/// <summary>
		/// Clear the parameter value.
		/// </summary>
		/// <param name="function">BaseFunction</param>
		/// <param name="parameterId">int</param>
		void ClearParameterValue(LanbeLioFunction function, int parameterId);

		/// <summary>
		/// Return a copy.
		/// </summary>
		/// <returns>IFunctionSignature</returns>
		new IFunctionSignature Clone();
	}
}
