/*
 * Wraps an Excel picture, passing position, size, lock and name straight through to the COM object
 * and wrapping its ShapeRange and owning worksheet. The Worksheet getter walks Parent: a worksheet
 * parent is wrapped directly, and a Shapes collection is followed one more level to its own
 * parent. Any other parent gives null after the COM references fetched there are released.
 */
using FENDALIO.ComWrappers;
using FENDALIO.OfficeWrappers;
using FENDALIO.OfficeWrappers.OfficeWrapperEnums;

namespace FENDALIO.ExcelWrappers
{
    using Excel = Microsoft.Office.Interop.Excel;
    public class Picture : ComWrapper<Excel.Picture>
    {
        public static Picture CreateWrapper(Excel.Picture wrappedObject)
        {
            Picture wrapper = WrapperPoolsManager.GetWrapper(typeof(Picture)) as Picture;
            if (wrapper != null)
            {
                wrapper.Initialize(wrappedObject);
                return wrapper;
            }

            return new Picture(wrappedObject);
        }

        private Picture(Excel.Picture wrappedObject) : base(wrappedObject) { }

        /// <summary>
        /// Returns the wrapped interop object itself rather than a wrapper.
        /// </summary>
        public Excel.Picture GetUnsafeShape()
        {
            return WrappedObject;
        }

        public ExcelPlacement Placement
        {
            // The cast keeps Excel's number unchanged, so the result is meaningful only where
            // ExcelPlacement uses Excel's numbering.
            get { return (ExcelPlacement)WrappedObject.Placement; }
        }

        public ShapeRange ShapeRange
        {
            // Each read fetches ShapeRange from Excel again and wraps it through
            // ShapeRange.CreateWrapper.
            get { return ShapeRange.CreateWrapper(WrappedObject.ShapeRange); }
        }

        public double Left
        {
            get { return WrappedObject.Left; }
            set { WrappedObject.Left = value; }
        }

        public double Top
        {
            get { return WrappedObject.Top; }
            set { WrappedObject.Top = value; }
        }

        public double Height
        {
            get { return WrappedObject.Height; }
            set { WrappedObject.Height = value; }
        }

        public double Width
        {
            get { return WrappedObject.Width; }
            set { WrappedObject.Width = value; }
        }

        public bool Locked
        {
            get { return WrappedObject.Locked; }
            set { WrappedObject.Locked = value; }
        }

        public string Name
        {
            get { return WrappedObject.Name; }
            set { WrappedObject.Name = value; }
        }

        public Worksheet Worksheet
        {
            get
            {
                object parent = WrappedObject.Parent;
                if (parent is Excel.Worksheet)
                {
                    // The parent reference is passed to the wrapper and is not released here.
                    return Worksheet.CreateWrapper((Excel.Worksheet)parent);
                }

                // A parent that is neither a worksheet nor a Shapes collection yields null.
                Excel.Shapes shapes = parent as Excel.Shapes;
                if (shapes == null)
                {
                    ComWrapperHelperFunctions.SafeComRelease(parent);
                    return null;
                }
                object shapesParent = shapes.Parent;
                if (shapesParent is Excel.Worksheet)
                {
                    return Worksheet.CreateWrapper((Excel.Worksheet)shapesParent);
                }

                // Neither level led to a worksheet, so the references fetched in this getter are
                // released before returning null.
                ComWrapperHelperFunctions.SafeComRelease(parent);
                ComWrapperHelperFunctions.SafeComRelease(shapes);
                ComWrapperHelperFunctions.SafeComRelease(shapesParent);

                return null;
            }
        }

        public void Delete()
        {
            WrappedObject.Delete();
        }
    }
}
