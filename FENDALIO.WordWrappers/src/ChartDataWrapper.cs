using FENDALIO.ComWrappers;
using FENDALIO.ExcelWrappers;
using FENDALIO.WindowsHelper;
using Word = Microsoft.Office.Interop.Word;

namespace FENDALIO.WordWrappers
{
    using Excel = Microsoft.Office.Interop.Excel;
    /// <summary>
    /// Class wrapping <see cref="Microsoft.Office.Interop.Word.ChartData"/> interop class.
    /// </summary>
    public class ChartDataWrapper : ComWrapper<Microsoft.Office.Interop.Word.ChartData>
    {
        /// <summary>
        /// Static factory method for <see cref="ChartDataWrapper"/>
        /// </summary>
        /// <param name="wrappedObject"></param>
        /// <returns><see cref="ChartDataWrapper"/> wrapper</returns>
        public static ChartDataWrapper CreateWrapper(Microsoft.Office.Interop.Word.ChartData wrappedObject)
        {
            // The pool may return a recycled wrapper that Initialize rebinds to this chart data.
            var wrapper = WrapperPoolsManager.GetWrapper(typeof(ChartDataWrapper)) as ChartDataWrapper;
            if (wrapper != null)
            {
                wrapper.Initialize(wrappedObject);
            }
            else
            {
                wrapper = new ChartDataWrapper(wrappedObject);
            }

            return wrapper;
        }

        private ChartDataWrapper(Microsoft.Office.Interop.Word.ChartData wrappedObject)
            : base(wrappedObject)
        {
        }

        /// <summary>
        /// Gets workbook object with its data.
        /// Note! This method must be called before any chart operations to avoid COM binding errors
        /// </summary>
        public Workbook WorkBook
        {
            get
            {
                // The scanner takes a snapshot of the running Excel processes, so later it can
                // tell whether opening the workbook started new ones.
                ExcelProcessScanner scanner = new ExcelProcessScanner();
                bool isNewProcessesCreated = false;
                Excel.Workbook excelWorkbook = null;
                try
                {
                    // Activate call in case when number of running Excel processes = 0 and our Office version < 2013.
                    // It operation in Office 2013 and higher create new limited zombie process.
                    // Additional Activate call in case of two processes work in background could break Excel instance
                    // from with original message was send. In such case message will be handled by other instance.
                    if (!OfficeApplicationWindow.IsOffice2013OrHigher && scanner.ProcCount == 0)
                    {
                        this.Activate();
                    }

                    // Reading Workbook can start or attach to an Excel process.
                    excelWorkbook = this.WrappedObject.Workbook as Excel.Workbook;
                }
                catch (System.Runtime.InteropServices.COMException)
                {
                    // After a COM failure the scanner restores the process state, then the data is
                    // activated and the read retried; a second failure is not caught. Any process
                    // started this way is treated as new.
                    scanner.Restore(null);
                    this.Activate();
                    excelWorkbook = this.WrappedObject.Workbook as Excel.Workbook;
                    isNewProcessesCreated = true;
                }

                if (excelWorkbook != null)
                {
                    // Owned by the caller. CloseOnDispose makes disposing it close the workbook
                    // only when this call started Excel: on 2013 or later that comes from the
                    // scanner, on older versions from the retry path.
                    var workBook = Workbook.CreateWrapper(excelWorkbook, false);
                    workBook.CloseOnDispose = OfficeApplicationWindow.IsOffice2013OrHigher ? scanner.IsNewProcessesCreated :
                        isNewProcessesCreated;

                    return workBook;
                }

                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Checks whether a unoccupied Excel process exist (to avoid the Excel data being messed, especially when we wrap it)
        /// </summary>
        public bool CheckWorkbookIsOpened
        {
            get
            {
                // On Office 2013 or later this always reports false without touching Excel.
                if (OfficeApplicationWindow.IsOffice2013OrHigher)
                {
                    return false;
                }

                ExcelProcessScanner scanner = new ExcelProcessScanner();
                Excel.Workbook workbook = null;
                try
                {
                    // With no Excel process running, no workbook can be open, and reading Workbook
                    // here could start one.
                    if (scanner.ProcCount == 0)
                    {
                        return false;
                    }

                    workbook = this.WrappedObject.Workbook as Excel.Workbook;
                }
                catch (System.Runtime.InteropServices.COMException)
                {
                    scanner.Restore(null);
                    return false;
                }
                finally
                {
                    // Only the COM reference is released; the workbook itself stays open.
                    if (workbook != null && System.Runtime.InteropServices.Marshal.IsComObject(workbook))
                    {
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(workbook);
                    }
                }

                // True means the workbook could be read without a COM error while an Excel process
                // was running.
                return true;
            }
        }

        /// <summary>
        /// Acivates chart data.
        /// </summary>
        public void Activate()
        {
            WrappedObject.Activate();
        }
    }
}
