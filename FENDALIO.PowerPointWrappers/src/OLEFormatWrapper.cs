/*
 * Wraps the OLE settings of a PowerPoint object, exposing its programmatic identifier and the
 * underlying automation object, and letting callers activate it. Every member delegates directly
 * to the COM OLEFormat, and CreateWrapper supplies instances through the usual pool-or-construct
 * path.
 */
using System;

namespace FENDALIO.PowerPointWrappers
{
    using Microsoft.Office.Interop.PowerPoint;
    using Microsoft.Office.Core;

    using FENDALIO.ComWrappers;

    public class OLEFormatWrapper : ComWrapper<Microsoft.Office.Interop.PowerPoint.OLEFormat>
    {
        #region Creation
        public static OLEFormatWrapper CreateWrapper(OLEFormat wrappedObject)
        {
            OLEFormatWrapper wrapper = WrapperPoolsManager.GetWrapper(typeof(OLEFormatWrapper)) as OLEFormatWrapper;
            if (wrapper != null)
            {
                wrapper.Initialize(wrappedObject);
            }
            else
            {
                wrapper = new OLEFormatWrapper(wrappedObject);
            }
            return wrapper;
        }

        private OLEFormatWrapper(OLEFormat wrappedObject) : base(wrappedObject)
        {
        }
        #endregion Creation

        #region Public Members
        public string ProgID
        {
            get
            {
                return this.WrappedObject.ProgID;
            }
        }

        /// <summary>
        /// Returned as a plain object with no wrapper around it, so callers work with the raw
        /// automation object themselves.
        /// </summary>
        public object Object
        {
            get
            {
                return this.WrappedObject.Object;
            }
        }

        public void Activate()
        {
            this.WrappedObject.Activate();
        }
        #endregion Public Members
    }
}
