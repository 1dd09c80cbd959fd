/*
 * Wraps the high-low lines of a Word chart, obtained through CreateWrapper's pool, and exposes
 * only their formatting as further wrappers.
 */
using FENDALIO.ComWrappers;
using DocWord = Microsoft.Office.Interop.Word;
using MITEZA.Utilities;

namespace FENDALIO.WordWrappers
{
   public class HiLoLinesWrapper : ComWrapper<DocWord.HiLoLines>
   {
      public static HiLoLinesWrapper CreateWrapper(DocWord.HiLoLines wrappedObject)
      {
         var wrapper = WrapperPoolsManager.GetWrapper(typeof(HiLoLinesWrapper)) as HiLoLinesWrapper;
         if (wrapper != null)
         {
            wrapper.Initialize(wrappedObject);
         }
         else
         {
            wrapper = new HiLoLinesWrapper(wrappedObject);
         }

         return wrapper;
      }

      private HiLoLinesWrapper(DocWord.HiLoLines wrappedObject)
         : base(wrappedObject)
      {
      }


      #region Formatting
      /// <summary>
      /// Format and Border each wrap Word's current object anew on every read, so repeated reads do
      /// not share one wrapper instance.
      /// </summary>
      public ChartFormatWrapper Format { get { return ChartFormatWrapper.CreateWrapper(this.WrappedObject.Format); } }
      public ChartBorderWrapper Border { get { return ChartBorderWrapper.CreateWrapper(this.WrappedObject.Border); } }
      #endregion


   }
}
