/*
 * Opens Word browser dialogs for the remote host. It passes false to the base form and creates
 * each host as a WordDialogFormBrowserHost. That host gets its host model from the RemoteHost
 * singleton cast to CommonRemoteHost, and a null focus hook.
 */
using WELRINIX.Clients.Office.Common.Remote;
using WELRINIX.Clients.Office.Common.Views;
using WELRINIX.Clients.Office.Word.Models;

namespace WELRINIX.Clients.Office.Word.Views
{
    public class WordRemoteForm : RemoteForm<WordModel>
    {
        public WordRemoteForm(string hostId, string actionName, string title, WordModel wordModel) : base(hostId, actionName, title, wordModel, false)
        {
        }

        protected override BrowserHost CreateBrowserHost(string hostId, string actionName, string title, WordModel model, BrowserForm dialogForm)
        {
            return new WordDialogFormBrowserHost(hostId, actionName, model, ((CommonRemoteHost)RemoteHost.Instance).HostModel, null, dialogForm);
        }
    }
}
