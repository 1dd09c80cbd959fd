/*
 * Wraps a gradient's stop collection as a zero-based, enumerable list of stop wrappers. The
 * indexer shifts to the one-based COM collection, and enumeration is handed to
 * ComWrapperEnumerator over this collection. Insert and Insert2 forward their arguments to COM,
 * with wrapper defaults filling in any omitted values.
 */
using Microsoft.Office.Core;
using System;
using System.Collections;
using System.Collections.Generic;
using FENDALIO.ComWrappers;

namespace FENDALIO.OfficeWrappers
{
    #region GradientStopsWrapper
    public class GradientStopsWrapper : ComWrapper<GradientStops>, IEnumerable<GradientStopWrapper>, IEnumerableComWrapper<GradientStopWrapper>
    {
        /// <summary>
        /// Pooled factory: reuse a wrapper from WrapperPoolsManager through Initialize, or
        /// construct a new one.
        /// </summary>
        public static GradientStopsWrapper CreateWrapper(GradientStops wrappedObject)
        {
            GradientStopsWrapper newInstance = WrapperPoolsManager.GetWrapper(typeof(GradientStopsWrapper)) as GradientStopsWrapper;
            if (newInstance != null)
            {
                newInstance.Initialize(wrappedObject);
            }
            else
            {
                newInstance = new GradientStopsWrapper(wrappedObject);
            }

            return newInstance;
        }

        private GradientStopsWrapper(GradientStops wrappedObject) : base(wrappedObject)
        { }

        #region IEnumerableComWrapper<GradientStopWrapper>

        public int Count
        {
            get { return this.WrappedObject.Count; }
        }

        public GradientStopWrapper this[int index]
        {
            get
            {
                // Adds one for the COM collection: index 0 reads COM stop 1, and the last valid
                // index is Count - 1.
                return GradientStopWrapper.CreateWrapper(this.WrappedObject[index + 1]);
            }
        }
        #endregion

        #region IEnumerable

        public IEnumerator<GradientStopWrapper> GetEnumerator()
        {
            return new ComWrapperEnumerator<GradientStopWrapper>(this);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
        #endregion
    
        public void Delete(int Index = -1)
        {
        }

        /// <summary>
        /// The defaults reach COM as given. Insert(rgb, 0.5f) calls COM Insert(rgb, 0.5f, 0.0f,
        /// -1), and the Index of -1 is not converted.
        /// </summary>
        public void Insert(int RGB, float Position, float Transparency = 0.0f, int Index = -1)
        {
            this.WrappedObject.Insert(RGB, Position, Transparency, Index);
        }

        /// <summary>
        /// Same as Insert, plus a Brightness argument that defaults to 0.0f and is forwarded as the
        /// last argument.
        /// </summary>
        public void Insert2(int RGB, float Position, float Transparency = 0.0f, int Index = -1, float Brightness = 0.0f)
        {
            this.WrappedObject.Insert2(RGB, Position, Transparency, Index, Brightness);
        }

    }
    #endregion
}
