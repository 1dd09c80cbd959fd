using MITEZA.Localization;
using FENDALIO.Exceptions;
using FENDALIO.Interfaces;
using FENDALIO.IPC.SharedMemory;
using FENDALIO.Linking;
using FENDALIO.Notification.ProgressDialogue;
using FENDALIO.Notification.ToastNotification;
using MITEZA.Automators;
using FENDALIO.PowerPointLinking;
using FENDALIO.PowerPointWrappers;
using static FENDALIO.PowerPointWrappers.EnumsWrapper;
using MITEZA.PowerPointAutomation;
using System;

namespace MITEZA.OfficeLinking
{
    /// <summary>
    /// This class implements the Task that need to be performed while Sending content from excel to PowerPoint
    /// </summary>
    public class SendToPPTAutomationAction : ExcelSelectionValidationAutomationAction
    {
        #region Private Fields

        /// <summary>
        /// Destination owner type
        /// </summary>
        private readonly FENDALIO.Interfaces.DestinationType _destinationType;

        /// <summary>
        /// Indicates if the Exception occurred in the Automation
        /// </summary>
        private bool _isExceptionRaised;

        /// <summary>
        /// ApplicationWrapper representing Microsoft PowerPoint Application
        /// </summary>
        private ApplicationWrapper pptApp;

        /// <summary>
        /// prevAlertLevel - Stores the previous PowerPoint Alert Level
        /// </summary>
        private PPTAlertLevel prevAlertLevel;

        /// <summary>
        /// IPC Handler to notify Addin operations
        /// </summary>
        private PubSubSharedMemoryClipboard _sendToPptIpcPubSub;        
        #endregion

        #region Constructor

        /// <summary>
        /// Constructor for Action
        /// </summary>
        /// <param name="application">Excel's Application Handle</param>
        /// <param name="activityTypeId">ActivityTypeId</param>
        /// <param name="category">Category</param>
        /// <param name="destinationType">Destination Type</param>
        public SendToPPTAutomationAction(FENDALIO.ExcelWrappers.Application application,
                                         string activityTypeId,
                                         string category,
                                         FENDALIO.Interfaces.DestinationType destinationType = FENDALIO.Interfaces.DestinationType.Download)
            : base(application, activityTypeId, category, destinationType)
        {
            // Stored here as well because the paste and the choice of success toast branch on the
            // destination type.
            _destinationType = destinationType;
            // The base constructor already sets _application; assigning it again here has no
            // further effect.
            _application = application;
            // Channel for announcing a completed paste to PowerPoint; it is disposed and nulled in
            // CleanUp.
            _sendToPptIpcPubSub = CreateSendToPptIpcPubSub();
        }

        private static PubSubSharedMemoryClipboard CreateSendToPptIpcPubSub()
        {
            return new PubSubSharedMemoryClipboard("MITEZA.OfficeTools.SendToPowerPoint",
                                                   100L,
                                                   100L,
                                                   1000,
                                                   SharedClipboardFormat.Text);
        }

        #endregion

        #region Automation Pipeline Methods

