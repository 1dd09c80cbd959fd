using WELRINIX.Clients.Office.Common.Remote;
using WELRINIX.Clients.Office.Common.Views;
using WELRINIX.Clients.Office.PowerPoint.Models;
using System.Windows.Forms;

namespace WELRINIX.Clients.Office.PowerPoint.Views
{
	/// <summary>
	/// Represents a form whose sole purpose is to display remote content in a browser
	/// </summary>
	public class PowerPointRemoteForm : RemoteForm<PowerPointModel>
	{
		/// <summary>
		/// Initializes an instance of this class
		/// </summary>
		/// <param name="hostId">The ID of the client addin</param>
		/// <param name="actionName">The name of the action which owns this form</param>
		/// <param name="title">The value which will be used to set the form's title header text</param>
		/// <param name="powerPointModel">The <see cref="PowerPointModel"/> representing the PowerPoint application host</param>
		public PowerPointRemoteForm(string hostId, string actionName, string title, PowerPointModel powerPointModel) : base(hostId, actionName, title, powerPointModel, false) { }
		
		/// <summary>
		/// Creates the <see cref="BrowserHost"/> which will host the browser control this form will use.
		/// </summary>
		/// <param name="hostId">The id of this host</param>
		/// <param name="actionName">The name of the action for the form which will be hosted as a dialog form in the browser</param>
		/// <param name="title">The value to use as the Form's title header</param>
		/// <param name="model">The model instance associated with the browser host</param>
		/// <param name="dialogForm">The <see cref="BrowserForm"/> representing the dialog form to use for hosting of the browser control. This dialog form is just used as a standardized container of which all efforts will be made to hide it!</param>
		/// <returns>The <see cref="BrowserHost"/> instance which will be used as the host adapter for a browser hosted by this form</returns>
		protected override BrowserHost CreateBrowserHost(string hostId, string actionName, string title, PowerPointModel model, BrowserForm dialogForm) => new PowerPointDialogFormBrowserHost(hostId, actionName, model, ((CommonRemoteHost)RemoteHost.Instance).HostModel, null, dialogForm);
	}
}
