/*
 * Declares the wrapper contracts for chart axes and the chart formatting around them: axis titles,
 * tick labels, borders, data labels, fills, fonts, interiors, legends, plot areas and single
 * points. Composite wrappers hand out their parts through getters. An IAxis yields its IAxisTitle
 * and ITickLabels, and an IDataLabel yields its IBorder, IFont, IFill and IInterior. An ILegend
 * yields its entries, format and fill, and an IPoint yields its interior and data label. Every
 * interface here except IDisplayUnitLabel extends IDisposable, so each part obtained this way is a
 * disposable object of its own.
 */
using System.Drawing;

namespace FENDALIO.OfficeWrappers
{
	using System;
	using FENDALIO.OfficeWrappers;
	using Microsoft.Office.Core;

	public interface ITickLabels : IDisposable
	{
		string NumberFormat { get; set; }

		/// <summary>
		/// Typed as object, unlike the string NumberFormat, so a caller must cast whatever value an
		/// implementation returns.
		/// </summary>
		object NumberFormatLocal { get; set; }

		long Orientation { get; set; }
	}


public interface IDisplayUnitLabel
	{
		string Formula { get; set; }
	}
	public interface IAxisTitle : IDisposable
	{
		#region Accessors

		string Text { get; set; }

		double Left { get; set; }

		/// <summary>
		/// Read-only, unlike Left, and this interface has no width setter.
		/// </summary>
		double Width2010 { get; }

		OfficeWrapperEnums.XlChartElementPosition Position { get; set; }
		#endregion
	}
	/// <summary>
	/// Several axis settings come in value and IsAuto pairs (MaximumScale, MinimumScale, MajorUnit,
	/// BaseUnit). The display unit is split between XlDisplayUnit and DisplayUnitCustom.
	/// </summary>
	public interface IAxis: IDisposable
	{
		#region Accessors
		bool HasTitle { get; set; }
		IAxisTitle AxisTitle { get; }
		ITickLabels TickLabels { get; }
		void Delete();
		#endregion

		OfficeWrapperEnums.ExcelCategoryType XlCategoryType { get; set; }


		OfficeWrapperEnums.ExcelTickLabelPosition XlTickLabelPosition { get; set; }


		bool TickLabelSpacingIsAuto { get; set; }


		OfficeWrapperEnums.ExcelDisplayUnit XlDisplayUnit { get; set; }


		double DisplayUnitCustom { get; set; }


		double MaximumScale { get; set; }


		double MinimumScale { get; set; }


		bool MaximumScaleIsAuto { get; set; }


		bool MinimumScaleIsAuto { get; set; }


		bool HasMajorGridlines { get; set; }


		bool HasMinorGridlines { get; set; }


		double MajorUnit { get; set; }


		bool MajorUnitIsAuto { get; set; }


		bool HasDisplayUnitLabel { get; set; }


		double AxisCrossing { get; set; }


		OfficeWrapperEnums.XlAxisCrosses AxisCrosses { get; set; }


		bool AxisBetweenCategories { get; set; }


		/// <summary>
		/// Typed with XlTimeUnit directly, whereas the other enum-valued axis properties use
		/// OfficeWrapperEnums types.
		/// </summary>
		XlTimeUnit BaseUnit { get; set; }

		bool BaseUnitIsAuto { get; set; }


		bool ReversePlotOrder { get; set; }


		/// <summary>
		/// Read-only array, so callers can read category names but cannot assign them through this
		/// interface.
		/// </summary>
		string[] CategoryNames { get; }

	}

	public interface IBorder : System.IDisposable
	{
		#region MSExcel.Border wrappers

		int Color
		{ 
			get; 
			set; 
		}

		/// <summary>
		/// LineStyle, Weight and ColorIndex are nullable while Color is a plain int, so code
		/// reading these three must handle a null result.
		/// </summary>
		System.Nullable<OfficeWrapperEnums.ExcelLineStyle> LineStyle
		{
			get; 
			set; 
		}

