/*
 * Sorts style setting names into five static lists: font, border, cell size, alignment and number
 * format. The lists stay empty until AddStylenamesToCorrespondingList fills them.
 */
using System.Collections.Generic;

namespace MITEZA.StylesAndCyclesUi.Shared
{
	public static class StylesType
	{
		public static List<string> FontStyleList = new List<string>();
		public static List<string> BorderStyleList = new List<string>();
		public static List<string> CellSizeStyleList = new List<string>();
		public static List<string> AlignmentStyleList = new List<string>();
		public static List<string> NumberStyleList = new List<string>();

		public static void AddStylenamesToCorrespondingList()
		{
			// Each call replaces all five lists with new instances before filling them, so
			// repeated calls add no duplicates. A reference to a list taken before the call still
			// points at the old list.
			FontStyleList = new List<string>();
			BorderStyleList = new List<string>();
			CellSizeStyleList = new List<string>();
			AlignmentStyleList = new List<string>(); NumberStyleList = new List<string>();
			// The font group holds twelve names, including FontColor and FillColor. The border
			// group holds a color, line-style and weight name for each of the four sides, the same
			// names that StylePreviewViewModel.ApplyBorderOptionsToPreview matches.
			FontStyleList.Add("FontName");
			FontStyleList.Add("Regular");
			FontStyleList.Add("Bold");
			FontStyleList.Add("Italic");
			FontStyleList.Add("BoldItalic");
			FontStyleList.Add("FontSize");
			FontStyleList.Add("Underline");
			FontStyleList.Add("FontColor");
			FontStyleList.Add("FillColor");
			FontStyleList.Add("Strikethrough");
			FontStyleList.Add("Superscript");
			FontStyleList.Add("Subscript");
			BorderStyleList.Add("BorderTopColor");
			BorderStyleList.Add("BorderBottomColor");
			BorderStyleList.Add("BorderLeftColor");
			BorderStyleList.Add("BorderRightColor");
			BorderStyleList.Add("BorderLeftLineStyle");
			BorderStyleList.Add("BorderRightLineStyle");
			BorderStyleList.Add("BorderTopLineStyle");
			BorderStyleList.Add("BorderBottomLineStyle");
			BorderStyleList.Add("BorderTopWeight");
			BorderStyleList.Add("BorderLeftWeight");
			BorderStyleList.Add("BorderRightWeight");
			BorderStyleList.Add("BorderBottomWeight");
			CellSizeStyleList.Add("RowHeight");
			CellSizeStyleList.Add("ColumnWidth");
			AlignmentStyleList.Add("HorizontalAlignment");
			AlignmentStyleList.Add("VerticalAlignment");
			AlignmentStyleList.Add("WrapText");
			AlignmentStyleList.Add("ShrinkToFit");
			AlignmentStyleList.Add("MergeCells");
			AlignmentStyleList.Add("Orientation");
			AlignmentStyleList.Add("Indent");
			AlignmentStyleList.Add("IndentLevel");
			AlignmentStyleList.Add("TextDirection");
			AlignmentStyleList.Add("ReadingOrder");
			// NumberFormat is alone in its group, while StylePreviewViewModel previews it inside
			// ApplyFontOptionsToPreview.
			NumberStyleList.Add("NumberFormat");
		}
	}
}
