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
    /// 		Hyperlink Object
    ///             Represents a hyperlink in a worksheet or range.
    /// </summary>
    public class Hyperlink : ComWrapper<Microsoft.Office.Interop.Excel.Hyperlink>
    {
        #region STATIC CONSTRUCTORS

        /// <summary>
        /// Returns a wrapper around the specified xl Hyperlink object.
        /// </summary>
        public static FENDALIO.ExcelWrappers.Hyperlink CreateWrapper(Microsoft.Office.Interop.Excel.Hyperlink wrappedObject)
        {
            // A pooled wrapper is reused and rebound with Initialize; a new one is built only when
            // the pool is empty.
            FENDALIO.ExcelWrappers.Hyperlink retWrapper = WrapperPoolsManager.GetWrapper(typeof(Hyperlink)) as FENDALIO.ExcelWrappers.Hyperlink;
            if (retWrapper != null)
            {
                retWrapper.Initialize(wrappedObject);
            }
            else
            {
                // The constructor is private, so CreateWrapper is the only way to build this type.
                retWrapper = new FENDALIO.ExcelWrappers.Hyperlink(wrappedObject);
            }

            return retWrapper;
        }

        #endregion

        #region CONSTRUCTOR

        /// <summary>
        /// Constructor
        /// </summary>
        private Hyperlink(Microsoft.Office.Interop.Excel.Hyperlink wrappedObject)
            : base(wrappedObject)
        { }
        #endregion

    } // END class Hyperlink : ComWrapper
} // END namespace FENDALIO.ExcelWrappers
