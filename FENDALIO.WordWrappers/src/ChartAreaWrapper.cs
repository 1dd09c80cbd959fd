/*
 * Presents a Word chart area through the IChartArea interface: its name, its format, and its
 * position and size. Every property reads or writes the wrapped COM object on each access and
 * nothing is cached; ChartWrapper reads its Name through this class.
 */
using FENDALIO.ComWrappers;
using FENDALIO.OfficeWrappers;
using FENDALIO.OfficeWrappers.OfficeWrapperEnums;
using System;
using Word = Microsoft.Office.Interop.Word;

namespace FENDALIO.WordWrappers
{
    /// <summary>
    /// Wrap Word.ChartArea interop class
    /// </summary>
    public class ChartAreaWrapper : ComWrapper<Microsoft.Office.Interop.Word.ChartArea>, IChartArea, IDisposable
    {

        /// <summary>
        /// Create <see cref="ChartAreaWrapper"/>
        /// </summary>
        /// <param name="wrappedObject"></param>
        /// <returns><see cref="ChartAreaWrapper"/> wrapper</returns>
        public static ChartAreaWrapper CreateWrapper(Microsoft.Office.Interop.Word.ChartArea wrappedObject)
        {
            // GetWrapper may hand back a pooled instance; the as cast yields null when nothing is
            // returned or the object is of another type, which sends control to the constructor
            // instead.
            var wrapper = WrapperPoolsManager.GetWrapper(typeof(ChartAreaWrapper)) as ChartAreaWrapper;

            if (wrapper != null)
            {
                // A reused instance is rebound to the new COM object rather than a new wrapper
                // being allocated.
                wrapper.Initialize(wrappedObject);
            }
            else
            {
                wrapper = new ChartAreaWrapper(wrappedObject);
            }

            return wrapper;
        }

        private ChartAreaWrapper(Microsoft.Office.Interop.Word.ChartArea wrappedObject)
            : base(wrappedObject)
        {
        }

        /// <inheritdoc/>
        public string Name
        {
            get { return this.WrappedObject.Name; }
        }

        /// <inheritdoc/>
        public IChartFormat Format
        {
            // Each read builds a separate format wrapper around the COM Format object.
            get { return ChartFormatWrapper.CreateWrapper(this.WrappedObject.Format); }
        }

        /// <inheritdoc/>
        public double Height
        {
            get
            {
                return this.WrappedObject.Height;
            }
            set
            {
                // Values go to COM with no range check here; the Left, Top and Width setters
                // behave the same way.
                this.WrappedObject.Height = value;
            }
        }

        /// <inheritdoc/>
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

        /// <inheritdoc/>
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

        /// <inheritdoc/>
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

    }
}
