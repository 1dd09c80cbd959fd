/*
 * Holds a set of optional font and fill parameters for a cell, each wrapped in ISettable so that a
 * parameter can be present but still marked unset. The constructor gives Underline a default from
 * CellStyle.DefaultCellStyle, and every other parameter starts null. ToString builds a short
 * summary of the parameters that are both non-null and set. The entries appear in a fixed order
 * and are joined by commas, for display or logging.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using FENDALIO.OfficeWrappers.OfficeWrapperEnums;
using MITEZA.Localization;
using FENDALIO.ExcelWrappers;

namespace FENDALIO.QuickKeysCycles
{
	public class CellFontStyle : ICellFontStyle
	{
		#region Constants

		public const string ItalicString = "Italic";
		public const string BoldString = "Bold";
		public const string BoldItalicString = "Bold Italic";

		#endregion

		public CellFontStyle()
		{
			InitWithDefaultValues();
		}

		/// <summary>
		/// Only Underline gets a default here; every other parameter stays null until assigned, and
		/// ToString skips a null one.
		/// </summary>
		private void InitWithDefaultValues()
		{
			Underline = CellStyle.DefaultCellStyle.Underline;
		}

		#region Parameters

		public ISettable<ExcelYesNoGuess> Strikethrough { get; set; }
		public ISettable<ExcelYesNoGuess> Bold { get; set; }
		public ISettable<ExcelYesNoGuess> Italics { get; set; }
		public ISettable<string> FontName { get; set; }
		public ISettable<FontDecorationStyle> FontStyle { get; set; }
		public ISettable<double> FontSize { get; set; }
		public ISettable<ExcelUnderlineStyle> Underline { get; set; }
		public ISettable<ColorEntity> Color { get; set; }
		public ISettable<ColorEntity> FillColor { get; set; }

		#endregion

		public override string ToString()
		{
			List<string> ls = new List<string>();

			// Tri-state yes/no values print as Y only for Yes and as N for anything else, so a
			// Guess value also shows as N.
			if (Strikethrough != null && Strikethrough.IsSet)
			{
				ls.Add(string.Format("Strike: {0}", Strikethrough.Value == ExcelYesNoGuess.Yes ? "Y" : "N"));
			}

			if (Bold != null && Bold.IsSet)
			{
				ls.Add(string.Format("Bold: {0}", Bold.Value == ExcelYesNoGuess.Yes ? "Y" : "N"));
			}

			if (Italics != null && Italics.IsSet)
			{
				ls.Add(string.Format("Italics: {0}", Italics.Value == ExcelYesNoGuess.Yes ? "Y" : "N"));
			}

			if (FontName != null && FontName.IsSet)
			{
				ls.Add(string.Format("Font: {0}", FontName.Value));
			}

			if (FontSize != null && FontSize.IsSet)
			{
				ls.Add(string.Format("Size: {0}", FontSize.Value));
			}

			// Underline is printed by its enum member name rather than as a number.
			if (Underline.IsSet)
			{
				ls.Add(string.Format("Underline: {0}", Enum.GetName(typeof(ExcelUnderlineStyle), Underline.Value)));
			}

			if (Color != null && Color.IsSet)
			{
				// Colors are printed in HTML form through ColorTranslator.ToHtml, giving a hex
				// string such as #FF0000 or a known color name such as Red.
				ls.Add(string.Format("Color: {0}", ColorTranslator.ToHtml(Color.Value.Color)));
			}

			if (FillColor != null && FillColor.IsSet)
			{
				ls.Add(string.Format("FillColor: {0}", ColorTranslator.ToHtml(FillColor.Value.Color)));
			}

			// Entries are joined by a bare comma with no space, and when nothing is set the result
			// is an empty string.
			return string.Join(",", ls);
		}
	}
}
