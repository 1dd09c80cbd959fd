using MITEZA.Localization;
using FENDALIO.Exceptions;
using FENDALIO.ExcelLinking;
using FENDALIO.ExcelWrappers;
using FENDALIO.Interfaces;
using FENDALIO.IPC.SharedMemory;
using FENDALIO.Linking;
using FENDALIO.Notification.ProgressDialogue;
using FENDALIO.Notification.ToastNotification;
using MITEZA.Automators;
using FENDALIO.OfficeWrappers;
using FENDALIO.WordLinking;
using FENDALIO.WordWrappers;
using FENDALIO.SystemConfiguration;
using static FENDALIO.WordWrappers.WordEnums;
using MITEZA.OfficeAutomation;
using System;

namespace MITEZA.OfficeLinking
{
    /// <summary>
    /// This class implements the Task that need to be performed while Sending content from excel to word
    /// </summary>
    /// <remarks>
    /// Manages Send To Word Actions
    /// </remarks>
    public class SendToWordAutomationAction : ExcelSelectionValidationAutomationAction
    {
        #region Private Fields

        /// <summary>
        /// Destination type of the Action
        /// </summary>
        private readonly DestinationType _destinationType;

        /// <summary>
        /// Word Application Handle
        /// </summary>
        private ApplicationWrapper _wordApp;

        /// <summary>
        /// Flag to indicate if an exception was encountered when performing the Automation
        /// </summary>
        private bool _isExceptionRaised;

        /// <summary>
        /// PrevAlertLevel - Stores the Current WordAlert Level
        /// </summary>
        private WordAlertLevel prevAlertlevel;

        /// <summary>
        /// Set only once StartCustomRecord is about to run, so EndUndoRecordForWord never ends a
        /// custom undo record that was not opened by this action.
        /// </summary>
        private bool undoRecordStarted;

        /// <summary>
        /// IPC Handler to notify Addin operations
        /// </summary>
        private PubSubSharedMemoryClipboard _sendToWordIpcPubSub;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor for Action
        /// </summary>
        /// <param name="app">Excel Application Handle</param>
        /// <param name="activityTypeId">ActivityTypeID of Action</param>
        /// <param name="category">Category</param>
        /// <param name="destinationType">DestinationType</param>
        public SendToWordAutomationAction(Application app,
                                          string activityTypeId,
                                          string category, DestinationType destinationType)
            : base(app, activityTypeId, category, destinationType)
        {
            // Kept separately from the base class copy because the paste, the text-empty check and
            // the success toast all branch on it.
            _destinationType = destinationType;
            // The publisher announces a finished paste to other listeners under this channel name;
            // it is disposed in CleanUp and made again if the same instance runs once more.
            _sendToWordIpcPubSub = CreateSendToWordIpcPubSub();
        }

        private static PubSubSharedMemoryClipboard CreateSendToWordIpcPubSub()
        {
            return new PubSubSharedMemoryClipboard("MITEZA.OfficeTools.SendToWord",
                                                   100L,
                                                   100L,
                                                   1000,
                                                   SharedClipboardFormat.Text);
        }

        #endregion

        #region Automation Pipeline Methods

        /// <summary>
        /// Can the Command Execute
        /// </summary>
        /// <returns>true if command can execute</returns>
        protected override bool CanExecute()
        {
            // Delegates entirely to the selection check of the base class; Word adds no extra
            // precondition at this stage.
            return base.CanExecute();
        }

