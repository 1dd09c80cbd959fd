/*
 * Adapts a Word chart's series collection and its individual series to the shared
 * ISeriesCollection and ISeries interfaces. SeriesCollectionWrapper turns the interface's
 * zero-based indexes into Word's one-based ones and hands out SeriesWrapper instances; both types
 * come from the shared wrapper pool through CreateWrapper. SeriesWrapper maps enum values by
 * casting between the library's enums and Word's Xl enums, so the numeric values of each pair must
 * match. Most of its formatting properties reach Word through a chain of short-lived wrappers,
 * Format then Fill or Line then Color, each disposed by a using block. Its data-label setters
 * fetch either one label by index or the whole label collection.
 */
using System;
using FENDALIOEnums = FENDALIO.OfficeWrappers.OfficeWrapperEnums;
using PPTEnums = FENDALIO.OfficeWrappers.OfficeWrapperEnums;
using FENDALIOWrapperPoolsManager = FENDALIO.ComWrappers.WrapperPoolsManager;

using ExcelEnums = FENDALIO.OfficeWrappers.OfficeWrapperEnums;

using System.Reflection;
using System.Runtime.InteropServices;
using Office = Microsoft.Office.Interop.Word;
using System.Drawing;

namespace FENDALIO.WordWrappers
{
    public class SeriesCollectionWrapper : FENDALIO.ComWrappers.ComWrapper<Microsoft.Office.Interop.Word.SeriesCollection>, FENDALIO.OfficeWrappers.ISeriesCollection
    {
        private SeriesCollectionWrapper(Microsoft.Office.Interop.Word.SeriesCollection wrappedObject)
            : base(wrappedObject)
        {
        }

        /// <summary>
        /// Takes a recycled wrapper from the pool when one of this type is available and
        /// re-initializes it; otherwise it constructs a new one.
        /// </summary>
        public static SeriesCollectionWrapper CreateWrapper(Microsoft.Office.Interop.Word.SeriesCollection wrappedObject)
        {
            SeriesCollectionWrapper wrap = FENDALIOWrapperPoolsManager.GetWrapper(typeof(SeriesCollectionWrapper)) as SeriesCollectionWrapper;

            if (wrap != null)
                wrap.Initialize(wrappedObject);
            else
                wrap = new SeriesCollectionWrapper(wrappedObject);

            return wrap;
        }

        #region ISeriesCollection Members

        /// <summary>
        /// Reads Word's series count on every access; nothing is cached.
        /// </summary>
        public int Count
        {
            get { return this.WrappedObject.Count; }
        }

        /// <summary>
        /// Asks Word to add a series to the chart and returns it wrapped as an ISeries.
        /// </summary>
        public FENDALIO.OfficeWrappers.ISeries NewSeries()
        {
            return SeriesWrapper.CreateWrapper(this.WrappedObject.NewSeries());
        }

        /// <summary>
        /// Index is zero-based here and one-based in Word: Item(0) fetches Word's series 1, and
        /// Item(Count - 1) fetches the last one.
        /// </summary>
        public FENDALIO.OfficeWrappers.ISeries Item(int Index)
        {
            return SeriesWrapper.CreateWrapper(this.WrappedObject[Index + 1]);
        }

        #endregion
    }

    public class SeriesWrapper : FENDALIO.ComWrappers.ComWrapper<Microsoft.Office.Interop.Word.Series>, FENDALIO.OfficeWrappers.ISeries
    {
        private SeriesWrapper(Microsoft.Office.Interop.Word.Series wrappedObject)
            : base(wrappedObject)
        {
        }

        /// <summary>
        /// Follows the same pooled pattern as SeriesCollectionWrapper.CreateWrapper.
        /// </summary>
        public static SeriesWrapper CreateWrapper(Microsoft.Office.Interop.Word.Series wrappedObject)
        {
            SeriesWrapper wrap = FENDALIOWrapperPoolsManager.GetWrapper(typeof(SeriesWrapper)) as SeriesWrapper;

            if (wrap != null)
                wrap.Initialize(wrappedObject);
            else
                wrap = new SeriesWrapper(wrappedObject);

            return wrap;
        }

        #region ISeries Members

