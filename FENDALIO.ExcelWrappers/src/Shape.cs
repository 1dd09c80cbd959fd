using System;
using MITEZA.Localization;
using Oxc = FENDALIO.OfficeWrappers.OfficeWrapperEnums;
using Core = Microsoft.Office.Core;
using FENDALIO.OfficeWrappers;
using FENDALIO.Exceptions;
using FENDALIO.ComWrappers;
using System.Runtime.InteropServices;


namespace FENDALIO.ExcelWrappers
{
    using Excel = Microsoft.Office.Interop.Excel;
    /// <summary> Wrapps Excel.Shape type</summary>
    public class Shape : ComWrapper<Excel.Shape>, IShape<Chart>
    {
        /// <summary> Creates a wrapper over Shape COM/Interop object. Reuses a wrapper instance
        /// from a pool, if an instance is available. 
        /// </summary>
        /// <param name="wrappedObject">Excel.Shape Interop object.</param>
        /// <returns> Excel.Shape wrapper.</returns>
        public static Shape CreateWrapper(Excel.Shape wrappedObject)
        {
            // A pooled instance is rebound to the new COM object through Initialize; a new wrapper
            // is built only when the pool has nothing of this type.
            Shape wrapper = WrapperPoolsManager.GetWrapper(typeof(Shape)) as Shape;
            if (wrapper != null)
                wrapper.Initialize(wrappedObject);
            else
                wrapper = new Shape(wrappedObject);
            return wrapper;
        }

        private Shape(Excel.Shape wrappedObject)
            : base(wrappedObject)
        {
        }
        /// <summary>
        /// Returns the raw interop object, which stays owned by this wrapper; the caller must not
        /// release it, and must not use it after the wrapper is disposed.
        /// </summary>
        public Excel.Shape GetUnsafeShape()
        {
            return WrappedObject;
        }
        public Oxc.ExcelPlacement Placement
        {
            get { return (OfficeWrapperEnums.ExcelPlacement)WrappedObject.Placement; }
            set { WrappedObject.Placement = (Microsoft.Office.Interop.Excel.XlPlacement)value; }
        }
        public float Left
        {
            get { return WrappedObject.Left; }
            set { WrappedObject.Left = value; }
        }
        public float Top
        {
            get { return WrappedObject.Top; }
            set { WrappedObject.Top = value; }
        }
        public float Height
        {
            get { return WrappedObject.Height; }
            set { WrappedObject.Height = value; }
        }
        public float Width
        {
            get { return WrappedObject.Width; }
            set { WrappedObject.Width = value; }
        }
        /// <summary>
        /// HasChart is an Office tri-state, so only msoTrue counts as true; any other value,
        /// including mixed, reads as false.
        /// </summary>
        public bool HasChart { get { return (WrappedObject.HasChart == Core.MsoTriState.msoTrue); } }
        public Chart Chart { get { return Chart.CreateWrapper(WrappedObject.Chart); } }
        public int ID { get { return WrappedObject.ID; } }
        public bool Locked { get { return WrappedObject.Locked; } set { WrappedObject.Locked = value; } }
        public bool LockAspectRatio
        {
            get { return WrappedObject.LockAspectRatio == Core.MsoTriState.msoTrue; }
            // The setter writes only msoTrue or msoFalse, never a mixed state.
            set { WrappedObject.LockAspectRatio = value ? Core.MsoTriState.msoTrue : Core.MsoTriState.msoFalse; }
        }
        public string Name { get { return WrappedObject.Name; } set { WrappedObject.Name = value; } }
        public Worksheet Worksheet
        {
            get 
            {
                // Parent may be the worksheet itself or a Shapes collection, depending on how the
                // shape was obtained; the second case needs one more hop to reach the sheet.
                object parent = WrappedObject.Parent;
                if (parent is Excel.Worksheet)
                    return FENDALIO.ExcelWrappers.Worksheet.CreateWrapper(parent as Excel.Worksheet);
                Excel.Shapes shapes = parent as Excel.Shapes;
                if (shapes == null)
                {
                    ComWrapperHelperFunctions.SafeComRelease(parent);
                    return null;
                }
                object wsParent = shapes.Parent;
                // When no worksheet is found, every intermediate COM reference is released and
                // null is returned, so callers must check for null.
                if (!(wsParent is Excel.Worksheet))
                {
                    ComWrapperHelperFunctions.SafeComRelease(parent);
                    ComWrapperHelperFunctions.SafeComRelease(shapes);
                    ComWrapperHelperFunctions.SafeComRelease(wsParent);
                    return null;
                }
                return FENDALIO.ExcelWrappers.Worksheet.CreateWrapper(wsParent as Excel.Worksheet);
            }
        }