        /// <summary>
        /// Pre Automation Operations
        /// </summary>
        protected override void PreAutomationTasks()
        {
            // Any failure during the checks stops the progress dialogue before rethrowing, because
            // AutomationTask, whose finally block would stop it, never runs.
            try
            {
                //Update the CurrentOperation to 'Excel State Check'
                ProgressDialogueManager.Instance.SetStatus(
                    ResourceStrings.ShortCutKeys_SendToWd_ProgressDialogue_Header,
                    ResourceStrings.ShortCutKeys_SendToWd_ProgDlg_ChkXLState, "");

                //Clear Prev Owner and Refresh the Application Handle for Progress Dialogue
                ProgressDialogueManager.Instance.RefreshAppHandle(_app.Handle);

                //Start Progresss Dialogue
                ProgressDialogueManager.Instance.Start();

                //Check Excel and change State if necessary
                base.PreAutomationTasks();

                //Throw Exception if any of the selected range of destination type text is empty.
                //Should not be null reference ideally
                if (_destinationType == DestinationType.Text)
                    ThrowExceptionIfDestinationIsTextAndSourceCellIsEmpty();
                //Get handles to Word and do Automation Checks
                GetWordForAutomationAndDoAutomationChecks();
            }
            catch(Exception)
            {
                // Stopped here because the dialogue was started above and no later step will stop
                // it on this path.
                ProgressDialogueManager.Instance.Stop();
                throw;
            }
        }

        /// <summary>
        /// Performs the Copy-Activate-Activate-Paste Operations
        /// </summary>
        protected override void AutomationTask()
        {
            try
            {
                //Update Current Operation to 'Copy To Link Clipboard'
                ProgressDialogueManager.Instance.SetStatus(ResourceStrings.ShortCutKeys_SendToWd_ProgressDialogue_Header,
                                                           ResourceStrings.ShortCutKeys_SendToWd_ProgDlg_CopyFromXL);

                // Copies the Excel selection onto the link clipboard; it must finish before Word
                // is activated, because the copy reads Excel's current selection.
                base.AutomationTask();

                // Word has to be the active application before the link manager reads Word's
                // active selection as the paste target.
                _wordApp.Activate();

                //Update the Progress Dialogue if still running
                ProgressDialogueManager.Instance.SetStatus(ResourceStrings.ShortCutKeys_SendToWd_ProgressDialogue_Header,
                                                           ResourceStrings.ShortCutKeys_SendToWd_ProgDlg_PastingIntoWord);

                // gets the link manager for active selection
                using (WordSelectionLinkManager linkManager = WordSelectionLinkManager.GetForActiveSelection(_wordApp))
                {
                    // Opened inside the link-manager block, right before the paste, so the paste
                    // becomes a single undoable step in Word; PostAutomationTasks closes the
                    // record.
                    StartUndoRecordForWord(_wordApp);

                    // executes the paste from link clipboard
                    linkManager.Paste(_destinationType, null, true);
                    
                    // Notifies listeners only after the paste returns without throwing.
                    if (_sendToWordIpcPubSub == null)
                        _sendToWordIpcPubSub = CreateSendToWordIpcPubSub();
                    _sendToWordIpcPubSub.SetClipboardData<bool>(true);
                }

                //Update the Progress Dialogue if still running
                ProgressDialogueManager.Instance.SetStatus(ResourceStrings.ShortCutKeys_SendToWd_ProgressDialogue_Header,
                                                           ResourceStrings.ShortCutKeys_SendToWd_ProgDlg_PasteCmplt);
                // move cursor to end of content
                using (SelectionWrapper selection = _wordApp.Selection)
                {
                    // Collapsing to the end leaves the cursor after the pasted content, so a
                    // second send lands after the first one rather than replacing it.
                    selection.Collapse(WordCollapseDirection.End);
                }
            }
            catch (RemoveTableLinkException)
            {
                // No toast is shown for this exception, only the flag is set, which keeps the
                // success toast from appearing.
                _isExceptionRaised = true;
            }
            catch (Exception ex)
            {
                // Errors are swallowed and shown as a warning, so PostAutomationTasks still runs
                // and the undo record is still closed.
                _isExceptionRaised = true;
                ToastNotificationManager.Instance.Show(ex.Message, ToastNotificationType.Warning);
            }
            finally
            {
                // The link clipboard is cleared on every path, so a failed run leaves no stale
                // data for the next paste.
                LinkClipboard.Instance.Clear();

                //Stop Progress Dialogue
                ProgressDialogueManager.Instance.Stop();
            }
        }

