/*
 * Declares wrapper contracts for a chart's title, chart area and data series, plus ICopyable and
 * the series collection. ISeriesCollection yields ISeries either by index or through NewSeries.
 * Each ISeries yields its points, border and interior as further wrappers. IChartTitle and
 * IChartArea expose their text formatting through IChartFormat. Every interface except ICopyable
 * extends IDisposable.
 */
namespace FENDALIO.OfficeWrappers
{
	using System;
	using Microsoft.Office.Core;

	public interface IChartTitle : System.IDisposable
	{
		#region Accessors

		string Caption { get; set; }


		IChartFormat Format { get; }
		#endregion
	}

	/// <remarks>
	/// Wrapper for MSExcel.ChartArea
	/// </remarks>
	public interface IChartArea: System.IDisposable
	{
		#region ChartArea wrapped members

		IChartFormat Format { get; }

		double Height { get; set; }

		double Left { get; set; }

		double Top { get; set; }

		double Width { get; set; }
		#endregion
	}

	public interface ICopyable
	{
		void Copy();
	}

	public interface ISeries : System.IDisposable
	{
		#region Series wrapped methods
		/// <summary>
		/// Fill and border colours are plain ints here, while their transparency and visibility are
		/// separate float and bool properties.
		/// </summary>
		int FillColor
		{
			get;
			set;
		}
		int BorderColor
		{
			get;
			set;
		}

		/// <summary>
		/// Gets the border of the series.
		/// </summary>
		IBorder Border
		{
			get;
		}

		IInterior Interior
		{
			get;
		}

		float FillTransparency
		{
			get;
			set;
		}

		float BorderTransparency 
		{
			get;
			set;
		}

		bool LineVisible
		{
			get;
			set;
		}

		bool FillVisible
		{
			get;
			set;
		}

		void FillSolid();

		int MarkerBackgroundColor 
		{ 
			get; 
			set; 
		}

		OfficeWrapperEnums.ExcelColorIndex MarkerForegroundColorIndex 
		{ 
			get; 
			set; 
		}

		OfficeWrapperEnums.ExcelChartType XlChartType 
		{ 
			get; 
			set; 
		}

		OfficeWrapperEnums.ExcelAxisGroup AxisGroup 
		{
			get; 
			set; 
		}

		string Name 
		{
			get; 
			set; 
		}

		string Formula 
		{ 
			get; 
			set; 
		}

		/// <summary>
		/// Both X and Y values travel as untyped System.Array, so element types are left to the
		/// caller.
		/// </summary>
		System.Array XValuesArrayValue 
		{ 
			get; 
			set; 
		}

		System.Array ValuesArrayValue 
		{ 
			get; 
			set; 
		}

		bool HasDataLabels 
		{
			get; 
			set; 
		}

		OfficeWrapperEnums.ExcelMarkerStyle MarkerStyle 
		{ 
			get; 
			set; 
		}

		int MarkerSize 
		{ 
			get; 
			set; 
		}
		#endregion
		#region Methods

		IPoint Points(int Index);

		/// <summary>
		/// The single-label methods take the label index as object, whereas the plural
		/// SetDataLabels methods take no index at all.
		/// </summary>
		void SetDataLabelCategoryNameVisibility(Object DataLabelIndex, bool IsVisible);

		void SetDataLabelValueVisibility(Object DataLabelIndex, bool IsVisible);

		void SetDataLabelSeriesNameVisibility(Object DataLabelIndex, bool IsVisible);

		void SetDataLabelPosition(Object DataLabelIndex, OfficeWrapperEnums.ExcelDataLabelPosition Position);

		void SetDataLabelsCategoryNameVisibility(bool IsVisible);

		void SetDataLabelsValueVisibility(bool IsVisible);

		void SetDataLabelsHorizontalAlignment(OfficeWrapperEnums.ExcelConstants alignment);

		void SetDataLabelsSeriesNameVisibility(bool IsVisible);

		void SetDataLabelText(Object DataLabelIndex, string sText);

		double GetDataLabelHeight(Object DataLabelIndex);

		void SetDataLabelNumberFormat(Object DataLabelIndex, string sFormat);

		int GetDataLabelsCount();

		void Delete();
		#endregion
	}


	public interface ISeriesCollection : System.IDisposable
	{
		#region Accessors

		int Count { get; }
		#endregion
		#region Methods

		/// <summary>
		/// NewSeries and Item both hand back an ISeries wrapper, which is disposable.
		/// </summary>
		ISeries NewSeries();

		ISeries Item(int Index);
		#endregion
	}
}
