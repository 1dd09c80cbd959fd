using FENDALIO.ComWrappers;
using Microsoft.Office.Interop.PowerPoint;
using FENDALIO.ExcelWrappers;
using Constants = Microsoft.Office.Interop.Excel.Constants;
using FENDALIO.WindowsHelper;

namespace FENDALIO.PowerPointWrappers
{
    /// <summary>
    /// Wrapper class for ChartData object of PowerPoint
    /// </summary>
    public class ChartDataWrapper : ComWrapper<ChartData>
    {

        #region Constructors

        /// <summary>
        /// Pooled factory; callers own the returned wrapper.
        /// </summary>
        public static ChartDataWrapper CreateWrapper(ChartData wrappedObject)
        {
            if (WrapperPoolsManager.GetWrapper(typeof(ChartDataWrapper)) is ChartDataWrapper wrapper)
            {
                wrapper.Initialize(wrappedObject);
            }
            else
            {
                wrapper = new ChartDataWrapper(wrappedObject);
            }
            return wrapper;
        }

        private ChartDataWrapper(ChartData wrappedObject)
            : base(wrappedObject)
        {
        }

        #endregion

        #region Properties

        public Workbook Workbook
        {
            get
            {
                // Snapshot of running Excel processes, taken before the workbook is touched, so
                // new processes can be detected afterwards.
                ExcelProcessScanner excelScanner = new ExcelProcessScanner();
                bool activatedOnRetry = false;
                Microsoft.Office.Interop.Excel.Workbook workbook = null;
                try
                {
                    if(!OfficeApplicationWindow.IsOffice2013OrHigher)
                    {
                        // in case of Office 2010 and lower on Windows 8 workbook should be opened in other way
                        if(excelScanner.ProcCount == 0)
                            Activate();
                    }

                    // Accessing Workbook can start Excel; it may throw COMException when the data
                    // is not yet activated.
                    workbook = WrappedObject.Workbook as Microsoft.Office.Interop.Excel.Workbook;
                }
                catch(System.Runtime.InteropServices.COMException)
                {
                    // On failure, restores Excel processes to the snapshot state, then activates
                    // and retries once; a second failure propagates.
                    excelScanner.Restore(null);
                    Activate();
                    workbook = WrappedObject.Workbook as Microsoft.Office.Interop.Excel.Workbook;
                    activatedOnRetry = true;
                }

                if (workbook != null)
                {
                    Workbook wrapper = Workbook.CreateWrapper(workbook, false);

                    // Close the workbook on dispose only when this call caused Excel to start: on
                    // 2013 or higher judged by new processes, otherwise by whether the retry path
                    // ran.
                    if (OfficeApplicationWindow.IsOffice2013OrHigher)
                        wrapper.CloseOnDispose = excelScanner.IsNewProcessesCreated;
                    else
                        wrapper.CloseOnDispose = activatedOnRetry;
                    
                    return wrapper;
                }

                // Null when the chart data yields no Excel workbook.
                return null;
            }
        }

        /// <summary>
        ///  Indicates wheither workbook associated with current ChartData is open
        /// </summary>
        public bool CheckWorkbookIsOpened
        {
            get
            {
                // in case of Office 2013 and greater we can open workbook in the same application instance
                if (OfficeApplicationWindow.IsOffice2013OrHigher) return false;

                // in case of Office 2010 and lower on Windows 8 one of the way to check wheither this workbook is open is to
                // try to get Excel proceses count
                ExcelProcessScanner excelScanner = new ExcelProcessScanner();
                Microsoft.Office.Interop.Excel.Workbook workbook = null;
                try
                {
                    // No Excel process means the workbook cannot be open.
                    if (excelScanner.ProcCount == 0) return false;

                    workbook = WrappedObject.Workbook as Microsoft.Office.Interop.Excel.Workbook;
                }
                catch (System.Runtime.InteropServices.COMException)
                {
                    // A failed read counts as not open, after restoring the process state.
                    excelScanner.Restore(null);
                    return false;
                }
                finally
                {
                    // The workbook is only probed, so the COM reference is released at once.
                    if (workbook != null && System.Runtime.InteropServices.Marshal.IsComObject(workbook))
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(workbook);
                }
                return true;
            }
        }

        #endregion

        #region Methods

        public void Activate()
        {
            WrappedObject.Activate();
        }
        #endregion
    }
}
