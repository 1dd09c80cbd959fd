/*
 * Array result typed by item; the out modifier lets a result of derived items stand in for one of
 * base items.
 */
using Newtonsoft.Json;
using WELRINIX.Services.Common.Client;
using System.Collections.Generic;

namespace WELRINIX.Clients.Office.Excel.Legacy.Results
{
	public interface IArrayResult<out TResultItem> : IArrayResult, IBaseResult where TResultItem : IArrayResultItem
	{
		IEnumerable<TResultItem> ResultItems { get; }
	}
}
