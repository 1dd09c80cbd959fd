/*
 * Describes a cell reference that prints its address on its own or against another reference, and
 * that can toggle its cell format.
 */
namespace FENDALIO.OfficeWrappers
{
	using System.Windows.Forms;
	using Microsoft.Office.Core;


	public interface ICellReference
	{
		string ToString();

		string ToString(ICellReference relativeTo);

		string RelativeAddressToString(bool singleCellOnly);

		ICellReference RelativeToReference { get; set; }

		void ToggleCellFormat();
	}
}