        /// <summary>
        /// Perform Pre operations
        /// </summary>
        protected override void PreAutomationTasks()
        {
            try
            {
                //Update the CurrentOperation to 'Excel State Check'
                ProgressDialogueManager.Instance.SetStatus(
                    ResourceStrings.ShortCutKeys_SendToPpt_ProgressDialogue_Header,
                    ResourceStrings.ShortCutKeys_SendToPpt_ProgDlg_ChkXLState);

                //Clear Prev Owner and Refresh the Application Handle for Progress Dialogue
                ProgressDialogueManager.Instance.RefreshAppHandle(_app.Handle);

                //Start Progresss Dialogue
                ProgressDialogueManager.Instance.Start();

                // Reset per run so a failure in an earlier run does not suppress the success toast
                // for this one.
                _isExceptionRaised = false;

                //Check Excel and change State if necessary
                base.PreAutomationTasks();

                //Try getting the PowerPoint Application 
                TryGetPptApplication();

                //Inform Progress Dialogue
                ProgressDialogueManager.Instance.SetStatus(
                    ResourceStrings.ShortCutKeys_SendToPpt_ProgressDialogue_Header,
                    ResourceStrings.ShortCutKeys_SendToPpt_ProgDlg_ChkPPTState);

                //Check the State of the PowerPoint Presentations
                PowerPointAutomationAction.CheckPresentationState(pptApp);                

                //Declare a flag to indicate Paste progress for XLRibbnCommandManager
                _application.SendToPPT_InProgress = true;

            }
            catch (Exception)
            {
                //Stop the ProgressDialogue Display if an exception occurs
                ProgressDialogueManager.Instance.Stop();
                // The progress dialogue is already stopped, so the rethrown exception reaches
                // HandleExceptions with no dialogue left open.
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
                ProgressDialogueManager.Instance.SetStatus(
                    ResourceStrings.ShortCutKeys_SendToPpt_ProgressDialogue_Header,
                    ResourceStrings.ShortCutKeys_SendToPpt_ProgDlg_CopyFromXL);

                //Perform Copy Onto Link Clipboard
                base.AutomationTask();

                // Guards against a copy that returned without filling the link clipboard; the
                // generic exception ends up as a warning toast in the catch below.
                if (!LinkClipboard.Instance.DataAvailable)
                    throw new Exception("Problem with Link-Clipboard");

                //Inform Progress Dialogue
                ProgressDialogueManager.Instance.SetStatus(
                    ResourceStrings.ShortCutKeys_SendToPpt_ProgressDialogue_Header,
                    ResourceStrings.ShortCutKeys_SendToPpt_ProgDlg_PastingIntoPPT); 

                //Paste From Clipboard To PowerPoint
                Paste();
                
                //Update the Progress Dialogue
                ProgressDialogueManager.Instance.SetStatus(
                    ResourceStrings.ShortCutKeys_SendToPpt_ProgressDialogue_Header,
                    ResourceStrings.ShortCutKeys_SendToPpt_ProgDlg_PasteCmplt);
            }
            catch (RemoveTableLinkException)
            {
                // The flag is set without a toast, which also keeps the success toast from
                // appearing.
                _isExceptionRaised = true;
            }
            catch (Exception ex)
            {
                // A paste failure is shown as a warning toast and is not rethrown, so
                // PostAutomationTasks still runs and resets the in-progress flag.
                _isExceptionRaised = true;
                ToastNotificationManager.Instance.Show(ex.Message, ToastNotificationType.Warning);
            }
            finally
            {
                // Clearing on every path prevents stale link data from being pasted by a later
                // action.
                LinkClipboard.Instance.Clear();
                //Stop Progress Dialogue
                ProgressDialogueManager.Instance.Stop();
            }

        }

        /// <summary>
        /// Performs Post Automation Tasks if any
        /// </summary>
        protected override void PostAutomationTasks()
        {
            // Unlike the Word action, an unlisted destination type still gets a generic success
            // toast.
            base.PostAutomationTasks();

            if (!_isExceptionRaised)
            {
                switch (_destinationType)
                {
                    case FENDALIO.Interfaces.DestinationType.Chart:
                        ToastNotificationManager.Instance.Show(ResourceStrings.ShortCutKeys_SendToPpt_Chrt_Success, ToastNotificationType.Success);
                        break;
                    case FENDALIO.Interfaces.DestinationType.Picture:
                        ToastNotificationManager.Instance.Show(ResourceStrings.ShortCutKeys_SendToPpt_Pic_Success, ToastNotificationType.Success);
                        break;
                    case FENDALIO.Interfaces.DestinationType.TableRowsAsColumns:
                        ToastNotificationManager.Instance.Show(ResourceStrings.ShortCutKeys_SendToPpt_Tbl_Success, ToastNotificationType.Success);
                        break;
                    case FENDALIO.Interfaces.DestinationType.Text:
                        ToastNotificationManager.Instance.Show(ResourceStrings.ShortCutKeys_SendToPpt_Txt_Success, ToastNotificationType.Success);
                        break;
                    default:
                        ToastNotificationManager.Instance.Show(ResourceStrings.ShortCutKeys_SendToPpt_Success, ToastNotificationType.Success);
                        break;
                }
            }

            //Reset XLRibbnCommandManager Progress Flag(used to determine if the Selection Changed Event is for Paste)
            _application.SendToPPT_InProgress = false;
        }

