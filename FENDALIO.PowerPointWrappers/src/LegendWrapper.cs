/*
 * Exposes a PowerPoint chart legend through the shared ILegend interface, so callers work with
 * wrapper types instead of interop objects. Each property reads or writes straight through to the
 * wrapped Legend on every access. Enum values convert by numeric cast between the wrapper enums
 * and the Office enums. Entries, format and fill are never cached: each access builds a new
 * wrapper through that type's CreateWrapper. Legend wrappers come only from CreateWrapper, which
 * reuses an instance handed back by WrapperPoolsManager or else constructs one.
 */
using System;

using Microsoft.Office.Interop.PowerPoint;
using Microsoft.Office.Core;

using MITEZA.Utilities;

using FENDALIO.ComWrappers;
using OfficeWrapperEnums = FENDALIO.OfficeWrappers.OfficeWrapperEnums;

namespace FENDALIO.PowerPointWrappers
{
    public class LegendWrapper : ComWrapper<Legend>, FENDALIO.OfficeWrappers.ILegend
    {
        /// <summary>
        /// Asks WrapperPoolsManager for an instance of this type. The as-cast gives null when
        /// nothing suitable comes back, and only then is a new wrapper built. A reused instance has
        /// to be pointed at the new Legend through Initialize before it is returned, or it would
        /// still wrap whatever it held before.
        /// </summary>
        public static LegendWrapper CreateWrapper(Legend wrappedObject)
        {
            LegendWrapper wrapper = WrapperPoolsManager.GetWrapper(typeof(LegendWrapper)) as LegendWrapper;
            if (wrapper != null)
            {
                wrapper.Initialize(wrappedObject);
            }
            else
            {
                wrapper = new LegendWrapper(wrappedObject);
            }

            return wrapper;
        }

        /// <summary>
        /// Private, so outside code has to go through CreateWrapper and its pool lookup.
        /// </summary>
        private LegendWrapper(Legend wrappedObject) : base(wrappedObject)
        {
        }

        public FENDALIO.OfficeWrappers.OfficeWrapperEnums.ExcelLegendPosition Position
        {
            get
            {
                // The cast keeps the numeric value, so each ExcelLegendPosition member must carry
                // the same number as its XlLegendPosition counterpart in both directions.
                return (FENDALIO.OfficeWrappers.OfficeWrapperEnums.ExcelLegendPosition)this.WrappedObject.Position;
            }
            set
            {
                this.WrappedObject.Position = (Microsoft.Office.Core.XlLegendPosition)value;
            }
        }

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

        public double Top
        {
            get
            {
                return this.WrappedObject.Top;
            }
            set
            {
                this.WrappedObject.Top = value;
            }
        }

        public double Height
        {
            get
            {
                return this.WrappedObject.Height;
            }
            set
            {
                this.WrappedObject.Height = value;
            }
        }

        public double Width
        {
            get
            {
                return this.WrappedObject.Width;
            }
            set
            {
                this.WrappedObject.Width = value;
            }
        }

        public bool IncludeInLayout
        {
            get
            {
                return this.WrappedObject.IncludeInLayout;
            }
            set
            {
                this.WrappedObject.IncludeInLayout = value;
            }
        }

        /// <summary>
        /// Takes a zero-based index and adds one for the one-based COM collection, so index 0
        /// returns the first entry. No range check is made here, so an out-of-range index goes
        /// straight to the COM call.
        /// </summary>
        public FENDALIO.OfficeWrappers.ILegendEntry LegendEntrie(int index)
        {
            return LegendEntryWrapper.CreateWrapper((Microsoft.Office.Interop.PowerPoint.LegendEntry)this.WrappedObject.LegendEntries(index + 1));
        }

        public FENDALIO.OfficeWrappers.ILegendEntries LegendEntries
        {
            get
            {
                // Passing Type.Missing for the optional index makes the COM call return the whole
                // entries collection rather than one entry, which is then cast and wrapped.
                return LegendEntriesWrapper.CreateWrapper((Microsoft.Office.Interop.PowerPoint.LegendEntries)this.WrappedObject.LegendEntries(Type.Missing));
            }
        }

        public FENDALIO.OfficeWrappers.IChartFormat Format
        {
            get
            {
                return ChartFormatWrapper.CreateWrapper(this.WrappedObject.Format);
            }
        }

        public FENDALIO.OfficeWrappers.IFill Fill
        {
            get
            {
                // Reaches the fill through the legend's Format object, so it reads the same fill
                // that the Format property exposes.
                return FENDALIO.PowerPointWrappers.FillFormatWrapper.CreateWrapper(this.WrappedObject.Format.Fill);
            }
        }
    }
}
