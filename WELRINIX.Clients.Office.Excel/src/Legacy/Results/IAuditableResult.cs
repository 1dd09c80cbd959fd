/*
 * A result that can be audited, carrying the parameters for clicking through to its source.
 */
using Newtonsoft.Json;
using WELRINIX.Services.Common.Client;

namespace WELRINIX.Clients.Office.Excel.Legacy.Results
{
	public interface IAuditableResult
	{
		bool IsAuditable
		{
			get;
			set;
		}

		ClickThroughParameters ClickThroughParameters
		{
			get;
			set;
		}
	}
}
