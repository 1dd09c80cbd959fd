/*
 * Wraps the PowerPoint TickLabels COM object behind ITickLabels, taking a pooled wrapper when one
 * is free. Each setter reads the current value through its own getter first and writes to the COM
 * object only when the value differs, so assigning an unchanged value makes no COM write.
 * Orientation is exposed as a long and cast to and from the Office XlTickLabelOrientation enum.
 */
using System;
using FENDALIO.ComWrappers;
using FENDALIO.OfficeWrappers;
using Microsoft.Office.Interop.PowerPoint;

namespace FENDALIO.PowerPointWrappers
{
    public class TickLabelsWrapper : ComWrapper<TickLabels>, ITickLabels
    {
         /// <summary>
         /// Asks WrapperPoolsManager for a pooled instance and rebinds it with Initialize; if the
         /// pool returns null, or an object the as cast rejects, a new wrapper is constructed
         /// instead.
         /// </summary>
         public static TickLabelsWrapper CreateWrapper(TickLabels wrappedObject)
        {
            TickLabelsWrapper tickLabelsWrapper = WrapperPoolsManager.GetWrapper(typeof(TickLabelsWrapper)) as TickLabelsWrapper;

            if (tickLabelsWrapper != null)
            {
                tickLabelsWrapper.Initialize(wrappedObject);
            }
            else
            {
                tickLabelsWrapper = new TickLabelsWrapper(wrappedObject);
            }

            return tickLabelsWrapper;
        }

        private TickLabelsWrapper(TickLabels obj) : base(obj)
        {
        }

        public string NumberFormat
        {
            get
            {
                return WrappedObject.NumberFormat;
            }
            set
            {
                // The comparison calls Equals on the incoming value, so value must be non-null;
                // the same holds for NumberFormatLocal below.
                if (!value.Equals(NumberFormat))
                {
                    WrappedObject.NumberFormat = value;
                }
            }
        }

        public object NumberFormatLocal { 
            get
            {
                return WrappedObject.NumberFormatLocal;
            }
            set
            {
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
                // The enum is cast to int and then widened to long for the interface type.
                return (int)WrappedObject.Orientation;
            }
            set
            {
                if (value != Orientation)
                {
                    WrappedObject.Orientation = (Microsoft.Office.Core.XlTickLabelOrientation)value;
                }
            }
        }
    }
}
