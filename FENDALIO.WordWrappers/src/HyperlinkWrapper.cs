/*
 * Wraps a Word Hyperlink COM object, obtained through CreateWrapper's pool. It forwards the link's
 * range, address and display text to Word without holding any value, and offers Delete.
 */
using System;
using System.Windows.Forms;
using FENDALIO.ComWrappers;
using MITEZA.Localization;
using DocWord = Microsoft.Office.Interop.Word;

namespace FENDALIO.WordWrappers
{
   public class HyperlinkWrapper : ComWrapper<DocWord.Hyperlink>
   {
      public static HyperlinkWrapper CreateWrapper(DocWord.Hyperlink wrappedObject)
      {
         var wrapper = WrapperPoolsManager.GetWrapper(typeof(HyperlinkWrapper)) as HyperlinkWrapper;
         if (wrapper != null)
         {
            wrapper.Initialize(wrappedObject);
         }
         else
         {
            wrapper = new HyperlinkWrapper(wrappedObject);
         }

         return wrapper;
      }

      private HyperlinkWrapper(DocWord.Hyperlink wrappedObject)
         : base(wrappedObject)
      {
      }
      /// <summary>
      /// Requested from Word on each read and returned in a new or pooled RangeWrapper.
      /// </summary>
      public RangeWrapper Range { get { return RangeWrapper.CreateWrapper(this.WrappedObject.Range); } }
      public string Address { get { return WrappedObject.Address; } set { this.WrappedObject.Address = value; } }
      /// <summary>
      /// Setting TextToDisplay changes the visible text in the document, while Address changes the
      /// link target.
      /// </summary>
      public string TextToDisplay { get { return WrappedObject.TextToDisplay; } set { this.WrappedObject.TextToDisplay = value; } }

      public void Delete()
      {
         this.WrappedObject.Delete();
      }
   }
}
