/*
 * Wraps one Excel chart series and forwards each property to the COM series. Compound settings
 * such as fill color, transparency and visibility walk a chain of wrappers from Format down to
 * Fill or Line and ForeColor, disposing each link by using once the value is read or written. Data
 * label methods fetch a single label when given an index, or the whole label collection when
 * passed Type.Missing, and then set one property on it. Enum-typed properties convert between the
 * wrapper enums and the interop enums by numeric cast, so their values must line up.
 */
using System;
using FENDALIO.ComWrappers;
using FENDALIO.OfficeWrappers;
using FENDALIO.OfficeWrappers.OfficeWrapperEnums;
using ExcelInterop = Microsoft.Office.Interop.Excel;

namespace FENDALIO.ExcelWrappers
{
    /// <summary>
    /// Excel application object class wrapper for COM interop
    /// </summary>
    public class Series : ComWrapper<ExcelInterop.Series>, ISeries
    {
        /// <summary>
        /// Takes a pooled wrapper from WrapperPoolsManager and re-initializes it when one is
        /// available; otherwise constructs one through the private constructor.
        /// </summary>
        public static Series CreateWrapper(ExcelInterop.Series wrappedObject)
        {
            var wrapper = WrapperPoolsManager.GetWrapper(typeof(Series)) as Series;
            if (wrapper != null)
            {
                wrapper.Initialize(wrappedObject);
            }
            else
            {
                wrapper = new Series(wrappedObject);
            }
            return wrapper;
        }

        private Series(ExcelInterop.Series wrappedObject) : base(wrappedObject) { }

        /// <summary>
        /// Reads and writes the same COM ChartType as the ChartType property below, casting through
        /// ExcelChartType by numeric value.
        /// </summary>
        public ExcelChartType XlChartType
        {
            get
            {
                return (ExcelChartType)WrappedObject.ChartType;
            }
            set
            {
                WrappedObject.ChartType = (ExcelInterop.XlChartType)value;
            }
        }

        /// <summary>
        /// Casts by numeric value between ExcelAxisGroup and the interop XlAxisGroup in both
        /// directions.
        /// </summary>
        public ExcelAxisGroup AxisGroup
        {
            get
            {
                return (ExcelAxisGroup)WrappedObject.AxisGroup;
            }
            set
            {
                WrappedObject.AxisGroup = (ExcelInterop.XlAxisGroup)value;
            }
        }

        /// <summary>
        /// Exposes the interop enum directly with no cast; XlChartType above reads and writes the
        /// same COM property.
        /// </summary>
        public ExcelInterop.XlChartType ChartType
        {
            get
            {
                return WrappedObject.ChartType;
            }
            set
            {
                WrappedObject.ChartType = value;
            }
        }

        /// <summary>
        /// Each read creates a new Border wrapper; BorderColor disposes the one it takes after a
        /// single use.
        /// </summary>
        public IBorder Border
        {
            get { return ExcelWrappers.Border.CreateWrapper(WrappedObject.Border); }
        }        

        /// <summary>
        /// Both accessors fetch a fresh Border wrapper and dispose it through using after one read
        /// or write, so repeated calls never share a wrapper.
        /// </summary>
        public int BorderColor
        {
            get
            {
                using (var border = this.Border)
                {
                    return border.Color;
                }
            }
            set
            {       using (var border = this.Border)
                    {

                        border.Color = value;
                    }
            }
        }

        public ChartFormat Format
        {
            get
            {
                // Each read returns a new ChartFormat wrapper. FillColor, FillTransparency,
                // BorderTransparency, LineVisible, FillVisible and FillSolid all start from it and
                // dispose it when they finish.
                return ChartFormat.CreateWrapper(WrappedObject.Format);
            }
        }

        public IInterior Interior 
        {
            get 
            {
                // Returns a new Interior wrapper on every read.
                return FENDALIO.ExcelWrappers.Interior.CreateWrapper( WrappedObject.Interior);

            }
            
        }

        /// <summary>
        /// Index goes to COM unchanged, unlike SeriesCollection, which adds one, so it follows
        /// COM's own point numbering. The returned object is cast to the interop Point before it is
        /// wrapped.
        /// </summary>
        public IPoint Points(int Index)
        {
            return Point.CreateWrapper((ExcelInterop.Point)(WrappedObject.Points(Index)));
        }

