using System;
using System.Collections.Generic;
using MITEZA.Localization;
using FENDALIO.OfficeWrappers;

namespace FENDALIO.ExcelWrappers
{
    using Excel = Microsoft.Office.Interop.Excel;

    /// <summary>
    /// COM Sheets wrapper.
    /// Wrapper object does NOT own wrapped object.
    /// </summary>
    public class Sheets : ComWrappers.ComWrapper<Excel.Sheets>, IEnumerable<Worksheet>, ComWrappers.IEnumerableComWrapper<Worksheet>
    {
        /// <summary>
        /// Represents an exception that is thrown when there are not selected worksheets in an Excel window.
        /// </summary>
        public class NoSelectedWorksheetsException : Exception
        {
            /// <summary>
            /// Initializes a new instance of the Exceptions.NoSelectedWorksheetsException class.
            /// </summary>
            public NoSelectedWorksheetsException() : base() { }
            /// <summary>
            /// Initializes a new instance of the Exceptions.NoSelectedWorksheetsException class with a specified error message.
            /// </summary>
            /// <param name="message">Exception message.</param>
            public NoSelectedWorksheetsException(string message) : base(message) { }
        }

        /// <summary> Creates a wrapper over Sheets COM/Interop object. Reuses a wrapper instance
        /// from a pool, if an instance is available. 
        /// </summary>
        /// <param name="wrappedObject">Sheets Interop object.</param>
        /// <returns> Sheets wrapper.</returns>
        public static Sheets CreateWrapper(Excel.Sheets wrappedObject)
        {
            // Reuses a pooled wrapper when one is free; otherwise it allocates a new one.
            Sheets wrapper = ComWrappers.WrapperPoolsManager.GetWrapper(typeof(Sheets)) as Sheets;
            if (wrapper != null)
                wrapper.Initialize(wrappedObject);
            else
                wrapper = new Sheets(wrappedObject);
            return wrapper;
        }
        /// <summary>
        /// Releases the Excel.Sheets COM object.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
        }

