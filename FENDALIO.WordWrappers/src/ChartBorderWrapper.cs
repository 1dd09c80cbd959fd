/*
 * Adapts a Word chart border to the IBorder interface. Color is read and written directly.
 * LineStyle, Weight and ColorIndex are nullable: their getters turn a DBNull reply or any thrown
 * exception into null. Their setters ignore null and swallow any exception, so the caller gets no
 * signal when a write fails.
 */
using FENDALIO.ComWrappers;
using FENDALIO.OfficeWrappers;
using FENDALIO.OfficeWrappers.OfficeWrapperEnums;
using System;
using Word = Microsoft.Office.Interop.Word;

namespace FENDALIO.WordWrappers
{
    /// <summary>
    /// Class which wrap Word.ChartBorder interop class
    /// </summary>
    public class ChartBorderWrapper : ComWrapper<Microsoft.Office.Interop.Word.ChartBorder>, IBorder, IDisposable
    {
        /// <summary>
        /// Create <see cref="ChartBorderWrapper"/>
        /// </summary>
        /// <param name="wrappedObject"></param>
        /// <returns><see cref="ChartBorderWrapper"/> wrapper</returns>
        public static ChartBorderWrapper CreateWrapper(Microsoft.Office.Interop.Word.ChartBorder wrappedObject)
        {
            // A non-null pooled instance from GetWrapper is rebound; otherwise a new wrapper is
            // constructed.
            var wrapper = WrapperPoolsManager.GetWrapper(typeof(ChartBorderWrapper)) as ChartBorderWrapper;

            if (wrapper != null)
            {
                wrapper.Initialize(wrappedObject);
            }
            else
            {
                wrapper = new ChartBorderWrapper(wrappedObject);
            }

            return wrapper;
        }

        private ChartBorderWrapper(Microsoft.Office.Interop.Word.ChartBorder wrappedObject)
            : base(wrappedObject)
        {
        }

        public int Color
        {
            // The COM value is unboxed straight to int, without the DBNull check or catch used by
            // the properties below, so a failure here reaches the caller.
            get { return (int)WrappedObject.Color; }
            set { WrappedObject.Color = value; }
        }

        public ExcelLineStyle? LineStyle
        {
            get
            {
                try
                {
                    // WrappedObject.LineStyle is read twice, once for the DBNull test and once for
                    // the cast; a DBNull reply maps to null.
                    return Convert.IsDBNull(WrappedObject.LineStyle)
                               ? (ExcelLineStyle?)null
                               : (ExcelLineStyle)WrappedObject.LineStyle;
                }
                catch
                {
                    // Any exception, from COM or from the cast, is reported as null, the same
                    // result as DBNull.
                    return (ExcelLineStyle?)null;
                }
            }
            set
            {
                try
                {
                    // A null value is a no-op, so this setter cannot clear a line style; a present
                    // value is boxed as the enum itself when assigned.
                    if (value.HasValue)
                    {
                        WrappedObject.LineStyle = value;
                    }
                }
                catch
                {
                    //Do nothing                
                }
            }
        }

        /// <summary>
        /// Weight follows the same DBNull-to-null and swallow-on-write rules as LineStyle, and so
        /// does ColorIndex.
        /// </summary>
        public ExcelBorderWeight? Weight
        {
            get
            {
                try
                {
                    return Convert.IsDBNull(WrappedObject.Weight)
                               ? (ExcelBorderWeight?)null
                               : (ExcelBorderWeight)WrappedObject.Weight;
                }
                catch
                {
                    return (ExcelBorderWeight?)null;
                }
            }
            set
            {
                try
                {
                    if (value.HasValue)
                    {
                        WrappedObject.Weight = value;
                    }
                }
                catch
                {
                    //Do nothing
                }
            }
        }

        public int? ColorIndex
        {
            get
            {
                try
                {
                    return Convert.IsDBNull(WrappedObject.ColorIndex)
                               ? (int?)null
                               : (int)WrappedObject.ColorIndex;
                }
                catch
                {
                    return (int?)null;
                }
            }
            set
            {
                try
                {
                    if (value.HasValue)
                    {
                        WrappedObject.ColorIndex = value;
                    }
                }
                catch
                {
                    //Do nothing
                }
            }
        }


    }
}
