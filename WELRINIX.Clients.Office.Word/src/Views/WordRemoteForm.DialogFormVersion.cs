/*
 * Builds the remote dialog form for Word by supplying a Word-specific browser host to the generic
 * RemoteForm.
 */
using WELRINIX.Clients.Office.Common.Remote;
using WELRINIX.Clients.Office.Common.Views;
using WELRINIX.Clients.Office.Word.Models;

namespace WELRINIX.Clients.Office.Word.Views {
   public class WordRemoteForm : RemoteForm<WordModel>  {
      public WordRemoteForm(string hostId, string actionName, string title, WordModel wordModel) : base(hostId, actionName, title, wordModel) {
      }

      protected override BrowserHost CreateBrowserHost(string hostId, string actionName, string title, WordModel model,
         DialogForm dialogForm) {
         // The cast throws InvalidCastException if RemoteHost.Instance is not a CommonRemoteHost,
         // and null is passed as the focus message hook.
         return new WordDialogFormBrowserHost(hostId, actionName, model, ((CommonRemoteHost) RemoteHost.Instance).HostModel, null, dialogForm);
      }
   }
}
