/*
 * Wraps a PowerPoint ChartGroup, exposing whether it has high-low lines and up/down bars, wrappers
 * for those elements, and helpers that read or set the fill color of the up and down bars. The
 * color helpers walk a chain of wrappers: bars, then format, then fill, then foreground color.
 * Each link is disposed once the RGB value has been read or written. Callers therefore work with a
 * plain Int32 and hold none of the intermediate wrappers.
 */
using System;
using System.Collections.Generic;
using FENDALIO.ComWrappers;
using FENDALIO.OfficeWrappers;
using Microsoft.Office.Interop.PowerPoint;
using WorkbookData = System.Collections.Generic.List<System.Collections.Generic.List<string>>;

namespace FENDALIO.PowerPointWrappers
{
    /// <summary>
    /// Wrapper class for ChartGroup object of PowerPoint
    /// </summary>
    public class ChartGroupWrapper : ComWrapper<ChartGroup>
    {

        #region Constructors

        /// <summary>
        /// Takes a ChartGroupWrapper from WrapperPoolsManager and reinitializes it when one is
        /// returned, otherwise constructs a new one.
        /// </summary>
        public static ChartGroupWrapper CreateWrapper(ChartGroup wrappedObject)
        {
            if (WrapperPoolsManager.GetWrapper(typeof(ChartGroupWrapper)) is ChartGroupWrapper wrapper)
            {
                wrapper.Initialize(wrappedObject);
            }
            else
            {
                wrapper = new ChartGroupWrapper(wrappedObject);
            }
            return wrapper;
        }
        #endregion

        private ChartGroupWrapper(ChartGroup wrappedObject)
            : base(wrappedObject)
        {
        }
        #region HiLoLines

        public Boolean HasHiLoLines => WrappedObject.HasHiLoLines;

        public HiLoLinesWrapper HiLoLines
        {
            get
            {
                // Each read creates a new HiLoLinesWrapper; the same holds for UpBars and DownBars
                // below.
                return HiLoLinesWrapper.CreateWrapper(WrappedObject.HiLoLines);
            }
        }
        #endregion

        #region UpDownBars
        public Boolean HasUpDownBars => WrappedObject.HasUpDownBars;


        /// <summary>
        /// The color helpers below obtain this wrapper inside a using block, so it is disposed
        /// after each call.
        /// </summary>
        public UpBarsWrapper UpBars
        {
            get
            {
                return UpBarsWrapper.CreateWrapper(WrappedObject.UpBars);
            }
        }

        public DownBarsWrapper DownBars
        {
            get
            {
                return DownBarsWrapper.CreateWrapper(WrappedObject.DownBars);
            }
        }

        /// <summary>
        /// Sets the up bars' fill foreground color. The nested using blocks dispose the four
        /// wrappers innermost first, even if the RGB assignment throws.
        /// </summary>
        public void UpBarsSetFillColor(Int32 color)
        {
            using (UpBarsWrapper upBarsWrapper = UpBars)
            {
                using (ChartFormatWrapper chartFormat = upBarsWrapper.Format)
                {
                    using (FillFormatWrapper fillFormat = chartFormat.Fill)
                    {
                        using (ColorFormatWrapper color_format = fillFormat.ForeColor)
                        {
                            color_format.RGB = color;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Follows the same chain as UpBarsSetFillColor, applied to the down bars.
        /// </summary>
        public void DownBarsSetFillColor(Int32 color)
        {
            using (DownBarsWrapper downBarsWrapper = DownBars)
            {
                using (ChartFormatWrapper chartFormat = downBarsWrapper.Format)
                {
                    using (FillFormatWrapper fillFormat = chartFormat.Fill)
                    {
                        using (ColorFormatWrapper color_format = fillFormat.ForeColor)
                        {
                            color_format.RGB = color;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The RGB value is read before the using blocks unwind, so it is returned only after all
        /// four wrappers have been disposed.
        /// </summary>
        public Int32 UpBarsGetFillColor()
        {
            using (UpBarsWrapper upBarsWrapper = UpBars)
            {
                using (ChartFormatWrapper chartFormat = upBarsWrapper.Format)
                {
                    using (FillFormatWrapper fillFormat = chartFormat.Fill)
                    {
                        using (ColorFormatWrapper color_format = fillFormat.ForeColor)
                        {
                            return color_format.RGB;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors UpBarsGetFillColor for the down bars, with the same disposal order.
        /// </summary>
        public Int32 DownBarsGetFillColor()
        {
            using (DownBarsWrapper downBarsWrapper = DownBars)
            {
                using (ChartFormatWrapper chartFormat = downBarsWrapper.Format)
                {
                    using (FillFormatWrapper fillFormat = chartFormat.Fill)
                    {
                        using (ColorFormatWrapper color_format = fillFormat.ForeColor)
                        {
                            return color_format.RGB;
                        }
                    }
                }
            }
        }
        #endregion
    }
}
