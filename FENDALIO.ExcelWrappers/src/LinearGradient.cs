/*
 * Wraps an Excel linear gradient so callers can read its color stops and read or set its angle
 * through Degree. CreateWrapper takes a pooled wrapper when one is available and otherwise
 * constructs one. TryGetLinearGradient tests an untyped gradient object and wraps it only when it
 * is an Excel LinearGradient.
 */
using FENDALIO.ComWrappers;

namespace FENDALIO.ExcelWrappers
{
    /// <summary>
    /// Describes the wrapper for the Microsoft.Office.Interop.Excel.LinearGradient.
    /// </summary>
    public class LinearGradient : ComWrapper<Microsoft.Office.Interop.Excel.LinearGradient>
    {
        /// <summary>
        /// Create a wrapper for the Microsoft.Office.Interop.Excel.LinearGradient object
        /// </summary>
        /// <param name="wrappedObject">wrapped object</param>
        /// <returns></returns>
        public static LinearGradient CreateWrapper(Microsoft.Office.Interop.Excel.LinearGradient wrappedObject)
        {
            LinearGradient wrapper = WrapperPoolsManager.GetWrapper(typeof(LinearGradient)) as LinearGradient;
            if (wrapper != null)
            {
                wrapper.Initialize(wrappedObject);
            }
            else
            {
                wrapper = new LinearGradient(wrappedObject);
            }
            return wrapper;
        }

        private LinearGradient(Microsoft.Office.Interop.Excel.LinearGradient wrappedObject)
            : base(wrappedObject)
        {
        }

        public ColorStops ColorStops
        {
            get
            {
                // Each read wraps the gradient's stops collection again through
                // ColorStops.CreateWrapper.
                return ColorStops.CreateWrapper(WrappedObject.ColorStops);
            }
        }

        public double Degree
        {
            get
            {
                return WrappedObject.Degree;
            }
            set
            {
                WrappedObject.Degree = value;
            }
        }

        public static bool TryGetLinearGradient(object interiorGradient, out LinearGradient linearGradient)
        {
            if (interiorGradient is Microsoft.Office.Interop.Excel.LinearGradient)
            {
                // Unlike CreateWrapper, this path always constructs a new wrapper and never takes
                // one from the pool.
                linearGradient = new LinearGradient(interiorGradient as Microsoft.Office.Interop.Excel.LinearGradient);
                return true;
            }
            // When the test fails, including when the argument is null, the out value is set to
            // null and false is returned.
            linearGradient = null;
            return false;
        }
    }
}