        /// <summary>
        /// Reads or sets the RGB value of the fill's foreground color through Format, Fill and
        /// ForeColor. The three wrappers are released innermost first as the using blocks close,
        /// including when a return leaves them early.
        /// </summary>
        public int FillColor 
        {
            get 
            {
                using (var format = this.Format)
                {
                    using (var fillFormat = format.Fill)
                    {
                        using (var color = fillFormat.ForeColor)
                        {
                            return color.RGB;
                        }
                    }
                }
            }
            set 
            {
                using (var format = this.Format)
                {
                    using (var fillFormat = format.Fill)
                    {
                        using (var color = fillFormat.ForeColor)
                        {
                            color.RGB = value;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fill transparency comes straight from the FillFormat, one level shallower than
        /// FillColor, so only two wrappers are opened.
        /// </summary>
        public float FillTransparency
        {
            get
            {
                using (var format = this.Format)
                {
                    using (var fillFormat = format.Fill)
                    {
                        return fillFormat.Transparency;
                            
                    }
                }
            }
            set
            {
                using (var format = this.Format)
                {
                    using (var fillFormat = format.Fill)
                    {
                        fillFormat.Transparency = value;

                    }
                }
            }
        }

        /// <summary>
        /// Follows the same path as FillTransparency but goes through Format.Line, so it applies to
        /// the series outline rather than its fill.
        /// </summary>
        public float BorderTransparency
        {
            get
            {
                using (var format = this.Format)
                {
                    using (var linetFormat = format.Line)
                    {
                        return linetFormat.Transparency;

                    }
                }
            }
            set
            {
                using (var format = this.Format)
                {
                    using (var lineFormat = format.Line)
                    {
                        lineFormat.Transparency = value;

                    }
                }
            }
        }

        public bool LineVisible
        {
            get
            {
                using (var format = this.Format)
                {
                    using (var lineFormat = format.Line)
                    {
                        // Only msoFalse counts as hidden; any other TriState value, including a
                        // mixed state, reads as visible.
                        if (lineFormat.Visible == TriState.msoFalse)
                        {
                            return false;
                        }
                        else
                        {
                            return true;
                        }
                    }
                }
            }
            set
            {
                // Maps the bool onto TriState: true gives msoTrue, and false keeps the msoFalse
                // default.
                TriState state = TriState.msoFalse;

                if (value)
                {
                    state = TriState.msoTrue;
                }                

                using (var format = this.Format)
                {
                    using (var lineFormat = format.Line)
                    {
                        lineFormat.Visible = state;
                    }
                }
            }
        }

        public bool FillVisible
        {
            get
            {
                using (var format = this.Format)
                {
                    using (var fillFormat = format.Fill)
                    {
                        // As with LineVisible, every value except msoFalse reads as visible.
                        if (fillFormat.Visible == TriState.msoFalse)
                        {
                            return false;
                        }
                        else
                        {
                            return true;
                        }
                    }
                }
            }
            set
            {
                TriState state = TriState.msoFalse;

                if (value)
                {
                    state = TriState.msoTrue;
                }

                using (var format = this.Format)
                {
                    using (var fillFormat = format.Fill)
                    {
                        fillFormat.Visible = state;
                    }
                }
            }
        }

        /// <summary>
        /// Switches the fill to a solid fill through the FillFormat's Solid call, opening and
        /// disposing Format and Fill as the other fill members do.
        /// </summary>
        public void FillSolid()
        {
            using (var format = this.Format)
            {
                using (var fillFormat = format.Fill)
                {
                    fillFormat.Solid();
                }
            }
        }

        public int MarkerBackgroundColor
        {
            get
            {
                // Any exception while reading or casting is swallowed and reported as 0, so a real
                // value of 0 cannot be told apart from a failed read.
                try
                {
                    return (int)WrappedObject.MarkerBackgroundColor;
                }
                catch (Exception)
                {
                    return 0;
                }
            }
            // The setter has no try block, so exceptions from COM reach the caller.
            set
            {
                WrappedObject.MarkerBackgroundColor = value;
            }
        }

        public ExcelColorIndex MarkerForegroundColorIndex
        {
            get
            {
                // Any failure to read or cast is reported as ExcelColorIndex.NoColor_xlNone
                // instead of being thrown.
                try
                {
                    return (ExcelColorIndex)WrappedObject.MarkerForegroundColorIndex;
                }
                catch (Exception)
                {
                    return ExcelColorIndex.NoColor_xlNone;
                }
            }
            set
            {
                WrappedObject.MarkerForegroundColorIndex = (ExcelInterop.XlColorIndex)value;
            }
        }

        /// <summary>
        /// Applies one RGB value to both the border and the fill, border first. Each assignment
        /// opens and disposes its own wrapper chain, so two separate Format wrappers are created.
        /// </summary>
        public void SetRGBColor(int rgbColor)
        {
            BorderColor = rgbColor;
            FillColor = rgbColor;
        }

        public string Name
        {
            get
            {
                return WrappedObject.Name;
            }
            set
            {
                WrappedObject.Name = value;
            }
        }

        public string Formula 
        {
            get
            {
                return WrappedObject.Formula;
            }
            set
            {
                WrappedObject.Formula = value;
            }
        }


        /// <summary>
        /// The getter casts whatever COM returns to System.Array; the setter passes the array to
        /// COM as it is.
        /// </summary>
        public System.Array XValuesArrayValue
        {
            get
            {
                return (System.Array)WrappedObject.XValues;
            }
            set
            {
                WrappedObject.XValues = value;
            }
        }

        public Range XValuesRangeValue
        {
            get
            {
                // XValues must hold a COM Range; an array will throw InvalidCastException.
                return Range.CreateWrapper((ExcelInterop.Range)WrappedObject.XValues);
            }
            // Passes the unwrapped COM range from GetUnsafeRange, not the wrapper, because COM
            // cannot take the wrapper object.
            set
            {
                WrappedObject.XValues = value.GetUnsafeRange();
            }
        }

        /// <summary>
        /// Values counterpart of XValuesArrayValue, with the same cast on read and direct
        /// assignment on write.
        /// </summary>
        public System.Array ValuesArrayValue
        {
            get
            {
                return (System.Array)WrappedObject.Values;
            }
            set
            {
                WrappedObject.Values = value;
            }
        }

        public Range ValuesRangeValue
        {
            get
            {
                // Values must hold a COM Range; an array will throw InvalidCastException.
                return Range.CreateWrapper((ExcelInterop.Range)WrappedObject.Values);
            }
            // As with XValuesRangeValue, COM receives the raw range from GetUnsafeRange.
            set
            {
                WrappedObject.Values = value.GetUnsafeRange();
            }
        }

        /// <summary>
        /// Is DataLabels visible for series of Chart Objects
        /// </summary>
        public bool HasDataLabels 
        { 
            get
            {
                return WrappedObject.HasDataLabels;
            }

            set
            {
                WrappedObject.HasDataLabels = value;
            }
        }

        
        /// <summary>
        /// To set the visibility of dataLabel Category Name
        /// </summary>
        /// <param name="DataLabelIndex">Index of dataLabel</param>
        /// <param name="IsVisible">Boolean value to set the visibility</param>
        public void SetDataLabelCategoryNameVisibility(object DataLabelIndex, bool IsVisible)
        {
            
            // Given an index, the COM DataLabels call yields one label, which is cast here to
            // DataLabel before its flag is set.
            var range =WrappedObject.DataLabels(DataLabelIndex)as ExcelInterop.DataLabel;
            range.ShowCategoryName = IsVisible;
        }

        /// <summary>
        /// To set the visibility of dataLabel series value
        /// </summary>
        /// <param name="DataLabelIndex">Index of dataLabel</param>
        /// <param name="IsVisible">Boolean value to set the visibility</param>
        public void SetDataLabelValueVisibility(object DataLabelIndex, bool IsVisible)
        {
            // Uses the same single-label fetch as SetDataLabelCategoryNameVisibility and then sets
            // ShowValue.
            var range= WrappedObject.DataLabels(DataLabelIndex) as ExcelInterop.DataLabel;
            range.ShowValue = IsVisible;
        }
        /// <summary>
        /// To set the visibility of dataLabel series name
        /// </summary>
        /// <param name="DataLabelIndex">Index of dataLabel</param>
        /// <param name="IsVisible">Boolean value to set the visibility</param>
        public void SetDataLabelSeriesNameVisibility(object DataLabelIndex, bool IsVisible)
        {
            // Uses the same single-label fetch and then sets ShowSeriesName.
            var range= WrappedObject.DataLabels(DataLabelIndex) as ExcelInterop.DataLabel;
            range.ShowSeriesName = IsVisible;
        }
        
        /// <summary>
        /// To set the visibility of dataLabels Category Name
        /// </summary>
        /// <param name="IsVisible">Boolean value to set the visibility</param>
        public void SetDataLabelsCategoryNameVisibility(bool IsVisible)
        {
            // Type.Missing asks COM for the whole DataLabels collection, so the flag is set on the
            // series' labels in one call.
            var range =WrappedObject.DataLabels(Type.Missing) as ExcelInterop.DataLabels;
            range.ShowCategoryName = IsVisible;
        }

        /// <summary>
        /// To set the visibility of dataLabels series value
        /// </summary>
        /// <param name="IsVisible">Boolean value to set the visibility</param>
        public void SetDataLabelsValueVisibility(bool IsVisible)
        {
            // Uses the same collection-wide fetch as SetDataLabelsCategoryNameVisibility and then
            // sets ShowValue.
            var range = WrappedObject.DataLabels(Type.Missing) as ExcelInterop.DataLabels;
            range.ShowValue = IsVisible;
        }
        /// <summary>
        /// To set alignment of dataLabels for series
        /// </summary>
        /// <param name="alignment"></param>
        public void SetDataLabelsHorizontalAlignment(ExcelConstants alignment)
        {
            // The wrapper enum value is assigned as it is to the collection's HorizontalAlignment,
            // with no conversion to an interop type.
            var range= this.WrappedObject.DataLabels(Type.Missing) as ExcelInterop.DataLabels;
            range.HorizontalAlignment = alignment;
        }
        /// <summary>
        /// To set the visibility of dataLabels series name
        /// </summary>
        /// <param name="IsVisible">Boolean value to set the visibility</param>
        public void SetDataLabelsSeriesNameVisibility(bool IsVisible)
        {
            // Uses the same collection-wide fetch and then sets ShowSeriesName on all labels.
            var range= WrappedObject.DataLabels(Type.Missing) as ExcelInterop.DataLabels;
            range.ShowSeriesName = IsVisible;
        }
        

        /// <summary>
        /// To set the position of dataLabel; only the right and left positions are applied
        /// </summary>
        /// <param name="DataLabelIndex"></param>
        /// <param name="Position"></param>
        public void SetDataLabelPosition(Object DataLabelIndex, ExcelDataLabelPosition Position)
        {
            // Positions are compared by numeric value against the interop Right and Left
            // constants. Any other position leaves the label untouched and raises no error.
            if ((int)Position == (int)ExcelInterop.XlDataLabelPosition.xlLabelPositionRight || (int)Position == (int)ExcelInterop.XlDataLabelPosition.xlLabelPositionLeft)
            {
                var range = WrappedObject.DataLabels(DataLabelIndex) as ExcelInterop.DataLabel;
                range.Position = (ExcelInterop.XlDataLabelPosition)Position;
            }
        }
        
        /// <summary>
        /// To set the Text to the data label
        /// </summary>
        /// <param name="DataLabelIndex"></param>
        /// <param name="sText"></param>
        public void SetDataLabelText(Object DataLabelIndex, string sText)
        {
            var range =  WrappedObject.DataLabels(DataLabelIndex) as ExcelInterop.DataLabel;
            range.Text = sText;
        }

        /// <summary>
        /// To set the format of the dataLabel value
        /// </summary>
        /// <param name="DataLabelIndex"></param>
        /// <param name="sFormat"></param>
        public void SetDataLabelNumberFormat(Object DataLabelIndex, string sFormat)
        {
            var range=WrappedObject.DataLabels(DataLabelIndex) as ExcelInterop.DataLabel;
            range.NumberFormat = sFormat;
        }
        
        /// <summary>
        /// To Get Height of DataLabels
        /// </summary>
        /// <param name="DataLabelIndex"></param>
        /// <returns></returns>
        public double GetDataLabelHeight(Object DataLabelIndex)
        {
            // Returns the height of one label, fetched by index as in the other single-label
            // methods.
            var range= WrappedObject.DataLabels(DataLabelIndex) as ExcelInterop.DataLabel;
            return range.Height;
        }
        
        /// <summary>
        /// To Get the Total Count of DataLabels
        /// </summary>
        /// <returns></returns>
        public int GetDataLabelsCount()
        {
            // Checks HasDataLabels first and returns 0 without fetching DataLabels when the series
            // shows none.
            if (HasDataLabels)
            {
                var range= WrappedObject.DataLabels(Type.Missing) as ExcelInterop.DataLabels;
                return range.Count;
            }
            return 0;
        }

        public ExcelMarkerStyle MarkerStyle
        {
            get
            {
                // Casts by numeric value between ExcelMarkerStyle and the interop XlMarkerStyle.
                return (ExcelMarkerStyle)WrappedObject.MarkerStyle;
            }
            set
            {
                WrappedObject.MarkerStyle = (ExcelInterop.XlMarkerStyle)value;
            }
        }

        public int MarkerSize
        {
            get
            {
                return WrappedObject.MarkerSize;
            }
            set
            {
                WrappedObject.MarkerSize = value;
            }
        }

        /// <summary>
        /// Deletes the Series from the collection 
        /// </summary>
        public void Delete()
        {
            // Removes the series through COM; this wrapper is not disposed here.
            WrappedObject.Delete();
        }
    }
}
