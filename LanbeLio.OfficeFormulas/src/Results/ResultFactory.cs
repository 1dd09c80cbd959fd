using LanbeLio.Client; 
using LanbeLio.OfficeFormulas.Parameters;
using LanbeLio.OfficeFormulas.Functions;
using ProtoBuf;

namespace LanbeLio.OfficeFormulas.Results
{
	/// <summary>
	/// Has no members; nothing in these files creates results through it.
	/// </summary>
	public class ResultFactory
	{
	} // end class ResultFactory
} // end Results
// vim: ts=4
