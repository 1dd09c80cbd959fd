/*
 * Wraps an Excel page setup and forwards print settings such as print area, margins, centring,
 * gridlines, comment placement and orientation. Instances come from CreateWrapper, which rebinds a
 * pooled wrapper or builds a new one. The scaling members share state: ScaleControledByZoom and
 * Zoom both read and write the same underlying Zoom value, and writing false there leaves scaling
 * to FitToPagesTall and FitToPagesWide. A fit-to-pages setting that reads as null is reported as
 * 0.
 */
using System;
using FENDALIO.ComWrappers;
using FENDALIO.OfficeWrappers.OfficeWrapperEnums;

namespace FENDALIO.ExcelWrappers
{
    /// <summary>
    /// Wraps an Excel::PageSetup object.
    /// </summary>
    public class PageSetup : ComWrapper<Microsoft.Office.Interop.Excel.PageSetup>
    {

        /// <summary>
        /// Create a wrapper for the Microsoft.Office.Interop.Excel.PageSetup object
        /// </summary>
        /// <param name="wrappedObject">wrapped object</param>
        /// <returns></returns>
        public static PageSetup CreateWrapper(Microsoft.Office.Interop.Excel.PageSetup wrappedObject)
        {
            // A pooled wrapper is reused when available, otherwise a new one is created.
            PageSetup wrapper = WrapperPoolsManager.GetWrapper(typeof(PageSetup)) as PageSetup;
            if (wrapper != null)
            {
                wrapper.Initialize(wrappedObject);
            }
            else
            {
                wrapper = new PageSetup(wrappedObject);
            }
            return wrapper;
        }

        /// <summary>
        /// The constructor is private, so every instance is made through CreateWrapper and the pool
        /// is always checked first.
        /// </summary>
        private PageSetup(Microsoft.Office.Interop.Excel.PageSetup wrappedObject)
            : base(wrappedObject)
        {
        }

        /// <summary>
        /// The print area address string is passed through unchanged in both directions, with no
        /// check made here.
        /// </summary>
        public string PrintArea
        {
            get
            {
                return WrappedObject.PrintArea;
            }
            set
            {
                WrappedObject.PrintArea = value;
            }
        }

        public int FitToPagesTall
        {
            get
            {
                // A null value, which appears when fit-to-pages is off, is reported as 0.
                return Convert.ToInt32(WrappedObject.FitToPagesTall ?? 0);
            }
            set
            {
                // Writing 0 stores 0, and both 0 and null read back as 0, so the getter cannot
                // tell a stored 0 from an unset value.
                WrappedObject.FitToPagesTall = value;
            }
        }

        public int FitToPagesWide
        {
            get
            {
                // As with the height setting, a null value reads as 0.
                return Convert.ToInt32(WrappedObject.FitToPagesWide ?? 0);
            }
            set
            {
                WrappedObject.FitToPagesWide = value;
            }
        }
        public Boolean ScaleControledByZoom
        {
            get
            {
                // Zoom reads as false when fit-to-pages controls scaling. Converting false gives
                // 0, which falls outside 10 to 400, so the result is false.
                return Convert.ToBoolean(Convert.ToInt32(WrappedObject.Zoom) > 9 && Convert.ToInt32(this.WrappedObject.Zoom) < 401);
            }
            set
            {
                // Setting true does nothing; only false switches Zoom off.
                if (!value)
                {
                    // Writing false hands page scaling over to the fit-to-pages settings.
                    WrappedObject.Zoom = false;
                }
            }
        }

        public int Zoom
        {
            get
            {
                // Zoom is reported as 0 whenever scaling is not zoom-driven.
                if (!this.ScaleControledByZoom)
                {
                    // For example, when fit-to-pages is active, the underlying Zoom reads false,
                    // so 0 is returned here instead of converting that value.
                    return Convert.ToInt32(0); ;
                }
                else
                {
                    // Zoom here holds a percentage from 10 to 400, so a stored 75 is returned as
                    // 75.
                    return Convert.ToInt32(WrappedObject.Zoom);
                }
            }
            set
            {
                //"value" should be between 10 and 400
                if (value > 9 && value < 401)
                {
                    // A value such as 150 is stored directly as the zoom percentage.
                    WrappedObject.Zoom = value;
                }
                else
                {
                    // A value out of range, such as 0 or 500, switches zoom off instead of raising
                    // an error, so reading Zoom back afterwards gives 0.
                    WrappedObject.Zoom = false;
                }
            }
        }

        public Boolean PrintGridlines
        {
            get
            {
                return WrappedObject.PrintGridlines;
            }
            set
            {
                WrappedObject.PrintGridlines = value;
            }
        }

        public ExcelPrintLocation PrintComments
        {
            get
            {
                return (OfficeWrapperEnums.ExcelPrintLocation)WrappedObject.PrintComments;
            }
            set
            {
                WrappedObject.PrintComments = (int)value;
            }
        }

        public ExcelPageOrientation Orientation
        {
            get
            {
                // The conversion is by number, so the wrapper enum's values must match Excel's
                // page orientation values one for one.
                return (OfficeWrapperEnums.ExcelPageOrientation)WrappedObject.Orientation;
            }
            set
            {
                // Both directions use a numeric cast, so a value with no matching Excel
                // orientation is handed over as it is and is left for Excel to reject.
                WrappedObject.Orientation = (Microsoft.Office.Interop.Excel.XlPageOrientation)value;
            }
        }

        public double LeftMargin
        {
            get
            {
                // Margins are passed through unchanged in points, the unit Excel uses for page
                // setup, and no conversion happens here.
                return WrappedObject.LeftMargin;
            }
            set
            {
                WrappedObject.LeftMargin = value;
            }
        }

        public double RightMargin
        {
            get
            {
                return WrappedObject.RightMargin;
            }
            set
            {
                WrappedObject.RightMargin = value;
            }
        }

        public double TopMargin
        {
            get
            {
                return WrappedObject.TopMargin;
            }
            set
            {
                WrappedObject.TopMargin = value;
            }
        }

        public double BottomMargin
        {
            get
            {
                return WrappedObject.BottomMargin;
            }
            set
            {
                WrappedObject.BottomMargin = value;
            }
        }

        public double HeaderMargin
        {
            get
            {
                return WrappedObject.HeaderMargin;
            }
            set
            {
                WrappedObject.HeaderMargin = value;
            }
        }

        public double FooterMargin
        {
            get
            {
                return WrappedObject.FooterMargin;
            }
            set
            {
                WrappedObject.FooterMargin = value;
            }
        }

        public bool CenterHorizontally
        {
            get
            {
                // The centring flags are forwarded as plain booleans. The horizontal and vertical
                // settings are independent of each other.
                return WrappedObject.CenterHorizontally;
            }
            set
            {
                WrappedObject.CenterHorizontally = value;
            }
        }

        public bool CenterVertically
        {
            get
            {
                return WrappedObject.CenterVertically;
            }
            set
            {
                WrappedObject.CenterVertically = value;
            }
        }

        public bool ScaleWithDocHeaderFooter
        {
            get
            {
                return WrappedObject.ScaleWithDocHeaderFooter;
            }
            set
            {
                WrappedObject.ScaleWithDocHeaderFooter = value;
            }
        }

        public string CenterHeader
        {
            get
            {
                // The header text is forwarded as it is, so any Excel header formatting codes it
                // contains are kept and not interpreted here.
                return WrappedObject.CenterHeader;
            }
            set
            {
                WrappedObject.CenterHeader = value;
            }
        }
    }
}