		System.Nullable<OfficeWrapperEnums.ExcelBorderWeight> Weight 
		{
			get; 
			set; 
		}

		System.Nullable<int> ColorIndex 
		{
			get; 
			set; 
		}
		#endregion
	}


	public interface IDataLabel : IDisposable
	{
		#region MSExcel.DataLabel

		string Text { get; set; }


		bool AutoText { get; set; }


		IBorder Border { get; }


		IFont Font { get; }


		IFill Fill { get; }


		OfficeWrapperEnums.ExcelDataLabelPosition Position { get; set; }


		IInterior Interior { get; }


		float FillTransparency { get; set; }


		float FontSize { get; set; }


		double Left { get; set; }


		double Top { get; set; }
		#endregion
	}


	public interface IFill : IDisposable
	{
		int ColorInt { get; set; }


		int BackColorInt { get; set; }


		float Transparency { get; set; }


		/// <summary>
		/// Read-only, because the pattern is supplied through Patterned instead of a setter.
		/// </summary>
		MsoPatternType Pattern { get; }


		OfficeWrapperEnums.TriState Visible { get; set; }


		OfficeWrapperEnums.MsoFillType Type { get; }
		#region Methods

		void Solid();


		void Patterned(MsoPatternType pattern);
		#endregion
	}


	public interface IFont : IDisposable
	{
		int ColorInt { get; set; }


		object FontStyle { get; set; }


		double Size { get; set; }


		System.Nullable<bool> Strikethrough { get; set; }


		System.Nullable<bool> Superscript { get; set; }


		System.Nullable<bool> Subscript { get; set; }


		System.Nullable<bool> Shadow { get; set; }


		string Name { get; set; }


		OfficeWrapperEnums.ExcelUnderlineStyle Underline { get; set; }
	}


	public interface IInterior : System.IDisposable
	{
		/// <summary>
		/// Gives two views of the interior colour: a nullable ExcelColorIndex and a
		/// System.Drawing.Color.
		/// </summary>
		System.Nullable<OfficeWrapperEnums.ExcelColorIndex> ColorIndex
		{
			get;
			set;
		}

		System.Drawing.Color Color
		{
			get;
			set;
		}

	}

	public interface ILegend : IDisposable
	{
		#region Accessors

		OfficeWrapperEnums.ExcelLegendPosition Position { get; set; }


		/// <summary>
		/// Returns a single entry by index, whereas LegendEntries returns the collection, whose
		/// Count is a long.
		/// </summary>
		ILegendEntry LegendEntrie(int i);


		ILegendEntries LegendEntries { get; }


		double Left { get; set; }


		double Top { get; set; }


		double Height { get; set; }


		double Width { get; set; }


		bool IncludeInLayout { get; set; }


		IChartFormat Format { get; }


		IFill Fill { get; }

		#endregion
	}


	public interface ILegendEntries : IDisposable
	{
		#region Accessors

		long Count { get; }
		#endregion
	}


	public interface IPlotArea : IDisposable
	{
		#region Accessors

		double Left { get; set; }


		double Top { get; set; }


		/// <summary>
		/// Write-only, because InsideLeft has no getter.
		/// </summary>
		double InsideLeft { set; }


		double Height { get; set; }


		double Width { get; set; }


		OfficeWrapperEnums.XlChartElementPosition Position { get; set; }
		#endregion
	}


	public interface IPoint : IDisposable
	{
		#region Accessors

		IInterior Interior { get; }


		double Left { get; }


		double Top { get; }


		OfficeWrapperEnums.ExcelMarkerStyle MarkerStyle { get; set; }


		int MarkerSize { get; set; }


		Color MarkerBackgroundColor { get; set; }


		Color MarkerForegroundColor { get; set; }


		bool HasDataLabel { get; set; }


		IDataLabel DataLabel { get; }
		#endregion
		#region Methods

		void Select();
		#endregion
	}
}
