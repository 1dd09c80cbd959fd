/*
 * Wraps an Excel interop TextFrame2 behind the ITextFrame2 interface and exposes its text range as
 * a TextRange2 wrapper. CreateWrapper is the only way to get an instance.
 */
using FENDALIO.ComWrappers;
using FENDALIO.OfficeWrappers;

namespace FENDALIO.ExcelWrappers
{
    public class TextFrame2 : ComWrapper<Microsoft.Office.Interop.Excel.TextFrame2>, ITextFrame2
    {
        public static TextFrame2 CreateWrapper(Microsoft.Office.Interop.Excel.TextFrame2 wrappedObject)
        {
            var entry = WrapperPoolsManager.GetWrapper(typeof(TextFrame2)) as TextFrame2;
            if (entry != null)
            {
                entry.Initialize(wrappedObject);
            }
            else
            {
                entry = new TextFrame2(wrappedObject);
            }
            return entry;
        }

        private TextFrame2(Microsoft.Office.Interop.Excel.TextFrame2 wrappedObject) : base(wrappedObject)
        { }

        public TextRange2 TextRange
        {
            // Each read builds a fresh TextRange2 wrapper around the current interop TextRange.
            get { return TextRange2.CreateWrapper(WrappedObject.TextRange); }
        }

    }
}
