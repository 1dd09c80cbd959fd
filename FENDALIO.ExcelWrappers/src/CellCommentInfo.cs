/*
 * Holds settable values describing one cell comment: its height, width, top and left as floats,
 * author, text, visibility, and the cell's Address and Name.
 */
using Microsoft.Office.Interop.Excel;
using FENDALIO.Logging;

namespace FENDALIO.ExcelWrappers
{
	public struct CellCommentInfo
	{
		public float Height
		{ get; set; }
		public float Width
		{ get; set; }
		public float Top
		{ get; set; }
		public float Left
		{ get; set; }
		public string Author
		{ get; set; }
		public string Text
		{ get; set; }
		public Address CellAddress
		{ get; set; }
		public Name CellName
		{ get; set; }
		public bool Visible
		{ get; set; }
	}
}
