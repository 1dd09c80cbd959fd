using FENDALIO.ComWrappers;
using FENDALIO.OfficeWrappers;
using FENDALIO.OfficeWrappers.OfficeWrapperEnums;
using FENDALIO.SystemConfiguration;
using MITEZA.Localization;

using System;
using FENDALIO.ExcelWrappers;

namespace FENDALIO.ExcelWrappers
{
    /// <summary>
    /// Wraps the title of a chart axis.
    /// </summary>
    public class AxisTitle : ComWrapper<Microsoft.Office.Interop.Excel.AxisTitle>, IAxisTitle
    {
        public static AxisTitle CreateWrapper(Microsoft.Office.Interop.Excel.AxisTitle wrappedObject)
        {
            AxisTitle wrappedComObject = WrapperPoolsManager.GetWrapper(typeof(AxisTitle)) as AxisTitle;
            if (wrappedComObject != null)
                wrappedComObject.Initialize(wrappedObject);
            else
                wrappedComObject = new AxisTitle(wrappedObject);
            return wrappedComObject;
        }

        private AxisTitle(Microsoft.Office.Interop.Excel.AxisTitle obj) : base(obj) { }

        /// <summary>
        /// Returns the Application object.
        /// </summary>
        public Application Application
        {
            // Returns a new Application wrapper on every read; the caller must dispose it.
            get { return Application.CreateWrapper(WrappedObject.Application); }
        }
        /// <summary>
        /// Returns or sets the text of the axis title.
        /// </summary>
        public string Text
        {
            get
            {
                return WrappedObject.Text;
            }
            set
            {
                WrappedObject.Text = value;
            }
        }

        /// <summary>
        /// Returns or sets the x-position of an object.
        /// </summary>
        public double Left
        {
            get
            {
                return this.WrappedObject.Left;
            }
            set
            {
                this.WrappedObject.Left = value;
            }
        }

        /// <summary>
        /// The width for Office 2010
        /// </summary>
		public double Width2010
		{
			get
			{
				// The Application wrapper is disposed here, so the version check leaves no wrapper
				// behind.
				using (var app = Application)
				{
					// Width is read only on Office 2010 or later; older versions get a localized
					// exception.
					return
						MsoVersionHelper.GetMsoVersion(app.Version) >= MsoVersion.Office2010
						? this.WrappedObject.Width
						: throw new Exception(ResourceStrings.WidthPropertyDoesNotExistInOffice2007);
				}
			}
		}

        /// <summary>
        /// Returns or sets a value that represents the position of the axis title.
        /// </summary>
        public XlChartElementPosition Position
        {
            get
            {
                // The cast depends on the wrapper enum using the same numbers as the interop enum.
                return (XlChartElementPosition)WrappedObject.Position;
            }
            set
            {
                WrappedObject.Position = (Microsoft.Office.Interop.Excel.XlChartElementPosition)value;
            }
        }
    }
}
