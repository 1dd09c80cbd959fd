using System.Runtime.InteropServices;
using FENDALIO.ComWrappers;
using FENDALIO.Logging;
using FENDALIO.OfficeWrappers;
using FENDALIO.OfficeWrappers.OfficeWrapperEnums;
using MITEZA.Localization;
using Microsoft.Office.Interop.Excel;

namespace FENDALIO.ExcelWrappers
{
    /// <summary>
    /// Wraps a chart axis; its setters pass enum values across by cast, so the wrapper enums must
    /// keep the interop numbering.
    /// </summary>
    public class Axis : ComWrapper<Microsoft.Office.Interop.Excel.Axis>, IAxis
    {
        /// <summary>
        /// Generic unspecified-failure HRESULT, returned by the CategoryType read in some cases.
        /// </summary>
        private const int ComErrorUnspecified = unchecked((int)0x80004005);

        public static Axis CreateWrapper(Microsoft.Office.Interop.Excel.Axis wrappedObject)
        {
            Axis wrappedComObject = WrapperPoolsManager.GetWrapper(typeof(Axis)) as Axis;
            if (wrappedComObject != null)
                wrappedComObject.Initialize(wrappedObject);
            else
                wrappedComObject = new Axis(wrappedObject);
            return wrappedComObject;
        }

        private Axis(Microsoft.Office.Interop.Excel.Axis obj) : base(obj) { }

        /// <summary>
        /// Returns or sets whether there is an explanatory label, such as "Sales (in thousands)."
        /// The default value is true for the value axis.
        /// </summary>
        public bool HasTitle
        {
            get
            {
                return WrappedObject.HasTitle;
            }
            set
            {
                // The title is only written when it changes.
                if (WrappedObject.HasTitle != value)
                    WrappedObject.HasTitle = value;
            }
        }

        /// <summary>
        /// Deletes the axis.
        /// </summary>
        public void Delete()
        {
            WrappedObject.Delete();
        }

        /// <summary>
        /// Returns the AxisTitle object, which is used to format the axis title. Read-only.
        /// Note - the AxisTitle property is valid only if theHasTitle property for the axis is true.
        /// </summary>
        public IAxisTitle AxisTitle
        {
            get
            {
                // Checked first so that callers get a localized error instead of a failure from
                // the interop call.
                if (!WrappedObject.HasTitle)
                    throw new System.InvalidOperationException(ResourceStrings.AxisHasNoTitleException);
                return ExcelWrappers.AxisTitle.CreateWrapper(WrappedObject.AxisTitle);
            }
        }
        /// <summary>
        /// The category names of the axis; null when any of them is not text.
        /// </summary>
        public string[] CategoryNames
        {
            get
            {
                var names = (System.Array)WrappedObject.CategoryNames;
                var result = new string[names.Length];
                int i = 0;
                foreach (object name in names)
                {
                    if (!(name is string))
                        return null;
                    result[i++] = (string)name;
                }
                return result;
            }
        }

        public ExcelCategoryType XlCategoryType
        {
            get
            {
                try
                {
                    return (ExcelCategoryType)WrappedObject.CategoryType;
                }
                catch (COMException ex)
                {
                    // Only the unspecified error is logged and mapped to AutomaticScale; every
                    // other COM error is rethrown to the caller.
                    if (ex.ErrorCode == ComErrorUnspecified)
                    {
                        Logger.Default.Error(ex);
                        return ExcelCategoryType.AutomaticScale;
                    }
                    throw;
                }
            }
            set
            {
                // The current value is read first and only written when it differs, so a matching
                // value causes no write.
                if ((WrappedObject.CategoryType != (Microsoft.Office.Interop.Excel.XlCategoryType)value))
                    WrappedObject.CategoryType = (Microsoft.Office.Interop.Excel.XlCategoryType)value;
            }
        }
        /// <summary>
        /// Gets or Sets the maximum value on the value axis.
        /// </summary>
        public double MaximumScale
        {
            get
            {
                return WrappedObject.MaximumScale;
            }
            set
            {
                WrappedObject.MaximumScale = value;
            }
        }
        /// <summary>
        /// Gets or Sets the minimum value on the value axis.
        /// </summary>
        public double MinimumScale
        {
            get
            {
                return WrappedObject.MinimumScale;
            }
            set
            {
                WrappedObject.MinimumScale = value;
            }
        }
        /// <summary>
        /// Gets or Sets whether Microsoft Office Excel determines the maximum value for the value axis 
        /// of a chart.
        /// </summary>
        public bool MaximumScaleIsAuto
        {
            get
            {
                return WrappedObject.MaximumScaleIsAuto;
            }
            set
            {
                WrappedObject.MaximumScaleIsAuto = value;
            }
        }
        /// <summary>
        /// Gets or Sets whether Microsoft Office Excel determines the minimum value for the value axis of a chart.
        /// </summary>
        public bool MinimumScaleIsAuto
        {
            get
            {
                return WrappedObject.MinimumScaleIsAuto;
            }
            set
            {
                WrappedObject.MinimumScaleIsAuto = value;
            }
        }
        /// <summary>
        /// Gets or Sets the display units for the value axis of a chart.
        /// </summary>
        public ExcelDisplayUnit XlDisplayUnit
        {

            get
            {
                return (ExcelDisplayUnit)WrappedObject.DisplayUnit;
            }

            set
            {
                // Compares through the getter, so each set costs one read before any write.
                if (value != this.XlDisplayUnit)
                    WrappedObject.DisplayUnit = (Microsoft.Office.Interop.Excel.XlDisplayUnit)value;
            }
        }

