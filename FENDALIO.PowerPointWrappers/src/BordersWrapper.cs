/*
 * Wraps a PowerPoint border collection in a pooled wrapper. CreateWrapper reuses a free pooled
 * instance, pointing it at the new object, or builds a new one. The indexer turns a border side
 * from the wrapper enum into a line-format wrapper.
 */
using FENDALIO.ComWrappers;
using FENDALIO.OfficeWrappers.OfficeWrapperEnums;
using FENDALIO.OfficeWrappers;
using Microsoft.Office.Interop.PowerPoint;

namespace FENDALIO.PowerPointWrappers
{
    public class BordersWrapper : ComWrapper<Borders>
    {
        #region Constructor

        public static BordersWrapper CreateWrapper(Borders wrappedObject)
        {
            // The "as" cast yields null when the pool has no free instance, which sends control to
            // the constructor branch.
            BordersWrapper wrap = WrapperPoolsManager.GetWrapper(typeof(BordersWrapper)) as BordersWrapper;
            if (null == wrap)
            {
                wrap = new BordersWrapper(wrappedObject);
            }
            else
            {
                wrap.Initialize(wrappedObject);
            }
            return wrap;
        }
        private BordersWrapper(Borders wrappedObject)
            : base(wrappedObject)
        {
        }
        #endregion Constructor
        #region Props

        /// <summary>
        /// Read from COM on each access and never cached.
        /// </summary>
        public int Count
        {
            get
            {
                return WrappedObject.Count;
            }
        }
        
        /// <summary>
        /// Returns a new line-format wrapper for the chosen border side; the caller must dispose
        /// it.
        /// </summary>
        public LineFormatWrapper this[OfficeWrappers.OfficeWrapperEnums.PpBorderType BorderType]
        {
            get
            {
                // The side is cast between the two PpBorderType enums by numeric value, so both
                // must share the same numbering.
                return LineFormatWrapper.CreateWrapper(WrappedObject[(Microsoft.Office.Interop.PowerPoint.PpBorderType)BorderType]);
            }
        }
        #endregion Props
    }
}
