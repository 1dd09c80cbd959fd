/*
 * Records by name which sheets are selected in a window and which one is active, so that the
 * selection can be put back later. The constructor reads both once from the window and keeps the
 * workbook. Restore and SelectAciveSingleSheet reselect sheets by name through that workbook, and
 * Dispose releases it.
 */
using System;
using System.Linq;
using FENDALIO.ComWrappers;
using FENDALIO.OfficeWrappers;

namespace FENDALIO.ExcelWrappers
{
    using Excel = Microsoft.Office.Interop.Excel;
    public class SelectedSheetsState: IDisposable
    {
        private string _activeSheetName;
        private string[] _selectedSheetNames;
        private Workbook _workbook;

        public SelectedSheetsState(ExcelWrappers.Window window)
        {
            InitFromWindow(window);
        }

        public void Dispose()
        {
            this._workbook.Dispose();
            this._workbook = null;
        }
        /// <summary>
        /// Reselects sheets by name, the active sheet first.
        /// </summary>
        public void Restore()
        {
            // Union keeps the order of its first sequence and drops duplicates, so the active
            // sheet always comes first. For example, active "B" with selected {"A","B","C"} gives
            // {"B","A","C"}.
            string[] selectMe = new string[] { _activeSheetName }.Union(_selectedSheetNames.Except(new string[] { _activeSheetName })).ToArray();
            _workbook.SelectSheetsByNames(selectMe);
        }
        public void SelectAciveSingleSheet()
        {
            _workbook.SelectSheetsByNames(new string[] { this._activeSheetName });
        }

        private void InitFromWindow(ExcelWrappers.Window window)
        {
            using (var sheet = window.ActiveSheet)
            using (var shs = window.SelectedSheets)
            {
                this._workbook = sheet.Workbook;
                this._activeSheetName = sheet.Name;
                _selectedSheetNames = shs.GetSheetNames();
            }
        }
    }
}
