using FENDALIO.ComWrappers;
using FENDALIO.OfficeWrappers;
using FENDALIO.WordWrappers;
using System;
using System.Linq;
using System.Runtime.InteropServices;
using Word = Microsoft.Office.Interop.Word;

namespace FENDALIO.WordLinking.DestinationWrappers
{
    /// <summary>
    /// A wrapper around a Microsoft.Office.Interop.Word.Range.  This should be used rather
    /// than using the Word.Range directly to ensure that wrapped objects are disposed and
    /// to make it significantly easier to write testable code.  Obviously not all 
    /// methods/properties of the wrapped object are exposed through the wrapper - just
    /// those methods/properties that have been needed in the past.  If you want/need 
    /// access to additional methods/properties add them to the wrapper, please don't use
    /// the wrapped object directly.
    /// </summary>
    public class DestinationRangeWrapper : RangeWrapper, IDestinationWrapper
    {
        /// <summary>
        /// Create a wrapper around the supplied wrapped word object if the particular wrapped word
        /// object is currently shared between wrappers (i.e. it is being used elsewhere) 
        /// otherwise simply initialize the wrapper with the supplied wrapped object.
        /// 
        /// To understand trees: http://msdn2.microsoft.com/en-us/library/system.runtime.interopservices.marshal.releasecomobject.aspx
        /// To understand this issue with Word:  http://support.microsoft.com/kb/317109
        /// </summary>
        /// <param name="wrappedObject"></param>
        /// <returns></returns>
        public static DestinationRangeWrapper CreateWrapper(Word.Range wrappedObject)
        {
            // A pooled instance is reused when the pool has one; otherwise a new wrapper is built,
            // so callers always get a non-null wrapper.
            var wrapper = WrapperPoolsManager.GetWrapper(typeof(DestinationRangeWrapper)) as DestinationRangeWrapper;
            if (wrapper != null)
            {
                // Pooled wrappers are re-pointed at the new Word range instead of being
                // constructed, so per-instance state must be reset in Initialize.
                wrapper.Initialize(wrappedObject);
            }
            else
            {
                wrapper = new DestinationRangeWrapper(wrappedObject);
            }
            
            return wrapper;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="wrappedObject"></param>
        private DestinationRangeWrapper(Word.Range wrappedObject) : base(wrappedObject)
        {}

        /// <summary>
        /// gets the melmefen id
        /// </summary>
        public string DestinationDisplayId
        {
            // Reads the "MELMEFENId" tag stored on the range; whatever GetTag returns for an absent tag
            // is passed straight through.
            get { return Tags.GetTag("MELMEFENId"); }
        }

        /// <summary>
        /// Returns true if this range is the content range of a text box
        /// </summary>
        public bool IsTextBox
        {
            get
            {
                // Reading PageSetup is used purely as a probe: a text box content range throws a
                // specific COMException here, any other range returns normally.
                try
                {
                    var pageSetup = WrappedObject.PageSetup;
                    // The height is read only to force the COM call; its value is never used.
                    var pageHeight = pageSetup.PageHeight;

                    return false;
                }
                catch(COMException ex)
                {
                    // Only this one HRESULT counts as a text box; any other COM failure yields
                    // false, and non-COM exceptions propagate.
                    return (ex.ErrorCode == -2146823683);
                }
            }
        }

        /// <summary>
        /// Selects the linked text; works around select failing when the matchCase parameter is set to false on a range when the searchString is hosted in a bookmark
        /// </summary>
        /// <param name="linkedText"></param>
        public void Select(string linkedText)
        {
            // get full range to support cases when only a part of the selected string is hosted in a Word bookmark (matchCase is set to false)
            using(RangeWrapper range = WordUtils.GetFullRangeFromBookmarkedRange(this, linkedText))
            {
                // Selects the widened bookmark range, not this range, so a partially bookmarked
                // match is selected in full; the temporary range is disposed afterwards.
                Select(range);
            }
        }

        /// <summary>
        /// Obtains a destination range from the supplied base range the returned destination range
        /// is from the "top level" range by (what could be considered) side effect, which makes this
        /// range usable as a destination (can be used to insert objects into the document)
        /// </summary>
        /// <param name="range"></param>
        /// <returns></returns>
        public static DestinationRangeWrapper GetTopLevelDestinationRangeWrapperFromRangeWrapper(RangeWrapper range)
        {
            // The RCW reference count is raised before wrapping so disposing the new wrapper does
            // not release the COM object still held by the source wrapper.
            return CreateWrapper((Word.Range)ComWrapperHelperFunctions.IncrementRuntimeCallableWrapperReferenceCount(range.GetUnsafeRange()));
        }

        /// <summary>
        /// returns a new wrapper pointing to a new object that copies the original,
        /// does not copy the value of the tags
        /// </summary>
        /// <returns></returns>
        public DestinationRangeWrapper Clone()
        {
            // Both wrappers end up sharing the same underlying Word range, with the RCW count
            // raised so each can be disposed independently.
            return CreateWrapper((Word.Range)ComWrapperHelperFunctions.IncrementRuntimeCallableWrapperReferenceCount(WrappedObject));
        }
    }
}
