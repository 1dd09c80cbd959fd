/*
 * Describes one legacy function signature and works on a LanbeLioFunction instance: it checks
 * required parameters, reads, sets and clears parameter values by integer id, and renders the
 * display string. ParametersAttributes maps parameter ids to reflection ParameterAttributes flags,
 * and Clone narrows ICloneable to a typed copy.
 */
using Newtonsoft.Json;
using WELRINIX.Services.Common.Client;
using System;
using System.Collections.Generic;
using System.Reflection;
namespace WELRINIX.Clients.Office.Excel.Legacy.Results
{
	public interface IFunctionSignature : ICloneable
	{
		int Id
		{
			get;
			set;
		}

		string DisplayName
		{
			get;
			set;
		}

		FunctionName Name
		{
			get;
			set;
		}

		Dictionary<int, ParameterAttributes> ParametersAttributes
		{
			get;
			set;
		}

		bool AreRequiredParametersSet(LanbeLioFunction f);

		string GetDisplayString(LanbeLioFunction f);

		IParameter GetParameter(LanbeLioFunction function, int parameterId);

		bool TryGetParameter(LanbeLioFunction function, int parameterId, out IParameter result);

		bool ParameterExists(LanbeLioFunction function, int parameterId);

		bool IsRequired(int parameterId);

		void SetParameterValue(LanbeLioFunction function, int parameterId, string displayValue);

		void ClearParameterValue(LanbeLioFunction function, int parameterId);

		IFunctionSignature Clone();
	}
}