        /// <summary>
        /// Performs Post Operations if any
        /// </summary>
        protected override void PostAutomationTasks()
        {
            // Called before the success check so an undo record opened by StartUndoRecordForWord
            // is closed even when the paste failed.
            EndUndoRecordForWord(_wordApp);
            base.PostAutomationTasks();
            // Only Picture, TableColumnsAsColumns and Text show a success toast here; any other
            // destination type finishes silently.
            if (!_isExceptionRaised)
            {
                switch(_destinationType)
                {
                    case DestinationType.Picture:
                        ToastNotificationManager.Instance.Show(ResourceStrings.ShortCutKeys_SendToWd_Pic_Success, ToastNotificationType.Success);
                        break;
                    case DestinationType.TableColumnsAsColumns:
                        ToastNotificationManager.Instance.Show(ResourceStrings.ShortCutKeys_SendToWd_Tbl_Success, ToastNotificationType.Success);
                        break;
                    case DestinationType.Text:
                        ToastNotificationManager.Instance.Show(ResourceStrings.ShortCutKeys_SendToWd_Txt_Success, ToastNotificationType.Success);
                        break;
                }
            }
            
                
        }

        /// <summary>
        /// Performs Clean Up
        /// </summary>
        public override void CleanUp()
        {
            // Word's alert level is restored only when a Word handle was bound; prevAlertlevel is
            // valid in that case because it is stored right after binding.
            base.CleanUp();

            // Reset original display alert off word
            if (_wordApp != null)
            {
                _wordApp.DisplayAlerts = prevAlertlevel;
                _wordApp.Dispose();
            }

            // Nulled after disposal so a repeated CleanUp call does not dispose the publisher
            // twice.
            if (_sendToWordIpcPubSub != null)
            {
                _sendToWordIpcPubSub.Dispose();
                _sendToWordIpcPubSub = null;
            }
        }

        #endregion

        #region Private Helper Methods

        /// <summary>
        /// Gets a handle for Word Instance and Does Automation Checks
        /// </summary>
        private void GetWordForAutomationAndDoAutomationChecks()
        {
            //Try getting the Word Application
            TryGetWordApplication();

            //Update the Progress Dialogue if still running
            ProgressDialogueManager.Instance.SetStatus(ResourceStrings.ShortCutKeys_SendToWd_ProgressDialogue_Header,
                                                       ResourceStrings.ShortCutKeys_SendToWd_ProgDlg_ChkWordState);

            //Check if atleast one document is Open,
            EnsureDocumentIsOpen();

            //Check if the document is in a valid state
            CheckIfDocumentIsInValidState();
        }

        /// <summary>
        /// Tries to get a valid handle for Word
        /// </summary>
        private void TryGetWordApplication()
        {
            // Reset first so a failed bind leaves no handle from an earlier run, and CleanUp then
            // leaves the alert level alone.
            _wordApp = null;
            try
            {
                //Update the Progress Dialogue if still running
                ProgressDialogueManager.Instance.SetStatus(ResourceStrings.ShortCutKeys_SendToWd_ProgressDialogue_Header,
                                                           ResourceStrings.ShortCutKeys_SendToWd_ProgDlg_AttchWord);
                //Store the Running Instance
                _wordApp = new WordAutomator().BindToRunningApplication();

                // Word prompts are turned off for the whole run; CleanUp puts back the level saved
                // here.
                StoreAlertLevelAndSetToNone();
            }
            catch(Exception)
            {
                // Any failure, including one while storing the alert level, is reported as Word
                // not running.
                throw new ExcelToWordException(ResourceStrings.ShortCutKeys_SendToWd_WdIsNotRunning);
            }
        }

        /// <summary>
        /// Stores the Prev Alert Level
        /// Sets the Word Alert Level To None
        /// </summary>
        private void StoreAlertLevelAndSetToNone()
        {
            // Must be read before the level is overwritten, otherwise CleanUp would restore None.
            prevAlertlevel = _wordApp.DisplayAlerts;
            _wordApp.DisplayAlerts = WordAlertLevel.None;
        }

        /// <summary>
        /// Checks if a Document is open
        /// If Docs Count 0, opens a new document
        /// </summary>
        private void EnsureDocumentIsOpen()
        {
            // When no document is open, a new blank one is created and activated so the paste has
            // a target instead of failing.
            using (DocumentsWrapper documents = _wordApp.Documents)
            {
                if (documents.Count == 0)
                {
                    using (DocumentWrapper doc = documents.AddNewDocument())
                        doc.Activate();
                }
            }
        }

