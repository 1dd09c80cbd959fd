/*
 * Wraps a single Word Footnote COM object, handing out pooled instances through CreateWrapper and
 * exposing the footnote's text as a RangeWrapper.
 */
using FENDALIO.ComWrappers;
using DocWord = Microsoft.Office.Interop.Word;


namespace FENDALIO.WordWrappers
{
   public class FootnoteWrapper : ComWrapper<DocWord.Footnote>
   {
      public static FootnoteWrapper CreateWrapper(DocWord.Footnote wrappedObject)
      {
         var wrapper = WrapperPoolsManager.GetWrapper(typeof(FootnoteWrapper)) as FootnoteWrapper;
         if (wrapper != null)
         {
            wrapper.Initialize(wrappedObject);
         }
         else
         {
            wrapper = new FootnoteWrapper(wrappedObject);
         }

         return wrapper;
      }

      private FootnoteWrapper(DocWord.Footnote wrappedObject)
         : base(wrappedObject)
      {
      }
      /// <summary>
      /// Each read asks Word for the range again and returns a new or pooled RangeWrapper.
      /// </summary>
      public RangeWrapper Range { get { return RangeWrapper.CreateWrapper(this.WrappedObject.Range); } }
   }
}
