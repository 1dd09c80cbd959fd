using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Linq;
using System.Reflection;
using WELRINIX.Clients.Office.Common.Models.ProductQuery.Functions.PersistedQueries;
using WELRINIX.Clients.Office.Common.Models;
using WELRINIX.Clients.Office.Common.Utilities;

namespace WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions.PersistedQueries
{
    /// <summary>
    /// A base query sheet that is used to manage Query Sheets
    /// </summary>
    internal abstract partial class QuerySheetBase : IDisposable
    {
        /// <summary>
        /// Indicates whether a sheet has been processed
        /// </summary>
        private bool processedSheet;

        /// <summary>
        /// A dictionary used to track queries
        /// </summary>
        private readonly Dictionary<string, int> cache;

        private readonly ReferenceCountingProvider<OfficeModel> officeModelProvider;

        /// <summary>
        /// A list of empty rows that are available for use
        /// </summary>
        private readonly List<int> emptyRows;

        /// <summary>
        /// The list of query names
        /// </summary>
        private readonly List<string> queryNames;

        /// <summary>
        /// Initializes a new instance of the <see cref="QuerySheetBase" /> class.
        /// </summary>
        /// <param name="officeModelProvider">The office model provider.</param>
        /// <param name="workbookFullName">Full name of the workbook.</param>
        protected QuerySheetBase(ReferenceCountingProvider<OfficeModel> officeModelProvider, String workbookFullName)
        {
            emptyRows = new List<int>();
            queryNames = new List<string>();
            this.officeModelProvider = officeModelProvider;
            this.WorkbookFullName = workbookFullName;
            this.cache = new Dictionary<string, int>();
        }

        /// <summary>
        /// Gets the query sheet.
        /// </summary>
        /// <returns></returns>
        public abstract Microsoft.Office.Interop.Excel.Worksheet GetQuerySheet();

        /// <summary>
        /// Gets the <see cref="IPersistedQuery" />
        /// </summary>
        /// <param name="queryName">Name of the query.</param>
        /// <returns></returns>
        public abstract IPersistedQuery GetQuery(string queryName, bool throwException = true);

        /// <summary>
        /// Gets the excel model.
        /// </summary>
        /// <value>
        /// The excel model.
        /// </value>
        protected ExcelModel ExcelModel
        {
            get
            {
                // Peek reads the current model from the provider without taking a reference.
                return (ExcelModel)this.officeModelProvider.Peek();
            }
        }

        /// <summary>
        /// Gets the full name of the workbook.
        /// </summary>
        /// <value>
        /// The full name of the workbook.
        /// </value>
        protected string WorkbookFullName { get; private set; }

        /// <summary>
        /// Gets the application.
        /// </summary>
        /// <value>
        /// The application.
        /// </value>
        protected Microsoft.Office.Interop.Excel.Application Application
        {
            get
            {
                return this.ExcelModel.Application as Microsoft.Office.Interop.Excel.Application;
            }
        }

        /// <summary>
        /// Gets the workbook.
        /// </summary>
        /// <returns></returns>
        protected Microsoft.Office.Interop.Excel.Workbook GetWorkbook()
        {
            // The Workbooks collection and each workbook are registered with the model, which
            // takes over their COM lifetime.
            foreach (Microsoft.Office.Interop.Excel.Workbook workbook in this.ExcelModel.AddComObject(this.Application.Workbooks))
            {
                this.ExcelModel.AddComObject(workbook);

                // Add-in workbooks are skipped, and the full path is compared ignoring case.
                if (!workbook.IsAddin && String.Equals(workbook.FullName, this.WorkbookFullName, StringComparison.InvariantCultureIgnoreCase))
                {
                    // Found it
                    return workbook;
                }
            }

            return null;
        }

        /// <summary>
        /// Processes the sheet.
        /// </summary>
        private void ProcessQuerySheet()
        {
            // The sheet is scanned only once; rows that change later are tracked only through
            // GetQueryRow.
            if (this.processedSheet)
            {
                return;
            }

            var sheet = this.GetQuerySheet();
            Microsoft.Office.Interop.Excel.Range rows = null;

            if (sheet == null)
            {
                // processedSheet stays false when the sheet does not exist, so a sheet created
                // later is still scanned.
                return;
            }

            // The used range can start below row 1, so rows are recorded by their absolute row
            // number, not by loop index.
            rows = sheet.UsedRange.Rows;

            for (int i = 1; i <= (int)rows.Count; i++)
            {
                Microsoft.Office.Interop.Excel.Range row = rows[i];
                Microsoft.Office.Interop.Excel.Range range = row.Cells;
                string queryName = Convert.ToString(range[1, 1].Value);

                if (string.IsNullOrEmpty(queryName))
                {
                    // Rows with a blank first column are kept as free slots for new queries.
                    this.emptyRows.Add((int)row.Row);
                }
                else
                {
                    // Names are stored in lowercase, so lookups ignore case; for a duplicate name,
                    // only its first row is kept.
                    queryName = queryName.ToLowerInvariant();

                    if (!this.cache.ContainsKey(queryName))
                    {
                        this.cache.Add(queryName, (int)row.Row);
                        this.queryNames.Add(queryName);
                    }
                }
            }

            this.processedSheet = true;
        }

