/*
 * Describes one border line as a WPF preview: its LineStyle, stroke thickness, color text and dash
 * pattern. LinePreviewFactory maps each style to a fixed thickness and dash pattern. Its string
 * overload first turns a line-style name plus a weight name into a LineStyle through
 * LineStyleParser. BorderStylesLookup builds one black preview for every style except None, once,
 * when the class is first used. AllAvailableStyles hands out those same instances as a list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;

using MITEZA.OfficeUi;

namespace MITEZA.StylesAndCyclesUi.Shared
{
	public class LineStyleColorAndWeight : BaseViewModel
	{
		public LineStyleColorAndWeight(LineStyle lineStyle, double strokeThickness, string strokeColor, DoubleCollection dashArray)
		{
			LineStyle = lineStyle;
			StrokeThickness = strokeThickness;
			StrokeColor = strokeColor;
			StrokeDashArray = dashArray;
		}

		public LineStyle LineStyle { get; set; }

		public double StrokeThickness { get; set; }

		private string _strokeColor;
		/// <summary>
		/// Only StrokeColor raises PropertyChanged, so changing LineStyle, StrokeThickness or
		/// StrokeDashArray after construction does not notify bindings.
		/// </summary>
		public string StrokeColor
		{
			get
			{
				return _strokeColor;
			}
			set
			{
				_strokeColor = value;
				OnPropertyChanged(nameof(StrokeColor));
			}
		}

		/// <summary>
		/// Dash and gap lengths in WPF DoubleCollection form, which WPF scales by the stroke
		/// thickness; {1, 0} has no gap and so draws a solid line.
		/// </summary>
		public DoubleCollection StrokeDashArray { get; set; }

		public LineStyleColorAndWeight()
		{ }

		/// <summary>
		/// One black preview line of each style a border can take, so a chosen style is found
		/// among the listed ones.
		/// </summary>
		public static readonly Dictionary<LineStyle, LineStyleColorAndWeight> BorderStylesLookup =
			((LineStyle[])Enum.GetValues(typeof(LineStyle))).Where(style => style != LineStyle.None)
				.ToDictionary(style => style, style => LinePreviewFactory(style, Colors.Black.ToString()));

		/// <summary>
		/// Each read builds a new list, but its entries are the shared objects held in
		/// BorderStylesLookup, so changing one entry changes it for every caller.
		/// </summary>
		public static List<LineStyleColorAndWeight> AllAvailableStyles => BorderStylesLookup.Values.ToList();

		/// <summary>
		/// Example: "DashDot" and "Thin" join to DashDotThin, drawn 1.0 thick with the pattern 4,
		/// 3, 0.5, 3. A pair that names no LineStyle falls back to None.
		/// </summary>
		public static LineStyleColorAndWeight LinePreviewFactory(string borderLineStyle, string borderWeightStyle, string strokeColor)
		{
			return LinePreviewFactory(LineStyleParser.GetLineStyle(borderLineStyle, borderWeightStyle), strokeColor);
		}

		/// <summary>
		/// Returns a new instance on every call, and an enum value that matches no case leaves the
		/// result null. Every Medium style is 2.0 thick and every Thin style 1.0, while
		/// ContinuousThick is 3.0 and ContinuousHairLine 0.5.
		/// </summary>
		public static LineStyleColorAndWeight LinePreviewFactory(LineStyle style, string strokeColor)
		{
			LineStyleColorAndWeight lineStyle = null;
			switch (style)
			{
				case LineStyle.ContinuousHairLine:
					lineStyle = new LineStyleColorAndWeight(style, 0.5, strokeColor, new DoubleCollection(new[] { 1.0, 0.0 }));
					break;

				case LineStyle.ContinuousMedium:
					lineStyle = new LineStyleColorAndWeight(style, 2.0, strokeColor, new DoubleCollection(new[] { 1.0, 0.0 }));
					break;

				case LineStyle.ContinuousThick:
					lineStyle = new LineStyleColorAndWeight(style, 3.0, strokeColor, new DoubleCollection(new[] { 1.0, 0.0 }));
					break;

				case LineStyle.ContinuousThin:
					lineStyle = new LineStyleColorAndWeight(style, 1.0, strokeColor, new DoubleCollection(new[] { 1.0, 0.0 }));
					break;

				case LineStyle.DashDotDotMedium:
					lineStyle = new LineStyleColorAndWeight(style, 2.0, strokeColor, new DoubleCollection(new[] { 4.0, 3.0, 0.5, 3.0, 0.5, 3.0 }));
					break;

				case LineStyle.DashDotDotThin:
					lineStyle = new LineStyleColorAndWeight(style, 1.0, strokeColor, new DoubleCollection(new[] { 4.0, 3.0, 0.5, 3.0, 0.5, 3.0 }));
					break;

				case LineStyle.DashDotMedium:
					lineStyle = new LineStyleColorAndWeight(style, 2.0, strokeColor, new DoubleCollection(new[] { 4.0, 3.0, 0.5, 3.0 }));
					break;

				case LineStyle.DashDotThin:
					lineStyle = new LineStyleColorAndWeight(style, 1.0, strokeColor, new DoubleCollection(new[] { 4.0, 3.0, 0.5, 3.0 }));
					break;

				case LineStyle.DashMedium:
					lineStyle = new LineStyleColorAndWeight(style, 2.0, strokeColor, new DoubleCollection(new[] { 3.0, 2.0 }));
					break;

				case LineStyle.DashThin:
					lineStyle = new LineStyleColorAndWeight(style, 1.0, strokeColor, new DoubleCollection(new[] { 3.0, 2.0 }));
					break;

				case LineStyle.DotThin:
					lineStyle = new LineStyleColorAndWeight(style, 1.0, strokeColor, new DoubleCollection(new[] { 1.0, 3.0 }));
					break;

				case LineStyle.DoubleThick:
					lineStyle = new LineStyleColorAndWeight(style, 1.0, strokeColor, new DoubleCollection(new[] { 1.0, 0.0 }));
					break;

				case LineStyle.SlantDashDotMedium:
					lineStyle = new LineStyleColorAndWeight(style, 2.0, strokeColor, new DoubleCollection(new[] { 5.0, 2.0, 1.0, 2.0 }));
					break;

				// None yields zero thickness and a {0, 0} pattern rather than null.
				case LineStyle.None:
					lineStyle = new LineStyleColorAndWeight(style, 0.0, strokeColor, new DoubleCollection(new[] { 0.0, 0.0 }));
					break;
			}

			return lineStyle;
		}
	}
}
