using System;
using System.Collections.Generic;
using MITEZA.Localization;
using FENDALIO.ComWrappers;

namespace FENDALIO.ExcelWrappers
{
    using Excel = Microsoft.Office.Interop.Excel;

    /// <summary>
    /// COM wrapper of the worksheets of a workbook (Excel's Worksheets collection).
    /// Wrapper object does NOT own wrapped object.
    /// </summary>
    public class Worksheets : ComWrapper<Excel.Sheets>, IEnumerable<Worksheet>, IEnumerableComWrapper<Worksheet>
    {
        /// <summary> Creates a wrapper over the Worksheets COM/Interop object. Reuses a wrapper instance
        /// from a pool, if an instance is available.
        /// </summary>
        public static Worksheets CreateWrapper(Excel.Sheets wrappedObject)
        {
            Worksheets wrapper = WrapperPoolsManager.GetWrapper(typeof(Worksheets)) as Worksheets;
            if (wrapper != null)
                wrapper.Initialize(wrappedObject);
            else
                wrapper = new Worksheets(wrappedObject);
            return wrapper;
        }

        private Worksheets(Excel.Sheets wrappedObject)
            : base(wrappedObject)
        {
        }

        public int Count
        {
            get { return WrappedObject.Count; }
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
                return Worksheet.CreateWrapper(WrappedObject[index + 1] as Excel.Worksheet);
            }
        }

        /// <summary>
        /// Worksheet by its name.
        /// </summary>
        public Worksheet this[string name]
        {
            get
            {
                Worksheet sheet;
                if (!TryGetSheetByName(name, out sheet))
                    throw new IndexOutOfRangeException(String.Format(ResourceStrings.NotWorksheetInCollection, name));
                return sheet;
            }
        }

        /// <summary>
        /// The group of worksheets with the given names, in the given order.
        /// </summary>
        public Sheets this[string[] names]
        {
            get { return Sheets.CreateWrapper(WrappedObject[names] as Excel.Sheets); }
        }

        /// <summary>
        /// Adds a new worksheet before the active sheet and returns it.
        /// </summary>
        public Worksheet Add()
        {
            return Worksheet.CreateWrapper(WrappedObject.Add() as Excel.Worksheet);
        }

        /// <summary>
        /// Adds a new empty worksheet where Excel puts one (before the active sheet) and returns it.
        /// </summary>
        public Worksheet AddEmptySheet()
        {
            return Worksheet.CreateWrapper(WrappedObject.Add() as Excel.Worksheet);
        }

        /// <summary>
        /// Adds a new empty worksheet after the last sheet and returns it.
        /// </summary>
        public Worksheet AddEmptySheetAtEnd()
        {
            return Worksheet.CreateWrapper(WrappedObject.Add(Type.Missing, WrappedObject[Count]) as Excel.Worksheet);
        }

        /// <summary>
        /// Tries to find the worksheet with the given name.
        /// </summary>
        /// <returns>true if the worksheet was found; otherwise - false.</returns>
        public bool TryGetSheetByName(string name, out Worksheet worksheet)
        {
            worksheet = null;
            object inst;
            try
            {
                inst = WrappedObject[name];
            }
            catch (System.Runtime.InteropServices.COMException exc)
            {
                // This error code means the name was not found.
                if (exc.ErrorCode == -2147352565)
                    return false;
                throw;
            }
            if (inst == null)
                return false;
            if (!(inst is Excel.Worksheet))
            {
                ComWrapperHelperFunctions.SafeComRelease(inst);
                return false;
            }
            worksheet = Worksheet.CreateWrapper((Excel.Worksheet)inst);
            return true;
        }

        public IEnumerator<Worksheet> GetEnumerator()
        {
            return new ComWrapperEnumerator<Worksheet>(this);
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
