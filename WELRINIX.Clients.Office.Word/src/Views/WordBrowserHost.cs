using System.Runtime.Versioning;
using WELRINIX.Clients.Office.Common;
using WELRINIX.Clients.Office.Common.Diagnostics;
using WELRINIX.Clients.Office.Common.Net;
using WELRINIX.Clients.Office.Common.Security;
using WELRINIX.Clients.Office.Common.Utilities;
using WELRINIX.Clients.Office.Common.Views;
using WELRINIX.Clients.Office.Word.Models;
using WELRINIX.Services.Common.Client.Health;

namespace WELRINIX.Clients.Office.Word.Views
{
    /// <summary>
    /// Provides a browser host, dialog, and supporting services for hosting Word documents templates
    /// inside <see cref="Browser" /> instances. This includes handling event subscriptions/unsubscriptions to host the
    /// browser content inside of the Word application task pane container, ensure native dialog interoperability,
    /// and inheritance of Word model behaviors.
    /// </summary>
    /// <seealso cref="WELRINIX.Clients.Office.Common.Views.BrowserHost" />
    public abstract class WordBrowserHost : BrowserHost
    {
        /// <summary>
        /// The Word model is handed to the base as its model; the WordModel property depends on
        /// this to cast Model back.
        /// </summary>
        protected WordBrowserHost(string id, string actionName, IBrowser browser, WordModel wordModel, WELRINIX.Clients.Office.Common.Models.HostModel hostModel, FocusMessageHook focusMessageHook)
            : base(id, actionName, browser, wordModel, hostModel, focusMessageHook)
        {
        }

        #region Properties

        /// <summary>
        /// Gets the <see cref="IWordModel"/> instance in <see cref="OfficeModel"/>.
        /// </summary>
        public IWordModel WordModel
        {
            // This cast throws InvalidCastException if Model is not an IWordModel.
            get { return (IWordModel)Model; }
        }

        #endregion

        #region Disposal

        /// <summary>
        /// Releases all the managed resources.
        /// </summary>
        public override void DisposeManaged()
        {
            // This class adds no resources of its own, so disposal is left entirely to the base
            // class.
            base.DisposeManaged();
        }   
        #endregion
    }
}
