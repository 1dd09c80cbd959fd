/*
 * Gives one PowerPoint chart data point the shared IPoint shape, passing each property read and
 * write through to the wrapped interop Point. Instances come only from CreateWrapper, which reuses
 * a pooled wrapper when one is available and otherwise calls the private constructor. Marker
 * styles are converted by numeric enum casts, colors go through OLE integers, and Interior and
 * DataLabel are returned as wrappers of their own.
 */
using System.Linq;

using Microsoft.Office.Interop.PowerPoint;
using Microsoft.Office.Core;

using MITEZA.Utilities;

using FENDALIO.ComWrappers;
using OfficeWrapperEnums = FENDALIO.OfficeWrappers.OfficeWrapperEnums;

namespace FENDALIO.PowerPointWrappers
{
    /// <summary>
    /// Wraps one chart data point through the shared IPoint interface.
    /// </summary>
    public class PointWrapper : ComWrapper<Microsoft.Office.Interop.PowerPoint.Point>, FENDALIO.OfficeWrappers.IPoint
    {
        public static PointWrapper CreateWrapper(Point wrappedObject)
        {
            // If the pool has no free wrapper, or gives back an object of another type, the as
            // cast yields null and a new wrapper is built below.
            PointWrapper wrapper = WrapperPoolsManager.GetWrapper(typeof(PointWrapper)) as PointWrapper;
            if (wrapper != null)
            {
                // The reused wrapper is given the new point, so it does not keep the object it
                // held before.
                wrapper.Initialize(wrappedObject);
            }
            else
            {
                wrapper = new PointWrapper(wrappedObject);
            }

            return wrapper;
        }

        private PointWrapper(Point wrappedObject) : base(wrappedObject)
        {
        }

        public FENDALIO.OfficeWrappers.IInterior Interior
        {
            get
            {
                // Nothing is cached, so every read asks InteriorWrapper.CreateWrapper for a
                // wrapper around the Interior the interop returns at that moment.
                return FENDALIO.PowerPointWrappers.InteriorWrapper.CreateWrapper(this.WrappedObject.Interior);
            }
        }

        public FENDALIO.OfficeWrappers.OfficeWrapperEnums.ExcelMarkerStyle MarkerStyle
        {
            get
            {
                // This is a plain numeric cast, so it stays correct only while both enums give the
                // same style the same number. An interop value with no matching member still
                // passes through as an unnamed number.
                return (FENDALIO.OfficeWrappers.OfficeWrapperEnums.ExcelMarkerStyle)this.WrappedObject.MarkerStyle;
            }
            set
            {
                this.WrappedObject.MarkerStyle = (Microsoft.Office.Core.XlMarkerStyle)value;
            }
        }

        public int MarkerSize
        {
            get
            {
                return this.WrappedObject.MarkerSize;
            }
            set
            {
                this.WrappedObject.MarkerSize = value;
            }
        }

        /// <summary>
        /// Converts between System.Drawing colors and OLE color integers, so callers never deal
        /// with raw values.
        /// </summary>
        public System.Drawing.Color MarkerBackgroundColor
        {
            get
            {
                // FromOle turns the stored OLE integer back into a Color, undoing the conversion
                // the setter does with ToOle.
                return System.Drawing.ColorTranslator.FromOle(this.WrappedObject.MarkerBackgroundColor);
            }
            set
            {
                // ToOle gives BGR ordering; for example, pure red becomes 0x0000FF.
                this.WrappedObject.MarkerBackgroundColor = System.Drawing.ColorTranslator.ToOle(value);
            }
        }

        public System.Drawing.Color MarkerForegroundColor
        {
            get
            {
                // This uses the same OLE color conversion as MarkerBackgroundColor.
                return System.Drawing.ColorTranslator.FromOle(this.WrappedObject.MarkerForegroundColor);
            }
            set
            {
                this.WrappedObject.MarkerForegroundColor = System.Drawing.ColorTranslator.ToOle(value);
            }
        }

        public bool HasDataLabel
        {
            get
            {
                return this.WrappedObject.HasDataLabel;
            }
            set
            {
                this.WrappedObject.HasDataLabel = value;
            }
        }

        /// <summary>
        /// Wraps the current data label.
        /// </summary>
        public FENDALIO.OfficeWrappers.IDataLabel DataLabel
        {
            get
            {
                // As with Interior, each read wraps the DataLabel object the interop returns at
                // that moment.
                return FENDALIO.PowerPointWrappers.DataLabelWrapper.CreateWrapper(this.WrappedObject.DataLabel);
            }
        }

        public void Select()
        {
            this.WrappedObject.Select();
        }

        /// <summary>
        /// Left and Top are read-only here; a point's position comes from its data.
        /// </summary>
        public double Left
        {
            get
            {
                return this.WrappedObject.Left;
            }
        }

        public double Top
        {
            get
            {
                return this.WrappedObject.Top;
            }
        }
    }
}
