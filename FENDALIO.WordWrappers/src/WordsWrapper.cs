/*
 * Wraps a Word Words collection and exposes each word as a RangeWrapper through an indexer that
 * starts at zero. Instances come from the pool or from the constructor, the same way as the other
 * wrappers. Clone bumps the runtime-callable-wrapper reference count before wrapping the same COM
 * object.
 */
using FENDALIO.ComWrappers;
using FENDALIO.OfficeWrappers;
using Microsoft.Office.Interop.Word;

// ReSharper disable ReferenceEqualsWithValueType
namespace FENDALIO.WordWrappers
{
    public class WordsWrapper : ComWrapper<Words> 
    {
        protected WordsWrapper(Words wrappedObject)
            : base(wrappedObject)
        {
        }

        /// <summary>
        /// Returns the COM object the wrapper holds without touching its reference count, unlike
        /// Clone.
        /// </summary>
        public Words GetUnsafeRange()
        {
            return WrappedObject;
        }
        
        public virtual WordsWrapper Clone()
        {
            return CreateWrapper((Words) ComWrapperHelperFunctions.IncrementRuntimeCallableWrapperReferenceCount(WrappedObject));
        }

        public static WordsWrapper CreateWrapper(Words wrappedObject)
        {
            if ((WrapperPoolsManager.GetWrapper(typeof(WordsWrapper)) is WordsWrapper returnValue))
            {
                returnValue.Initialize(wrappedObject);
            }
            else
            {
                returnValue = new WordsWrapper(wrappedObject);
            }

            return returnValue;
        }
        
        public int Count => WrappedObject.Count;

        /// <summary>
        /// Word collections start at 1, so index 0 reads WrappedObject[1] and valid indexes run
        /// from 0 to Count - 1.
        /// </summary>
        public RangeWrapper this[int index] => RangeWrapper.CreateWrapper(WrappedObject[index + 1]);
    }
}
