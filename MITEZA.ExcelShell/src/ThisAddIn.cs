using System;
using System.Runtime.InteropServices;
using Extensibility;
using Microsoft.Office.Tools;

namespace MITEZA.ExcelShell
{
    // inside the namespace, so FENDALIO.Excel (the Excel tools' API) does not hide it
    using Excel = Microsoft.Office.Interop.Excel;
    using ExcelApi = FENDALIO.Excel.ExcelApi;
    using ExcelApplication = FENDALIO.ExcelWrappers.Application;

    /// <summary>
    /// The add-in Excel loads as "MITEZA.ExcelShell": on connection it creates the Excel tools' API,
    /// hands it out as the COM add-in's Object (what the UI add-in fetches through COMAddIns) and
    /// starts it over the Excel application and the add-in's task panes; on disconnection it tells
    /// the API whether Excel is closing and shuts it down.
    /// </summary>
    [ComVisible(true)]
    [ProgId("MITEZA.ExcelShell")]
    [ClassInterface(ClassInterfaceType.None)]
    public class ThisAddIn : IDTExtensibility2
    {
        private ExcelApi _excelApi;

        public Excel.Application Application { get; private set; }

        public CustomTaskPaneCollection CustomTaskPanes { get; private set; }

        public void OnConnection(object application, ext_ConnectMode connectMode, object addInInst, ref Array custom)
        {
            Application = (Excel.Application)application;
            // The task panes of this add-in open beside Excel's active window unless told otherwise.
            CustomTaskPanes = new CustomTaskPaneCollectionStandIn(() => Application.ActiveWindow);

            _excelApi = new ExcelApi();
            ((Microsoft.Office.Core.COMAddIn)addInInst).Object = RequestComAddInAutomationService();

            _excelApi.Startup(ExcelApplication.CreateWrapper(Application), CustomTaskPanes);
        }

        public void OnDisconnection(ext_DisconnectMode removeMode, ref Array custom)
        {
            if (_excelApi != null)
            {
                // Excel closing is told apart from the user unloading the add-in.
                _excelApi.isExcelClosing = removeMode == ext_DisconnectMode.ext_dm_HostShutdown;
                _excelApi.Shutdown();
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
            return _excelApi;
        }
    }
}
