/*
 * Wraps a PowerPoint ParagraphFormat COM object so callers can read and set line spacing, bullets
 * and alignment through properties. The constructor is private, so instances come from
 * CreateWrapper, which takes one from the wrapper pool or else builds a new one. Every property
 * reads or writes the wrapped object on each access, so nothing is cached between calls.
 */
using Microsoft.Office.Interop.PowerPoint;
using Microsoft.Office.Core;

using MITEZA.Utilities;

using FENDALIO.ComWrappers;
using OfficeWrapperEnums = FENDALIO.OfficeWrappers.OfficeWrapperEnums;

namespace FENDALIO.PowerPointWrappers
{
    /// <summary>
    /// Wraps paragraph formatting: line spacing, bullets and alignment.
    /// </summary>
    public class ParagraphFormatWrapper : ComWrapper<Microsoft.Office.Interop.PowerPoint.ParagraphFormat>
    {
        #region Construction and Release
        public static ParagraphFormatWrapper CreateWrapper(ParagraphFormat wrappedObject)
        {
            // The as cast yields null both when the pool has nothing free and when it returns
            // another type; either case falls through to the constructor.
            ParagraphFormatWrapper wrapper = WrapperPoolsManager.GetWrapper(typeof(ParagraphFormatWrapper)) as ParagraphFormatWrapper;
            if (wrapper != null)
            {
                // The pooled instance is handed the new ParagraphFormat before it is returned.
                wrapper.Initialize(wrappedObject);
            }
            else
            {
                wrapper = new ParagraphFormatWrapper(wrappedObject);
            }

            return wrapper;
        }

        private ParagraphFormatWrapper(ParagraphFormat wrappedObject) : base(wrappedObject)
        {
        }
        #endregion Construction and Release

        #region Public Members
        /// <summary>
        /// Decides how SpaceWithin is read, as a line count or as points.
        /// </summary>
        public FENDALIO.OfficeWrappers.OfficeWrapperEnums.TriState LineRuleWithin
        {
            get
            {
                // The COM tri-state is cast by number to the shared TriState, so both enums must
                // keep the same numbering.
                return (FENDALIO.OfficeWrappers.OfficeWrapperEnums.TriState)this.WrappedObject.LineRuleWithin;
            }
            set
            {
                this.WrappedObject.LineRuleWithin = (Microsoft.Office.Core.MsoTriState)value;
            }
        }

        public float SpaceWithin
        {
            get
            {
                return this.WrappedObject.SpaceWithin;
            }
            set
            {
                // No conversion is done here; the float goes straight to COM.
                this.WrappedObject.SpaceWithin = value;
            }
        }
        /// <summary>
        /// Each read wraps the current bullet format afresh.
        /// </summary>
        public BulletFormatWrapper Bullet
        {
            get
            {
                return BulletFormatWrapper.CreateWrapper(this.WrappedObject.Bullet);
            }
        }

        /// <summary>
        /// Uses the program's own alignment enum directly rather than a wrapper enum.
        /// </summary>
        public PpParagraphAlignment ParagraphAlignment
        {
            get
            {
                return this.WrappedObject.Alignment;
            }

            set
            {
                this.WrappedObject.Alignment = value;
            }
        }
        #endregion Public Members
    }
}
