/*
 * Adapts a PowerPoint ChartBorder to the IBorder interface. Color is passed through as an int.
 * LineStyle, Weight and ColorIndex are exposed as nullable values: reads map DBNull or any
 * exception to null, and writes skip null and discard any exception. As a result, callers of these
 * three properties never see a COM error.
 */
using System;
using FENDALIO.ComWrappers;
using Microsoft.Office.Interop.PowerPoint;
using FENDALIO.OfficeWrappers;
using OfficeWrapperEnums = FENDALIO.OfficeWrappers.OfficeWrapperEnums;

namespace FENDALIO.PowerPointWrappers
{
    public class ChartBorderWrapper : ComWrapper<ChartBorder>, IBorder
    {

        #region Constructor

        public static ChartBorderWrapper CreateWrapper(ChartBorder wrappedObject)
        {
            if (WrapperPoolsManager.GetWrapper(typeof(ChartBorderWrapper)) is ChartBorderWrapper wrapper)
            {
                wrapper.Initialize(wrappedObject);
            }
            else
            {
                wrapper = new ChartBorderWrapper(wrappedObject);
            }
            return wrapper;
        }

        private ChartBorderWrapper(ChartBorder wrappedObject)
            : base(wrappedObject)
        {
        }
        #endregion

        #region IBorder Members

        /// <summary>
        /// The COM value is cast directly to int on read, and the int is assigned back on write;
        /// unlike the nullable members below, errors here are not caught.
        /// </summary>
        public int Color { get
        {
            return (int)WrappedObject.Color;
        }

            set
            { WrappedObject.Color = value;
            }
        }
        public OfficeWrapperEnums.ExcelLineStyle? LineStyle
        {
            get
            {
                try
                {
                    // A DBNull result becomes null; otherwise the COM value is unboxed to the
                    // nullable enum, and any cast or COM failure is caught below and also yields
                    // null.
                    return Convert.IsDBNull(WrappedObject.LineStyle) ? null : (OfficeWrapperEnums.ExcelLineStyle?) WrappedObject.LineStyle;
                }
                catch
                {
                    return null;
                }
            }

            set
            {
                try
                {
                    // A null value leaves the current line style unchanged rather than clearing
                    // it.
                    if(value != null)
                    {
                        WrappedObject.LineStyle = value;
                    }
                }
                catch
                {
                }
            }
        }

        public OfficeWrapperEnums.ExcelBorderWeight? Weight
        {
            get
            {
                try
                {
                    // Uses the same DBNull-to-null and exception-to-null handling as LineStyle.
                    return  Convert.IsDBNull(WrappedObject.Weight) ? null : (OfficeWrapperEnums.ExcelBorderWeight?) WrappedObject.Weight;
                }
                catch
                {
                    return null;
                }
            }

            set
            {
                try
                {
                    // Null means the current weight is kept.
                    if(value != null)
                    {
                        WrappedObject.Weight = value;
                    }
                }
                catch
                {
                }
            }
        }

        public int? ColorIndex
        {
            get
            {
                try
                {
                    // Uses the same DBNull-to-null handling, unboxing ColorIndex to int? here.
                    return Convert.IsDBNull(WrappedObject.ColorIndex) ? null : (int?) WrappedObject.ColorIndex;
                }
                catch
                {
                    return null;
                }
            }

            set
            {
                try
                {
                    // Null means the current color index is kept; a failing assignment is
                    // discarded by the empty catch.
                    if(value != null)
                    {
                        WrappedObject.ColorIndex = value;
                    }
                }
                catch
                {
                }
            }
        }
        #endregion
    }

}
