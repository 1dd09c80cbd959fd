/*
 * Hosts a browser in a Word custom task pane, with all behavior taken from TaskPaneBrowserHost.
 * WordModel exposes the base Model as IWordModel; the cast throws InvalidCastException if Model
 * does not implement it. ApplicationHwnd is fixed at 0.
 */
using WELRINIX.Clients.Office.Common.Models;
using WELRINIX.Clients.Office.Common.Views;
using WELRINIX.Clients.Office.Word.Models;
using System.Runtime.InteropServices;

namespace WELRINIX.Clients.Office.Word.Views
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IWordBrowserHost))]
    public class WordTaskPaneBrowserHost : TaskPaneBrowserHost, IWordBrowserHost
    {
        public IWordModel WordModel => (IWordModel)Model;

        public WordTaskPaneBrowserHost(string id, string actionName, IBrowser browser, WordModel model, 
            HostModel hostModel, FocusMessageHook focusMessageHook, Microsoft.Office.Core.CustomTaskPane taskPane)
            : base(id, actionName, browser, model, hostModel, focusMessageHook, taskPane)
        {
        }

        protected override int ApplicationHwnd => 0;
    }
}
