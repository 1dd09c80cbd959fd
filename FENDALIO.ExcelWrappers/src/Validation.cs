/*
 * Wraps the data validation of an Excel range, forwarding four on/off settings and Delete. Each
 * getter passes the raw interop value through Convert.ToBoolean, while the setters assign the bool
 * directly.
 */
using FENDALIO.ComWrappers;
using System;

namespace FENDALIO.ExcelWrappers
{
    public class Validation : ComWrapper<Microsoft.Office.Interop.Excel.Validation>
    {
        public static Validation CreateWrapper(Microsoft.Office.Interop.Excel.Validation wrappedObject)
        {
            var entry = WrapperPoolsManager.GetWrapper(typeof(Validation)) as Validation;
            if (entry != null)
            {
                entry.Initialize(wrappedObject);
            }
            else
            {
                entry = new Validation(wrappedObject);
            }
            return entry;
        }

        private Validation(Microsoft.Office.Interop.Excel.Validation wrappedObject) : base(wrappedObject)
        { }

        public bool IgnoreBlank
        {
            // Convert.ToBoolean turns the interop value into a bool. Numeric input maps 0 to false
            // and any other number to true.
            get { return Convert.ToBoolean(WrappedObject.IgnoreBlank); }
            set { WrappedObject.IgnoreBlank = value; }
        }

        public bool InCellDropdown
        {
            get { return Convert.ToBoolean(WrappedObject.InCellDropdown); }
            set { WrappedObject.InCellDropdown = value; }
        }

        public bool ShowInput
        {
            get { return Convert.ToBoolean(WrappedObject.ShowInput); }
            set { WrappedObject.ShowInput = value; }
        }

        public bool ShowError
        {
            get { return Convert.ToBoolean(WrappedObject.ShowError); }
            set { WrappedObject.ShowError = value; }
        }

        public void Delete()
        {
            // Forwards to the interop Validation.Delete, which removes the validation from the
            // range in Excel.
            WrappedObject.Delete();
        }

    }
}
