/*
 * Wraps the tick labels of a Word chart axis, taking a wrapper from the pool or building a new
 * one. Each setter reads the current value first and writes to the COM object only when the new
 * value differs.
 */
using System;
using FENDALIO.ComWrappers;
using FENDALIO.OfficeWrappers;
using Microsoft.Office.Interop.Word;
using Convert = System.Convert;

namespace FENDALIO.WordWrappers
{
    public class TickLabelsWrapper : ComWrapper<Microsoft.Office.Interop.Word.TickLabels>, ITickLabels
    {
        /// <summary>
        /// Create or reuse a wrapper for Microsoft.Office.Interop.Word.TickLabels object
        /// </summary>
        /// <param name="wrappedObject">Microsoft.Office.Interop.Word.TickLabels to initialize the wrapper with</param>
        /// <returns>Instance of a TickLabelsWrapper object</returns>
        public static TickLabelsWrapper CreateWrapper(Microsoft.Office.Interop.Word.TickLabels wrappedObject)
        {
            TickLabelsWrapper wrapper = WrapperPoolsManager.GetWrapper(typeof(TickLabelsWrapper)) as TickLabelsWrapper;
            if (wrapper != null)
            {
                wrapper.Initialize(wrappedObject);
            }
            else
            {
                wrapper = new TickLabelsWrapper(wrappedObject);
            }
            return wrapper;
        }

        //--------------------------------------------
        // Constructor
        //--------------------------------------------
        private TickLabelsWrapper(Microsoft.Office.Interop.Word.TickLabels obj) : base(obj)
        {
        }

        #region Properties

        public string NumberFormat
        {
            get
            {
                return WrappedObject.NumberFormat;
            }
            set
            {
                // Calls Equals on the new value, so a null value throws NullReferenceException
                // before any write.
                if (!value.Equals(NumberFormat))
                {
                    WrappedObject.NumberFormat = value;
                }
            }
        }

        public object NumberFormatLocal
        {
            get
            {
                return WrappedObject.NumberFormatLocal;
            }
            set
            {
                // Compares as objects, so a boxed value of a different type than the one Word
                // returns is treated as different and written.
                if (!value.Equals(NumberFormatLocal))
                {
                    WrappedObject.NumberFormatLocal = value;
                }
            }
        }

        public long Orientation
        {
            get
            {
                // Read as the interop XlTickLabelOrientation enum and converted to its integer
                // value.
                return Convert.ToInt32(WrappedObject.Orientation);
            }
            set
            {
                // Convert.ToInt32 throws OverflowException for values outside the Int32 range, so
                // such a value fails before reaching Word.
                if(value != Orientation)
                {
                    WrappedObject.Orientation = (XlTickLabelOrientation)Convert.ToInt32(value);
                }
            }
        }

        #endregion
    }
}
