/*
 * Presents a Word table's Rows collection as a zero-based, enumerable list of RowWrapper objects,
 * and adds row insertion, bulk deletion and layout settings. The indexer checks bounds against
 * Count and converts to Word's one-based index, while DeleteRows passes its start position to Word
 * unchanged. Every row returned is a new pooled wrapper that the caller disposes.
 */
using System.Collections;
using System.Collections.Generic;

using FENDALIO.ComWrappers;
using MITEZA.Localization;

namespace FENDALIO.WordWrappers
{
    public class RowsWrapper : FENDALIO.ComWrappers.ComWrapper<Microsoft.Office.Interop.Word.Rows>, IEnumerable<RowWrapper>, IEnumerableComWrapper<RowWrapper>
    {
        #region Constructors
        private RowsWrapper(Microsoft.Office.Interop.Word.Rows wrappedObject)
            : base(wrappedObject)
        {
        }

        /// <summary>
        /// Reuses a pooled RowsWrapper with the new collection, or constructs one.
        /// </summary>
        public static RowsWrapper CreateWrapper(Microsoft.Office.Interop.Word.Rows wrappedObject)
        {
            var wrapper
                = FENDALIO.ComWrappers.WrapperPoolsManager.GetWrapper(typeof(RowsWrapper)) as RowsWrapper;
            if (wrapper != null)
            {
                wrapper.Initialize(wrappedObject);
            }
            else
            {
                wrapper = new RowsWrapper(wrappedObject);
            }
            return wrapper;
        }
        #endregion

        #region Properties
        public RowWrapper this[int index]
        {
            get
            {
                // Accepts 0 to Count - 1 and throws IndexOutOfRangeException otherwise, which
                // includes every index when the table has no rows.
                if (index < 0 || index > Count - 1)
                {
                    throw new System.IndexOutOfRangeException(string.Format(ResourceStrings.IndexOutOfRangeExceptionMessage,
                                                                            index, Count, ResourceStrings.Names));
                }
                // Converts to Word's one-based numbering, so index 0 fetches Word's row 1.
                return RowWrapper.CreateWrapper(WrappedObject[index + 1]);
            }
        }

        public int Count { get { return WrappedObject.Count; } }
        #endregion

        #region Public Methods
        /// <summary>
        /// The new row goes before beforeRow, whose raw interop Row is passed by ref as Word's
        /// interop requires.
        /// </summary>
        public RowWrapper Add(RowWrapper beforeRow)
        {
            object beforeRowArg = beforeRow.GetUnsafeRow();
            return RowWrapper.CreateWrapper(WrappedObject.Add(ref beforeRowArg));
        }

        public RowWrapper Add()
        {
            // With Missing as the argument, Word appends the new row after the last one.
            object beforeRowArg = System.Reflection.Missing.Value;
            return RowWrapper.CreateWrapper(WrappedObject.Add(ref beforeRowArg));
        }
        #endregion

        #region Public Properties
        public float VerticalPosition
        {
            get { return WrappedObject.VerticalPosition; }
            set { WrappedObject.VerticalPosition = value; }
        }

        public int WrapAroundText
        {
            get { return WrappedObject.WrapAroundText; }
            set { WrappedObject.WrapAroundText = value; }
        }

        public WordEnums.WordRowHeightRule HightRule
        {
            get { return (WordEnums.WordRowHeightRule)WrappedObject.HeightRule; }
            set { WrappedObject.HeightRule = (Microsoft.Office.Interop.Word.WdRowHeightRule)value; }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// start is Word's one-based position, not the indexer's zero-based index. Each pass
        /// deletes whichever row now sits at that position, so later rows move up. For example,
        /// start 2 with rows 3 removes the rows originally at positions 2, 3 and 4. If rows is 0 or
        /// below, nothing is deleted.
        /// </summary>
        public void DeleteRows(int start, int rows)
        {
            for (int i = 0; i < rows; i++)
            {
                using (RowWrapper wrapper = RowWrapper.CreateWrapper(WrappedObject[start]))
                {
                    wrapper.Delete();
                }
            }
        }
        #endregion

        #region IEnumerable

        public IEnumerator<RowWrapper> GetEnumerator()
        {
            return new ComWrapperEnumerator<RowWrapper>(this);
        }

        /// <summary>
        /// Forwards to the generic enumerator, so both foreach forms use ComWrapperEnumerator.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
        #endregion
    }
}