        /// <summary>
        /// Checks if Document is a valid state for Link Paste
        /// </summary>
        private void CheckIfDocumentIsInValidState()
        {
            // Read-only is tested before protection, and within read-only a document marked final
            // gets its own exception so the user sees a specific message.
            using (DocumentWrapper active = _wordApp.ActiveDocument)
            {
                if (active != null)
                {
                    if (active.ReadOnly)
                    {
                        if (active.Final)
                            throw new WordMarkedAsFinalStateException();
                        else
                            throw new ReadOnlyDocumentStateException();
                    }

                    if (active.ProtectionType != WordProtectionType.wdNoProtection)
                        throw new DocumentPasswordProtectedException(ResourceStrings.Word_General_PleaseUnprotect);

                    using (WindowWrapper window = active.ActiveWindow)
                    {
                        using (PaneWrapper pane = window.ActivePane)
                        {
                            using (ViewWrapper view = pane.View)
                            {
                                // Outline view is rejected as a paste target.
                                if (view.Type == WordViewType.Outline)
                                    throw new DocumentWithInvalidViewException();
                            }
                        }
                    }
                } // if (active != null)
            }

            // Selection checks run even when there is no active document.
            using (SelectionWrapper selection = _wordApp.Selection)
            {
                if (WordUtils.IsSelectionRightOutsideOfTable(selection))
                    throw new WordSelectionOutsideOfBoundsException();
                if (selection.IsInHeaderFooter)
                    throw new UnsupportedLinkDestinationException();
            }
        }

        /// <summary>
        /// Throws exception if any of the selected range of destination type text is empty.
        /// Should not be null reference ideally
        /// </summary>
        private void ThrowExceptionIfDestinationIsTextAndSourceCellIsEmpty()
        {
            // Only a single-area selection that is entirely empty is rejected; a multi-area
            // selection passes even if every area is empty.
            using (Selection selection = _application.Selection)
            {
                if (selection != null)
                {
                    Range selectedRange = null;
                    if (selection.TryGetRange(out selectedRange))
                    {
                        using (selectedRange)
                        {
                            using (Areas areas = selectedRange.Areas)
                            {
                                // Areas is zero-based, so index 0 is the first area.
                                using (Range firstArea = areas[0])
                                {
                                    if (areas.Count == 1 && firstArea.IsEmpty())
                                    {
                                        throw new ExcelToWordException(ResourceStrings.General_PasteAsText_EmptySelection);
                                    }

                                }
                            }
                        }
                    } // if (selection.TryGetRange(out selectedRange))
                } // if (selection != null)
            }

        }

        /// <summary>
        /// Custom undo records are used only from Office 14 on; below that the paste is not grouped
        /// and the flag stays false.
        /// </summary>
        private void StartUndoRecordForWord(ApplicationWrapper wordApp)
        {
            if (wordApp.MsoVersion >= MsoVersion.MSO14)
            {
                using (UndoRecordWrapper wordUndoRecord = wordApp.UndoRecord)
                {
                    undoRecordStarted = true; // fail safe flag to mark EndUndoRecord only when it is sure that StartUndoRecord has succeeded
                    wordUndoRecord.StartCustomRecord();
                }
            }
        }

        /// <summary>
        /// Ending is conditional on the flag, so a run that failed before StartUndoRecordForWord
        /// does not try to close a record that was never opened.
        /// </summary>
        private void EndUndoRecordForWord(ApplicationWrapper wordApp)
        { 
            // wordApp must be non-null here; PostAutomationTasks calls this unconditionally.
            if (wordApp.MsoVersion >= MsoVersion.MSO14 && undoRecordStarted == true)
            {
                using (UndoRecordWrapper wordUndoRecord = wordApp.UndoRecord)
                {
                    wordUndoRecord.EndCustomRecord();
                    undoRecordStarted = false;
                }
            }
        }

        #endregion

    }
}
