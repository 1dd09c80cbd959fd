using System;
using System.Runtime.InteropServices;
using Extensibility;
using FENDALIO.Word;
using FENDALIO.WordWrappers;
using Microsoft.Office.Tools;

namespace MITEZA.WordShell
{
    // inside the namespace, so MITEZA.Word (the Word tools' settings synchroniser) does not hide it
    using Word = Microsoft.Office.Interop.Word;

    /// <summary>
    /// The add-in Word loads as "MITEZA.WordShell": on connection it creates the Word tools' API,
    /// hands it out as the COM add-in's Object (what the UI add-in fetches through COMAddIns) and
    /// starts it over the Word application and the add-in's task panes; on disconnection it shuts
    /// the API down.
    /// </summary>
    [ComVisible(true)]
    [ProgId("MITEZA.WordShell")]
    [ClassInterface(ClassInterfaceType.None)]
    public class ThisAddIn : IDTExtensibility2
    {
        private WordApi _wordApi;

        public Word.Application Application { get; private set; }

        public CustomTaskPaneCollection CustomTaskPanes { get; private set; }

        public void OnConnection(object application, ext_ConnectMode connectMode, object addInInst, ref Array custom)
        {
            Application = (Word.Application)application;
            // The task panes of this add-in open beside Word's active window unless told otherwise.
            CustomTaskPanes = new CustomTaskPaneCollectionStandIn(() => Application.ActiveWindow);

            _wordApi = new WordApi();
            ((Microsoft.Office.Core.COMAddIn)addInInst).Object = RequestComAddInAutomationService();

            _wordApi.Startup(ApplicationWrapper.CreateWrapper(Application), CustomTaskPanes);
        }

        public void OnDisconnection(ext_DisconnectMode removeMode, ref Array custom)
        {
            if (_wordApi != null)
            {
                _wordApi.Shutdown();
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
            return _wordApi;
        }
    }
}
