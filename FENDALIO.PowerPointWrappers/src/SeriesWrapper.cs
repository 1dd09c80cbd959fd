using Microsoft.Office.Interop.PowerPoint;
using System.Reflection;
using System;
using MITEZA.WindowsHelper;
using System.Linq;
using FENDALIO.ComWrappers;
using Microsoft.Office.Core;
using Point = Microsoft.Office.Interop.PowerPoint.Point;
using FENDALIO.OfficeWrappers;
using MITEZA.Localization;
using OfficeWrapperEnums = FENDALIO.OfficeWrappers.OfficeWrapperEnums;

namespace FENDALIO.PowerPointWrappers
{
    /// <summary>
    /// Wraps a chart series and exposes its colours, labels, markers and values. Each nested
    /// format, fill, line or colour wrapper is disposed right after use so no COM reference
    /// outlives the call.
    /// </summary>
    public class SeriesWrapper : ComWrapper<Series>, ISeries
    {
        /// <summary>
        /// Factory for creating a wrapper.
        /// </summary>
        /// <param name="wrappedObject">The series to wrap.</param>
        /// <returns></returns>
        public static SeriesWrapper CreateWrapper(Series wrappedObject)
        {
            // The pool may hand back a recycled wrapper, which is re-pointed at the new series; a
            // new wrapper is built only when the pool has none to give.
            SeriesWrapper result = WrapperPoolsManager.GetWrapper(typeof(SeriesWrapper)) as SeriesWrapper;
            if (result != null)
            {
                result.Initialize(wrappedObject);
            }
            else
            {
                result = new SeriesWrapper(wrappedObject);
            }
            return result;
        }

        private SeriesWrapper(Series wrappedObject)
            : base(wrappedObject)
        { }

        /// <summary>
        /// This and ChartType read and write the same series property, so setting either one
        /// changes both.
        /// </summary>
        public OfficeWrapperEnums.ExcelChartType XlChartType
        {
            get
            {
                return (FENDALIO.OfficeWrappers.OfficeWrapperEnums.ExcelChartType)WrappedObject.ChartType;
            }
            set
            {
                WrappedObject.ChartType = (Microsoft.Office.Core.XlChartType)value;
            }
        }

        /// <summary>
        /// 'Specifies whether a series is plotted on the primary axis or secondary axis.
        /// </summary>
        public OfficeWrapperEnums.ExcelAxisGroup AxisGroup
        {
            get { return (FENDALIO.OfficeWrappers.OfficeWrapperEnums.ExcelAxisGroup)WrappedObject.AxisGroup; }
            set { WrappedObject.AxisGroup = (Microsoft.Office.Core.XlAxisGroup)value;  }
        }

        /// <summary>
        /// Returns or sets the chart type.
        /// </summary>
        public OfficeWrapperEnums.ExcelChartType ChartType
        {
            get { return (FENDALIO.OfficeWrappers.OfficeWrapperEnums.ExcelChartType)WrappedObject.ChartType; }
            set { WrappedObject.ChartType = (Microsoft.Office.Core.XlChartType)value; }
        }

        /// <summary>
        /// 	Returns the formatting properties for the series.
        /// </summary>
        public ChartFormatWrapper Format
        {
            get { return ChartFormatWrapper.CreateWrapper(WrappedObject.Format); }
        }

        /// <summary>
        /// 	Returns the Border object that specifies the list border for the series.
        /// </summary>
        public IBorder Border
        {
            get { return ChartBorderWrapper.CreateWrapper(WrappedObject.Border); }
        }

        /// <summary>
        /// 	Returns the interior of the series.
        /// </summary>
        public IInterior Interior
        {
            get { return InteriorWrapper.CreateWrapper(WrappedObject.Interior); }
        }

        /// <summary>
        /// 	Returns the point (the data marker or the data-point value) at the specified position within the series.
        /// </summary>
        public IPoint Points(int Index)
        {
            return PointWrapper.CreateWrapper((Point)WrappedObject.Points(Index));
        }

