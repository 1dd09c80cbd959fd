/*
 * Wraps an Excel interop TextFrame, exposing AutoSize and a Characters accessor whose results come
 * back as Characters wrappers. Instances are obtained only through CreateWrapper, because the
 * constructor is private.
 */
using FENDALIO.ComWrappers;

namespace FENDALIO.ExcelWrappers
{
    public class TextFrame : ComWrapper<Microsoft.Office.Interop.Excel.TextFrame>
    {
        public static TextFrame CreateWrapper(Microsoft.Office.Interop.Excel.TextFrame wrappedObject)
        {
            // If the pool returns an instance of this type, Initialize points it at the new COM
            // object. A null result falls through to the private constructor.
            var entry = WrapperPoolsManager.GetWrapper(typeof(TextFrame)) as TextFrame;
            if (entry != null)
            {
                entry.Initialize(wrappedObject);
            }
            else
            {
                entry = new TextFrame(wrappedObject);
            }
            return entry;
        }

        private TextFrame(Microsoft.Office.Interop.Excel.TextFrame wrappedObject) : base(wrappedObject)
        { }

        public bool AutoSize
        {
            get { return WrappedObject.AutoSize; }
            set { WrappedObject.AutoSize = value; }
        }

        /// <summary>
        /// Picks the interop overload from which arguments are set. With only start=5 it calls
        /// Characters(5); with only length=3 it passes Length by name; with neither it takes the
        /// whole text; with both it passes Start and Length.
        /// </summary>
        public Characters Characters(int? start = null, int? length = null)
        {
            if (start.HasValue && !length.HasValue)
                return FENDALIO.ExcelWrappers.Characters.CreateWrapper(WrappedObject.Characters(start.Value));
            if (!start.HasValue && length.HasValue)
                return FENDALIO.ExcelWrappers.Characters.CreateWrapper(WrappedObject.Characters(Length: length.Value));
            if (!start.HasValue && !length.HasValue)
                return FENDALIO.ExcelWrappers.Characters.CreateWrapper(WrappedObject.Characters());
            return FENDALIO.ExcelWrappers.Characters.CreateWrapper(WrappedObject.Characters(Start: start.Value, Length: length.Value));
        }

    }
}
