using System;
using WELRINIX.Clients.Office.Common.Models;
using WELRINIX.Clients.Office.Common.Remote;
using WELRINIX.Clients.Office.Common.WebView2;

namespace WELRINIX.Clients.Office.Common.Views
{
    /// <summary>
    /// Wrapper for a dialog window that can share javascript and DOM events as RemoteForm. 
    /// The window can host any content it wants to - Webview2, webbrowser control
    /// </summary>
    public abstract class RemoteForm<T> : RemoteObject, IRemoteForm where T : OfficeModel
    {
        /// <summary>
        /// Raised when the underlying dialog form closes; subscribers in an unloaded remoting
        /// AppDomain are ignored.
        /// </summary>
        public event EventHandler FormClosed;
        
        /// <summary>
        /// Returns the remote host for this remote object
        /// </summary>
        public RemoteHost Host => RemoteHost.Instance;

        /// <summary>
        /// Returns the browser host that hosts the content of the window
        /// </summary>
        public BrowserHost BrowserHost => browserHost;

        private readonly BrowserForm dialogForm;
        private readonly BrowserHost browserHost;
        public string Id { get; private set; }

        protected abstract BrowserHost CreateBrowserHost(string hostId, string actionName, string title, T model, BrowserForm dialogForm);
        
        /// <summary>
        /// The dialog is created first because CreateBrowserHost needs it. The browser is
        /// initialized with the model only after the host exists. The WebView2 environment is keyed
        /// by hostId, or by actionName when hostId is null.
        /// </summary>
        protected RemoteForm(string hostId, string actionName, string title, T model, bool useWebview2 = false) : base(true)
        {

            if (useWebview2)
            {
                // Remote debugging is read from the model's config metadata, so enabling it needs
                // no code change.
                var enableDebugging = model.MetadataManager.GetObject<bool>(Models.Metadata.MetadataType.Config, "enableRemoteDebugging");
                var dialogFormTask = MIWebView2EnvironmentFactory.Create(hostId ?? actionName, model.OfficeAppName);
                dialogForm = new DialogFormChromium(dialogFormTask, title, enableDebugging);
            }
            else
            {
                dialogForm = new DialogForm(title);
            }

            // An override of CreateBrowserHost runs before the derived constructor body, so it
            // must not rely on derived fields.
            browserHost = CreateBrowserHost(hostId, actionName, title, model, dialogForm);
            dialogForm.FormClosed += (o, e) => OnFormClosed();
            
            var browser = this.browserHost.Browser;
            // The browser supplied by the host must implement IBrowserInit, or this cast throws.
            var browserInit = (IBrowserInit)browser;
            browserInit.Initialize(model);
        }
        
        protected virtual void OnFormClosed()
        {
            if (FormClosed != null)
            {
                try
                {
                    FormClosed(this, EventArgs.Empty);
                }
                catch (System.Runtime.Remoting.RemotingException)
                {
                    // This happens when event subscribers belonged to a Remoting AppDomain that has been unloaded.
                }
            }
        }

        public override void DisposeManaged()
        {
            BrowserHost?.DisposeManaged();
            base.DisposeManaged();
        }
    }
}