        /// <summary>
        /// Gets or sets the color (given via RGB color schema of the border of the series).
        /// </summary>
        public int BorderColor
        {
            // The border wrapper is disposed as soon as the colour has been read or written, so
            // the COM border object is released on every access.
            get { using (IBorder border = Border) { return border.Color; } }
            set { using (IBorder border = Border) { border.Color = value; } }
        }

        /// <summary>
        /// Gets or sets the color (given via RGB color schema of the fill of the series).
        /// </summary>
        public int FillColor
        {
            // Walks format, then fill, then fore colour, disposing each step in reverse order.
            // Reading returns only the fore colour, so any gradient second colour is not
            // reflected.
            get { using (ChartFormatWrapper format = Format) { using (FillFormatWrapper fill = format.Fill) { using (ColorFormatWrapper forecolor = fill.ForeColor) { return forecolor.RGB; } } } }
            set { using (ChartFormatWrapper format = Format) { using (FillFormatWrapper fill = format.Fill) { using (ColorFormatWrapper forecolor = fill.ForeColor) { forecolor.RGB = value; } } } }
        }

        /// <summary>
        /// Gets or sets the transparency of fill color of the series.
        /// </summary>
        public float FillTransparency
        {
            get { using (ChartFormatWrapper format = Format) { using (FillFormatWrapper fill = format.Fill) { return fill.Transparency; } } }
            set { using (ChartFormatWrapper format = Format) { using (FillFormatWrapper fill = format.Fill) { fill.Transparency = value; } } }
        }

        /// <summary>
        /// Gets or sets the transparency of border color of the series.
        /// </summary>
        public float BorderTransparency
        {
            get { using (ChartFormatWrapper format = Format) { using (LineFormatWrapper line = format.Line) { return line.Transparency; } } }
            set { using (ChartFormatWrapper format = Format) { using (LineFormatWrapper line = format.Line) { line.Transparency = value; } } }
        }

        /// <summary>
        /// Gets or sets whether the border of the series is visible.
        /// </summary>
        public bool LineVisible
        {
            // Any state other than msoFalse counts as visible, so a mixed or true-toggle state
            // reads as true.
            get { using (ChartFormatWrapper format = Format) { using (LineFormatWrapper line = format.Line) { return line.Visible == OfficeWrapperEnums.TriState.msoFalse ? false : true; } } }
            // A false value maps to msoFalse and a true value to msoTrue; the mixed state is never
            // written.
            set { OfficeWrapperEnums.TriState visible = OfficeWrapperEnums.TriState.msoFalse; if (value) visible = OfficeWrapperEnums.TriState.msoTrue; using (ChartFormatWrapper format = Format) { using (LineFormatWrapper line = format.Line) { line.Visible = visible; } } }
        }

        /// <summary>
        /// Gets or sets whether the fill of the series is visible.
        /// </summary>
        public bool FillVisible
        {
            get { using (ChartFormatWrapper format = Format) { using (FillFormatWrapper fill = format.Fill) { return fill.Visible == OfficeWrapperEnums.TriState.msoFalse ? false : true; } } }
            set { OfficeWrapperEnums.TriState visible = OfficeWrapperEnums.TriState.msoFalse; if (value) visible = OfficeWrapperEnums.TriState.msoTrue; using (ChartFormatWrapper format = Format) { using (FillFormatWrapper fill = format.Fill) { fill.Visible = visible; } } }
        }

        /// <summary>
        /// Sets the background of the series to solid.
        /// </summary>
        public void FillSolid()
        {
            using (ChartFormatWrapper format = Format) { using (FillFormatWrapper fill = format.Fill) { fill.Solid(); } }
        }

        public int MarkerBackgroundColor
        {
            get
            {
                // The read is wrapped because the series may not support marker colours, for
                // example on a chart type without markers. Any failure reads as 0, so 0 cannot
                // tell black apart from a failed read.
                try { return WrappedObject.MarkerBackgroundColor; } catch (Exception) { }
                return 0;
            }
            set
            {
                WrappedObject.MarkerBackgroundColor = value;
            }
        }

