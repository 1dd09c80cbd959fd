/*
 * Either moves every slide's speaker notes onto added summary slides or only deletes them, once
 * the user confirms in a Yes/No dialog. MoveOrDeleteAllSlideNotes walks the original slides. For
 * each one, ReadAndDeleteNotesDataFromEachSlide reads and removes the notes text. In move mode,
 * ManageNotesContentInNewSlide then appends that text under a numbered heading to the current
 * collecting slide, and starts another slide once the content passes 21 lines. The collecting
 * slide's wrappers, the paragraph window and the map of heading positions are fields shared by
 * these calls, and CleanUp releases them before each new slide. Headings are made bold at the end
 * by matching the paragraph start positions recorded earlier.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using FENDALIO.Automation;
using FENDALIO.ComWrappers;
using FENDALIO.Exceptions;
using FENDALIO.Interfaces;
using FENDALIO.Logging;
using FENDALIO.Notification;

using FENDALIO.Notification.ProgressDialogue;
using FENDALIO.Notification.ToastNotification;
using FENDALIO.OfficeWrappers;
using FENDALIO.PowerPointWrappers;

using Microsoft.Office.Interop.PowerPoint;

using MITEZA.Localization;
using MITEZA.PowerPointAutomation;

using Core = Microsoft.Office.Core;

namespace MITEZA.PowerPointLayoutApi
{
    public class ManagePowerPointNotesAutomationAction :
        PowerPointAutomationAction
    {
        private readonly ApplicationWrapper _application;
        /// <summary>
        /// Maps the character start position of each heading paragraph on the current collecting
        /// slide to msoTrue. CleanUp clears it, so positions only ever refer to one slide.
        /// </summary>
        private readonly Dictionary<int, Core.MsoTriState> _paragraphFontList =
            new Dictionary<int, Core.MsoTriState>();
        private PresentationWrapper _activePresentation;
        /// <summary>
        /// The collecting slide stays null until the first note is moved, and CleanUp resets it to
        /// null. That makes ManageNotesContentInNewSlide create a fresh slide.
        /// </summary>
        private SlideWrapper _newSlide;
        private TextRangeWrapper _newSlideContentRange;
        private ShapeWrapper _newSlideContentPlaceholder;
        private TextFrameWrapper _newSlideTextFrame;
        /// <summary>
        /// Window of paragraphs searched for the newest heading; UpdateFontWeightForEachNoteHeader
        /// reassigns it to the whole content.
        /// </summary>
        private List<TextRangeWrapper> _paragraphsList;

        /// <summary>
        /// Set by the first slide with non-blank notes and never reset. It decides whether bolding
        /// runs and which toast is shown.
        /// </summary>
        private Boolean _hasSlideNotes = false;
        /// <summary>
        /// Slide count before any collecting slide is added. It bounds paragraph reads and
        /// identifies the first collecting slide.
        /// </summary>
        private Int32 _initialslideCount;
        private String _notesText = String.Empty;
        // 1 to account for the Title Paragraph in New Slide
        private Int32 _prevParagraphCount = 1;

        private readonly Boolean _moveSlideNotes;

        /// <summary>
        /// PowerPoint paragraph indexes start at 1.
        /// </summary>
        private const Int32 PARAGRAPH_STARTINDEX = 1;
        /// <summary>
        /// Each moved note is expected to add three paragraphs (blank separator, heading, note), so
        /// reads are capped at slide count × 3. For example, 10 slides give paragraphs 1 to 30, and
        /// paragraphs past that are not read.
        /// </summary>
        private const Int32 PARAGRAPH_LENGTH = 3;
        /// <summary>
        /// Number of paragraphs after the old text that are searched for the new heading.
        /// </summary>
        private const Int32 SUB_PARAGRAPH_LENGTH = 6;
        /// <summary>
        /// Line count past which the note text is shrunk to fit, and the current slide is closed.
        /// </summary>
        private const Int32 SLIDE_CONTENT_LENGTH = 21;

        /// <summary>
        /// Positions and sizes are in points, as in the PowerPoint object model.
        /// </summary>
        private const Int32 TITLE_PLACEHOLDER_TOP = 17;
        private const Int32 TITLE_PLACEHOLDER_LEFT = 25;

        private const Int32 TITLE_TEXT_FONTSIZE = 28;
        private const Int32 CONTENT_PLACEHOLDER_HEIGHT = 382;
        private const Int32 CONTENT_PLACEHOLDER_WIDTH = 671;
        private const Int32 CONTENT_PLACEHOLDER_TOP = 64;
        private const Int32 CONTENT_PLACEHOLDER_LEFT = 25;
        private const Int32 CONTENT_TEXT_FONTSIZE = 12;

        /// <summary>
        /// PowerPoint separates paragraphs with a carriage return, so a paragraph whose text is
        /// only this character is blank.
        /// </summary>
        private const Char NEW_LINE_BREAK = '\r';

        /// <summary>
        /// Passes the command name as the activity type id and "EDIT" as the category, with the
        /// three base flags set to true.
        /// </summary>
        public ManagePowerPointNotesAutomationAction(
            ApplicationWrapper application,
            Boolean moveSlideNotes, String commandName) :
            base(application, commandName, "EDIT", true, true, true)
        {
            _application = application;
            _moveSlideNotes = moveSlideNotes;
        }

        protected override void PreAutomationTasks()
        {
            base.PreAutomationTasks();

            var message = _moveSlideNotes
                ? ResourceStrings.PPT_MoveSlideNotes_ConfirmationDialogMessage
                : ResourceStrings.PPT_DeleteSlideNotes_ConfirmationDialogMessage;

            // The question differs for move and delete mode; answering No stops the action before
            // any slide is touched.
            if (OfficeMessageBox.Instance.ShowPure(message,
                    ResourceStrings.General_General_CompanyName,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) ==
                DialogResult.No)
            {
                throw new AutomationActionCanceledException();
            }
        }

        protected override void AutomationTask()
        {
            MoveOrDeleteAllSlideNotes();
        }

        private void DeleteSlideNotes(SlideRange notesRange)
        {
            // Removes the notes placeholder at index 2, the same shape whose text
            // ReadAndDeleteNotesDataFromEachSlide just read.
            notesRange.Shapes.Placeholders[2].Delete();
        }

        private void MoveOrDeleteAllSlideNotes()
        {
            using (_activePresentation = _application.ActivePresentation)
            {
                bool notesDone = false;
                try
                {
                    var notesData = new PowerPointNotes();
                    _application.ScreenUpdating = true;

                    if (_moveSlideNotes)
                    {
                        // The progress dialog is only used in move mode; the finally block stops
                        // it under the same condition.
                        ProgressDialogueManager.Instance.Start();
                    }

                    // Read Notes of each slide.
                    using (var slides = _activePresentation.Slides)
                    {
                        // Captured before any collecting slide exists, so later added slides do
                        // not change the total shown in progress or the title check.
                        _initialslideCount = slides.Count;
                        foreach (var slide in slides)
                        {
                            using (slide)
                            {
                                var slideTitle = GetSlideTitle(slide);
                                var slideIndex = slide.SlideNumber;

                                // Proceed if slide has notes |
                                // Not Proceed if slide does not have notes.
                                notesData = ReadAndDeleteNotesDataFromEachSlide(slide, slideTitle);
                                // Because _hasSlideNotes stays true after the first slide with
                                // notes, the blank-note check is what skips slides without notes.
                                if (_hasSlideNotes && _moveSlideNotes && !String.IsNullOrWhiteSpace(notesData.Note))
                                {
                                    ManageNotesContentInNewSlide(notesData, slideIndex, slideTitle);
                                }
                            }
                        }
                        // This runs only if every slide was processed. An exception before it is
                        // logged and passed on to the caller, so no success toast is shown.
                        notesDone = true;
                        PerformPostSuccessActions();
                    }
                }
                catch (Exception ex)
                {
                    // Failures after notesDone, which can only come from
                    // PerformPostSuccessActions, are logged here and not rethrown.
                    Logger.Default.Error(ex.Message + ": " + ex.StackTrace.ToString());
                    if (!notesDone)
                    {
                        throw;
                    }
                }
                finally
                {
                    // Runs on success, failure and cancellation alike.
                    _application.ScreenUpdating = true;

                    if (_moveSlideNotes)
                    {
                        ProgressDialogueManager.Instance.Stop();
                    }
                }
            }
        }

        private void PerformPostSuccessActions()
        {
            if (_hasSlideNotes)
            {
                // Make only the Note headings bold
                if (_moveSlideNotes)
                {
                    // Bolds the last collecting slide; earlier ones were bolded before CleanUp in
                    // ManageNotesContentInNewSlide.
                    UpdateFontWeightForEachNoteHeader();
                }

                SelectFirstSlideAfterSuccess();
                ShowAppropriateSuccessToast();
            }
            else
            {
                // Reached when no slide had non-blank notes, in either mode.
                ToastNotificationManager.Instance.Show(ResourceStrings.PPT_MoveSlideNotes_NotesNotFoundMessage,
                    ToastNotificationType.Success); // Used the Success Type to include a checkmark.
            }
        }

        private void ManageNotesContentInNewSlide(
            PowerPointNotes notesData,
            Int32 currentSlideNumber,
            String currentSlideTitle)
        {
            // Create one slide.
            if (_newSlide == null)
            {
                InitializeNewSlide();
            }

            // A note longer than 21 lines turns on shrink-to-fit for the content shape, so the
            // text stays inside the placeholder.
            if (notesData.NoteLength > SLIDE_CONTENT_LENGTH)
            {
                var textFrame2 = _newSlideContentPlaceholder.TextFrame2;

                using (textFrame2)
                {
                    textFrame2.AutoSize = Core.MsoAutoSize.msoAutoSizeTextToFitShape;
                }
            }
            
            // Create New Slide after 21 lines have been added.
            if (_newSlideContentRange.Lines.Count > SLIDE_CONTENT_LENGTH)
            {
                // Bolding must run before CleanUp, because CleanUp clears the position map. The
                // line check happens before appending, so the note that crosses 21 lines still
                // stays on the old slide.
                UpdateFontWeightForEachNoteHeader();
                CleanUp();
                InitializeNewSlide();
            }

            // Add Notes on one/new slide.
            AddNotesContentToNewSlide(_newSlideContentRange, notesData);
            // Must follow the append, because the heading positions only exist once the new text
            // is set.
            AddFontInformationToList(notesData.SlideTitle);
            ProgressDialogueManager.Instance.SetStatus(
                ResourceStrings.PPT_MoveSlideNotes_ProgressDialogCaption,
                string.Format(ResourceStrings.PPT_Notes_ProgressDialogMessage, currentSlideNumber, _initialslideCount, currentSlideTitle),
                String.Empty);
        }

        private void ShowAppropriateSuccessToast()
        {
            if (_moveSlideNotes)
            {
                ToastNotificationManager.Instance.Show(ResourceStrings.PPT_MoveSlideNotes_SuccessMessage,
                    ToastNotificationType.Success); // Used the Success Type to include a checkmark.
            }
            else
            {
                ToastNotificationManager.Instance.Show(ResourceStrings.PPT_DeleteSlideNotes_SuccessMessage,
                    ToastNotificationType.Success); // Used the Success Type to include a checkmark.
            }
        }

        /// <summary>
        /// Returns the text of the first placeholder, or an empty string when the slide has no
        /// placeholders.
        /// </summary>
        private String GetSlideTitle(SlideWrapper slide)
        {
            var title = String.Empty;
            using (var shapes = slide.Shapes)
            {
                using (var placeholders = shapes.Placeholders)
                {
                    if (placeholders.Count > 0)
                    {
                        using (var titlePlaceholder = placeholders[0])
                        {
                            using (var textFrame = titlePlaceholder.TextFrame)
                            {
                                using (var textRange = textFrame.TextRange)
                                {
                                    title = textRange.Text;
                                }
                            }
                        }
                    }
                }
            } return title;
        }

        /// <summary>
        /// Selects the slide at index 0 of the wrapper collection.
        /// </summary>
        private void SelectFirstSlideAfterSuccess()
        {
            using (var slides = _activePresentation.Slides)
            {
                using (var slide = slides[0])
                {
                    slide.Select();
                }
            }
        }

        /// <summary>
        /// Compares each non-blank paragraph in the current window with the heading, ignoring
        /// carriage returns, and records its start position. Dictionary.Add throws if a position is
        /// already recorded.
        /// </summary>
        private void AddFontInformationToList(String noteContentHeader)
        {
            foreach (var textRange in _paragraphsList)
            {
                using (textRange)
                {
                    if ((textRange.Text != NEW_LINE_BREAK.ToString()) &&
                        (textRange.Text.Trim(NEW_LINE_BREAK) == noteContentHeader.Trim(NEW_LINE_BREAK)))
                    {
                        _paragraphFontList.Add(textRange.Start, Core.MsoTriState.msoTrue);
                    }
                }
            }
        }

        /// <summary>
        /// Takes shape 1 of the new slide as the content shape and keeps its frame and range in
        /// fields for later appends. It then formats the title and sets the content geometry.
        /// </summary>
        private void InitializeNewSlide()
        {
            _newSlide = _activePresentation.AddTitleAndContentSlide();
            using (var listShapes = _newSlide.Shapes)
            {
                _newSlideContentPlaceholder = listShapes[1];

                _newSlideTextFrame = _newSlideContentPlaceholder.TextFrame;
                _newSlideContentRange = _newSlideTextFrame.TextRange;

                using (var listPlaceholders = listShapes.Placeholders)
                {
                    using (var title = listPlaceholders[0])
                    {
                        SetTitleTextAndPropertiesToNewSlide(title);
                    }
                }

                SetContentPropertiesToNewSlide(_newSlideContentPlaceholder, _newSlideContentRange);
            }
        }

        /// <summary>
        /// Removes bullets and sets a 12-point font on the still-empty range, before any text is
        /// appended.
        /// </summary>
        private void SetContentPropertiesToNewSlide(ShapeWrapper contentPlaceHolder, TextRangeWrapper contentTextRange)
        {
            contentPlaceHolder.Height = CONTENT_PLACEHOLDER_HEIGHT;
            contentPlaceHolder.Width = CONTENT_PLACEHOLDER_WIDTH;
            contentPlaceHolder.Top = CONTENT_PLACEHOLDER_TOP;
            contentPlaceHolder.Left = CONTENT_PLACEHOLDER_LEFT;

            using (var paragraphFormat = contentTextRange.ParagraphFormat)
            {
                using (var bullet = paragraphFormat.Bullet)
                {
                    bullet.Type = PpBulletType.ppBulletNone;
                }
            }
            using (var font = contentTextRange.Font)
            {
                font.Size = CONTENT_TEXT_FONTSIZE;
            }
        }

        /// <summary>
        /// A paragraph missing from the map gets default(MsoTriState), which is msoFalse, so every
        /// paragraph except the recorded headings is set to non-bold.
        /// </summary>
        private void UpdateFontWeightForEachNoteHeader()
        {
            // Replaces the previous window with every paragraph up to the slide-count × 3 bound.
            _paragraphsList = _newSlideContentRange.Paragraphs(PARAGRAPH_STARTINDEX, _initialslideCount * PARAGRAPH_LENGTH);
            foreach (var textRange in _paragraphsList)
            {
                using (textRange)
                {
                    if (textRange.Text != NEW_LINE_BREAK.ToString())
                    {
                        _paragraphFontList.TryGetValue(textRange.Start,
                                out var _boldProperties);
                        using (var font = textRange.Font)
                        {
                            font.Bold = _boldProperties;
                        }
                    }
                }
            }
        }

        private void SetTitleTextAndPropertiesToNewSlide(ShapeWrapper titlePlaceHolder)
        {
            using (titlePlaceHolder)
            {
                using (var titleTextFrame = titlePlaceHolder.TextFrame)
                {
                    using (var titleTextRange = titleTextFrame.TextRange)
                    {
                        // For example, with 5 original slides, a collecting slide numbered 6 gets
                        // the main title and any later one gets the continued title.
                        if (_newSlide.SlideNumber == _initialslideCount + 1)
                        {
                            titleTextRange.Text = ResourceStrings.PPT_MoveSlideNotes_SlideTitle;
                        }
                        else
                        {
                            titleTextRange.Text = ResourceStrings.PPT_MoveSlideNotes_SlideTitleCont;
                        }

                        using (var titleFont = titleTextRange.Font)
                        {
                            titleFont.Size = TITLE_TEXT_FONTSIZE;
                            titleFont.Bold = Core.MsoTriState.msoTrue;
                        }

                        using (var titleParairaphFormat = titleTextRange.ParagraphFormat)
                        {
                            titleParairaphFormat.ParagraphAlignment = PpParagraphAlignment.ppAlignLeft;
                        }

                        titlePlaceHolder.Left = TITLE_PLACEHOLDER_LEFT;
                        titlePlaceHolder.Top = TITLE_PLACEHOLDER_TOP;
                    }
                }
            }
        }

        /// <summary>
        /// Reads the body text of the notes page. When it is not blank, the method flags that notes
        /// exist, fills the result in move mode and deletes the placeholder. A slide without notes
        /// yields a PowerPointNotes with nothing set.
        /// </summary>
        private PowerPointNotes ReadAndDeleteNotesDataFromEachSlide(SlideWrapper slide, String slideTitle)
        {
            // Raw COM objects are used here and released in the finally block.
            var unsafeSlide = slide.GetUnsafeSlide();
            var notePage = new PowerPointNotes();

            if (unsafeSlide.HasNotesPage == Core.MsoTriState.msoTrue)
            {
                // Enters here only when slide has notes

                var unsafeNotesRange = unsafeSlide.NotesPage;    // SlideRange
                if (unsafeNotesRange.Shapes.Placeholders.Count > 0)
                {
                    var unsafeNotesShapeTextRange = unsafeNotesRange.Shapes.Placeholders[2].TextFrame.TextRange;
                    var notesText = unsafeNotesShapeTextRange.Text;

                    try
                    {
                        if (!String.IsNullOrWhiteSpace(notesText))
                        {
                            _hasSlideNotes = true;
                            if (_moveSlideNotes)
                            {
                                notePage.Note = notesText;
                                // For example, slide 3 titled "Intro" gives "3. Intro" followed by
                                // the localized caption.
                                notePage.SlideTitle = slide.SlideNumber + ". " + slideTitle + ResourceStrings.PPT_MoveSlideNotes_ProgressDialogNotesCaption;
                                notePage.NoteLength = unsafeNotesShapeTextRange.Lines(-1, -1).Count;
                            }
                            // Deletion happens in both modes, after the text has been read.
                            DeleteSlideNotes(unsafeNotesRange);
                        }
                    }
                    finally
                    {
                        unsafeSlide.SafeComRelease();
                        unsafeNotesRange.SafeComRelease();
                        unsafeNotesShapeTextRange.SafeComRelease();
                    }
                }
            }
            return notePage;
        }

        /// <summary>
        /// Rebuilds the whole content text as old text + "\r\r" + heading + "\r" + note. With two
        /// old paragraphs "A" and "B", the new paragraphs are A, B, blank, heading, then the note,
        /// so the heading is paragraph 4, inside the window that starts at 3.
        /// </summary>
        private void AddNotesContentToNewSlide(
            TextRangeWrapper contentTextRange,
            PowerPointNotes note)
        {
            var listParagraphs = contentTextRange.Paragraphs(PARAGRAPH_STARTINDEX, _initialslideCount * PARAGRAPH_LENGTH);
            // The paragraph count before appending sets where the search window for the new
            // heading begins.
            _prevParagraphCount = listParagraphs.Count;

            _notesText = (contentTextRange.Text) + "\r\r" + note.SlideTitle + "\r" + note.Note;
            // Setting Text replaces the range's content with the rebuilt string.
            contentTextRange.Text = _notesText;

            _paragraphsList = contentTextRange.Paragraphs(_prevParagraphCount + 1, SUB_PARAGRAPH_LENGTH);

            // Only the pre-append paragraph wrappers are released here; _paragraphsList is kept
            // for AddFontInformationToList.
            foreach (var paragraph in listParagraphs)
            {
                paragraph.Dispose();
            }
        }

        /// <summary>
        /// Releases the collecting slide's wrappers and nulls them, so the next note starts a new
        /// slide. It also clears the heading map. _paragraphsList is disposed but not set to null.
        /// </summary>
        public override void CleanUp()
        {
            if (_newSlideContentRange != null)
            {
                _newSlideContentRange.Dispose();
                _newSlideContentRange = null;
            }

            if (_newSlideContentPlaceholder != null)
            {
                _newSlideContentPlaceholder.Dispose();
                _newSlideContentPlaceholder = null;
            }

            if (_newSlide != null)
            {
                _newSlide.Dispose();
                _newSlide = null;
            }

            if ((_paragraphFontList != null) && _paragraphFontList.Count > 0)
            {
                _paragraphFontList.Clear();
            }

            if (_paragraphsList != null)
            {
                foreach (var paragraph in _paragraphsList)
                {
                    paragraph.Dispose();
                }
            }

            if (_newSlideTextFrame != null)
            {
                _newSlideTextFrame.Dispose();
                _newSlideTextFrame = null;
            }
        }
    }
}
