using Microsoft.Office.Core;
using Microsoft.Office.Interop.PowerPoint;
using WELRINIX.Clients.Office.Common.Models;
using WELRINIX.Clients.Office.Common.Views;
using WELRINIX.Clients.Office.PowerPoint.Models;
using System.Runtime.InteropServices;

namespace WELRINIX.Clients.Office.PowerPoint.Views
{
	/// <summary>
	/// Represents interaction with the surface of browser control in a Task Pane (Document or Presentation taskpane)
	/// </summary>
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof(IPowerPointBrowserHost))]
	public class PowerPointTaskPaneBrowserHost : TaskPaneBrowserHost, IPowerPointBrowserHost
	{
		/// <summary>
		/// Gets the PowerPoint model associated withe this host
		/// </summary>
		public IPowerPointModel PowerPointModel { get { return (IPowerPointModel)Model; } }

		/// <summary>
		/// Initializes the new instance of <see cref="PowerPointTaskPaneBrowserHost"/> with the supplied Browser and default client script exposures
		/// </summary>
		/// <param name="id">The id of this host</param>
		/// <param name="actionName">The name of the action</param>
		/// <param name="browser">An instance of the IBrowser</param>
		/// <param name="model">The model instance</param>
		/// <param name="hostModel">The host model</param>
		/// <param name="focusMessageHook">The window message hook to use for hooking focus callback messages fired by in-browser scripts. When <c>null</c>, this value defaults to <see cref="FocusMessageHook.Default"/></param>
		/// <param name="taskPane">The <see cref="CustomTaskPane"/> representing the task pane this host will reside in</param>
		public PowerPointTaskPaneBrowserHost(string id, string actionName, IBrowser browser, PowerPointModel model, HostModel hostModel, FocusMessageHook focusMessageHook, CustomTaskPane taskPane) : base(id, actionName, browser, model, hostModel, focusMessageHook, taskPane) { }

		/// <summary>
		/// Gets the application handle associated with this instance
		/// </summary>
		protected override int ApplicationHwnd
		{
			get
			{
				// Returns 0 when the model's application is not a PowerPoint Application, so
				// callers must treat 0 as no window.
				int hwnd = 0;
				
				Microsoft.Office.Interop.PowerPoint.Application application = null;
				try
				{
					application = PowerPointModel.Application as Microsoft.Office.Interop.PowerPoint.Application;
					if (application != null)
					{
						hwnd = application.HWND;
					}
					
				}
				finally
				{
					// Clears the local reference to the COM application object; the object is not
					// released here.
					application = null;
				}

				return hwnd;
			}
		}
	}
}
