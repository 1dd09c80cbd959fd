/*
 * Wraps an Excel chart data label. Text, position and coordinates pass straight to COM, and child
 * formatting objects come back as CreateWrapper results. Colour, transparency and font size go
 * through ChartFormat to FillFormat, or through TextFrame2 to TextRange2 to Font2. Those wrapper
 * chains are built on each call and disposed at once, so the wrapper keeps no state beyond its COM
 * object.
 */
using FENDALIO.ComWrappers;
using FENDALIO.OfficeWrappers;

namespace FENDALIO.ExcelWrappers
{
    using Excel = Microsoft.Office.Interop.Excel;
    public class DataLabel : ComWrapper<Excel.DataLabel>,  IDataLabel
    {

        /// <summary>
        /// A wrapper taken from WrapperPoolsManager is rebound with Initialize. A new DataLabel is
        /// constructed only when the pool returns null or an object of another type, since the 'as'
        /// cast turns that into null.
        /// </summary>
        public static DataLabel CreateWrapper(Excel.DataLabel wrappedObject)
        {
            DataLabel wrapper = WrapperPoolsManager.GetWrapper(typeof(DataLabel)) as DataLabel;
            if (wrapper != null)
            {
                wrapper.Initialize(wrappedObject);
                return wrapper;
            }
            return new DataLabel(wrappedObject);
        }

        private DataLabel(Excel.DataLabel wrappedObject) : base(wrappedObject) { }

        /// <summary>
        /// Each read or write is a live COM call, so a value set here is what the next get returns
        /// from Excel, not from a cached copy.
        /// </summary>
        public string Text
        {
            get { return WrappedObject.Text; }
            set { WrappedObject.Text = value; }
        }

        public bool AutoText
        {
            get { return WrappedObject.AutoText; }
            set { WrappedObject.AutoText = value; }
        }

        /// <summary>
        /// Each getter creates a new pooled wrapper, which the caller owns and should dispose.
        /// </summary>
        public IBorder Border
        {
            get { return ExcelWrappers.Border.CreateWrapper(WrappedObject.Border); }
        }

        public IFont Font
        {
            get { return ExcelWrappers.Font.CreateWrapper(WrappedObject.Font); }
        }

        /// <summary>
        /// The fill is reached through the label's Format object rather than a Fill member, and is
        /// wrapped as FillFormat.
        /// </summary>
        public IFill Fill
        {
            get { return FillFormat.CreateWrapper(WrappedObject.Format.Fill); }
        }

        public OfficeWrappers.OfficeWrapperEnums.ExcelDataLabelPosition Position
        {
            // The getter relies on the same shared numeric values as the setter, cast in the
            // opposite direction.
            get { return (OfficeWrappers.OfficeWrapperEnums.ExcelDataLabelPosition)WrappedObject.Position; }
            // The cast between enums relies on the wrapper enum having the same numeric values as
            // XlDataLabelPosition.
            set { WrappedObject.Position = (Excel.XlDataLabelPosition)value; }
        }

        public IInterior Interior
        {
            get { return ExcelWrappers.Interior.CreateWrapper(WrappedObject.Interior); }
        }

        /// <summary>
        /// The value is Excel's packed RGB integer for the fill's fore colour, with red in the low
        /// byte. Pure red is 255 and pure blue is 16711680.
        /// </summary>
        public int FillColor
        {
            get
            {
                // Disposing the intermediate wrappers hands them back promptly. Only the final
                // value escapes the using blocks.
                using (ChartFormat cf = ChartFormat.CreateWrapper(WrappedObject.Format))
                using (FillFormat ff = cf.Fill)
                    return ff.ForeColor.RGB;
            }
            set
            {
                using (ChartFormat cf = ChartFormat.CreateWrapper(WrappedObject.Format))
                using (FillFormat ff = cf.Fill)
                    ff.ForeColor.RGB = value;
            }
        }

        /// <summary>
        /// Transparency uses the same Format-to-Fill chain as FillColor, so both properties act on
        /// the one fill of the label.
        /// </summary>
        public float FillTransparency
        {
            get
            {
                using (ChartFormat cf = ChartFormat.CreateWrapper(WrappedObject.Format))
                using (FillFormat ff = cf.Fill)
                    return ff.Transparency;
            }
            set
            {
                using (ChartFormat cf = ChartFormat.CreateWrapper(WrappedObject.Format))
                using (FillFormat ff = cf.Fill)
                    ff.Transparency = value;
            }
        }

        /// <summary>
        /// Font size is read through the chart format's TextFrame2 because the Font wrapper is a
        /// separate path. Every intermediate wrapper is disposed.
        /// </summary>
        public float FontSize
        {
            get
            {
                using (ChartFormat cf = ChartFormat.CreateWrapper(WrappedObject.Format))
                using (ITextFrame2 tf = cf.TextFrame2)
                {
                    using (TextRange2 tr = tf.TextRange)
                    using (Font2 rf = tr.Font)
                        return rf.Size;
                }
            }
            // The setter applies one size to the whole text range of the label, not to a selected
            // part of it.
            set
            {
                using (ChartFormat cf = ChartFormat.CreateWrapper(WrappedObject.Format))
                using (ITextFrame2 tf = cf.TextFrame2)
                {
                    using (TextRange2 tr = tf.TextRange)
                    using (Font2 rf = tr.Font)
                        rf.Size = value;
                }
            }
        }

        /// <summary>
        /// Left and Top are passed to Excel unchecked, with no clamping to the chart area.
        /// </summary>
        public double Left
        {
            get { return WrappedObject.Left; }
            set { WrappedObject.Left = value; }
        }
        
        public double Top
        {
            get { return WrappedObject.Top; }
            set { WrappedObject.Top = value; }
        }
    }
}
