using FENDALIO.ComWrappers;
using FENDALIO.OfficeWrappers;
using Microsoft.Office.Interop.PowerPoint;
using Microsoft.Office.Core;
using System;
using FENDALIO.OfficeWrappers.OfficeWrapperEnums;
using System.Linq;

namespace FENDALIO.PowerPointWrappers
{
    /// <summary>
    /// Presentation axis wrapper
    /// </summary>
    public class AxisWrapper : ComWrapper<Axis>,IAxis
    {
        #region Constructor
        /// <summary>  
        /// AxisWrapper Wrapper constructor takes the ComObject as an argument
        /// </summary>
        public static AxisWrapper CreateWrapper(Axis wrappedObject)
        {
            AxisWrapper wrap = WrapperPoolsManager.GetWrapper(typeof(AxisWrapper)) as AxisWrapper;
            if (null == wrap)
            {
                wrap = new AxisWrapper(wrappedObject);
            }
            else
            {
                wrap.Initialize(wrappedObject);
            }
            return wrap;
        }

        private AxisWrapper(Axis wrappedObject)
            : base(wrappedObject)
        {
        }

        #endregion Constructor

        #region Public Properties

        /// <summary>
        /// Returns the smallest value to be displayed by a category axis in the specified chart.
        /// </summary>
        public Microsoft.Office.Core.XlTimeUnit BaseUnit
        {
            get { return WrappedObject.BaseUnit; }
            set { WrappedObject.BaseUnit = value; }
        }

        /// <summary>
        /// Returns or sets whether the smallest value to be displayed by a category axis in the specified chart is determined automatically. True if the smallest value to be displayed by a category axis is determined automatically.
        /// </summary>
        public bool BaseUnitIsAuto
        {
            get { return WrappedObject.BaseUnitIsAuto; }
            set { WrappedObject.BaseUnitIsAuto = value; }
        }

        /// <summary>
        /// True if the axis has a title.
        /// </summary>
        public bool HasTitle
        {
            get { return WrappedObject.HasTitle; }
            // Writes only on an actual change, which avoids a COM call that would rebuild the
            // title when the value is unchanged.
            set
            {
                if (WrappedObject.HasTitle != value)
                {
                    WrappedObject.HasTitle = value;
                }
            }
        }

        /// <summary>
        /// Determines if the maximum scale is chosen automatically
        /// </summary>
        public bool MaximumScaleIsAuto
        {
            get { return WrappedObject.MaximumScaleIsAuto; }
            set { WrappedObject.MaximumScaleIsAuto = value; }
        }

        /// <summary>
        /// Determines if the minimum scale is chosen automatically
        /// </summary>
        public bool MinimumScaleIsAuto
        {
            get { return WrappedObject.MinimumScaleIsAuto; }
            set { WrappedObject.MinimumScaleIsAuto = value; }
        }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Deletes the object
        /// </summary>
        public void Delete()
        {
            WrappedObject.Delete();
        }

        /// <summary>
        /// Axis title object
        /// </summary>
        public IAxisTitle AxisTitle
        {
            // Throws instead of letting COM fail when the axis has no title; check or set HasTitle
            // first.
            get
            {
                if (WrappedObject.HasTitle == false)
                {
                    throw new InvalidOperationException("Axis has no title; either check HasTitle property to see if you need to access it, or set HasTitle propert to true if you always need to access it.");
                }
                return AxisTitleWrapper.CreateWrapper(WrappedObject.AxisTitle);
            }
        }

        /// <summary>
        /// Maximum axis scale value
        /// </summary>
        public double MaximumScale
        {
            get { return WrappedObject.MaximumScale; }
            set { WrappedObject.MaximumScale = value; }
        }