        private Sheets(Excel.Sheets wrappedObject)
            : base(wrappedObject)
        {
        }
        public Excel.Sheets GetUnsafeSheets()
        {
            return WrappedObject;
        }
        /// <summary>
        /// Worksheet by its index. The index is 0-based.
        /// </summary>
        public Worksheet this[int index]
        {
            get
            {
                if ((index < 0) || (index > (Count - 1)))
                    throw new IndexOutOfRangeException(
                        String.Format(ResourceStrings.IndexOutOfRangeExceptionMessage, index, Count, ResourceStrings.Worksheets));
                // The 0-based index becomes the 1-based COM index. A chart sheet at that position
                // is released and reported as out of range.
                Worksheet ws;
                if (!TryGetWorksheet(index + 1, out ws))
                    throw new IndexOutOfRangeException(
                        String.Format(ResourceStrings.IndexOutOfRangeExceptionMessage, index, Count, ResourceStrings.Worksheets));
                return ws;
            }
        }
        /// <summary>
        /// Worksheet by its name.
        /// </summary>
        /// <exception cref="IndexOutOfRangeException">Thrown when there is no sheet with the specified name
        ///  in the Excel window.</exception>
        public Worksheet this[string name]
        {
            get
            {
                try
                {
                    Worksheet ws;
                    if (!TryGetWorksheet(name, out ws))
                        throw new IndexOutOfRangeException(String.Format(ResourceStrings.NotWorksheetInCollection, name));
                    return ws;
                }
                catch (System.Runtime.InteropServices.COMException exc)
                {
                    // This COM error code from the name lookup means no such sheet exists, and it
                    // is turned into IndexOutOfRangeException; any other COM error is rethrown.
                    if (exc.ErrorCode == -2147352565)
                        throw new IndexOutOfRangeException(String.Format(ResourceStrings.NotWorksheetInCollection, name));
                    else
                        throw;
                }
            }
        }
        /// <summary>
        /// Tries to obtain Worksheet by its inexe. The index is 1-based.
        /// </summary>
        /// <param name="i">The index of the worksheet.</param>
        /// <param name="worksheet">The worksheet.</param>
        /// <returns>true if worksheet was obtained; otherwise - false.</returns>
        public bool TryGetWorksheet(int i, out Worksheet worksheet)
        {
            worksheet = null;
            // The index here is 1-based, so the valid range is 1 to Count; any other value returns
            // false without a COM call.
            if ((i <= 0) || (i > Count))
                return false;
            dynamic inst = _wrappedObject[i];
            if (inst == null)
                return false;
            // Sheets can also hold chart sheets, so an item of another type is released and false
            // is returned.
            if (!(inst is Excel.Worksheet))
            {
                ComWrappers.ComWrapperHelperFunctions.SafeComRelease(inst);
                return false;
            }
            worksheet = Worksheet.CreateWrapper(inst as Excel.Worksheet);
            return true;
        }
        public bool TryGetChartsheet(int i, out Chartsheet csheet)
        {
            csheet = null;
            if ((i <= 0) || (i > Count))
                return false;
            // This mirrors TryGetWorksheet, but only Excel.Chart items, which are chart sheets,
            // are accepted.
            dynamic inst = _wrappedObject[i];
            if (inst == null)
                return false;
            if (!(inst is Excel.Chart))
            {
                ComWrappers.ComWrapperHelperFunctions.SafeComRelease(inst);
                return false;
            }
            csheet = Chartsheet.CreateWrapper(inst as Excel.Chart);
            return true;
        }
        /// <summary>
        /// Tries to find worksheet by its name.
        /// </summary>
        /// <param name="name">The name of the worksheet.</param>
        /// <param name="wsheet">The worksheet.</param>
        /// <returns>true if worksheet was obtained; otherwise - false.</returns>
        public bool TryGetWorksheet(string name, out Worksheet wsheet)
        {
            wsheet = null;
            dynamic inst;
            try
            {
                inst = _wrappedObject[name];
            }
            catch (System.Runtime.InteropServices.COMException exc)
            {
                // This error code means the name was not found, so the method returns false
                // instead of throwing.
                if (exc.ErrorCode == -2147352565)
                    return false;
                else
                    throw;
            }
            if (inst == null)
                return false;
            if (!(inst is Excel.Worksheet))
            {
                ComWrappers.ComWrapperHelperFunctions.SafeComRelease(inst);
                return false;
            }
            wsheet = Worksheet.CreateWrapper(inst as Excel.Worksheet);
            return true;
        }
        public bool TryGetChartsheet(string name, out Chartsheet csheet)
        {
            csheet = null;
            dynamic inst;
            try
            {
                inst = _wrappedObject[name];
            }
            catch (System.Runtime.InteropServices.COMException exc)
            {
                if (exc.ErrorCode == -2147352565)
                    return false;
                else
                    throw;
            }
            if (inst == null)
                return false;
            if (!(inst is Excel.Chart))
            {
                ComWrappers.ComWrapperHelperFunctions.SafeComRelease(inst);
                return false;
            }
            csheet = Chartsheet.CreateWrapper(inst as Excel.Chart);
            return true;
        }
        public int Count
        {
            get { return _wrappedObject.Count; }
        }
        public void Select()
        {
            _wrappedObject.Select();
        }
        public string[] GetSheetNames()
        {
            List<string> result = new List<string>();
            // Iterates 1-based, trying a worksheet first and then a chart sheet, so the names keep
            // the collection's order. Sheets of any other type are skipped.
            for (int i = 1; i <= Count; i++)
            {
                Worksheet ws;
                if (this.TryGetWorksheet(i, out ws))
                {
                    result.Add(ws.Name);
                    ws.Dispose();
                }
                else
                {
                    Chartsheet csheet;
                    if (this.TryGetChartsheet(i, out csheet))
                    using (csheet)
                        result.Add(csheet.Name);
                }
            }
            return result.ToArray();
        }
        /// <summary>
        /// Selects the first sheet only, so that a group of selected sheets is ungrouped.
        /// </summary>
        public void SelectSingleSheet()
        {
            // With one sheet or none there is no group to undo.
            if (Count <= 1)
                return;
            Worksheet firstSheet = null;
            Chartsheet chart = null;
            if (this.TryGetWorksheet(1, out firstSheet))
            {
                // Select(true) replaces the current selection, which ungroups the sheets.
                firstSheet.Select(true);
                firstSheet.Dispose();
            }
            else if (this.TryGetChartsheet(1, out chart))
                using (chart)
                {
                    chart.Select();
                }
            else
                throw new NoSelectedWorksheetsException();
        }

        public IEnumerator<Worksheet> GetEnumerator()
        {
            return new ComWrappers.ComWrapperEnumerator<Worksheet>(this);
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
