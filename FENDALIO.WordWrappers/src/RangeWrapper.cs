/*
 * Wraps a Word Range and serves as the main way to read and move text positions, reach the
 * document, tables, shapes, styles and other child objects, and move the user's selection to the
 * range. Child objects come back as new pooled wrappers that the caller disposes. A tag store is
 * built lazily per wrapper and released in Dispose. Word failures in Cells, IsWithinTable,
 * IsFollowsTable and TrySetFont are turned into null or false.
 */
using System;
using System.Drawing;

using FENDALIO.ComWrappers;
using MITEZA.Localization;
using FENDALIO.Logging;
using FENDALIO.SystemConfiguration;
using FENDALIO.WordWrappers.Tags;

namespace FENDALIO.WordWrappers
{
    public class RangeWrapper : FENDALIO.ComWrappers.ComWrapper<Microsoft.Office.Interop.Word.Range>
    {
        /// <summary>
        /// Protected rather than private so derived classes can construct themselves. Other code
        /// obtains instances through CreateWrapper.
        /// </summary>
        protected RangeWrapper(Microsoft.Office.Interop.Word.Range wrappedObject)
            : base(wrappedObject)
        {
        }

        /// <summary>
        /// Returns the underlying interop Range itself rather than a wrapper, for code that has to
        /// pass it to Word directly.
        /// </summary>
        public Microsoft.Office.Interop.Word.Range GetUnsafeRange()
        {
            return WrappedObject;
        }

        /// <summary>
        /// Hides the base Clone. It passes the current Range through
        /// IncrementRuntimeCallableWrapperReferenceCount and wraps what comes back. Unlike
        /// Duplicate, it does not ask Word for a new Range.
        /// </summary>
        public new virtual RangeWrapper Clone()
        {
            return
                CreateWrapper(
                    (Microsoft.Office.Interop.Word.Range)ComWrapperHelperFunctions.IncrementRuntimeCallableWrapperReferenceCount(WrappedObject));
        }

        /// <summary>
        /// Looks up the pool by typeof(RangeWrapper) and re-initializes any instance it gets back.
        /// If the pool returns nothing, a new RangeWrapper is built.
        /// </summary>
        public static RangeWrapper CreateWrapper(Microsoft.Office.Interop.Word.Range wrappedObject)
        {
            var wrapper
                = FENDALIO.ComWrappers.WrapperPoolsManager.GetWrapper(typeof(RangeWrapper)) as RangeWrapper;
            if (wrapper != null)
            {
                wrapper.Initialize(wrappedObject);
            }
            else
            {
                wrapper = new RangeWrapper(wrappedObject);
            }
            return wrapper;
        }

        #region IDisposable Members
        /// <summary>
        /// Disposes the tag store before calling base.Dispose and clears the field. A wrapper later
        /// reused from the pool therefore builds fresh tags for its new range instead of keeping
        /// stale ones.
        /// </summary>
        public override void Dispose()
        {
            if (_tags != null)
            {
                _tags.Dispose();
                _tags = null;
            }
            base.Dispose();
        }
        #endregion

        #region Properties
        public DocumentWrapper Document { get { return DocumentWrapper.CreateWrapper(WrappedObject.Document); } }

        public TablesWrapper Tables { get { return TablesWrapper.CreateWrapper(WrappedObject.Tables); } }

        /// <summary>
        /// Word returns the page of the range's active end as a boxed value, which is unboxed here.
        /// </summary>
        public int PageNumber { get { return (int)WrappedObject.get_Information(Microsoft.Office.Interop.Word.WdInformation.wdActiveEndPageNumber); } }

        public int Start { get { return WrappedObject.Start; } set { WrappedObject.Start = value; } }

        public int End { get { return WrappedObject.End; } set { WrappedObject.End = value; } }

        public string Text { get { return WrappedObject.Text; } set { WrappedObject.Text = value; } }

        public WordEnums.WordStoryType StoryType { get { return (WordEnums.WordStoryType)WrappedObject.StoryType; } }

