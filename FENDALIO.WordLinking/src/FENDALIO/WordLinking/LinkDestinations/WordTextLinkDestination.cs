/*
 * Represents a link destination whose content is plain text in a Word range. It holds a
 * destination range wrapper and that range's document. Insert loads the text from a temp file and
 * writes it either into the text frame of a lone floating shape or into the range itself; when
 * linking, it then trims the linked text, narrows the range to that text, and tags it with a
 * display tag and the link info. Update fetches fresh link info and rewrites the bookmarked text,
 * through the hyperlink when one exists. It then rebuilds the range around the new text, re-adds
 * the bookmark and tags, and either restores the cursor or moves it past the new text.
 * Highlighting, unlinking and navigation hand the current range to helper classes, and DisposeImpl
 * releases both the document and the range.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.Office.Interop.Word;
using FENDALIO.ComWrappers;
using FENDALIO.ExcelLinking;
using FENDALIO.Exceptions;
using FENDALIO.Interfaces;
using FENDALIO.Linking;
using FENDALIO.Linking.Interfaces;
using FENDALIO.Logging;
using FENDALIO.Notification.ToastNotification;
using FENDALIO.Utilities.Helper;
using FENDALIO.WordLinking.DestinationWrappers;
using FENDALIO.WordLinking.PasteOptions;
using FENDALIO.WordWrappers;
using static FENDALIO.WordWrappers.WordEnums;
using MITEZA.Localization;


namespace FENDALIO.WordLinking.LinkDestinations
{
    public class WordTextLinkDestination : WordBaseLinkDestination, ILinkToSingleCell
    {
        /// <summary>
        /// Replaced by a new wrapper at the end of each Update; Clone hands this same wrapper
        /// instance to the copy.
        /// </summary>
        private DestinationRangeWrapper _range;
        /// <summary>
        /// Taken from the range's document at construction and disposed together with the range in
        /// DisposeImpl.
        /// </summary>
        private DocumentWrapper _doc;

        public override DestinationType DestinationType
        {
            get { return DestinationType.WordText; }
        }

        public override string DisplayName
        {
            get
            {
                // Order of precedence: a custom name, then "Text : " plus the default name (for
                // example a default of "Revenue" gives "Text : Revenue"), and finally a label
                // generated from the linked text.
                if (LinkInfo.HasCustomDisplayName)
                {
                    return LinkInfo.DisplayName;
                }

                if (LinkInfo.DefaultDisplayName != "")
                {
                    return "Text : " + LinkInfo.DefaultDisplayName;
                }

                return PresentationUtils.GenerateLinkedTextDisplay(LinkInfo.LinkedText);
            }
        }

        /// <summary>
        /// Name of the Range if it is a bookmark
        /// </summary>
        public override string ObjectTagId
        {
            get { return _range.Tags.ObjectTagId; }
        }

        /// <summary>
        /// Gets the destination range of the destination.
        /// </summary>
        public DestinationRangeWrapper Range
        {
            get { return _range; }
        }

        public override string DisplayLocation
        {
            get
            {
                // Computed once per instance and cached; later moves of the range do not change
                // the cached value.
                if (_displayLocation != null)
                {
                    return _displayLocation;
                }

                if (WordUtils.LinkIsWithinHeaderFooter(_range, DisplayName))
                {
                    _displayLocation = "Header/Footer";
                }
                else if (_range.InEndnote)
                {
                    // Text in an endnote reports the document's total page count rather than the
                    // page of the range itself.
                    _displayLocation = "Page " + _doc.ComputeStatistics(WordStatistic.wdStatisticPages, true);
                }
                else
                {
                    _displayLocation = "Page " + _range.GetInformation(WordInformation.wdActiveEndPageNumber);
                }

                return _displayLocation;
            }
        }

        public override DocumentType DocumentType
        {
            get { return DocumentType.Word; }
        }

        public WordTextLinkDestination(LinkInfo linkInfo, DestinationRangeWrapper range)
        {
            LinkInfo = linkInfo;
            _range = range;
            _doc = range.Document;
        }
        
        public override void HighlightLinkDestination()
        {
            bool isValidationOff = false;
            // The helper is told when validation is switched off for this link.
            isValidationOff = ValidationResult == global::FENDALIO.Linking.Validators.ValidationResult.Off ? true : false;

            try
            {
                MITEZA.WordLinking.HighlightLinkHelpers.HighlightLinkedItemsHelper.HighlightTextLinkDestination(_range, isValidationOff);
            }
            catch (Exception e)
            {
                Logger.Default.Error(e);
            }
        }

        public override bool UnHighlightLinkDestination()
        {
            bool isvalidationOff = false;
            isvalidationOff = ValidationResult == global::FENDALIO.Linking.Validators.ValidationResult.Off ? true : false;

            try
            {

                return MITEZA.WordLinking.HighlightLinkHelpers.HighlightLinkedItemsHelper.UnHighlightTextLinkDestination(_range, isvalidationOff);
            }
            catch (Exception e)
            {
                Logger.Default.Error(e);
            }
            // Reached only after a logged failure, which reports the destination as not
            // unhighlighted.
            return false;
        }

        public override bool IsLinkDestinationHighlighted(bool isRemoveCanExecuteAction)
        {
            // Unlike the highlight and unhighlight methods, this one always passes false for the
            // validation-off argument and does not catch errors.
            return MITEZA.WordLinking.HighlightLinkHelpers.HighlightLinkedItemsHelper.IsTextLinkDestinationHighlighted(_range, false, isRemoveCanExecuteAction);
        }

        public override void Insert(bool withlink, float offset)
        {
            // Nothing is pasted when the text info is empty or whitespace; the user sees an error
            // toast and the range is left as it was.
            if (string.IsNullOrWhiteSpace(LinkInfo.TextInfo.Text))
            {
                ToastNotificationManager.Instance.Show(ResourceStrings.General_PasteAsText_EmptySelection, Interfaces.ToastNotificationType.Error);
                return;
            }
            int floatingShapesCount = 0;
            bool hasSmartObject = false;
            string originalText;

            using (WindowWrapper window = _doc.ActiveWindow)
            using (SelectionWrapper selection = window.Selection)
            using (InlineShapesWrapper inlineShapes = _range.InlineShapes)
            {
                // SmartArt is looked for only when the selection is an inline shape; each inline
                // shape in the range is disposed after its type is read.
                if (selection.Type == WordSelectionType.wdSelectionInlineShape && inlineShapes != null)
                {
                    // intent is to block pasting texto over inline smart object, having difficulties with distinguish link removal is part of send selection we want to couse error if some issue here
                    foreach (InlineShapeWrapper inlineShapeWrapper in inlineShapes)
                    {
                        using (inlineShapeWrapper)
                        {
                            if (inlineShapeWrapper.Type == WordInlineShapeType.wdInlineShapeSmartArt)
                            {
                                hasSmartObject = true;
                            }
                        }
                    }
                }
                // Runs before the SmartArt check, so an entirely selected table is deleted even
                // when the paste is then refused.
                ClearSelection(selection);
            }

            if (hasSmartObject)
            {
                ToastNotificationManager.Instance.Show(ResourceStrings.Word_Paste_CantPasteInlineToSmartObjects, Interfaces.ToastNotificationType.Error);
                // this destination should be removed without prompt
                if(IsSendToAction)
                {
                    // During a send-to action the exception asks the caller to remove this
                    // destination; otherwise the method simply returns.
                    throw new RemoveTableLinkException(string.Empty);
                }
                return;
            }

            using (FloatingShapeRangeWrapper shapeRange = _range.ShapeRange)
            {
                // The shape count is taken before any text is written and decides below whether
                // the text goes into a shape's text frame.
                floatingShapesCount = shapeRange.Count;
            }

            // Saved so that a COM failure during the paste can put the old text back.
            originalText = _range.Text;

            try
            {
                string textFromFile = TempFileManager.Instance.LoadText(LinkInfo.TextInfo.FileName);

                //Handle Send To Excel unicode en-dash (\u2013) problem:
                textFromFile = textFromFile.Replace(Char.ConvertFromUtf32(0x2013), "-"); //\u2013

                // When no single text-capable shape qualifies, the text replaces the range
                // contents directly.
                if (!PasteTextInTheShape(floatingShapesCount, textFromFile))
                {
                    _range.Text = textFromFile;
                }

                if (withlink)
                {
                    // A null range text is stored as an empty string; otherwise the linked text is
                    // stored trimmed, and that trimmed value decides the span that gets
                    // bookmarked.
                    LinkInfo.LinkedText = _range.Text == null ? String.Empty : _range.Text.Trim();
                    using (RangeWrapper rangeForBookmark = GetRangeToUseForBookmark(_range, LinkInfo.LinkedText))
                    {
                        // The source is updated first; then the display tag and the link info tag
                        // are applied to the narrowed range, and finally overlapping bookmarks are
                        // fixed across the document.
                        UpdateSource();

                        WordUtils.SetDisplayTag(_doc, rangeForBookmark.Tags, LinkInfo);

                        TagLinkInfo(rangeForBookmark);
                        WordUtils.FixOverlappedBookmarks(_doc);
                    }
                }

                //need to explicitly set the Text of the range for Text Only/Keep Text only as well
                //this is required because the insert operation sets the end of the paste location
                //to before any link inserted by TagDestination (below). So we need to move the range
                //to the end of the paste text after we've inserted the link (but we need to insert
                //the link where we want the end to be)
                if (_range.Text != null)
                {
                    using (WindowWrapper window = _doc.ActiveWindow)
                    using (SelectionWrapper selection = window.Selection)
                    {
                        // Moves the cursor right by the full length of the range text, leaving it
                        // after the pasted text.
                        selection.MoveRight(WordUnits.wdCharacter, _range.Text.Length);                     
                    }
                }
            }
            catch (COMException)
            {
                // Only COM errors restore the original text; other exceptions propagate without a
                // restore.
                _range.Text = originalText;
                throw;
            }
        }

        private bool PasteTextInTheShape(int floatingShapesCount, string text)
        {
            bool pasted = false;
            using (FloatingShapeRangeWrapper shapeRange = _range.ShapeRange)
            {
                // The text goes into a shape only when the range holds exactly one floating shape
                // that is not a group, has no inline shapes and has empty text; a picture is
                // skipped even then, and false sends the caller back to writing the range text.
                if (floatingShapesCount == 1 &&
                    _range.HasInlineShapes == false &&
                    string.IsNullOrEmpty(_range.Text) &&
                    shapeRange.Type != FENDALIO.OfficeWrappers.OfficeWrapperEnums.ShapeType.Group)
                {
                    using (FloatingShapeWrapper shape = shapeRange[0])
                    {
                        if (shape.Type != FENDALIO.OfficeWrappers.OfficeWrapperEnums.ShapeType.Picture)
                        {
                            using (TextFrameWrapper tf = shape.TextFrame)
                            using (RangeWrapper tfRange = tf.TextRange)
                            {
                                tfRange.Text = text;
                                pasted = true;
                            }
                        }
                    }

                }
            }

            return pasted;
        }

        private void ClearSelection(SelectionWrapper selection)
        {
            // Acts only when the whole table is selected, and deletes the first table of the
            // selection; a partial selection is left as it is.
            if (WordBasePasteOption.IsEntireTableSelected(selection))
            {
                using (TablesWrapper tablesWrapper = selection.Tables)
                    using (TableWrapper table = tablesWrapper[0])
                    {
                        // Note that this will not delete the cell (even though selecting the cell prior shows
                        // text and bookmark removed) - the cell will remain, but with an empty paragraph
                        table.Delete();
                    }
            }
        }

        public override void Update()
        {
            // The cursor location is captured before anything changes; it is used at the end to
            // decide where the selection ends up.
            using (RangeWrapper current = GetCurrentCursorLocation())
            {
                // The old linked text is kept because it is needed to find the full bookmarked
                // range, even after LinkInfo has been replaced on the next lines.
                string originalText = LinkInfo.LinkedText;
                // A snapshot used to roll LinkInfo back when the specific COM error below occurs.
                LinkInfo originalLinkInfo = LinkInfo.Clone();
                LinkInfo = ExcelLinkManager.GetUpdatedLinkInfo(this, maintainDimension: false, linkOperation: LinkOperation.ChangeSource);

                using (RangeWrapper rangeToUpdate = WordUtils.GetFullRangeFromBookmarkedRange(_range, originalText))
                {
                    // The display tag and the bookmark name are read before the tags are deleted,
                    // so they can be applied again to the rebuilt range.
                    string tag = WordUtils.GetDisplayTag(_doc, rangeToUpdate);
                    string melmefenBookmarkName;
                    using (BookmarkWrapper bm = WordUtils.GetMELMEFENBookmark(rangeToUpdate))
                        melmefenBookmarkName = bm.Name;

                    // delete bookmark and tags so if the destination is completely replaced, we don't keep old tags/bookmark
                    rangeToUpdate.Tags.DeleteTag(LinkInfo.TagName);
                    rangeToUpdate.Tags.DeleteTag("MELMEFENId");

                    StyleWrapper bookmarkStyle = null;
                    FontWrapper bookmarkFormat = null;
                    bool textIsLinked = true;

                    // Starts as the old text so that, if the try block fails before currentText is
                    // reassigned, the finally block still narrows the bookmark around the old
                    // text.
                    string currentText = rangeToUpdate.Text;

                    try
                    {
                        string textToInsert = LinkInfo.LinkedText.Replace(Char.ConvertFromUtf32(0x2013), "-"); //change en-dash to '-'
                        using (HyperlinksWrapper hyperlinks = rangeToUpdate.Hyperlinks)
                        {
                            // With a hyperlink present, both the address and the display text are
                            // set to the new text instead of replacing the range text.
                            if (hyperlinks.Count > 0)
                            {
                                // updating a hyperlink - doesn't work otherwise because hyperlink is a field and not just formatting
                                using (var hyperlink = hyperlinks[0])
                                {
                                    hyperlink.Address = textToInsert;
                                    hyperlink.TextToDisplay = textToInsert;
                                }
                            }
                            else if (!Equals(rangeToUpdate.Text, textToInsert))
                            {
                                rangeToUpdate.Text = textToInsert;
                            }
                        }

                        // The stored linked text is re-read from Word and trimmed; if the range is
                        // empty, the replaced value is kept.
                        if (!string.IsNullOrEmpty(rangeToUpdate.Text))
                        {
                            LinkInfo.LinkedText = rangeToUpdate.Text.Trim();
                        }

                        currentText = LinkInfo.LinkedText;

                        if (string.IsNullOrEmpty(currentText))
                        {
                            // An empty result leaves the bookmark and tags off the rebuilt range
                            // in the finally block.
                            textIsLinked = false;
                        }
                    }
                    catch (COMException ex)
                    {
                        // sometimes we can cause an exception when something is wrong in the doc (text we insert is too long)
                        // catch the exception, delete the bookmark that is in that state so the doc can be loaded normally next time
                        if (ex.ErrorCode == -2146822164)
                        {
                            using (BookmarkWrapper bm = WordUtils.GetMELMEFENBookmark(rangeToUpdate))
                            {
                                if (bm != null) bm.Delete();
                            }
                            LinkInfo = originalLinkInfo;
                        }

                        throw;
                    }
                    finally
                    {
                        // Always runs, even after an exception: _range is rebuilt as the span of
                        // rangeToUpdate around currentText.
                        using (RangeWrapper rangeForBookmark = GetRangeToUseForBookmark(rangeToUpdate, currentText))
                        {
                            // The extra reference lets the new wrapper outlive rangeForBookmark,
                            // which is disposed when this block ends.
                            Range newRange = ComWrapperHelperFunctions.IncrementRuntimeCallableWrapperReferenceCount(rangeForBookmark.GetUnsafeRange()) as Range;
                            if (_range != null)
                            {
                                _range.Dispose();
                                _range = null;
                            }
                            _range = DestinationRangeWrapper.CreateWrapper(newRange);
                        }

                        if (textIsLinked)
                        {
                            // OK - add new MELMEFEN bookmark to the full range of text, and force bookmark to be updated in outer range
                            using (BookmarksWrapper bookmarks = _range.Bookmarks)
                            {
                                // Walking from the last bookmark to the first, the start of each
                                // bookmark inside the new range is moved to the range end before
                                // the saved bookmark name is added again.
                                for (int i = bookmarks.Count - 1; i >= 0; i--)
                                using (BookmarkWrapper tmpBm = bookmarks[i])
                                {
                                    tmpBm.Start = _range.End;
                                }
                                // The bookmark covers the full rangeToUpdate, while the link info
                                // and the display tag below go onto the narrowed _range.
                                using (bookmarks.Add(melmefenBookmarkName, rangeToUpdate))
                                {} // for suppress warning
                                TagLinkInfo(_range);
                                _range.Tags.SetTag("MELMEFENId", tag);
                            }
                        }

                        if (bookmarkStyle != null) bookmarkStyle.Dispose();
                        if (bookmarkFormat != null) bookmarkFormat.Dispose();
                    }
                }


                using (BookmarkWrapper newText = WordUtils.GetMELMEFENBookmark(_range))
                using (BookmarkWrapper currentTextBmk = WordUtils.GetMELMEFENBookmark(current))
                {
                    // If the cursor was not inside a bookmark, or was inside a different one, the
                    // captured location is selected again; otherwise the cursor is moved right
                    // past the updated text.
                    if (currentTextBmk == null || (newText != null && newText.Name != currentTextBmk.Name))
                    {
                        // Select the updated text
                        current.Select();
                    }
                    else if (!string.IsNullOrEmpty(_range.Text))
                    {
                        using (WindowWrapper window = _doc.ActiveWindow)
                        using (SelectionWrapper selection = window.Selection)
                        {
                            selection.MoveRight(WordUnits.wdCharacter, _range.Text.Length);
                        }
                    }
                }
            }
        }

         private RangeWrapper GetCurrentCursorLocation()
         {
            RangeWrapper current = null;
            try
            {
                // "\Sel" is Word's predefined bookmark for the current selection.
                using (BookmarksWrapper bookmarkWrapper = _doc.Bookmarks)
                using (BookmarkWrapper selectBmk = bookmarkWrapper["\\Sel"])
                {
                    current = selectBmk.Range;
                }
            }
            catch (COMException ex)
            {
                //-2146822347 is thrown when there is no selection
                if (ex.ErrorCode != -2146822347)
                {
                    throw;
                }

                // When there is no selection, a copy of the destination range stands in for the
                // cursor location.
                current = _range.Duplicate;
            }

            return current;
         }

        public override void UpdateLinkInfo()
        {
            // Writes the serialized link info and clears the cached validator, so that a new
            // validator is built from the updated info.
            _range.Tags.SetTag(LinkInfo.TagName, LinkInfo.ToString());
            _sourceValidator = null;
        }

        public override void UpgradeLinkInfo()
        {
           // Removes the MELMEFENLink tag, then writes the link info tag through UpdateLinkInfo.
           _range.Tags.DeleteTag("MELMEFENLink");
           UpdateLinkInfo();
        }

        public override void Unlink()
        {
            //ensure dashed outline is removed first
            MITEZA.WordLinking.HighlightLinkHelpers.HighlightLinkedItemsHelper.UnHighlightTextLinkDestination(_range, true);
            WordUtils.CleanupLinkedObject(_range);
        }

        public override void GoToDestination()
        {
            _range.Select(LinkInfo.LinkedText);
        }

        public override void ReadShapeCoordinates()
        {
            GetRangeCoordinates(_range);
        }

        public override ILinkDestination Clone()
        {
            // The copy gets a clone of LinkInfo but shares the same range wrapper instance.
            return new WordTextLinkDestination(LinkInfo.Clone(), _range);
        }

        public bool IsValidTextLink()
        {
            return WordUtils.IsValidTextLink(_range, LinkInfo); 
        }

        private bool RangeHasConsistentFormatting(RangeWrapper fullRange)
        {
            // A font property equal to this value, or an empty font name, counts as mixed
            // formatting across the range.
            int inconsistentFormattingValue = 9999999;

            using (FontWrapper currentFormat = fullRange.Font)
            {
                return currentFormat.Bold != inconsistentFormattingValue
                    && currentFormat.Italic != inconsistentFormattingValue
                    && currentFormat.StrikeThrough != inconsistentFormattingValue
                    && currentFormat.DoubleStrikeThrough != inconsistentFormattingValue
                    && currentFormat.Shadow != inconsistentFormattingValue
                    && currentFormat.Outline != inconsistentFormattingValue
                    && currentFormat.Emboss != inconsistentFormattingValue
                    && currentFormat.Engrave != inconsistentFormattingValue
                    && currentFormat.AllCaps != inconsistentFormattingValue
                    && currentFormat.Hidden != inconsistentFormattingValue
                    && currentFormat.Name != string.Empty
                    && (int)currentFormat.Underline != inconsistentFormattingValue
                    && (int)currentFormat.Color != inconsistentFormattingValue
                    && (int)currentFormat.Size != inconsistentFormattingValue
                    && (int)currentFormat.Animation != inconsistentFormattingValue;
            }
        }

        /// <summary>
        /// Duplicate and update range for this link to 
        /// exclude and trailing or leading whitespace.
        /// Exclusion of whitespace prevents link visuals 
        /// from growing incorrectly, and avoids an issue with
        /// Word duplicating a dfestination for which the whitespace 
        /// included in the bookmarked range exceeds the range of the paragraph
        /// in which it resides.
        /// Before calling this method, range must already be processed by 
        /// WordUtils.GetFullRangeFromBookmarkedRange.
        /// </summary>
        /// <returns></returns>
        private RangeWrapper GetRangeToUseForBookmark(RangeWrapper range, string linkText)
        {
            // Example: with range text "  Total " and link text "Total", the case-insensitive last
            // match is at 2, so the end is 7; the start moves by 2 and the end by -(8 - 7) = -1,
            // leaving exactly "Total".
            RangeWrapper fullRange = range.Duplicate;

            //bookmarks are character based, so we need to move it that way when we adjust the
            // start and end.
            WordUnits wordUnitType = WordUnits.wdCharacter;

            if (fullRange.Text != null)
            {
                string lowerCaseRangeText = fullRange.Text.ToLowerInvariant();
                string lowerCaseLinkText = linkText.ToLowerInvariant();

                // The search ignores case, and the last occurrence is used when the link text
                // appears more than once.
                int linkIndexInRange = lowerCaseRangeText.LastIndexOf(lowerCaseLinkText);
                int endOfLinkInRange = linkIndexInRange + linkText.Length;

                int moveStartAmount  = linkIndexInRange;
                // Uses the caller's range text, which is the same text as the duplicate built
                // above.
                int moveEndAmount    = -1 * (range.Text.Length - endOfLinkInRange);

                fullRange.MoveStart(wordUnitType, moveStartAmount);
                fullRange.MoveEnd(wordUnitType, moveEndAmount);
            }

            return fullRange;
        }

        public override void DisposeImpl()
        {
            // Releases the document first and then the range, and nulls both fields before the
            // base class runs its own disposal.
            if (_doc != null)
            {
                _doc.Dispose();
                _doc = null;
            }

            if (_range != null)
            {
                _range.Dispose();
                _range = null;
            }

            base.DisposeImpl();
        }
    }
}
