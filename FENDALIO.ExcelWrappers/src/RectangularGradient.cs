/*
 * Wraps an Excel rectangular gradient so its four edge positions can be read and written and its
 * color stops reached as another wrapper. Every property reads or writes the COM object directly,
 * with no caching in the wrapper. CreateWrapper is the only way to get an instance because the
 * constructor is private. TryGetRectangularGradient adds a type test for callers that hold a
 * gradient typed only as object.
 */
using FENDALIO.ComWrappers;

namespace FENDALIO.ExcelWrappers
{
    /// <summary>
    /// Excel application object class wrapper for COM interop
    /// </summary>
    public class RectangularGradient : ComWrapper<Microsoft.Office.Interop.Excel.RectangularGradient>
    {
        /// <summary>
        /// Takes a wrapper from WrapperPoolsManager when one is available and re-points it at the
        /// given COM object with Initialize; otherwise builds a new one through the private
        /// constructor.
        /// </summary>
        public static RectangularGradient CreateWrapper(Microsoft.Office.Interop.Excel.RectangularGradient wrappedObject)
        {
            var wrapper = WrapperPoolsManager.GetWrapper(typeof(RectangularGradient)) as RectangularGradient;
            if (wrapper != null)
            {
                wrapper.Initialize(wrappedObject);
            }
            else
            {
                wrapper = new RectangularGradient(wrappedObject);
            }
            return wrapper;
        }

        private RectangularGradient(Microsoft.Office.Interop.Excel.RectangularGradient wrappedObject) : base(wrappedObject) { }

        public double RectangleBottom
        {
            get
            {
                return WrappedObject.RectangleBottom;
            }
            set
            {
                WrappedObject.RectangleBottom = value;
            }
        }

        public double RectangleLeft
        {
            get
            {
                return WrappedObject.RectangleLeft;
            }
            set
            {
                WrappedObject.RectangleLeft = value;
            }
        }

        public double RectangleRight
        {
            get
            {
                return WrappedObject.RectangleRight;
            }
            set
            {
                WrappedObject.RectangleRight = value;
            }
        }

        public double RectangleTop
        {
            get
            {
                return WrappedObject.RectangleTop;
            }
            set
            {
                WrappedObject.RectangleTop = value;
            }
        }

        /// <summary>
        /// Each read creates a fresh ColorStops wrapper around the COM collection rather than
        /// returning a stored one.
        /// </summary>
        public ColorStops ColorStops 
        {
            get { return ColorStops.CreateWrapper(WrappedObject.ColorStops); }
        }

        /// <summary>
        /// Succeeds only when the object is a COM RectangularGradient. Null or any other type gives
        /// false with a null out value, because the is test fails for both.
        /// </summary>
        public static bool TryGetRectangularGradient(object interiorGradient, out RectangularGradient rectangularGradient)
        {
            if (interiorGradient is Microsoft.Office.Interop.Excel.RectangularGradient)
            {
                rectangularGradient = RectangularGradient.CreateWrapper(interiorGradient as Microsoft.Office.Interop.Excel.RectangularGradient);
                return true;
            }
            else
            {
                rectangularGradient = null;
                return false;
            }
        }
    }
}