        public SectionsWrapper Sections { get { return SectionsWrapper.CreateWrapper(WrappedObject.Sections); } }

        public FloatingShapeRangeWrapper ShapeRange { get { return FloatingShapeRangeWrapper.CreateWrapper(WrappedObject.ShapeRange); } }

        public InlineShapesWrapper InlineShapes { get { return InlineShapesWrapper.CreateWrapper(WrappedObject.InlineShapes); } }

        /// <summary>
        /// Reads InlineShapes from Word twice without wrapping it. The result is false when Word
        /// returns null or an empty collection.
        /// </summary>
        public bool HasInlineShapes { get { return WrappedObject.InlineShapes != null && WrappedObject.InlineShapes.Count > 0; } }

        public BookmarksWrapper Bookmarks { get { return BookmarksWrapper.CreateWrapper(WrappedObject.Bookmarks); } }

        public ApplicationWrapper Application { get { return ApplicationWrapper.CreateWrapper(WrappedObject.Application); } }

        /// <summary>
        /// Word's Duplicate is a separate Range with the same bounds, so moving its Start or End
        /// leaves this range unchanged.
        /// </summary>
        public RangeWrapper Duplicate { get { return CreateWrapper(WrappedObject.Duplicate); } }

        public WordsWrapper Words { get { return WordsWrapper.CreateWrapper(WrappedObject.Words); } }

        public FENDALIO.OfficeWrappers.OfficeWrapperEnums.WordColorIndex HightlightColorIndex
        {
            get { return (FENDALIO.OfficeWrappers.OfficeWrapperEnums.WordColorIndex)WrappedObject.HighlightColorIndex; }
            set { WrappedObject.HighlightColorIndex = (Microsoft.Office.Interop.Word.WdColorIndex)value; }
        }

        /// <summary>
        /// The interop method takes unit and count by ref as objects, so both are boxed first.
        /// MoveEnd does the same. The result is the number of units Word actually moved.
        /// </summary>
        public int MoveStart(WordEnums.WordUnits unit, int count)
        {
            object unitArg = (Microsoft.Office.Interop.Word.WdUnits)unit;
            object countArg = count;
            return WrappedObject.MoveStart(ref unitArg, ref countArg);
        }

        public int MoveEnd(WordEnums.WordUnits unit, int count)
        {
            object unitArg = (Microsoft.Office.Interop.Word.WdUnits)unit;
            object countArg = count;
            return WrappedObject.MoveEnd(ref unitArg, ref countArg);
        }

        public CellsWrapper Cells
        {
            get
            {
                // Starts as null, so any exception from Word while reading Cells makes the
                // property return null. Callers must check for null.
                CellsWrapper cw = null;
                try
                {
                    cw = CellsWrapper.CreateWrapper(WrappedObject.Cells);
                }
                catch
                {
                    //ignorujemy wyjątek, bo z jakąś tam druga czy trzecią iteracją potrafi nam się tablica w tabeli zrobić
                    //ale tylko sprawdzając, że coś tam jest w ogóle
                }
                return cw;
            }
        }

        public HyperlinksWrapper Hyperlinks
        {
            get { return HyperlinksWrapper.CreateWrapper(WrappedObject.Hyperlinks); }
        }

        public FontWrapper Font
        {
            get { return FontWrapper.CreateWrapper(WrappedObject.Font); }
        }

