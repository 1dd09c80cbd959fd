/*
 * Wraps one entry of a Word chart legend for ILegendEntry, obtained through CreateWrapper's pool.
 * It exposes the entry's font and format as interface-typed wrappers and offers Delete.
 */
using FENDALIO.ComWrappers;
using DocWord = Microsoft.Office.Interop.Word;
using MITEZA.Utilities;
using FENDALIO.OfficeWrappers;

namespace FENDALIO.WordWrappers
{
   public class LegendEntryWrapper : ComWrapper<DocWord.LegendEntry>, ILegendEntry
   {
      public static LegendEntryWrapper CreateWrapper(DocWord.LegendEntry wrappedObject)
      {
         var wrapper = WrapperPoolsManager.GetWrapper(typeof(LegendEntryWrapper)) as LegendEntryWrapper;
         if (wrapper != null)
         {
            wrapper.Initialize(wrappedObject);
         }
         else
         {
            wrapper = new LegendEntryWrapper(wrappedObject);
         }

         return wrapper;
      }

      private LegendEntryWrapper(DocWord.LegendEntry wrappedObject)
         : base(wrappedObject)
      {
      }
      /// <summary>
      /// Removes this entry from the legend in Word.
      /// </summary>
      public void Delete()
      {
         this.WrappedObject.Delete();
      }
      /// <summary>
      /// Each read wraps Word's current Font in a new or pooled ChartFontWrapper, returned as
      /// IFont.
      /// </summary>
      public IFont Font
      {
         get
         {
            return ChartFontWrapper.CreateWrapper(this.WrappedObject.Font);
         }
      }
      public  IChartFormat Format
      {
         get
         {
            return ChartFormatWrapper.CreateWrapper(this.WrappedObject.Format);
         }
      }
   }
}
