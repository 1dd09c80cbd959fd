/*
 * Wraps Word's StoryRanges collection so that a story can be looked up by WordEnums story type and
 * returned as a RangeWrapper. CreateWrapper reuses a pooled instance from WrapperPoolsManager when
 * one is available and re-initializes it with the new COM object; otherwise it constructs one.
 */
using FENDALIO.ComWrappers;
using Word= Microsoft.Office.Interop.Word;
using System.Runtime.InteropServices;

namespace FENDALIO.WordWrappers
{
    public class StoryRangesWrapper : ComWrapper<Word.StoryRanges>
    {
        public static StoryRangesWrapper CreateWrapper(Word.StoryRanges wrappedObject)
        {
            var wrapper = WrapperPoolsManager.GetWrapper(typeof(StoryRangesWrapper)) as StoryRangesWrapper;
            if (wrapper != null)
                wrapper.Initialize(wrappedObject);
            else
                wrapper = new StoryRangesWrapper(wrappedObject);
            return wrapper;
        }

        private StoryRangesWrapper(Word.StoryRanges wrappedObject)
            : base(wrappedObject)
        {
        }

        public RangeWrapper this[WordEnums.WordStoryType index]
        {
            get
            {
                try
                {
                    return RangeWrapper.CreateWrapper(WrappedObject[(Microsoft.Office.Interop.Word.WdStoryType)index]);
                }
                catch (COMException cex)
                {
                    // This specific error code, together with that message text, is treated as an
                    // absent story and returns null; every other COM error is rethrown.
                    if (cex.ErrorCode == -2146822347 && cex.Message.Contains("The requested member of the collection does not exist"))
                        return null;

                    throw;
                }
            }
        }

        public int Count => WrappedObject.Count;
    }
}
