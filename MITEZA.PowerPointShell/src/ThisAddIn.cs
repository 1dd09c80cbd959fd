using System;
using System.Runtime.InteropServices;
using Extensibility;
using FENDALIO.PowerPoint;
using FENDALIO.PowerPointWrappers;
using Microsoft.Office.Tools;
using PowerPointApplication = Microsoft.Office.Interop.PowerPoint.Application;

namespace MITEZA.PowerPointShell
{
    /// <summary>
    /// The add-in PowerPoint loads as "MITEZA.PowerPointShell": on connection it creates the
    /// PowerPoint tools' API, hands it out as the COM add-in's Object (what the UI add-in fetches
    /// through COMAddIns) and starts it over the PowerPoint application and the add-in's task panes;
    /// on disconnection it shuts the API down.
    /// </summary>
    [ComVisible(true)]
    [ProgId("MITEZA.PowerPointShell")]
    [ClassInterface(ClassInterfaceType.None)]
    public class ThisAddIn : IDTExtensibility2
    {
        private PowerPointApi _powerPointApi;

        public PowerPointApplication Application { get; private set; }

        public CustomTaskPaneCollection CustomTaskPanes { get; private set; }

        public void OnConnection(object application, ext_ConnectMode connectMode, object addInInst, ref Array custom)
        {
            Application = (PowerPointApplication)application;
            // The task panes of this add-in open beside PowerPoint's active window unless told otherwise.
            CustomTaskPanes = new CustomTaskPaneCollectionStandIn(() => Application.ActiveWindow);

            _powerPointApi = new PowerPointApi();
            ((Microsoft.Office.Core.COMAddIn)addInInst).Object = RequestComAddInAutomationService();

            _powerPointApi.Startup(ApplicationWrapper.CreateWrapper(Application), CustomTaskPanes);
        }

        public void OnDisconnection(ext_DisconnectMode removeMode, ref Array custom)
        {
            if (_powerPointApi != null)
            {
                _powerPointApi.Shutdown();
            }
        }

        public void OnAddInsUpdate(ref Array custom)
        {
        }

        public void OnStartupComplete(ref Array custom)
        {
        }

        public void OnBeginShutdown(ref Array custom)
        {
        }

        protected object RequestComAddInAutomationService()
        {
            return _powerPointApi;
        }
    }
}
