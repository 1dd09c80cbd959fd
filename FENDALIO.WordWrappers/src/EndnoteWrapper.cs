/*
 * Wraps a single Word Endnote and exposes its text through a RangeWrapper. The wrapper is obtained
 * through CreateWrapper, which re-initializes a pooled instance when one exists and otherwise
 * constructs a new one.
 */
using FENDALIO.ComWrappers;
using Microsoft.Office.Interop.Word;

namespace FENDALIO.WordWrappers
{
    public class EndnoteWrapper : ComWrapper<Endnote>
    {
        #region Static members

        /// <summary>
        /// Gets the new EndnoteWrapper instance.
        /// </summary>
        /// <param name="wrappedObject">Wrapped Object.</param>
        /// <returns>New EndnoteWrapper instance.</returns>
        public static EndnoteWrapper CreateWrapper(Endnote wrappedObject)
        {
            if (WrapperPoolsManager.GetWrapper(typeof(EndnoteWrapper)) is EndnoteWrapper wrapper)
            {
                wrapper.Initialize(wrappedObject);
            }
            else
            {
                wrapper = new EndnoteWrapper(wrappedObject);
            }

            return wrapper;
        }

        #endregion

        #region Constructors

        private EndnoteWrapper(Endnote wrappedObject)
            : base(wrappedObject)
        {
        }

        #endregion

        /// <summary>
        /// Each read creates a new RangeWrapper over the endnote's range, so repeated reads give
        /// separate wrappers.
        /// </summary>
        public RangeWrapper Range => RangeWrapper.CreateWrapper(WrappedObject.Range);
    }
}