        public string AlternativeText { get { return WrappedObject.AlternativeText; } set { WrappedObject.AlternativeText = value; } }
        public TextFrame TextFrame { get { return TextFrame.CreateWrapper(WrappedObject.TextFrame); } }

        public bool IsExcelEditMode()
        {
            // A shape that has no worksheet parent is treated as not being in edit mode.
            using (FENDALIO.ExcelWrappers.Worksheet ws = Worksheet)
            {
                if (ws == null)
                    return false;
                using (ExcelWrappers.Application app = ws.Application)
                    return app.IsExcelEditMode;
            }
        }
        public void SelectWithoutGoTo()
        {
            // Activating the sheet or workbook while a cell is being edited fails in Excel, so the
            // call stops here with a localized message.
            if (this.IsExcelEditMode())
                throw new ApplicationInEditModeException(ResourceStrings.PleaseLeaveEditModeInExcel);
            // These are declared outside the try block so that the finally block can release
            // whichever of them was actually obtained.
            Excel._Worksheet sheet = null;
            Excel._Workbook book = null;
            try
            {
                sheet = (Excel._Worksheet)WrappedObject.Parent;
                book = (Excel._Workbook)sheet.Parent;
                // The workbook and then the sheet are activated before Select, so the shape is
                // selected in the window the user can see without scrolling to it.
                book.Activate();
                sheet.Activate();
                WrappedObject.Select();
            }
            finally
            {
                //  It is safe to call System.Runtime.InteropServices.Marshal.ReleaseComObject
                // if parent.Parent getter is "smart" (cached).
                // If it is not cached it means that the parent object will be instantiated and 
                // exposed to the application just to be immediately released. This is bad.
                // Hope the parent.Parent is cached because it is a commonly used property.
                if (book != null)
                    Marshal.ReleaseComObject(book);
                if (sheet != null)
                    Marshal.ReleaseComObject(sheet);
            }
        }
        public void Select()
        {
            WrappedObject.Select();
        }
        public Oxc.ExcelShapeType Type { get { return (OfficeWrapperEnums.ExcelShapeType)WrappedObject.Type; } }
        public void Delete()
        {
            WrappedObject.Delete();
        }
        public Shape Clone()
        {
            // The RCW count is raised first so that the clone and this wrapper can each release
            // the same COM object on its own.
            return CreateWrapper((Excel.Shape)ComWrapperHelperFunctions.IncrementRuntimeCallableWrapperReferenceCount(WrappedObject));
        }

        /// <summary>
        /// Finds corresponding to this shape ChartObject in WorkSheet.ChartObjects collection.
        /// Note! Underlying object in both collections is the same chart. 
        /// E.g. current Shape.Left/Top properties are in sync with ChartObject.Left/Top properties.
        /// </summary>
        public bool TryGetChartObject(out ChartObject co)
        {
            var obj = WrappedObject.DrawingObject;
            // DrawingObject can be of several types; any object that is not a ChartObject is
            // released at once so that no COM reference leaks.
            if (obj is Excel.ChartObject)
            {
                co = ChartObject.CreateWrapper(obj as Excel.ChartObject);
                return true;
            }
            else
            {
                ComWrapperHelperFunctions.SafeComRelease(obj);
                co = null;
                return false;
            }
        }
        /// <summary>
        /// Finds corresponding to this shape ChartArea in WorkSheet's cache of the charts
        /// Note! ChartArea is auxiliary class of drawing of 2 base types.
        /// </summary>
        public bool TryGetChartArea(out ChartArea ca)
        {
            var obj = WrappedObject.DrawingObject;
            // As in TryGetChartObject, an object of another type is released before returning
            // false.
            if (obj is Excel.ChartArea)
            {
                ca = ChartArea.CreateWrapper(obj as Excel.ChartArea);
                return true;
            }
            else
            {
                ComWrapperHelperFunctions.SafeComRelease(obj);
                ca = null;
                return false;
            }
        }
        public FillFormat Fill { get { return FillFormat.CreateWrapper(WrappedObject.Fill); } }
        public LineFormat Line { get { return LineFormat.CreateWrapper(WrappedObject.Line); } }
        public ControlFormat ControlFormat { get { return ControlFormat.CreateWrapper(WrappedObject.ControlFormat); } }

    }
}