        /// <summary>
        /// Minimum axis scale value
        /// </summary>
        public double MinimumScale
        {
            get { return WrappedObject.MinimumScale; }
            set { WrappedObject.MinimumScale = value; }
        }
        /// <summary>
        /// Returns an array of category names for an axis as strings.
        /// </summary>
        public string[] CategoryNames
        {
            // Returns null when any category name is not a string, since the cast to string then
            // fails.
            get
            {
                try
                {
                    return ((Array)WrappedObject.CategoryNames).Cast<string>().ToArray();
                }
                catch (InvalidCastException)
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Returns or sets the type of category axis scheme in use.
        /// </summary>
        public ExcelCategoryType XlCategoryType
        {
            get { return (FENDALIO.OfficeWrappers.OfficeWrapperEnums.ExcelCategoryType)WrappedObject.CategoryType; }
            set { WrappedObject.CategoryType = (Microsoft.Office.Core.XlCategoryType)value; }
        }
        /// <summary>
        ///  Xl constants that specifies the valid units for value axes.
        /// </summary>
        public ExcelDisplayUnit XlDisplayUnit
        {
            get { return (FENDALIO.OfficeWrappers.OfficeWrapperEnums.ExcelDisplayUnit)WrappedObject.DisplayUnit; }
            set { WrappedObject.DisplayUnit = (Microsoft.Office.Core.XlDisplayUnit)value; }
        }
        /// <summary>
        /// Returns or sets the display unit of the value axis explicitly. Read/write Double.
        /// </summary>
        public double DisplayUnitCustom
        {
            get { return WrappedObject.DisplayUnitCustom; }
            set { WrappedObject.DisplayUnitCustom = value; }
        }

        /// <summary>
        /// Returns or sets the type of category axis scheme in use.
        /// </summary>
        public EnumsWrapper.ExcelCategoryType CategoryType
        {
            get { return (EnumsWrapper.ExcelCategoryType)WrappedObject.CategoryType; }
            set { WrappedObject.CategoryType = (Microsoft.Office.Core.XlCategoryType)value; }
        }

        /// <summary>
        /// Gets the Xl constants that specifies the position of tick-mark labels on the specified axis.
        /// </summary>
        public ExcelTickLabelPosition XlTickLabelPosition
        {
            get { return (FENDALIO.OfficeWrappers.OfficeWrapperEnums.ExcelTickLabelPosition)WrappedObject.TickLabelPosition; }
            set { WrappedObject.TickLabelPosition = (Microsoft.Office.Core.XlTickLabelPosition)value; }
        }


        /// <summary>
        /// Returns or sets a constant specifying the position of tick-mark labels
        /// </summary>
        public ExcelTickLabelPosition TickLabelPosition
        {
            get { return (FENDALIO.OfficeWrappers.OfficeWrapperEnums.ExcelTickLabelPosition)WrappedObject.TickLabelPosition; }
            set { WrappedObject.TickLabelPosition = (Microsoft.Office.Core.XlTickLabelPosition)value; }
        }

        /// <summary>
        /// Returns a TickLabels object that represents the tick-mark labels for an axis.
        /// </summary>
        public ITickLabels TickLabels
        {
            get { return TickLabelsWrapper.CreateWrapper(WrappedObject.TickLabels); }
        }

        /// <summary>
        /// Returns or sets whether the interval between tick-mark labels is determined automatically
        /// </summary>
        public bool TickLabelSpacingIsAuto
        {
            get { return WrappedObject.TickLabelSpacingIsAuto; }
            set { WrappedObject.TickLabelSpacingIsAuto = value; }
        }
        /// <summary>
        /// Returns or sets whether the axis has major gridlines.
        /// </summary>
        public bool HasMajorGridlines
        {
            get { return WrappedObject.HasMajorGridlines; }
            set { WrappedObject.HasMajorGridlines = value; }
        }

        /// <summary>
        /// Returns or sets whether the axis has minor gridlines.
        /// </summary>
        public bool HasMinorGridlines
        {
            get { return WrappedObject.HasMinorGridlines; }
            set { WrappedObject.HasMinorGridlines = value; }
        }

        /// <summary>
        /// Returns or sets the major unit for a value axis ( )
        /// </summary>
        public double MajorUnit
        {
            get { return WrappedObject.MajorUnit; }
            set { WrappedObject.MajorUnit = value; }
        }

        /// <summary>
        /// Determines if the major scale is chosen automatically
        /// </summary>
        public bool MajorUnitIsAuto
        {
            get { return WrappedObject.MajorUnitIsAuto; }
            set { WrappedObject.MajorUnitIsAuto = value; }
        }
        /// <summary>
        /// True if the display unit label is visible
        /// </summary>
        public bool HasDisplayUnitLabel
        {
            get { return WrappedObject.HasDisplayUnitLabel; }
            set { WrappedObject.HasDisplayUnitLabel = value; }
        }

        /// <summary>
        /// Returns or sets the point on the other axis where this axis crosses.
        /// </summary>
        public double AxisCrossing
        {
            // Maps to CrossesAt, the crossing value on the other axis; AxisCrosses holds the
            // crossing mode.
            get { return WrappedObject.CrossesAt; }
            set { WrappedObject.CrossesAt = value; }
        }


        /// <summary>
        /// Returns or sets a constant declaring the point on the other axis where it crosses the axis in question.
        /// </summary>
        public OfficeWrappers.OfficeWrapperEnums.XlAxisCrosses AxisCrosses
        {
            get { return (FENDALIO.OfficeWrappers.OfficeWrapperEnums.XlAxisCrosses)WrappedObject.Crosses; }
            set { WrappedObject.Crosses = (Microsoft.Office.Core.XlAxisCrosses)value; }
        }

        /// <summary>
        /// Returns or sets a Boolean value indicating whether there will be label offsets between categories.
        /// </summary>
        public bool AxisBetweenCategories
        {
            get { return WrappedObject.AxisBetweenCategories; }
            set { WrappedObject.AxisBetweenCategories = value; }
        }
        /// <summary>
        /// True if axis values are plotted in reverse order
        /// </summary>
        public bool ReversePlotOrder
        {
            get { return WrappedObject.ReversePlotOrder; }
            set { WrappedObject.ReversePlotOrder = value; }
        }
        #endregion Public Methods
    }
}
