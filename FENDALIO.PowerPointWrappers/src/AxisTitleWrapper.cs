using FENDALIO.ComWrappers;
using FENDALIO.OfficeWrappers;
using Microsoft.Office.Interop.PowerPoint;
using System;
using MITEZA.Localization;
using OfficeWrapperEnums = FENDALIO.OfficeWrappers.OfficeWrapperEnums;

namespace FENDALIO.PowerPointWrappers
{
    /// <summary>
    /// A wrapper for PowerPoint's chart axis title object.
    /// </summary>
    public class AxisTitleWrapper : ComWrapper<AxisTitle>, IAxisTitle
    {
        #region Ctor

        /// <summary>  
        /// AxisTitleWrapper Wrapper constructor takes the ComObject as an argument
        /// </summary>
        public static AxisTitleWrapper CreateWrapper(AxisTitle wrappedObject)
        {
            // Instances are pooled; always obtain them through CreateWrapper.
            AxisTitleWrapper wrap = WrapperPoolsManager.GetWrapper(typeof(AxisTitleWrapper)) as AxisTitleWrapper;
            if (null == wrap)
            {
                wrap = new AxisTitleWrapper(wrappedObject);
            }
            else
            {
                wrap.Initialize(wrappedObject);
            }
            return wrap;
        }

        private AxisTitleWrapper(AxisTitle obj)
            : base(obj)
        {
        }

        #endregion Ctor

        #region Properties

        /// <summary>
        /// Application containing this axis
        /// </summary>
        public ApplicationWrapper Application
        {
            // Returns a new wrapper that the caller must dispose. CloseOnDispose is reset to
            // false, so disposing it never quits PowerPoint.
            get { return ApplicationWrapper.CreateWrapper(WrappedObject.Application); }
        }

        /// <summary>
        /// Text of the axis title
        /// </summary>
        public string Text
        {
            get { return WrappedObject.Text; }
            set { WrappedObject.Text = value; }
        }

        /// <summary>
        /// Left-hand position of the title, in points
        /// </summary>
        public double Left
        {
            get { return WrappedObject.Left; }
            set { WrappedObject.Left = value; }
        }

        /// <summary>
        /// Width of the title, in points ( Office 2010 Only )
        /// </summary>
        public double Width2010
        {
            // Width is read only for version 14 and later; earlier versions throw with a localized
            // message.
            get
            {
                using (ApplicationWrapper app = Application)
                {
                    if (app.MsoVersion >= SystemConfiguration.MsoVersion.Version14)
                    {
                        return WrappedObject.Width;
                    }
                    throw new Exception(ResourceStrings.PowerPoint_Width_Error_2007);
                }
            }
        }

        /// <summary>
        /// Returns or sets the position of the axis title.
        /// </summary>
        /// <returns>XlChartElementPosition</returns>
        public OfficeWrappers.OfficeWrapperEnums.XlChartElementPosition Position
        {
            get { return (FENDALIO.OfficeWrappers.OfficeWrapperEnums.XlChartElementPosition)WrappedObject.Position; }
            set { WrappedObject.Position = (Microsoft.Office.Core.XlChartElementPosition)value; }
        }
        #endregion Properties
    }
}
