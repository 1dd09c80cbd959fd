/*
 * Declares the chart wrapper that ties the other chart contracts together. It hands out its title,
 * chart area, plot area, legend, axes and series collection as wrappers, and it exposes its owning
 * IOfficeApplication.
 */
namespace FENDALIO.OfficeWrappers
{
	using System;
	using System.Windows.Forms;
    using Microsoft.Office.Core;

	public interface IChart : IDisposable
	{
        #region Accessors
        bool HasLegend
        {
            get;
            set;
        }

        void SetSourceData(string address);

        bool HasTitle
        {
            get;
            set;
        }
        IChartTitle ChartTitle
        {
            get;
        }
        IChartArea ChartArea
        {
            get;
        }
        IPlotArea PlotArea
        {
            get;
        }
        ILegend Legend
        {
            get;
        }
        IOfficeApplication OfficeApplication
        {
            get;
        }
        #endregion

        void Refresh();


		/// <summary>
		/// HasAxis takes the same axis type and group pair as Axes, so it can be checked before
		/// asking for that axis.
		/// </summary>
		IAxis Axes(OfficeWrapperEnums.ExcelAxisType type, OfficeWrapperEnums.ExcelAxisGroup group);


		bool HasAxis(OfficeWrapperEnums.ExcelAxisType xlAxisType, OfficeWrapperEnums.ExcelAxisGroup xlAxisGroup);


		void SaveChartTemplate(string templateName);

		void ApplyChartTemplate(string templateName);


		string Name { get; }

		ISeriesCollection SeriesCollection { get; }


		OfficeWrapperEnums.ExcelChartType XlChartType { get; set; }


		OfficeWrapperEnums.ExcelRowCol PlotBy { get; set; }


		/// <summary>
		/// The TryGet methods report through their bool result whether the out colours hold values.
		/// </summary>
		bool TryGetUpDownBarsColor(out int upColor, out int downColor);

		bool TryGetHiLoLinesColor(out int color);


		string TryGetFormulas(bool isAnySeriesIsRating);

		void SetUpDownBarsColor(int upColor, int downColor);

		void SetHiLoLinesColor(int color);

		void SetElement(MsoChartElementType type);


		bool PlotVisibleOnly { get; set; }
	}
}