        /// <summary>
        /// Reads and writes the same Word ChartType property as ChartType below, through the same
        /// casts.
        /// </summary>
        public FENDALIOEnums.ExcelChartType XlChartType
        {
            get
            {
                return (FENDALIOEnums.ExcelChartType)this.WrappedObject.ChartType;
            }
            set
            {
                this.WrappedObject.ChartType = (Office.XlChartType)value;
            }
        }

        /// <summary>
        /// Casts between the library's axis-group enum and Word's XlAxisGroup in both directions.
        /// </summary>
        public FENDALIOEnums.ExcelAxisGroup AxisGroup
        {
            get
            {
                return (FENDALIOEnums.ExcelAxisGroup)this.WrappedObject.AxisGroup;
            }
            set
            {
                this.WrappedObject.AxisGroup = (Office.XlAxisGroup)value;
            }
        }

        public FENDALIOEnums.ExcelChartType ChartType
        {
            get
            {
                return (FENDALIOEnums.ExcelChartType)this.WrappedObject.ChartType;
            }
            set
            {
                this.WrappedObject.ChartType = (Office.XlChartType)value;
            }
        }

        #endregion

        #region Formatting

        /// <summary>
        /// Each read wraps Word's Format object in a new ChartFormatWrapper; the fill and line
        /// properties below dispose theirs through using.
        /// </summary>
        public ChartFormatWrapper Format
        {
            get
            {
                return ChartFormatWrapper.CreateWrapper(this.WrappedObject.Format);
            }
        }

        /// <summary>
        /// Wraps Word's Border in a ChartBorderWrapper and returns it through the IBorder
        /// interface.
        /// </summary>
        public FENDALIO.OfficeWrappers.IBorder Border
        {
            get
            {
                return ChartBorderWrapper.CreateWrapper(this.WrappedObject.Border);
            }
        }

        public FENDALIO.OfficeWrappers.IInterior Interior
        {
            get
            {
                return InteriorWrapper.CreateWrapper(this.WrappedObject.Interior);
            }
        }

        /// <summary>
        /// Index is passed to Word unchanged, without the +1 that Item applies. Word returns an
        /// object here, so it is cast to Word's Point before wrapping.
        /// </summary>
        public FENDALIO.OfficeWrappers.IPoint Points(int Index)
        {
            return PointWrapper.CreateWrapper((Microsoft.Office.Interop.Word.Point)this.WrappedObject.Points(Index));
        }

        /// <summary>
        /// Each get or set takes a fresh border wrapper and disposes it at the end of the block, so
        /// no wrapper is kept between calls.
        /// </summary>
        public int BorderColor
        {
            get
            {
                using (FENDALIO.OfficeWrappers.IBorder bord = this.Border)
                {
                    return bord.Color;
                }
            }
            set
            {
                using (FENDALIO.OfficeWrappers.IBorder bord = this.Border)
                {
                    bord.Color = value;
                }
            }
        }

