/*
 * Converts between LineStyle values and the pair of names that border settings carry: a line-style
 * name and a weight name. The two lookup tables split each style into that pair. GetLineStyle
 * joins a pair back together and parses it case-insensitively, falling back to None when the
 * joined text is not a LineStyle name. GetLineDash reuses LineStyleColorAndWeight to reach a
 * style's dash pattern.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;

namespace MITEZA.StylesAndCyclesUi.Shared
{
	internal class LineStyleParser
	{
		private LineStyleParser()
		{ }

		private static readonly Dictionary<LineStyle, string> LineStyleToBorderWeightStyleLookup;
		private static readonly Dictionary<LineStyle, string> LineStyleToBorderLineStyleLookup;

		static LineStyleParser()
		{
			// An entry here, joined with the entry for the same key in the weight table, gives
			// back the enum name. For example, "Continuous" + "Hairline" parses to
			// ContinuousHairLine because case is ignored, and None pairs with an empty weight.
			LineStyleToBorderLineStyleLookup = new Dictionary<LineStyle, string>
				{
					{ LineStyle.ContinuousHairLine, "Continuous" },
					{ LineStyle.ContinuousMedium, "Continuous" },
					{ LineStyle.ContinuousThick, "Continuous" },
					{ LineStyle.ContinuousThin, "Continuous" },
					{ LineStyle.DashDotDotMedium, "DashDotDot" },
					{ LineStyle.DashDotDotThin, "DashDotDot" },
					{ LineStyle.DashDotMedium, "DashDot" },
					{ LineStyle.DashDotThin, "DashDot" },
					{ LineStyle.DashMedium, "Dash" },
					{ LineStyle.DashThin, "Dash" },
					{ LineStyle.DotThin, "Dot" },
					{ LineStyle.DoubleThick, "Double" },
					{ LineStyle.SlantDashDotMedium, "SlantDashDot" },
					{ LineStyle.None, "None" }
				};

			LineStyleToBorderWeightStyleLookup = new Dictionary<LineStyle, string>
				{
					{ LineStyle.ContinuousHairLine, "Hairline" },
					{ LineStyle.ContinuousMedium, "Medium" },
					{ LineStyle.ContinuousThick, "Thick" },
					{ LineStyle.ContinuousThin, "Thin" },
					{ LineStyle.DashDotDotMedium, "Medium" },
					{ LineStyle.DashDotDotThin, "Thin" },
					{ LineStyle.DashDotMedium, "Medium" },
					{ LineStyle.DashDotThin, "Thin" },
					{ LineStyle.DashMedium, "Medium" },
					{ LineStyle.DashThin, "Thin" },
					{ LineStyle.DotThin, "Thin" },
					{ LineStyle.DoubleThick, "Thick" },
					{ LineStyle.SlantDashDotMedium, "Medium" },
					{ LineStyle.None, "" }
				};
		}

		public static LineStyle Parse(string lineStyle)
		{
			return (LineStyle)Enum.Parse(typeof(LineStyle), lineStyle, true);
		}

		/// <summary>
		/// Swallows any exception from Enum.Parse, including those for null or empty text, and
		/// reports it as false with None.
		/// </summary>
		public static bool TryParse(string lineStyle, out LineStyle style)
		{
			try
			{
				style = Parse(lineStyle);
			}
			catch
			{
				style = LineStyle.None;
				return false;
			}
			return true;
		}

		/// <summary>
		/// Indexes the table directly, so a LineStyle value missing from it throws
		/// KeyNotFoundException.
		/// </summary>
		public static string GetBorderLineStyle(LineStyle style)
		{
			return LineStyleToBorderLineStyleLookup[style];
		}

		public static string GetBorderWeightStyle(LineStyle style)
		{
			return LineStyleToBorderWeightStyleLookup[style];
		}

		/// <summary>
		/// The dash pattern a style's preview line is drawn with; null for None or an unknown name.
		/// </summary>
		public static DoubleCollection GetLineDash(string lineStyle)
		{
			// A name that fails to parse leaves style as None, whose preview carries a {0, 0}
			// pattern.
			TryParse(lineStyle, out LineStyle style);
			return LineStyleColorAndWeight.LinePreviewFactory(style, null)?.StrokeDashArray;
		}

		public static LineStyle GetLineStyle(string borderLineStyle, string borderWeightStyle)
		{
			LineStyle style;
			TryParse(borderLineStyle + borderWeightStyle, out style);
			return style;
		}
	}
}
