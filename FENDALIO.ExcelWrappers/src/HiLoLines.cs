using System;
using FENDALIO.ComWrappers;
using FENDALIO.OfficeWrappers;
using Microsoft.Office.Interop.Excel;
using FENDALIO.Exceptions;
using MITEZA.Localization;

namespace FENDALIO.ExcelWrappers
{
    /// <summary>
    /// Manages these Excel elements:
    /// 		HiLoLines Object
    ///             Represents the high-low lines.
    /// </summary>
    public class HiLoLines : ComWrapper<Microsoft.Office.Interop.Excel.HiLoLines>
    {
        #region STATIC CONSTRUCTORS

        /// <summary>
        /// Returns a wrapper around the specified xl HiLoLines object.
        /// </summary>
        public static FENDALIO.ExcelWrappers.HiLoLines CreateWrapper(Microsoft.Office.Interop.Excel.HiLoLines wrappedObject)
        {
            // A pooled wrapper is reused when available and rebound with Initialize; otherwise a
            // new one is built.
            FENDALIO.ExcelWrappers.HiLoLines retWrapper = WrapperPoolsManager.GetWrapper(typeof(HiLoLines)) as FENDALIO.ExcelWrappers.HiLoLines;
            if (retWrapper != null)
            {
                retWrapper.Initialize(wrappedObject);
            }
            else
            {
                retWrapper = new FENDALIO.ExcelWrappers.HiLoLines(wrappedObject);
            }

            return retWrapper;
        }

        #endregion

        #region CONSTRUCTOR

        /// <summary>
        /// Constructor
        /// </summary>
        private HiLoLines(Microsoft.Office.Interop.Excel.HiLoLines wrappedObject)
            : base(wrappedObject)
        { }
        #endregion

        #region PROPERTIES

        /// <summary>
        /// Returns a ChartFormat object that contains line, fill, and effect formatting properties for the chart element. 
        /// </summary>
        public ChartFormat Format
        {
            get
            {
                // Each read creates a new wrapper, so callers receive a separate instance on every
                // access.
                return ChartFormat.CreateWrapper(this.WrappedObject.Format);
            }
        }

        /// <summary>
        /// Returns a Border object that represents the border of the specified chart element.
        /// </summary>
        public FENDALIO.ExcelWrappers.Border Border
        {
            get
            {
                // Each read creates a new Border wrapper for the current COM border.
                return FENDALIO.ExcelWrappers.Border.CreateWrapper(this.WrappedObject.Border);
            }
        }

        #endregion

    } // END class HiLoLines : ComWrapper
} // END namespace FENDALIO.ExcelWrappers