        /// <summary>
        /// Performs Paste
        /// </summary>
        public void Paste()
        {
            // If pptApp is null the method returns silently without pasting.
            if (pptApp != null)
            {
                // Declared outside the try so the finally block can dispose it whichever branch
                // leaves the method.
                PresentationWrapper presentation = null;
                try
                {
                    //Open an active presentation
                    if (pptApp.TryGetActivePresentation(out presentation))
                    {
                        // The using block disposes the presentation on success, and the finally
                        // block disposes it again; the wrapper must therefore tolerate a second
                        // Dispose.
                        using (presentation)
                        {
                            //Take a handle to the Active selection
                            using (SelectionLinkManager selectionLinkManager =
                                    SelectionLinkManager.GetForActiveSelection(pptApp))
                            {
                                //Insert a new Undo Entry
                                pptApp.StartNewUndoEntry();

                                //Paste
                                selectionLinkManager.Paste(_destinationType, true);
                                if (_sendToPptIpcPubSub == null)
                                    _sendToPptIpcPubSub = CreateSendToPptIpcPubSub();
                                _sendToPptIpcPubSub.SetClipboardData<bool>(true);
                                // Returning here skips the throw below; reaching the throw means
                                // no active presentation was found.
                                return;
                            }
                        }
                    }
                    throw new ExcelToPptException(ResourceStrings.ShortCutKeys_SendToPpt_NoActivePptPresentation);
                }
                finally
                {
                    if (presentation != null)
                        presentation.Dispose();
                }
            }
        }

        #endregion

        #region PowerPoint Initialize Check Methods

        /// <summary>
        /// Tries to Retrieve a handle to PowerPoint Application
        /// </summary>
        private void TryGetPptApplication()
        {
            // Reset first so that after a failed bind CleanUp does not restore alert levels on a
            // stale handle.
            pptApp = null;
            PowerPointAutomator pptAutomator = new PowerPointAutomator();
            try
            {
                //Update the Progress Dialogue if still running
                ProgressDialogueManager.Instance.SetStatus(
                    ResourceStrings.ShortCutKeys_SendToPpt_ProgressDialogue_Header,
                    ResourceStrings.ShortCutKeys_SendToPpt_ProgDlg_AttchPPT);
                
                //Try to access a running instance
                pptApp = pptAutomator.BindToRunningApplication();

                //Store and Set Alert Level to none
                StoreAndSetAlertLevelToNone();
            }
            catch (Exception)
            {
                // Any bind or alert failure is reported to the user as PowerPoint not running.
                throw new ExcelToPptException(ResourceStrings.ShortCutKeys_SendToPpt_PptIsNotRunning);
            }
        }

        /// <summary>
        /// Stores the Alert Level
        /// Sets the Alert level to none
        /// </summary>
        private void StoreAndSetAlertLevelToNone()
        {
            // Read before it is overwritten, so that CleanUp can put back the user's setting.
            prevAlertLevel = pptApp.DisplayAlerts;
            pptApp.DisplayAlerts = PPTAlertLevel.ppAlertsNone;
        }

        #endregion

        #region Exception Handling

        /// <summary>
        /// To Handle Exceptions
        /// </summary>
        /// <param name="e">Exception</param>
        protected override void HandleExceptions(Exception e)
        {
            // Presentation-state failures are shown as errors; a presentation marked final is
            // shown only as a warning.
            if (e is PPTInPresentationModeException ||
                e is PPTWithNoSlidesException ||
                e is PPTWithInvalidViewException ||
                e is ReadOnlyPresentationStateException)
            {
                ToastNotificationManager.Instance.Show(e.Message, ToastNotificationType.Error);
            }
            else if (e is PPTMarkedAsFinalStateException)
            {
                ToastNotificationManager.Instance.Show(e.Message, ToastNotificationType.Warning);
            }
            else
            {
                base.HandleExceptions(e);
            }
        }

        #endregion

        #region CleanUp

        /// <summary>
        /// To perform clean up
        /// </summary>
        public override void CleanUp()
        {
            base.CleanUp();

            //Set back the original PPT AlertLevel and Dispose the Handle          
            if (pptApp != null)
            {
                // Restored only when bound, because prevAlertLevel is stored only after a
                // successful bind.
                pptApp.DisplayAlerts = prevAlertLevel;
                pptApp.Dispose();
            }    

            // Nulled after disposal so a second CleanUp call does not dispose the publisher again.
            if (_sendToPptIpcPubSub != null)
            {
                _sendToPptIpcPubSub.Dispose();
                _sendToPptIpcPubSub = null;
            }
        }

        #endregion
    }
}
