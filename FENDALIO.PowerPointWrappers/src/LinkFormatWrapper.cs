/*
 * Wraps the link settings of a linked PowerPoint object. It gives read and write access to the
 * full name of the linked source and to the automatic update option. Both properties pass straight
 * through to the COM LinkFormat, and the update option is cast by number between
 * EnumsWrapper.PPTUpdateOption and PpUpdateOption.
 */
using Microsoft.Office.Interop.PowerPoint;

using MITEZA.Utilities;

using FENDALIO.ComWrappers;

namespace FENDALIO.PowerPointWrappers
{
    public class LinkFormatWrapper : ComWrapper<Microsoft.Office.Interop.PowerPoint.LinkFormat>
    {
        #region Creation
        public static LinkFormatWrapper CreateWrapper(LinkFormat wrappedObject)
        {
            LinkFormatWrapper wrapper = WrapperPoolsManager.GetWrapper(typeof(LinkFormatWrapper)) as LinkFormatWrapper;

            if (wrapper != null)
            {
                wrapper.Initialize(wrappedObject);
            }
            else
            {
                wrapper = new LinkFormatWrapper(wrappedObject);
            }

            return wrapper;
        }

        /// <summary>
        /// Protected rather than private, so a derived class can call it. Other code obtains
        /// instances through CreateWrapper.
        /// </summary>
        protected LinkFormatWrapper(LinkFormat wrappedObject) : base(wrappedObject)
        {
        }
        #endregion Creation

        #region Public Members
        public string SourceFullName
        {
            get
            {
                return this.WrappedObject.SourceFullName;
            }
            set
            {
                this.WrappedObject.SourceFullName = value;
            }
        }

        public EnumsWrapper.PPTUpdateOption AutoUpdate
        {
            get
            {
                // Numeric cast both ways, so PPTUpdateOption must keep the same values as
                // PpUpdateOption.
                return (EnumsWrapper.PPTUpdateOption)this.WrappedObject.AutoUpdate;
            }
            set
            {
                this.WrappedObject.AutoUpdate = (Microsoft.Office.Interop.PowerPoint.PpUpdateOption)value;
            }
        }
        #endregion Public Members
    }
}
