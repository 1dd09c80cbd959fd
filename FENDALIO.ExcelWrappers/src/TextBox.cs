
/*
 * Wraps an Excel TextBox, exposing its position, size, deletion and its application, parent and
 * shape range. Each read of Application or ShapeRange builds a new wrapper, while Parent returns
 * the raw COM object without wrapping it. Instances come from CreateWrapper, which rebinds a
 * pooled wrapper or constructs a new one.
 */
namespace FENDALIO.ExcelWrappers
{
    using Excel = Microsoft.Office.Interop.Excel;
    public class TextBox : FENDALIO.ComWrappers.ComWrapper<Excel.TextBox>
    {
        
        public static TextBox CreateWrapper(Excel.TextBox wrappedObject)
        {
            TextBox wrapper = FENDALIO.ComWrappers.WrapperPoolsManager.GetWrapper(typeof(TextBox)) as TextBox;
            if (wrapper != null)
                wrapper.Initialize(wrappedObject);
            else
                wrapper = new TextBox(wrappedObject);
            return wrapper;
        }

        private TextBox(Excel.TextBox wrappedObject) : base(wrappedObject)
        {
        }
        public Application Application { get { return Application.CreateWrapper(WrappedObject.Application); } }
        public object Parent { get { return WrappedObject.Parent; } }
        /// <summary>
        /// The result is typed as object, so callers must cast it to the ShapeRange wrapper before
        /// they can use it.
        /// </summary>
        public object ShapeRange { get { return ExcelWrappers.ShapeRange.CreateWrapper(WrappedObject.ShapeRange); } }
        public double Left { get { return WrappedObject.Left; } set { WrappedObject.Left = value; } }
        public double Top { get { return WrappedObject.Top; } set { WrappedObject.Top = value; } }
        public double Height { get { return WrappedObject.Height; } set { WrappedObject.Height = value; } }
        public double Width { get { return WrappedObject.Width; } set { WrappedObject.Width = value; } }
        public void Delete()
        {
            WrappedObject.Delete();
        }
    }
}
