/*
 * Wraps an Excel window behind IWindow and forwards display settings, zoom, scrolling and
 * navigation. Related objects come back as Selection, Worksheet, Range and Sheets wrappers. Most
 * members pass straight through, with a cast where enum or numeric types differ. Reading
 * WindowState activates the window, and each read of Active builds and disposes two wrappers. View
 * maps one COM error to the InvalidView value, which its setter then ignores.
 */
using FENDALIO.ComWrappers;
using FENDALIO.OfficeWrappers;
using System;
using System.Runtime.InteropServices;
using MITEZA.WindowsHelper;

namespace FENDALIO.ExcelWrappers
{
    public class Window : ComWrapper<Microsoft.Office.Interop.Excel.Window>, IWindow
    {
        public static Window CreateWrapper(Microsoft.Office.Interop.Excel.Window wrappedObject)
        {
            var entry = WrapperPoolsManager.GetWrapper(typeof(Window)) as Window;
            if (entry != null)
            {
                entry.Initialize(wrappedObject);
            }
            else
            {
                entry = new Window(wrappedObject);
            }
            return entry;
        }

        private Window(Microsoft.Office.Interop.Excel.Window wrappedObject) : base(wrappedObject)
        { }

        public Selection Selection
        {
            get { return Selection.CreateWrapper(WrappedObject.Selection); }
        }

        public Worksheet ActiveSheet
        {
            // ActiveSheet is cast to the interop Worksheet. If the active sheet is of another
            // kind, such as a chart sheet, the cast throws InvalidCastException.
            get { return Worksheet.CreateWrapper((Microsoft.Office.Interop.Excel.Worksheet)WrappedObject.ActiveSheet); }
        }

        public Application Application
        {
            get { return Application.CreateWrapper(WrappedObject.Application); }
        }

        public bool Visible
        {
            get { return WrappedObject.Visible; }
            set { WrappedObject.Visible = value; }
        }

        public Range VisibleRange
        {
            get { return Range.CreateWrapper(WrappedObject.VisibleRange); }
        }

        public bool DisplayGridlines
        {
            get { return WrappedObject.DisplayGridlines; }
            set { WrappedObject.DisplayGridlines = value; }
        }

        public bool FreezePanes
        {
            get { return WrappedObject.FreezePanes; }
            set { WrappedObject.FreezePanes = value; }
        }

        public bool Split
        {
            get { return WrappedObject.Split; }
            set { WrappedObject.Split = value; }
        }

        public string Caption
        {
            get { return WrappedObject.Caption.ToString(); }
            set { WrappedObject.Caption = value; }
        }

        public double Zoom
        {
            // The interop Zoom is an object, so this cast needs it to hold a boxed double.
            get { return (double)WrappedObject.Zoom; }
            set { WrappedObject.Zoom = value; }
        }

        /// <summary>
        /// Passing true instead of a percentage selects fit-to-selection. It is boxed because the
        /// interop Zoom is an object.
        /// </summary>
        public void ZoomToSelection()
        {
            // Performs a zoom-to-fit of the selected area.
            this.WrappedObject.Zoom = (object)true;
        }

        public void Activate()
        {
            WrappedObject.Activate();
        }

        public int Index
        {
            get { return WrappedObject.Index; }
        }

        public bool Active
        {
            get
            {
                // Both wrappers are disposed once the comparison is done. The window counts as
                // active when its Index equals the Index of the application's active window.
                using (Application app = Application)
                using (Window activeWindow = app.GetActiveWindow())
                {
                    return activeWindow.Index == WrappedObject.Index;
                }
            }
        }

        public void Close()
        {
            WrappedObject.Close();
        }

        public object SmallScroll(object down, object up, object toRight, object toLeft)
        {
            return WrappedObject.SmallScroll(down, up, toRight, toLeft);
        }

        public OfficeWrapperEnums.ExcelWindowState WindowState
        {
            get
            {
                // Activate runs before the state is read, so reading this property also brings the
                // window to the front.
                WrappedObject.Activate();
                return (OfficeWrapperEnums.ExcelWindowState)WrappedObject.WindowState;
            }
            set
            {
                // The wrapper enum is cast straight to XlWindowState, so its numeric values must
                // match Excel's.
                WrappedObject.WindowState = (Microsoft.Office.Interop.Excel.XlWindowState)value;
            }
        }

        public OfficeWrapperEnums.ExcelWindowView View
        {
            get
            {
                try
                {
                    return (OfficeWrapperEnums.ExcelWindowView)WrappedObject.View;
                }
                catch (COMException ex)
                {
                    // Only this error code together with this exact message is absorbed; any other
                    // COMException is rethrown, including the same code with a different message.
                    // unchecked is needed because the hex value is above int.MaxValue.
                    if (ex.ErrorCode == unchecked((int)0x800A03EC) && !String.IsNullOrEmpty(ex.Message) &&
                        ex.Message == "Exception from HRESULT: 0x800A03EC")
                    {
                        return OfficeWrapperEnums.ExcelWindowView.InvalidView; // INVALID VALUE for unsupported PIA
                    }
                    else
                    {
                        throw;
                    }
                }
            }
            set 
            {
                // Writing InvalidView is ignored, so the value returned by the getter can be
                // assigned back without reaching Excel.
                if (value != OfficeWrapperEnums.ExcelWindowView.InvalidView)
                {
                    WrappedObject.View = (Microsoft.Office.Interop.Excel.XlWindowView)value;
                }
            }
        }


        public Sheets SelectedSheets
        {
            get { return Sheets.CreateWrapper(WrappedObject.SelectedSheets); }
        }

        /// <summary>
        /// Returns the width, in points, of a Window object.
        /// </summary>
        public float Width
        {
            get { return (float)WrappedObject.Width; }
        }

        /// <summary>
        /// Returns the height, in points, of a Window object.
        /// </summary>
        public float Height
        {
            get { return (float)WrappedObject.Height; }
        }
        /// <summary>
        ///  Excel does not have the concept of 'Focusable'. This property is kept as a business
        ///  property for callers that set/get it.
        /// </summary>
        public bool Focusable { get; set; }

        /// <summary>
        /// Rows is a way of telling Excel where to split in 'table' split mode
        /// </summary>
        public int SplitRow
        {
            get { return this.WrappedObject.SplitRow; }
            set { this.WrappedObject.SplitRow = value; }
        }

        /// <summary>
        /// Test if the window is in page break view mode
        /// </summary>
        public bool IsPageBreakView
        {
            // Returns false when no COM object is wrapped. It reads the interop View directly, so
            // the error mapping in View does not apply here.
            get { return (this.WrappedObject != null && (this.WrappedObject.View == Microsoft.Office.Interop.Excel.XlWindowView.xlPageBreakPreview)); }
        }

    }
    /// <summary>
    /// Plain Exception subclass with a default and a message constructor, named for the lack of an
    /// active window.
    /// </summary>
    public class NoActiveWindowException : Exception
    {
        public NoActiveWindowException()
        {
        }

        public NoActiveWindowException(string message) : base(message)
        {
        }
    }

    public class NoSelectedWorksheetsException : Exception
    {
        public NoSelectedWorksheetsException()
        {
        }

        public NoSelectedWorksheetsException(string message) : base(message)
        {
        }
    }
}
