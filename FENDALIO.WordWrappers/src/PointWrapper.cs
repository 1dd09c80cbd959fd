/*
 * Adapts a Word chart data point to IPoint, covering its fill, marker style, size and colours, and
 * its data label. Child objects such as Interior and DataLabel come back as new pooled wrappers
 * typed by their interfaces. Colours are translated between System.Drawing.Color and Word's OLE
 * integers. Left and Top are read-only.
 */
using System.Diagnostics.CodeAnalysis;
using System.Drawing;

using FENDALIO.OfficeWrappers;
using FENDALIO.OfficeWrappers.OfficeWrapperEnums;

namespace FENDALIO.WordWrappers
{
    public class PointWrapper : FENDALIO.ComWrappers.ComWrapper<Microsoft.Office.Interop.Word.Point>, IPoint
    {
        #region Methods
        /// <summary>
        /// Re-initializes a pooled PointWrapper with the new point when the pool returns one, and
        /// otherwise constructs a new wrapper.
        /// </summary>
        public static PointWrapper CreateWrapper(Microsoft.Office.Interop.Word.Point wrappedObject)
        {
            var wrapper
                = FENDALIO.ComWrappers.WrapperPoolsManager.GetWrapper(typeof(PointWrapper)) as PointWrapper;
            if (wrapper != null)
            {
                wrapper.Initialize(wrappedObject);
            }
            else
            {
                wrapper = new PointWrapper(wrappedObject);
            }
            return wrapper;
        }

        private PointWrapper(Microsoft.Office.Interop.Word.Point wrappedObject)
            : base(wrappedObject) { }
        #endregion

        #region Properties
        /// <summary>
        /// Each read wraps the point's Interior anew, and the caller owns and disposes the result.
        /// </summary>
        public IInterior Interior { get { return InteriorWrapper.CreateWrapper(WrappedObject.Interior); } }

        public ExcelMarkerStyle MarkerStyle
        {
            // Converts with a plain numeric cast between ExcelMarkerStyle and Word's
            // XlMarkerStyle, so the two enums must share values.
            get { return (FENDALIO.OfficeWrappers.OfficeWrapperEnums.ExcelMarkerStyle)WrappedObject.MarkerStyle; }
            set { WrappedObject.MarkerStyle = (Microsoft.Office.Interop.Word.XlMarkerStyle)value; }
        }

        public int MarkerSize
        {
            get { return WrappedObject.MarkerSize; }
            set { WrappedObject.MarkerSize = value; }
        }

        /// <summary>
        /// The attribute only silences the CA1404 code-analysis rule and has no effect at run time.
        /// </summary>
        [SuppressMessage("Microsoft.Interoperability", "CA1404:CallGetLastErrorImmediatelyAfterPInvoke")]
        public Color MarkerBackgroundColor
        {
            // ColorTranslator.FromOle turns Word's integer colour into a Color, and ToOle converts
            // back when setting. The same pairing is used for the foreground colour.
            get { return ColorTranslator.FromOle(WrappedObject.MarkerBackgroundColor); }
            set { WrappedObject.MarkerBackgroundColor = ColorTranslator.ToOle(value); }
        }

        [SuppressMessage("Microsoft.Interoperability", "CA1404:CallGetLastErrorImmediatelyAfterPInvoke")]
        public Color MarkerForegroundColor
        {
            get { return ColorTranslator.FromOle(WrappedObject.MarkerForegroundColor); }
            set { WrappedObject.MarkerForegroundColor = ColorTranslator.ToOle(value); }
        }

        public bool HasDataLabel
        {
            get { return WrappedObject.HasDataLabel; }
            set { WrappedObject.HasDataLabel = value; }
        }

        /// <summary>
        /// Returns a new DataLabelWrapper on every read. HasDataLabel reports and sets whether Word
        /// gives the point a label.
        /// </summary>
        public IDataLabel DataLabel
        {
            get { return DataLabelWrapper.CreateWrapper(WrappedObject.DataLabel); }
        }
        #endregion

        #region IPoint Members
        public void Select()
        {
            WrappedObject.Select();
        }

        /// <summary>
        /// Left and Top have getters only, so a point's position cannot be changed through this
        /// wrapper.
        /// </summary>
        public double Left
        {
            get { return WrappedObject.Left; }
        }

        public double Top
        {
            get { return WrappedObject.Top; }
        }
        #endregion
    }
}
