/*
 * Wraps the up bars of a Word chart and gives access to their format and interior through wrappers
 * that are taken from the pool or built new.
 */
using FENDALIO.ComWrappers;
using Microsoft.Office.Interop.Word;

namespace FENDALIO.WordWrappers
{
    public class UpBarsWrapper : ComWrapper<Microsoft.Office.Interop.Word.UpBars>
    {
        /// <summary>
        /// Create or reuse a wrapper for Microsoft.Office.Interop.Word.UpBars object
        /// </summary>
        /// <param name="wrappedObject">Microsoft.Office.Interop.Word.UpBars to initialize the wrapper with</param>
        /// <returns>Instance of a UpBarsWrapper object</returns>
        public static UpBarsWrapper CreateWrapper(Microsoft.Office.Interop.Word.UpBars wrappedObject)
        {
            // A pooled instance is re-initialized with the given COM object instead of
            // constructing another wrapper.
            UpBarsWrapper wrapper = WrapperPoolsManager.GetWrapper(typeof(UpBarsWrapper)) as UpBarsWrapper;
            if (wrapper != null)
            {
                wrapper.Initialize(wrappedObject);
            }
            else
            {
                wrapper = new UpBarsWrapper(wrappedObject);
            }

            return wrapper;
        }

        //--------------------------------------------
        // Constructor
        //--------------------------------------------
        private UpBarsWrapper(Microsoft.Office.Interop.Word.UpBars wrappedObject) : base(wrappedObject)
        {
        }

        public ChartFormatWrapper Format
        {
            // Each read wraps WrappedObject.Format again through ChartFormatWrapper.CreateWrapper.
            get { return ChartFormatWrapper.CreateWrapper(WrappedObject.Format); }
        }

        public InteriorWrapper Interior
        {
            // Follows the same pattern as Format, for the bars' interior.
            get { return InteriorWrapper.CreateWrapper(WrappedObject.Interior); }
        }
    }
}
