/*
 * A value kept as a string together with its DataTypeId.
 */
using Newtonsoft.Json;

namespace WELRINIX.Clients.Office.Excel.Legacy.Results
{
	public interface IValue
	{
		string StringValue
		{
			get;
			set;
		}

		DataTypeId DataType
		{
			get;
			set;
		}
	}
}
