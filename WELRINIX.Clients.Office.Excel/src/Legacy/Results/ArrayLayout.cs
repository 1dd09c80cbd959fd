/*
 * Orientation of array results; None shares value 0 with Down and Horizontal shares 1 with Across.
 */
namespace WELRINIX.Clients.Office.Excel.Legacy.Results
{
	public enum ArrayLayout
	{
		Down = 0,
		Across = 1,
		Matrix = 2,
		None = Down,
		Horizontal = Across
	}
}