        public OfficeWrapperEnums.ExcelColorIndex MarkerForegroundColorIndex
        {
            get
            {
                // A failed read falls back to xlColorIndexNone instead of throwing. Setting is not
                // guarded, so the setter may still throw.
                try { return (FENDALIO.OfficeWrappers.OfficeWrapperEnums.ExcelColorIndex)WrappedObject.MarkerForegroundColorIndex; } catch (Exception) { }
                return OfficeWrapperEnums.ExcelColorIndex.xlColorIndexNone;
            }
            set
            {
                WrappedObject.MarkerForegroundColorIndex = (Microsoft.Office.Core.XlColorIndex)value;
            }
        }

        /// <summary>
        /// Specifies the name of the series.
        /// </summary>
        public string Name
        {
            get { return WrappedObject.Name; }
            set { WrappedObject.Name = value; }
        }
        /// <summary>
        /// Specifies a formula with a range to the name of the series(optional BSTR).
        /// </summary>
        public string Formula
        {
            get { return WrappedObject.Formula; }
            set { WrappedObject.Formula = value; }
        }

        /// <summary>
        /// Sets the series fill and border color.
        /// </summary>
        /// <param name="rgbColor">the color in bytes of the RGB schema.</param>
        public void SetRGBColor(int rgbColor)
        {
            // The border is set before the fill; if the border call throws, the fill keeps its old
            // colour.
            BorderColor = rgbColor;
            FillColor = rgbColor;
        }

        /// <summary>
        /// Gets & Sets the XValues of this series through Array.
        /// </summary>
        public System.Array XValuesArrayValue { get { return (Array)WrappedObject.XValues; } set { WrappedObject.XValues = value; } }

        /// <summary>
        /// A string assigned here is taken as a range reference rather than literal values. It is
        /// write-only because reading returns an array, which XValuesArrayValue covers.
        /// </summary>
        public string XValuesRangeValue { set { WrappedObject.XValues = value; } }

        /// <summary>
        /// Gets & Sets the Values of this series through Array.
        /// </summary>
        public System.Array ValuesArrayValue { get { return (Array)WrappedObject.Values; } set { WrappedObject.Values = value; } }

        /// <summary>
        /// Like XValuesRangeValue, this is write-only and the string is treated as a range
        /// reference.
        /// </summary>
        public string ValuesRangeValue { set { WrappedObject.Values = value; } }

        /// <summary>
        /// Gets or sets whether there are data labels on this series altogether.
        /// </summary>
        public bool HasDataLabels
        {
            get { return WrappedObject.HasDataLabels; }
            set { WrappedObject.HasDataLabels = value; }
        }

        /// <summary>
        /// Sets the visibility of the category name labels of the whole series.
        /// </summary>
        /// <param name="IsVisible">if set to <c>true</c> category name labels are visible.</param>
        public void SetDataLabelCategoryNameVisibility(object DataLabelIndex, bool IsVisible) { (WrappedObject.DataLabels(DataLabelIndex) as DataLabel).ShowCategoryName = IsVisible; }

        /// <summary>
        /// Sets the visibility of the value labels of the whole series.
        /// </summary>
        /// <param name="IsVisible">if set to <c>true</c> value labels are visible.</param>
        public void SetDataLabelValueVisibility(object DataLabelIndex, bool IsVisible) { (WrappedObject.DataLabels(DataLabelIndex) as DataLabel).ShowValue = IsVisible; }

        /// <summary>
        /// Sets the visibility of the series name labels of the whole series.
        /// </summary>
        /// <param name="IsVisible">if set to <c>true</c> series labels are visible.</param>
        public void SetDataLabelSeriesNameVisibility(object DataLabelIndex, bool IsVisible) { (WrappedObject.DataLabels(DataLabelIndex) as DataLabel).ShowSeriesName = IsVisible; }

        /// <summary>
        /// Sets the visibility of the category name labels of the whole series.
        /// </summary>
        /// <param name="IsVisible">if set to <c>true</c> category name labels are visible.</param>
        public void SetDataLabelsCategoryNameVisibility(bool IsVisible) { (WrappedObject.DataLabels(Type.Missing) as DataLabels).ShowCategoryName = IsVisible; }

        /// <summary>
        /// Sets the visibility of the value labels of the whole series.
        /// </summary>
        /// <param name="IsVisible">if set to <c>true</c> value labels are visible.</param>
        public void SetDataLabelsValueVisibility(bool IsVisible) { (WrappedObject.DataLabels(Type.Missing) as DataLabels).ShowValue = IsVisible; }

