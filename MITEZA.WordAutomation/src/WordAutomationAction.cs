using System;
using MITEZA.Localization;
using FENDALIO.Exceptions;
using FENDALIO.Interfaces;
using FENDALIO.Notification.ToastNotification;
using FENDALIO.OfficeAutomation;
using FENDALIO.SystemConfiguration;
using FENDALIO.WordWrappers;

namespace MITEZA.WordAutomation
{
    /// <summary>
    /// Wrapper for OfficeAutomationAction providing Word specific stuff..
    /// </summary>
    public class WordAutomationAction : OfficeAutomationAction
    {

        /// <summary>
        /// initialize a new Word Automation action wrapper instance.
        /// </summary>
        /// <param name="context">The word automation context for the action</param>
        /// <param name="activityTypeId">Activity type Id of the activity</param>
        /// <param name="category">Activity category of this activity</param>
        /// <param name="checkForActiveForm">When set to true, the check for the active form will be made.</param>
        /// <param name="returnFocus">Specifies whether or not to return focus to the current range in case it has moved</param>
        public WordAutomationAction(
            WordAutomationContext context, string activityTypeId, string category, bool checkForActiveForm = true, bool returnFocus = false) : this(context, activityTypeId, category, OfficeReadinessTestScope.OfficeApplicatonIsReady | OfficeReadinessTestScope.OfficeWindowIsActive, checkForActiveForm, returnFocus)
        {
        }

        /// <summary>
        /// initialize a new Word Automation action wrapper instance.
        /// </summary>
        /// <param name="context">The word automation context for the action</param>
        /// <param name="activityTypeId">Activity type Id of the activity</param>
        /// <param name="category">Activity category of this activity</param>
        /// <param name="checkForActiveForm">When set to true, the check for the active form will be made.</param>
        /// <param name="returnFocus">Specifies whether or not to return focus to the current range in case it has moved</param>
        /// <param name="readinessTestScope">It indicates the entire component's readiness for executing a given automation</param>
        public WordAutomationAction(
            WordAutomationContext context, string activityTypeId, string category, OfficeReadinessTestScope readinessTestScope, bool checkForActiveForm = true, bool returnFocus = false) : base(activityTypeId, category, readinessTestScope,checkForActiveForm, true, true, true, true)
        {
            _context = context;
            _returnFocus = returnFocus;
        }

        protected WordAutomationContext _context;

        private bool _returnFocus;

        /// <summary>
        /// static method to check the active document state
        /// </summary>
        /// <param name="app">The word application</param>
        /// <returns>If the document is in a good state</returns>
        public static bool CheckDocumentState(ApplicationWrapper app)
        {
            // Zero open documents is reported as an exception rather than a false return, so
            // callers never see this method return false.
            using (DocumentsWrapper docs = app.Documents)
            {
                if (docs.Count == 0)
                    throw new NoActiveDocumentsException();
            }
            // A null active document skips every state check and still passes, so callers must not
            // assume a document is available afterwards.
            using (DocumentWrapper doc = app.ActiveDocument)
            {
                if (doc != null)
                {
                    if (doc.ReadOnly)
                    {
                        // throw more accurate errors, if possible

                        try
                        {
                            // Marked-as-final documents are also read-only, so this check lives
                            // inside the read-only branch to report the more specific state first.
                            if (doc.Final)
                                throw new WordMarkedAsFinalStateException();
                        }
                        catch (System.Runtime.InteropServices.COMException)
                        {
                            // sometimes a COM exception will be thrown
                            //  when trying to access the Final
                            //  property of the document
                            //  in that case, we don't want the
                            //  exception to obscure the fact 
                            //  that the document is readOnly
                        }
                        // Reached both when the document is not final and when reading Final
                        // failed, so a read-only document always ends in an exception here.
                        throw new DocumentPasswordProtectedException(ResourceStrings.Word_General_IsInReadOnly);
                    }
                    else if (doc.ProtectionType != WordEnums.WordProtectionType.wdNoProtection)
                    {
                        // Any protection type other than none blocks the action, even when the
                        // document itself is writable.
                        throw new DocumentPasswordProtectedException(ResourceStrings.Word_General_PleaseUnprotect);
                    }
                }

                return true;
            }
        }

        /// <summary>
        /// Actions to perform prior to the operation
        /// </summary>
        protected override void PreAutomationTasks()
        {
            base.PreAutomationTasks();
            // This runs before the null checks below and dereferences the context directly, so a
            // null context fails here rather than being skipped.
            WordAutomationAction.CheckDocumentState(_context.WordApplication);
            // Custom undo records are only started on Word 2010 or later; older versions run the
            // action without grouping its edits into one undo step.
            if (this._context != null && this._context.WordApplication != null && this._context.WordApplication.MsoVersion >= MsoVersion.Office2010)
            {
                using (UndoRecordWrapper undo = _context.WordApplication.UndoRecord)
                {
                    // Every edit made by the action falls into this single undo step until
                    // EndCustomRecord runs in PostAutomationTasks.
                    undo.StartCustomRecord();
                }
            }
        }

        /// <summary>
        /// Actions to perform after the operation
        /// </summary>
        protected override void PostAutomationTasks()
        {
            base.PostAutomationTasks();
            // Uses the same version test as PreAutomationTasks so the record is only ended where
            // one was started.
            if (this._context != null && this._context.WordApplication != null && this._context.WordApplication.MsoVersion >= MsoVersion.Office2010)
            {
                using (UndoRecordWrapper undo = _context.WordApplication.UndoRecord)
                {
                    undo.EndCustomRecord();
                }

                // Restoring the selection is nested under the version test, so on older versions
                // returnFocus has no effect.
                if (_returnFocus)
                {
                    using(SelectionWrapper selection = this._context.WordApplication.Selection)
                    {
                        using (RangeWrapper range = selection.Range)
                        {
                            // Selecting the current selection's own range again brings focus back
                            // to it if focus has moved.
                            range.Select();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handles exceptions from automation
        /// </summary>
        /// <param name="e">The exception to handle</param>
        protected override void HandleExceptions(Exception e)
        {
            // Listed first so this type is silenced before the later type tests are tried; the
            // order matters if these exception types inherit from one another.
            if (e is BadDocumentStateException)
            {
                // do not do anything - assume that this was handled upstream
            }
            else if (e is ReadOnlyDocumentStateException)
            {
                // Shows a fixed resource string rather than the exception message.
                ToastNotificationManager.Instance.Show(ResourceStrings.Word_General_AddinDescription, ToastNotificationType.Error);
            }
            else if (e is DocumentPasswordProtectedException)
            {
                // The message chosen in CheckDocumentState (read-only or please unprotect) is
                // shown to the user unchanged.
                ToastNotificationManager.Instance.Show(e.Message, ToastNotificationType.Error);
            }
            else
            {
                base.HandleExceptions(e);
            }
        }
    }
}
