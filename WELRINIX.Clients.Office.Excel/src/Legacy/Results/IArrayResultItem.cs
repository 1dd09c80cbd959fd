namespace WELRINIX.Clients.Office.Excel.Legacy.Results
{
	/// <summary>
	/// An item of an array result: a value, a function, a function with its result, or a row of them.
	/// </summary>
	public interface IArrayResultItem
	{
	}

	/// <summary>
	/// An array result, whatever its item type.
	/// </summary>
	public interface IArrayResult
	{
	}
}