        /// <summary>
        /// Gets or Sets the double value that represents the display units that are used for
        /// the value axis of a chart. Can be a number greater than zero.
        /// </summary>
        public double DisplayUnitCustom
        {
            get
            {
                return WrappedObject.DisplayUnitCustom;
            }
            set
            {
                WrappedObject.DisplayUnitCustom = value;
            }
        }
        /// <summary>
        /// Gets or Sets the TickLabelPosition of the Axis
        /// </summary>
        public ExcelTickLabelPosition XlTickLabelPosition
        {

            get
            {
                return (ExcelTickLabelPosition)WrappedObject.TickLabelPosition;
            }
            set
            {
                WrappedObject.TickLabelPosition = (Microsoft.Office.Interop.Excel.XlTickLabelPosition)value;
            }
        }

        /// <summary>
        /// Gets or Sets whether Microsoft Excel determines the interval between tick-mark labels on the axis.
        /// </summary>
        public bool TickLabelSpacingIsAuto
        {
            get
            {
                return WrappedObject.TickLabelSpacingIsAuto;
            }
            set
            {
                WrappedObject.TickLabelSpacingIsAuto = value;
            }
        }
        /// <summary>
        /// 	Returns the TickLabels object, which represents the tick-mark labels for the specified axis.
        /// </summary>
        public ITickLabels TickLabels
        {
            get
            {
                return ExcelWrappers.TickLabels.CreateWrapper(WrappedObject.TickLabels);
            }

        }
        /// <summary>
        /// 	Gets or Sets the time unit represented by each category on the category axis. Can be one of the following XlTimeUnit constants: xlDays, 
        /// xlMonths, or xlYears.
        /// </summary>
        public Microsoft.Office.Core.XlTimeUnit BaseUnit
        {
            get
            {
                // The Excel time unit is cast to the Office Core enum, which relies on both enums
                // using the same numbers.
                return (Microsoft.Office.Core.XlTimeUnit)WrappedObject.BaseUnit;
            }
            set
            {
                WrappedObject.BaseUnit = (Microsoft.Office.Interop.Excel.XlTimeUnit)value;
            }
        }
        /// <summary>
        /// 	Gets or Sets whether Excel determines the base unit for the category axis.
        /// </summary>
        public bool BaseUnitIsAuto
        {
            get
            {
                return WrappedObject.BaseUnitIsAuto;
            }
            set
            {
                WrappedObject.BaseUnitIsAuto = value;
            }
        }
        /// <summary>
        /// 	Gets or Sets whether major gridlines are shown for this axis.
        /// </summary>
        public bool HasMajorGridlines
        {
            get
            {
                return WrappedObject.HasMajorGridlines;
            }
            set
            {
                WrappedObject.HasMajorGridlines = value;
            }
        }
        /// <summary>
        /// 	Gets or Sets whether gridlines are shown for this axis.
        /// </summary>
        public bool HasMinorGridlines
        {
            get
            {
                return WrappedObject.HasMinorGridlines;
            }
            set
            {
                WrappedObject.HasMinorGridlines = value;
            }
        }
        /// <summary>
        /// Gets or Sets the interval between the major tick marks on an axis.
        /// </summary>
        public double MajorUnit
        {
            get
            {
                return WrappedObject.MajorUnit;
            }
            set
            {
                WrappedObject.MajorUnit = value;
            }
        }
        /// <summary>
        /// Gets or Sets whether Excel determines the major interval for the axis.
        /// </summary>
        public bool MajorUnitIsAuto
        {
            get
            {
                return WrappedObject.MajorUnitIsAuto;
            }
            set
            {
                WrappedObject.MajorUnitIsAuto = value;
            }
        }
        /// <summary>
        /// Gets or Sets whether axis should show Display Unit Label
        /// </summary>
        public bool HasDisplayUnitLabel
        {
            get
            {
                return WrappedObject.HasDisplayUnitLabel;
            }
            set
            {
                // The label is only toggled when the requested state differs from the current one.
                if (value != this.HasDisplayUnitLabel)
                    WrappedObject.HasDisplayUnitLabel = value;
            }
        }
        /// <summary>
        /// Gets or sets the category number at which the value axis crosses the category axis.
        /// </summary>
        public double AxisCrossing
        {
            get
            {
                // Maps to CrossesAt; the wrapper name differs from the interop name.
                return WrappedObject.CrossesAt;
            }
            set
            {
                WrappedObject.CrossesAt = value;
            }
        }
        /// <summary>
        /// Gets or sets the point at which the specified axis crosses another axis. Can be one of the following XlAxisCrosses 
        /// constants: xlAxisCrossesAutomatic, xlAxisCrossesCustom, xlAxisCrossesMaximum, or xlAxisCrossesMinimum.
        /// </summary>
        public FENDALIO.OfficeWrappers.OfficeWrapperEnums.XlAxisCrosses AxisCrosses
        {
            get
            {
                // The cast depends on the wrapper enum using the same numbers as the interop enum.
                return (FENDALIO.OfficeWrappers.OfficeWrapperEnums.XlAxisCrosses)WrappedObject.Crosses;
            }
            set
            {
                WrappedObject.Crosses = (Microsoft.Office.Interop.Excel.XlAxisCrosses)value;
            }
        }

        public bool AxisBetweenCategories
        {
            get
            {
                return WrappedObject.AxisBetweenCategories;
            }
            set
            {
                WrappedObject.AxisBetweenCategories = value;
            }
        }
        public bool ReversePlotOrder
        {
            get
            {
                return WrappedObject.ReversePlotOrder;
            }
            set
            {
                WrappedObject.ReversePlotOrder = value;
            }
        }
    }
}
