/*
 * Wraps one stop of a gradient. Position and Transparency pass straight to COM. The stop's color
 * is exposed through a ColorFormat wrapper, so a change made through that wrapper is a change to
 * the stop's color.
 */
using Microsoft.Office.Core;
using FENDALIO.ComWrappers;

namespace FENDALIO.OfficeWrappers
{
    /// <summary>
    /// 'Here is a wrapper with a simple set of functions
    /// </summary>
    /// 
    #region GradientStopWrapper
    public class GradientStopWrapper : ComWrapper<GradientStop>
    {
        /// <summary>
        /// Pooled factory: reuse an instance from WrapperPoolsManager through Initialize, or
        /// construct a new one.
        /// </summary>
        public static GradientStopWrapper CreateWrapper(GradientStop wrappedObject)
        {
            GradientStopWrapper newInstance = WrapperPoolsManager.GetWrapper(typeof(GradientStopWrapper)) as GradientStopWrapper;
            if (newInstance != null)
            {
                newInstance.Initialize(wrappedObject);
            }
            else
            {
                newInstance = new GradientStopWrapper(wrappedObject);
            }

            return newInstance;
        }

        private GradientStopWrapper(GradientStop wrappedObject) : base(wrappedObject)
        {
        }

        public ColorFormat ColorFormatWrapper
        {
            // Each read creates a new ColorFormat wrapper around the stop's Color object, so a
            // copy stored from one read is separate from the next.
            get { return ColorFormat.CreateWrapper(this.WrappedObject.Color); }
        }

        public float Position
        {
            get { return this.WrappedObject.Position;  }
            set { this.WrappedObject.Position = value; }
        }

        public float Transparency
        {
            get { return this.WrappedObject.Transparency; }
            set { this.WrappedObject.Transparency = value; }
        }
    }

    #endregion
}
