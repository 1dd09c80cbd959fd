/*
 * Wraps a Word chart's LegendEntries collection for ILegendEntries, handing out pooled instances
 * through CreateWrapper and exposing only the entry count.
 */
using FENDALIO.ComWrappers;
using DocWord = Microsoft.Office.Interop.Word;
using FENDALIO.OfficeWrappers;

namespace FENDALIO.WordWrappers
{
   public class LegendEntriesWrapper : ComWrapper<DocWord.LegendEntries>, ILegendEntries
   {
      public static LegendEntriesWrapper CreateWrapper(DocWord.LegendEntries wrappedObject)
      {
         var wrapper = WrapperPoolsManager.GetWrapper(typeof(LegendEntriesWrapper)) as LegendEntriesWrapper;
         if (wrapper != null)
         {
            wrapper.Initialize(wrappedObject);
         }
         else
         {
            wrapper = new LegendEntriesWrapper(wrappedObject);
         }

         return wrapper;
      }

      private LegendEntriesWrapper(DocWord.LegendEntries wrappedObject)
         : base(wrappedObject)
      {
      }
      /// <summary>
      /// Read from Word on each access and returned as long.
      /// </summary>
      public long Count { get { return WrappedObject.Count; } }
   }
}