        /// <summary>
        /// Assigns the raw font from newFont to the range and returns true only if the assignment
        /// went through. StackOverflowException returns false without logging. Every other
        /// exception is logged through Logger.Default first.
        /// </summary>
        public bool TrySetFont(FontWrapper newFont)
        {
            try
            {
                WrappedObject.Font = newFont.GetUnsafeFont();
            }
            catch (StackOverflowException)
            {
                return false;
            }
            catch (Exception e)
            {
                Logger.Default.Error(e);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Built on the first read of Tags and cleared in Dispose, so each wrapper lifetime has at
        /// most one tag store.
        /// </summary>
        private IWordTags _tags;
        public IWordTags Tags
        {
            get { if (_tags == null)
                  { 
                      // The temporary DocumentWrapper is disposed as soon as RangeTags has been
                      // built from this range and the document's CustomProperties.
                      using (DocumentWrapper doc = Document) _tags = new RangeTags(this, doc.CustomProperties); 
                  }
              return _tags; }
        }
        #endregion

        #region Public Methods
        public void Collapse()
        {
            object missing = System.Reflection.Missing.Value;
            WrappedObject.Collapse(ref missing);
        }

        public int Move()
        {
            object missing = System.Reflection.Missing.Value;
            // Both arguments are Missing, so Word moves by its default unit and count. Collapse
            // likewise leaves the direction to Word.
            object count = System.Reflection.Missing.Value;
            return WrappedObject.Move(ref missing, ref count);
        }

        public RangeWrapper Next()
        {
            object missing = System.Reflection.Missing.Value;
            object count = System.Reflection.Missing.Value;
            // Built with new instead of CreateWrapper, so the returned wrapper does not come from
            // the pool.
            return new RangeWrapper(WrappedObject.Next(ref missing, ref count));
        }

        public void SetRange(int start, int end)
        {
            WrappedObject.SetRange(start, end);
        }

        /// <summary>
        /// Turns off event handling in GlobalSettings for the duration of the Word query. The
        /// finally turns it back on even if Word throws, so a failed query cannot leave handling
        /// disabled.
        /// </summary>
        public object GetInformation(WordEnums.WordInformation type)
        {
            GlobalSettings.Instance.DisableEventHandling();
            try
            {
                return WrappedObject.get_Information((Microsoft.Office.Interop.Word.WdInformation)type);
            }
            finally
            {
                GlobalSettings.Instance.EnableEventHandling();
            }
        }
        #endregion

        #region Public Properties
        public bool InHeaderFooter
        {
            // Word returns a boxed bool for these information types. Each read goes through
            // GetInformation, so event handling is paused while it runs.
            get { return (bool)GetInformation(WordEnums.WordInformation.wdInHeaderFooter); }
        }

        public bool InFootnote
        {
            get { return (bool)GetInformation(WordEnums.WordInformation.wdInFootnote); }
        }

        public bool InEndnote
        {
            get { return (bool)GetInformation(WordEnums.WordInformation.wdInEndnote); }
        }
        #endregion

        #region Public Methods
        public StyleWrapper GetStyle()
        {
            return StyleWrapper.CreateWrapper(
                (Microsoft.Office.Interop.Word.Style)WrappedObject.Style);
        }

        public TableWrapper GetFirstTable()
        {
            // The tables wrapper is disposed on leaving the block, including on the return path. A
            // range without tables makes the method throw a general Exception with a localized
            // message.
            using (TablesWrapper tables = Tables)
            {
                if (tables.Count > 0)
                {
                    return tables[0];
                }
            }
            throw new Exception(ResourceStrings.Word_NoTablesInGivenRange);
        }

        public void Select()
        {
            Select(this);
        }

        /// <summary>
        /// Moves Word to the right page, selects rangeToSelect and restores the view type. Page
        /// numbers, InEndnote and InHeaderFooter are read from this wrapper, while GoTo, the seek
        /// view and the selection act on rangeToSelect. Through Select() both are the same range.
        /// Every helper wrapper opened here is disposed when the block ends.
        /// </summary>
        protected void Select(RangeWrapper rangeToSelect)
        {
            using (ApplicationWrapper appWrapper = Application)
            using (DocumentWrapper appDocument = Document)
            using (WindowWrapper activeWindow = appDocument.ActiveWindow)
            using (SelectionWrapper activeSelection = appDocument.Selection)
            using (SelectionWrapper appSelection = appWrapper.Selection)
            using (ViewWrapper activeView = activeWindow.View)
            {
                WordEnums.WordViewType originalViewType = activeView.Type;
                int startPageNumber = activeSelection.ActiveEndPageNumber;
                int destPageNumber = PageNumber;
                // When the current selection is in the endnote pane, or the target is in an
                // endnote, that side's page is taken as the document's total page count. The
                // statistic counts footnotes and endnotes.
                if (appSelection.IsInEndnotePane)
                {
                    startPageNumber = appDocument.ComputeStatistics(WordEnums.WordStatistic.wdStatisticPages, true);
                }
                if (InEndnote)
                {
                    destPageNumber = appDocument.ComputeStatistics(WordEnums.WordStatistic.wdStatisticPages, true);
                }
                if (startPageNumber != destPageNumber)
                {
                    WordEnums.WordGoToItem goToItem = WordEnums.WordGoToItem.wdGoToPage;
                    WordEnums.WordGoToDirection goToDir = WordEnums.WordGoToDirection.wdGoToNext;
                    // Example: going from page 7 to page 3 gives a delta of -4, which becomes 4
                    // pages in the previous direction. Going from 3 to 7 gives 4 pages forward.
                    int pageDelta = destPageNumber - startPageNumber;
                    if (pageDelta < 0)
                    {
                        pageDelta *= -1;
                        goToDir = WordEnums.WordGoToDirection.wdGoToPrevious;
                    }
                    int pageCount = pageDelta;
                    // The wrapper returned by GoTo is disposed at once, because only the move it
                    // causes in Word is needed.
                    using (DocumentWrapper document = rangeToSelect.Document)
                    using (document.GoTo(goToItem, goToDir, pageCount))
                    {
                    /*since its all in using we don't have to do anything complicated*/
                    }
                }
                // Switches to print view before seeking and selecting. The original type is
                // restored as the last step.
                if (originalViewType != WordEnums.WordViewType.wdPrintView)
                {
                    activeView.Type = WordEnums.WordViewType.wdPrintView;
                }

                ViewWrapper.SetCorrectSeekView(rangeToSelect);

                rangeToSelect.WrappedObject.Select();
                // If the range lies in a header or footer and the view has a special pane open,
                // closes the pane at index 1, which is Word's second pane.
                if (InHeaderFooter && (Microsoft.Office.Interop.Word.WdSpecialPane)activeView.SplitSpecial != Microsoft.Office.Interop.Word.WdSpecialPane.wdPaneNone)
                {
                    using (PanesWrapper panes = activeWindow.Panes)
                    using (PaneWrapper pane = panes[1])
                    {
                        pane.Close();
                    }
                }

                activeView.Type = originalViewType;
            }
        }

        public bool InRange(RangeWrapper otherRange)
        {
            return WrappedObject.InRange(otherRange.WrappedObject);
        }

        public RangeWrapper NextStoryRange
        {
            get
            {
                // Word returns null after the last story, so the property returns null there.
                // Otherwise Word's NextStoryRange is read a second time to wrap it.
                if (null == WrappedObject.NextStoryRange)
                {
                    return null;
                }
                return CreateWrapper(WrappedObject.NextStoryRange);
            }
        }

        public void Cut()
        {
            WrappedObject.Cut();
        }

        public void PasteAndFormat(WordEnums.WordRecoveryType wdRecoveryType)
        {
            WrappedObject.PasteAndFormat((Microsoft.Office.Interop.Word.WdRecoveryType)wdRecoveryType);
        }

        public void Paste()
        {
            WrappedObject.Paste();
        }

        public bool IsWithinTable
        {
            get
            {
                try
                {
                    // Reading Columns serves as a probe. If Word throws for any reason, the range
                    // is treated as being outside a table.
                    object cols = WrappedObject.Columns;
                    return true;
                }
                catch
                {
                    return false;
                }
            }
        }

        public bool IsFollowsTable
        {
            get
            {
                try
                {
                    using (TablesWrapper tables = Tables)
                    {
                        // True when Word reports tables in the range but the Columns probe fails.
                        // Any exception along the way gives false.
                        return tables.Count > 0 && !IsWithinTable;
                    }
                }
                catch
                {
                    return false;
                }
            }
        }
        #endregion
    }
}
