using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.IO;
using FENDALIO.Logging;
using FENDALIO.PlatformInvoke;

namespace FENDALIO.OfficeAutomation
{
    using Excel = Microsoft.Office.Interop.Excel;

    /// <summary>
    /// Turns off user input on every interactive Excel instance that has a workbook open, and
    /// restores it in Dispose. Use it in a using block so that input always comes back.
    /// </summary>
    public class ExcelInteractionLock : IDisposable
    {
        private bool _performLocking = false;
        /// <summary>
        /// Keyed by main window handle, so each Excel process is locked once even when it has
        /// several workbooks open.
        /// </summary>
        private Dictionary<int, Excel.Application> _activeApplicationCache = new Dictionary<int, Excel.Application>();
        private static List<string> _excelFileExtensions = new List<string> { ".xlsx", ".xlsm", ".xls", };

        public ExcelInteractionLock(bool performLocking)
        {
            _performLocking = performLocking;

            if (_performLocking)
            {
                BuildActiveExcelApplicationCache();
                try
                {
                    LockActiveApplications();
                }
                catch
                {
                    Dispose();
                    throw;
                }
            }
        }

        private void BuildActiveExcelApplicationCache()
        {
            // Obtain a pointer to the OS's table of all ROT eligible objects
            var result = Ole32.GetRunningObjectTable(out IRunningObjectTable table);

            // If the result of the API call to get the ROT was successful
            if (result == 0)
            {
                // Get the class ID of the file monikers under which open workbooks are registered
                var excelCLSID = new Guid("00000303-0000-0000-c000-000000000046");

                // Allocate memory to store the results of the COM object IDs describing active Excel instances
                var numFetched = IntPtr.Zero;
                IEnumMoniker enumMoniker;
                var monikers = new IMoniker[1];
                IBindCtx bindCtx = null;

                // Obtain a special collection to allow for easier lookup of the ROT objects
                table.EnumRunning(out enumMoniker);

                // Reset the returned enumeration to ensure it is at the begining
                enumMoniker.Reset();

                // Enumerate all objects in the same scan
                while (enumMoniker.Next(1, monikers, numFetched) == 0)
                {
                    try
                    {
                        string fileName;
                        var CLSID = new Guid();

                        // Obtain the CLSID of the moniker
                        monikers[0].GetClassID(out CLSID);

                        // Only file monikers can point to an open workbook
                        if (CLSID == excelCLSID)
                        {
                            Excel.Workbook wb = null;
                            Excel.Application xl = null;

                            // Get the Excel appliation pointer
                            Ole32.CreateBindCtx(0, ref bindCtx);
                            monikers[0].GetDisplayName(bindCtx, null, out fileName);

                            string testFileExtension = Path.GetExtension(fileName);
                            // The match ignores case; ".xlsb" and names without an extension are
                            // skipped.
                            if (_excelFileExtensions.Exists(ext => String.Equals(ext, testFileExtension, StringComparison.OrdinalIgnoreCase)))
                            {
                                try
                                {
                                    // Binding by path returns the workbook already open in the
                                    // running instance. The workbook reference is released in the
                                    // finally block, but the application reference is kept for
                                    // unlocking later.
                                    wb = (Excel.Workbook)Marshal.BindToMoniker(fileName);
                                    xl = wb.Application;

                                    // Only add a cache entry for interactive workbooks, and only those not previously added
                                    if (xl.Interactive && !_activeApplicationCache.ContainsKey(xl.Hwnd))
                                    {
                                        _activeApplicationCache.Add(xl.Hwnd, xl);
                                    }
                                }
                                finally
                                {
                                    // Release our reference to the COM object
                                    if (wb != null)
                                    {
                                        Marshal.ReleaseComObject(wb);
                                        wb = null;
                                    }
                                }
                            }

                        }
                    }
                    catch (NotImplementedException) { }
                }
            }
        }
        private void LockActiveApplications()
        {
            foreach (var app in _activeApplicationCache.Values)
            {
                // Lock all of the active Excel instances from being Interactive, ensures that the findAndOpen command are the only instances interacting with Excel.exe
                try
                {
                    if (app.ActiveWindow == null)
                    {
                        app.Interactive = false;
                    }
                    else if (app.ActiveWindow.SelectedSheets.Count > 1)
                    {
                        throw new ExcelGroupedSheetsException(app.Caption);
                    }
                    else
                    {
                        app.Interactive = false;
                    }
                }
                catch (ExcelGroupedSheetsException)
                {
                    throw;
                }
                catch
                {
                    // Any other COM failure, such as a cell being edited, is reported as edit
                    // mode.
                    throw new ExcelInEditModeException();
                }
            }
        }
        public void Dispose()
        {
            if (_performLocking)
            {
                var fgWindow = IntPtr.Zero;
                try
                {
                    // Get the foreground window before the unlock
                    fgWindow = User32.GetForegroundWindow();

                    // Restore all of the active excel instances such that they can accept focus and returned to normal functioning
                    foreach (var app in _activeApplicationCache.Values)
                    {
                        try
                        {
                            app.Interactive = true;
                        }
                        catch (Exception e)
                        {
                            Logger.Default.Error(e);
                        }
                        Marshal.ReleaseComObject(app);
                    }
                    _activeApplicationCache.Clear();

                }
                catch (Exception e)
                {
                    Logger.Default.Error(e);
                }
                finally
                {
                    if (fgWindow != IntPtr.Zero)
                    {
                        // Set the foreground back to the store handle
                        System.Threading.Thread.Sleep(500);
                        User32.SetForegroundWindow(fgWindow);
                    }
                }
            }
        }
    }
}
