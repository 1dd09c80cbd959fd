/*
 * Exposes the table-level formatting of a Word table style through a pooled wrapper, passing each
 * property read and write straight to the COM object. CreateWrapper either takes a free wrapper
 * from the pool and points it at the given COM object, or constructs a new one when the pool has
 * none. The private constructor makes CreateWrapper the only way in. Enum-typed properties convert
 * between the wrapper's enums and Word's enums by numeric value, so each pair must keep matching
 * values.
 */
using FENDALIO.ComWrappers;
using Word = Microsoft.Office.Interop.Word;
using MITEZA.Localization;

namespace FENDALIO.WordWrappers
{
    /// <summary>
    /// Wraps the table-specific formatting of a table style. Each getter that returns a wrapper
    /// creates a new one, and the caller disposes it.
    /// </summary>
    public class TableStyleWrapper : ComWrapper<Word.TableStyle>
    {
        public static TableStyleWrapper CreateWrapper(Word.TableStyle wrappedObject)
        {
            // The pool is asked by type, and the as-cast yields null when nothing is free or when
            // an instance of another type comes back; both cases fall through to construction.
            var wrapper = WrapperPoolsManager.GetWrapper(typeof(TableStyleWrapper)) as TableStyleWrapper;
            // A reused instance is pointed at the new COM object through Initialize instead of the
            // constructor.
            if (wrapper != null)
                wrapper.Initialize(wrappedObject);
            else
                wrapper = new TableStyleWrapper(wrappedObject);
            return wrapper;
        }

        /// <summary>
        /// Private, so instances are obtained only through CreateWrapper.
        /// </summary>
        private TableStyleWrapper(Word.TableStyle wrappedObject)
            : base(wrappedObject)
        {
        }
        /// <summary>
        /// Returns the raw COM object; its lifetime is tied to this wrapper.
        /// </summary>
        public Word.TableStyle GetUnsafeTableStyle()
        {
            return WrappedObject;
        }

        public WordEnums.WordRowAlignment Alignment
        {
            // The cast converts by number, not by name, so a WordRowAlignment value maps to
            // whichever WdRowAlignment has the same underlying integer.
            get { return (WordEnums.WordRowAlignment)WrappedObject.Alignment; }
            set { WrappedObject.Alignment = (Microsoft.Office.Interop.Word.WdRowAlignment)value; }
        }
        public int AllowBreakAcrossPage
        {
            // Passed through as an int unchanged, unlike AllowPageBreaks, which is a bool.
            get { return WrappedObject.AllowBreakAcrossPage; }
            set { WrappedObject.AllowBreakAcrossPage = value; }
        }
        public bool AllowPageBreaks
        {
            get { return WrappedObject.AllowPageBreaks; }
            set { WrappedObject.AllowPageBreaks = value; }
        }
        public BordersWrapper Borders => BordersWrapper.CreateWrapper(WrappedObject.Borders);
        public float BottomPadding
        {
            get { return WrappedObject.BottomPadding; }
            set { WrappedObject.BottomPadding = value; }
        }
        public int ColumnStripe
        {
            get { return WrappedObject.ColumnStripe; }
            set { WrappedObject.ColumnStripe = value; }
        }
        public int Creator => WrappedObject.Creator;

        public float LeftIndent
        {
            get { return WrappedObject.LeftIndent; }
            set { WrappedObject.LeftIndent = value; }
        }
        public float LeftPadding
        {
            get { return WrappedObject.LeftPadding; }
            set { WrappedObject.LeftPadding = value; }
        }
        public float RightPadding
        {
            get { return WrappedObject.RightPadding; }
            set { WrappedObject.RightPadding = value; }
        }

        public int RowStripe
        {
            get { return WrappedObject.RowStripe; }
            set { WrappedObject.RowStripe = value; }
        }
        public ShadingWrapper Shading => ShadingWrapper.CreateWrapper(WrappedObject.Shading);
        public float Spacing
        {
            get { return WrappedObject.Spacing; }
            set { WrappedObject.Spacing = value; }
        }
        public WordEnums.WordTableDirection TableDirection
        {
            // Like Alignment, both directions convert by numeric value between WordTableDirection
            // and WdTableDirection.
            get { return (WordEnums.WordTableDirection)WrappedObject.TableDirection; }
            set { WrappedObject.TableDirection = (Microsoft.Office.Interop.Word.WdTableDirection)value; }
        }
        public float TopPadding
        {
            get { return WrappedObject.TopPadding; }
            set { WrappedObject.TopPadding = value; }
        }
        /// <summary>
        /// Gets the formatting Word uses for one conditional region of the table, such as a header
        /// row or a banded row.
        /// </summary>
        public ConditionalStyleWrapper Condition(WordEnums.WordConditionCode conditionCode)
        {
            // The condition code reaches Word as the WdConditionCode with the same numeric value,
            // and each call wraps the returned conditional style afresh.
            return ConditionalStyleWrapper.CreateWrapper(WrappedObject.Condition((Microsoft.Office.Interop.Word.WdConditionCode)conditionCode));
        }
    }
}