        /// <summary>
        /// Gets the query row.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="createNew">if set to <c>true</c> [create new].</param>
        /// <returns></returns>
        public Microsoft.Office.Interop.Excel.Range GetQueryRow(string name, bool createNew = false)
        {
            this.ProcessQuerySheet();

            Microsoft.Office.Interop.Excel.Worksheet queries = this.GetQuerySheet();

            if (queries == null)
            {
                return null;
            }

            // A null name is looked up as the empty string.
            string queryName = name == null ? "" : name.ToLowerInvariant();

            if (this.cache.ContainsKey(queryName))
            {
                int rowIndex = this.cache[queryName];
                return queries.Rows[rowIndex];
            }
            else if (!createNew)
            {
                // if you don't want to create a new one, return null
                return null;
            }
            else
            {
                // see if there is an empty row
                if (this.emptyRows.Count > 0)
                {
                    // we found one!
                    int rowIndex = this.emptyRows.Last();
                    // Free slots are taken from the end, so the highest blank row found in the
                    // scan is reused first.
                    this.emptyRows.RemoveAt(this.emptyRows.Count - 1);
                    // Only the cache gets the new name, not queryNames, so GetQueryNames does not
                    // list queries created this way.
                    this.cache.Add(queryName, rowIndex);
                    return queries.Rows[rowIndex];
                }
                else
                {
                    // start at the end and go down...
                    var rows = queries.UsedRange.Rows;

                    // Example: a used range starting at row 3 with 5 rows covers rows 3 to 7, so
                    // the new row is 8.
                    var rowIndex = rows.Row + rows.Count;
                    // The row is reserved in the cache before anything is written to it, so a
                    // second request for the same name returns this same row.
                    this.cache.Add(queryName, rowIndex);
                    return queries.Rows[rowIndex];
                }
            }
        }

        /// <summary>
        /// Gets the query names.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<String> GetQueryNames()
        {
            this.ProcessQuerySheet();
            // The live list is returned, so callers see later changes to it.
            return this.queryNames;
        }

        /// <summary>
        /// Gets the query sheet.
        /// </summary>
        /// <param name="sheetName">Name of the sheet.</param>
        /// <returns></returns>
        protected Microsoft.Office.Interop.Excel.Worksheet GetQuerySheet(string sheetName)
        {
            var workbook = this.GetWorkbook();

            if (workbook == null)
            {
                return null;
            }

            Microsoft.Office.Interop.Excel.Sheets sheets = null;

            try
            {
                sheets = workbook.Sheets;

                foreach (object item in sheets)
                {
                    Microsoft.Office.Interop.Excel.Worksheet sheet = item as Microsoft.Office.Interop.Excel.Worksheet;
                    // The match is exact and case-sensitive; a null sheetName throws here.
                    if (sheet != null && sheetName.Equals(sheet.Name))
                    {
                        return sheet;
                    }
                    else if (item != null)
                    {
                        // Needed to avoid a leak
                        Marshal.ReleaseComObject(item);
                    }
                }
            }
            finally
            {
                if (sheets != null)
                {
                    Marshal.ReleaseComObject(sheets);
                    sheets = null;
                }
            }

            return null;
        }

        /// <summary>
        /// Ensures the sheet.
        /// </summary>
        /// <param name="sheetName">Name of the sheet.</param>
        /// <returns></returns>
        protected Microsoft.Office.Interop.Excel.Worksheet EnsureSheet(string sheetName)
        {
            var sheet = this.GetQuerySheet(sheetName);

            if (sheet != null)
            {
                return sheet;
            }

            var workbook = this.GetWorkbook();

            if (workbook == null)
            {
                return null;
            }

            // The current settings are saved so that the finally block puts them back even if
            // adding the sheet fails.
            var screenUpdating = Application.ScreenUpdating;
            var enableEvents = Application.EnableEvents;

            try
            {
                Application.ScreenUpdating = false;
                Application.EnableEvents = false;

                // The sheet is added with a count of 1, and events are off, so workbook handlers
                // do not fire for the new sheet.
                sheet = workbook.Sheets.Add(Type.Missing, Type.Missing, 1, Microsoft.Office.Interop.Excel.XlSheetType.xlWorksheet) as Microsoft.Office.Interop.Excel.Worksheet;
                sheet.Name = sheetName;
                // A very hidden sheet cannot be unhidden from the normal Excel interface.
                sheet.Visible = Microsoft.Office.Interop.Excel.XlSheetVisibility.xlSheetVeryHidden;

                return sheet;
            }
            finally
            {
                Application.EnableEvents = enableEvents;
                Application.ScreenUpdating = screenUpdating;
            }
        }

        /// <summary>
        /// Disposes the query sheet.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposes the specified disposing
        /// </summary>
        /// <param name="disposing">if set to <c>true</c> [disposing].</param>
        protected virtual void Dispose(bool disposing)
        {
        }
    }
}
