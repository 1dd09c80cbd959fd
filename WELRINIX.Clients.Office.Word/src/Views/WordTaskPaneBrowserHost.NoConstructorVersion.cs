/*
 * Exposes a Word task pane browser host to COM through IWordBrowserHost, with a typed view of its
 * model.
 */
using System.Runtime.InteropServices;
using WELRINIX.Clients.Office.Common.Models.Actions;
using WELRINIX.Clients.Office.Common.Views;
using WELRINIX.Clients.Office.Word.Models;

namespace WELRINIX.Clients.Office.Word.Views {
   [ComDefaultInterface(typeof(IWordBrowserHost))]
   [ComVisible(true)]
   [ClassInterface(ClassInterfaceType.None)]
   public class WordTaskPaneBrowserHost : TaskPaneBrowserHost, IWordBrowserHost {
      /// <summary>
      /// The base Model is cast on each read, which throws if it does not implement IWordModel.
      /// </summary>
      public IWordModel WordModel { get { return (IWordModel)Model; } }

      protected override int ApplicationHwnd {
         get {
            return 0;
         }
      }
   }
}