        /// <summary>
        /// Sets the visibility of the series name labels of the whole series.
        /// </summary>
        /// <param name="IsVisible">if set to <c>true</c> series labels are visible.</param>
        public void SetDataLabelsSeriesNameVisibility(bool IsVisible) { (WrappedObject.DataLabels(Type.Missing) as DataLabels).ShowSeriesName = IsVisible; }

        /// <summary>
        /// Sets the horizontal alignment of data labels of the whole series.
        /// </summary>
        /// <param name="alignment">Any value of the Constants enum.</param>
        public void SetDataLabelsHorizontalAlignment(OfficeWrapperEnums.ExcelConstants alignment) { (WrappedObject.DataLabels(Type.Missing) as DataLabels).HorizontalAlignment = alignment; }

        /// <summary>
        /// Sets the postion of the datalabel in the series.
        /// </summary>
        /// <param name="Position">The position.</param>
        public void SetDataLabelPosition(object DataLabelIndex, OfficeWrapperEnums.ExcelDataLabelPosition Position) { if (Position == OfficeWrapperEnums.ExcelDataLabelPosition.xlLabelPositionRight || Position == OfficeWrapperEnums.ExcelDataLabelPosition.xlLabelPositionLeft) (WrappedObject.DataLabels(DataLabelIndex) as DataLabel).Position = (Microsoft.Office.Core.XlDataLabelPosition)Position; }

        /// <summary>
        /// Sets the text of the data label in a series.
        /// </summary>
        /// <param name="DataLabelIndex">Index of the data label. Can be an int (beginning with 0) or a string of the dat label name. Set it to Type.Missing in order to access all data labels in the series.</param>
        /// <param name="sText">The text.</param>
        public void SetDataLabelText(object DataLabelIndex, string sText) { (WrappedObject.DataLabels(DataLabelIndex) as DataLabel).Text = sText; }

        /// <summary>
        /// Sets the number format of the data label in a series.
        /// </summary>
        /// <param name="DataLabelIndex">Index of the data label. Can be an int (beginning with 0) or a string of the dat label name. Set it to Type.Missing in order to access all data labels in the series.</param>
        /// <param name="sFormat">The number format.</param>
        public void SetDataLabelNumberFormat(object DataLabelIndex, string sFormat) { (WrappedObject.DataLabels(DataLabelIndex) as DataLabel).NumberFormat = sFormat; }

        /// <summary>
        /// Gets the height of the data label in a series.
        /// </summary>
        /// <param name="DataLabelIndex">Index of the data label. Can be an int (beginning with 0) or a string of the dat label name. Set it to Type.Missing in order to access all data labels in the series.</param>
        public double GetDataLabelHeight(object DataLabelIndex) { return (WrappedObject.DataLabels(DataLabelIndex) as DataLabel).Height; }

        /// <summary>
        /// Returns the number of data labels in the series, or 0 if the series has no data labels.
        /// </summary>
        /// <returns></returns>
        public int GetDataLabelsCount()
        {
            // Checked first because asking for DataLabels on a series without labels would fail,
            // so an unlabeled series returns 0.
            if (HasDataLabels)
                return (WrappedObject.DataLabels(Type.Missing) as DataLabels).Count;
            else
                return 0;
        }

        /// <summary>
        /// Gets or sets the style of the point in chart.
        /// </summary>
        public OfficeWrapperEnums.ExcelMarkerStyle MarkerStyle
        {
            get { return (FENDALIO.OfficeWrappers.OfficeWrapperEnums.ExcelMarkerStyle)WrappedObject.MarkerStyle; }
            set { WrappedObject.MarkerStyle = (Microsoft.Office.Core.XlMarkerStyle)value; }
        }

        /// <summary>
        /// Gets or sets the size of the marker in chart series.
        /// </summary>
        public int MarkerSize
        {
            get { return WrappedObject.MarkerSize; }
            set { WrappedObject.MarkerSize = value; }
        }

        /// <summary>
        /// Deletes the series from the chart.
        /// </summary>
        public void Delete()
        {
            WrappedObject.Delete();
        }
    }
}