        /// <summary>
        /// Walks Format, then Fill, then Color and reads or writes the RGB value there. The nested
        /// using blocks dispose the colour, fill and format wrappers in that order as each block
        /// ends.
        /// </summary>
        public int FillColor
        {
            get
            {
                using (ChartFormatWrapper format = this.Format)
                {
                    using (FillFormatWrapper fill = format.Fill)
                    {
                        using (ColorFormatWrapper color = fill.Color)
                        {
                            return color.RGB;
                        }
                    }
                }
            }

            set
            {
                using (ChartFormatWrapper format = this.Format)
                {
                    using (FillFormatWrapper fill = format.Fill)
                    {
                        using (ColorFormatWrapper color = fill.Color)
                        {
                            color.RGB = value;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same Format and Fill chain as FillColor, stopping at the fill's Transparency.
        /// </summary>
        public float FillTransparency
        {
            get
            {
                using (ChartFormatWrapper format = this.Format)
                {
                    using (FillFormatWrapper fill = format.Fill)
                    {
                        return fill.Transparency;
                    }
                }
            }

            set
            {
                using (ChartFormatWrapper format = this.Format)
                {
                    using (FillFormatWrapper fill = format.Fill)
                    {
                        fill.Transparency = value;
                    }
                }
            }
        }

        /// <summary>
        /// Goes through the format's Line, not through the Border object that BorderColor uses.
        /// </summary>
        public float BorderTransparency
        {
            get
            {
                using (ChartFormatWrapper format = this.Format)
                {
                    using (LineFormatWrapper line = format.Line)
                    {
                        return line.Transparency;
                    }
                }
            }

            set
            {
                using (ChartFormatWrapper format = this.Format)
                {
                    using (LineFormatWrapper line = format.Line)
                    {
                        line.Transparency = value;
                    }
                }
            }
        }

        /// <summary>
        /// Reads any state other than msoFalse, including msoTrue and any other TriState value, as
        /// true. The setter only ever writes msoTrue or msoFalse.
        /// </summary>
        public bool LineVisible
        {
            get
            {
                using (ChartFormatWrapper format = this.Format)
                {
                    using (LineFormatWrapper line = format.Line)
                    {
                        return (line.Visible == FENDALIOEnums.TriState.msoFalse) ? false : true;
                    }
                }
            }

            set
            {
                FENDALIOEnums.TriState TriVal = FENDALIOEnums.TriState.msoFalse;
                if (value)
                    TriVal = FENDALIOEnums.TriState.msoTrue;


                using (ChartFormatWrapper format = this.Format)
                {
                    using (LineFormatWrapper line = format.Line)
                    {
                        line.Visible = TriVal;
                    }
                }
            }
        }

        /// <summary>
        /// Same mapping as LineVisible, applied to the fill: only msoFalse reads as false.
        /// </summary>
        public bool FillVisible
        {
            get
            {
                using (ChartFormatWrapper format = this.Format)
                {
                    using (FillFormatWrapper fill = format.Fill)
                    {
                        return (fill.Visible == FENDALIOEnums.TriState.msoFalse) ? false : true;
                    }
                }
            }

            set
            {
                FENDALIOEnums.TriState TriVal = FENDALIOEnums.TriState.msoFalse;
                if (value)
                    TriVal = FENDALIOEnums.TriState.msoTrue;


                using (ChartFormatWrapper format = this.Format)
                {
                    using (FillFormatWrapper fill = format.Fill)
                    {
                        fill.Visible = TriVal;
                    }
                }
            }
        }

        /// <summary>
        /// Calls Solid on the fill reached through Format and Fill; both wrappers are disposed
        /// afterwards.
        /// </summary>
        public void FillSolid()
        {
            using (ChartFormatWrapper format = this.Format)
            {
                using (FillFormatWrapper fill = format.Fill)
                {
                    fill.Solid();
                }
            }
        }

        /// <summary>
        /// Any exception on read gives 0. The setter has no such guard, so a failure to write
        /// propagates.
        /// </summary>
        public int MarkerBackgroundColor
        {
            get
            {
                try
                {
                    return this.WrappedObject.MarkerBackgroundColor;
                }
                catch (Exception)
                {
                    return 0;
                }
            }

            set
            {
                this.WrappedObject.MarkerBackgroundColor = value;
            }
        }

        /// <summary>
        /// A failed read gives xlColorIndexNone instead of an exception; writes are not guarded.
        /// </summary>
        public FENDALIOEnums.ExcelColorIndex MarkerForegroundColorIndex
        {
            get
            {
                try
                {
                    return (FENDALIOEnums.ExcelColorIndex)this.WrappedObject.MarkerForegroundColorIndex;
                }
                catch (Exception)
                {
                    return FENDALIOEnums.ExcelColorIndex.xlColorIndexNone;
                }
            }

            set
            {
                this.WrappedObject.MarkerForegroundColorIndex = (Office.XlColorIndex)value;
            }
        }

        #endregion

        /// <summary>
        /// Border colour is set before fill colour, so if the border write throws, the fill keeps
        /// its old colour.
        /// </summary>
        public void SetRGBColor(int rgbColor)
        {
            this.BorderColor = rgbColor;
            this.FillColor = rgbColor;
        }

        #region Data

        public string Name
        {
            get
            {
                return this.WrappedObject.Name;
            }

            set
            {
                this.WrappedObject.Name = value;
            }
        }

        /// <summary>
        /// Passes the series formula text to and from Word unchanged.
        /// </summary>
        public string Formula
        {
            get
            {
                return this.WrappedObject.Formula;
            }
            set
            {
                this.WrappedObject.Formula = value;
            }
        }

        /// <summary>
        /// The getter casts Word's XValues to Array; a null value passes through as null, while a
        /// non-array object throws InvalidCastException.
        /// </summary>
        public Array XValuesArrayValue
        {
            get
            {
                return (Array)this.WrappedObject.XValues;
            }
            set
            {
                this.WrappedObject.XValues = value;
            }

        }

        public FENDALIO.ExcelWrappers.Range XValuesRangeValue
        {
            get
            {
                // Word's value must be an Excel range; an array or other object throws.
                return FENDALIO.ExcelWrappers.Range.CreateWrapper((Microsoft.Office.Interop.Excel.Range)this.WrappedObject.XValues);
            }
            // Hands Word the raw Excel range taken from the wrapper, so value must not be null.
            set
            {
                this.WrappedObject.XValues = value.GetUnsafeRange();
            }
        }

        /// <summary>
        /// Same handling as XValuesArrayValue, applied to the series values instead of the X
        /// values.
        /// </summary>
        public Array ValuesArrayValue
        {
            get
            {
                return (Array)this.WrappedObject.Values;
            }
            set
            {
                this.WrappedObject.Values = value;
            }
        }

        /// <summary>
        /// The getter requires Word's Values to be an Excel range, and the setter passes the raw
        /// range taken from the wrapper.
        /// </summary>
        public FENDALIO.ExcelWrappers.Range ValuesRangeValue
        {
            get
            {
                return FENDALIO.ExcelWrappers.Range.CreateWrapper((Microsoft.Office.Interop.Excel.Range)this.WrappedObject.Values);
            }
            set
            {
                this.WrappedObject.Values = value.GetUnsafeRange();
            }
        }

        /// <summary>
        /// Reads and writes Word's flag for showing data labels on this series.
        /// </summary>
        public bool HasDataLabels
        {
            get
            {
                return this.WrappedObject.HasDataLabels;
            }
            set
            {
                this.WrappedObject.HasDataLabels = value;
            }
        }

        /// <summary>
        /// Word's DataLabels called with an index returns a single label as object, which is cast
        /// to DataLabel before the flag is set.
        /// </summary>
        public void SetDataLabelCategoryNameVisibility(object DataLabelIndex, bool IsVisible)
        {
            Office.DataLabel oWD_DataLabel = (Office.DataLabel)this.WrappedObject.DataLabels(DataLabelIndex);
            oWD_DataLabel.ShowCategoryName = IsVisible;
        }

        public void SetDataLabelValueVisibility(object DataLabelIndex, bool IsVisible)
        {
            Office.DataLabel oWD_DataLabel = (Office.DataLabel)this.WrappedObject.DataLabels(DataLabelIndex);
            oWD_DataLabel.ShowValue = IsVisible;
        }

        public void SetDataLabelSeriesNameVisibility(object DataLabelIndex, bool IsVisible)
        {
            Office.DataLabel oWD_DataLabel = (Office.DataLabel)this.WrappedObject.DataLabels(DataLabelIndex);
            oWD_DataLabel.ShowSeriesName = IsVisible;
        }

        /// <summary>
        /// Passing Type.Missing makes Word return the whole label collection, so this setting
        /// applies to every label of the series.
        /// </summary>
        public void SetDataLabelsCategoryNameVisibility(bool IsVisible)
        {
            Office.DataLabels oWD_DataLabels = (Office.DataLabels)this.WrappedObject.DataLabels(Type.Missing);
            oWD_DataLabels.ShowCategoryName = IsVisible;
        }

        public void SetDataLabelsValueVisibility(bool IsVisible)
        {
            Office.DataLabels oWD_DataLabels = (Office.DataLabels)this.WrappedObject.DataLabels(Type.Missing);
            oWD_DataLabels.ShowValue = IsVisible;
        }

        /// <summary>
        /// The library's enum value is assigned to Word's HorizontalAlignment property as it is,
        /// without conversion to a Word enum.
        /// </summary>
        public void SetDataLabelsHorizontalAlignment(FENDALIOEnums.ExcelConstants alignment)
        {
            Office.DataLabels oWD_DataLabels = (Office.DataLabels)this.WrappedObject.DataLabels(Type.Missing);
            oWD_DataLabels.HorizontalAlignment = alignment;
        }

        public void SetDataLabelsSeriesNameVisibility(bool IsVisible)
        {
            Office.DataLabels oWD_DataLabels = (Office.DataLabels)this.WrappedObject.DataLabels(Type.Missing);
            oWD_DataLabels.ShowSeriesName = IsVisible;
        }

        /// <summary>
        /// Only the right and left positions are applied; any other value returns without touching
        /// the label. The position is written only when its numeric value differs from the current
        /// one.
        /// </summary>
        public void SetDataLabelPosition(object DataLabelIndex, FENDALIOEnums.ExcelDataLabelPosition Position)
        {
            if (Position == FENDALIOEnums.ExcelDataLabelPosition.xlLabelPositionRight
                || Position == FENDALIOEnums.ExcelDataLabelPosition.xlLabelPositionLeft)
            {
                Office.DataLabel oWD_DataLabel = (Office.DataLabel)this.WrappedObject.DataLabels(DataLabelIndex);
                if ((int)oWD_DataLabel.Position != (int)Position)
                    oWD_DataLabel.Position = (Office.XlDataLabelPosition)Position;
            }
        }

        public void SetDataLabelText(object DataLabelIndex, string sText)
        {
            Office.DataLabel oWD_DataLabel = (Office.DataLabel)this.WrappedObject.DataLabels(DataLabelIndex);
            oWD_DataLabel.Text = sText;
        }

        /// <summary>
        /// The format string is written only when it differs from the label's current NumberFormat.
        /// </summary>
        public void SetDataLabelNumberFormat(object DataLabelIndex, string sFormat)
        {
            Office.DataLabel oWD_DataLabel = (Office.DataLabel)this.WrappedObject.DataLabels(DataLabelIndex);
            if (oWD_DataLabel.NumberFormat != sFormat)
                oWD_DataLabel.NumberFormat = sFormat;
        }

        /// <summary>
        /// Fetches the single label at DataLabelIndex and returns Word's height for it.
        /// </summary>
        public double GetDataLabelHeight(object DataLabelIndex)
        {
            Office.DataLabel oWD_DataLabel = (Office.DataLabel)this.WrappedObject.DataLabels(DataLabelIndex);

            return oWD_DataLabel.Height;
        }

        /// <summary>
        /// Returns the number of data labels that are present in Microsoft's 
        /// representation of 
        /// "a collection representing the series' data labels". Careful with this, 
        /// Microsoft doesn't really use
        /// labels the way we expect them to because it activates a label per data
        /// point in a series.
        /// </summary>
        /// <returns></returns>
        public int GetDataLabelsCount()
        {
            // When HasDataLabels is false the count stays 0 and Word's label collection is not
            // requested.
            int count = 0;
            if (this.HasDataLabels)
            {
                Office.DataLabels oWD_DataLabels = (Office.DataLabels)this.WrappedObject.DataLabels(Type.Missing);
                count = oWD_DataLabels.Count;
            }
            return count;
        }

        /// <summary>
        /// Casts between the library's marker-style enum and Word's XlMarkerStyle in both
        /// directions.
        /// </summary>
        public FENDALIOEnums.ExcelMarkerStyle MarkerStyle
        {
            get
            {
                return (FENDALIOEnums.ExcelMarkerStyle)this.WrappedObject.MarkerStyle;
            }
            set
            {
                this.WrappedObject.MarkerStyle = (Office.XlMarkerStyle)value;
            }
        }

        /// <summary>
        /// Passes the marker size to and from Word unchanged.
        /// </summary>
        public int MarkerSize
        {
            get
            {
                return this.WrappedObject.MarkerSize;
            }
            set
            {
                this.WrappedObject.MarkerSize = value;
            }
        }

        #endregion

        #region ISeries Members


        /// <summary>
        /// Asks Word to remove this series from its chart.
        /// </summary>
        public void Delete()
        {
            this.WrappedObject.Delete();
        }

        #endregion
    }
}
