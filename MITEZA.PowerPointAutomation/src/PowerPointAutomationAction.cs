using FENDALIO.Exceptions;
using FENDALIO.Interfaces;
using FENDALIO.Notification.ToastNotification;
using FENDALIO.OfficeAutomation;
using FENDALIO.PowerPointWrappers;
using System;
using System.Runtime.InteropServices;
using PPTViewType = FENDALIO.PowerPointWrappers.EnumsWrapper.PPTViewType;

namespace MITEZA.PowerPointAutomation
{
    /// <summary>
    /// This class extends the base OfficeAutomationAction class with actions specific to
    /// PowerPoint automation.
    /// </summary>
    public class PowerPointAutomationAction : OfficeAutomationAction
    {
        /// <summary>
        /// The wrapper instance related to PowerPoint application at the AI-X-L customization level
        /// </summary>  
        private ApplicationWrapper _applicationWrapper;

        /// <summary>
        /// Value indicating if the execution task will run withut an active PowerPoint presentation
        /// </summary>
        protected bool CanRunWithoutPresentation;

        /// <summary>
        /// Instantiates a new instance of the PowerPointAutomationAction class
        /// </summary>
        /// <param name="appWrapper"></param>
        /// <param name="activityType"></param>
        /// <param name="category"></param>
        /// <param name="shouldRunAllReadinessTests"></param>
        /// <param name="enableExcelInteractionLocking"></param>
        /// <param name="enableExcelCache"></param>
        public PowerPointAutomationAction(ApplicationWrapper appWrapper, string activityType, string category, bool shouldRunAllReadinessTests = true, bool enableExcelInteractionLocking = true, bool enableExcelCache = true)
            : this(appWrapper, activityType, category,
                shouldRunAllReadinessTests ? OfficeReadinessTestScope.Local : OfficeReadinessTestScope.Host, enableExcelInteractionLocking, enableExcelCache)
        {
        }

        /// <summary>
        /// The literal true arguments are passed to the base action unchanged; their meaning is set
        /// by OfficeAutomationAction.
        /// </summary>
        public PowerPointAutomationAction(ApplicationWrapper appWrapper, string activityType, string category, OfficeReadinessTestScope readinessTestScope, bool enableExcelInteractionLocking = true, bool enableExcelCache = true)
            : base(
                activityType,
                category,
                readinessTestScope,
                true,
                true,
                enableExcelInteractionLocking,
                enableExcelCache,
                true)
        {
            _applicationWrapper = appWrapper;
        }

        /// <summary>
        /// This property gives access to the wrapper instance related to PowerPoint application 
        /// at the LLWorkflowActivity level
        /// </summary>
        protected ApplicationWrapper Application 
        { 
          get 
          { 
            return _applicationWrapper; 
          }
        }

        protected override void PreAutomationTasks()
        {
            // Base readiness tests run first, so presentation checks only run once those have
            // passed.
            base.PreAutomationTasks();

            CheckPresentationState();
        }

        /// <summary>
        /// Ensures that the Undo stack will have an entry for each distinct operation
        /// </summary>
        protected void StartNewUndoEntry()
        {
            _applicationWrapper.StartNewUndoEntry();
        }

        /// <summary>
        /// Throws on the first failed check; order matters because a slideshow must be detected
        /// before touching ActivePresentation, and slide count is checked before Final, ReadOnly
        /// and protection.
        /// </summary>
        public static void CheckPresentationState(ApplicationWrapper app, bool canRunWithoutPresentation = false)
        {
            // Only an active document window gets the full presentation and view checks; otherwise
            // only slideshow and missing presentation are checked.
            if (app.IsWindowActive == true)
            {
                using (var ssw = app.SlideShowWindows)
                {
                    if (ssw.Count > 0)
                    {
                        // Slide show mode detected
                        throw new PPTInPresentationModeException();
                    }
                }

                // Wrappers are disposed by using blocks so each COM reference is released even
                // when a check throws.
                using (var pr = app.ActivePresentation)
                using (var slideWrapper = pr.Slides)
                {
                    if (slideWrapper.Count < 1)
                    {
                        // Presentation with NO slides detected
                        throw new PPTWithNoSlidesException();
                    }

                    // Presentation marked as Final state detected
                    if(pr.Final == true)
                    {
                        throw new PPTMarkedAsFinalStateException();
                    }

                    // Presentation in Read-Only state detected
                    if ((Microsoft.Office.Core.MsoTriState)pr.ReadOnly == Microsoft.Office.Core.MsoTriState.msoTrue)
                    {
                        throw new ReadOnlyPresentationStateException();
                    }

                    // Presentation with Password protection detected
                    if (IsProtected(pr))
                    {
                        // Password protection is reported with the same exception type as
                        // read-only state, so the Final and ReadOnly checks above are what
                        // separate the cases for callers.
                        throw new ReadOnlyPresentationStateException();
                    }
                }

                // View checks run last, after the presentation itself is known to be editable.
                CheckActiveView(app);
            }
            else
            {
                // A non-null ActiveWindow that is not active passes with no checks at all.
                if(app.ActiveWindow == null)
                { 
                    using (var ssw = app.SlideShowWindows)
                    {
                        // A slideshow without a document window is reported as an invalid view
                        // rather than as slideshow mode.
                        if (ssw.Count > 0)
                        {
                            // Slide show mode detected
                            throw new PPTWithInvalidViewException();
                        }

                        // With no window and no slideshow, the action fails unless it was built to
                        // run without a presentation.
                        if (!canRunWithoutPresentation)
                        {
                            throw new PPTWithNoSlidesException();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Protection is detected indirectly: CanCheckIn is called only for the COM error it
        /// raises; any other COM error, or success, counts as not protected.
        /// </summary>
        private static bool IsProtected(PresentationWrapper presentation)
        {
            try
            { 
                presentation.CanCheckIn();
            }
            catch (COMException e)
            {
                // Only this exact HRESULT means protected; other COMException codes are swallowed
                // and give false.
                if (e.ErrorCode == -2147188160)
                {
                    return true;
                }
            }
            return false;
        }

        private static void CheckActiveView(ApplicationWrapper app)
        { 
            using (var aw = app.ActiveWindow)
            {
                // A null active window means the current view cannot host automation.
                if(aw == null)
                {
                    // The view mode does not allow code to run.
                    throw new PPTWithInvalidViewException();
                }

                PPTViewType avType = aw.ViewType;
                // Window view type is checked first to reject master, notes and handout views;
                // normal and slide sorter defer to the pane check below.
                switch (avType)
                {
                    case PPTViewType.ppViewNormal:
                    case PPTViewType.ppViewSlideSorter:
                        // Nothing to check because Active Pane has more precission information
                        break;
                    case PPTViewType.ppViewNotesPage:
                        throw new PPTWithNotesPageViewException();
                    case PPTViewType.ppViewSlideMaster:
                        throw new PPTWithSlideMastePageViewException();
                    case PPTViewType.ppViewHandoutMaster:
                        throw new PPTWithHandoutMasterPageViewException();
                    case PPTViewType.ppViewNotesMaster:
                        throw new PPTWithNotesMasterPageViewException();
                    case PPTViewType.ppViewMasterThumbnails:
                        throw new PPTWithSlideMasterThumbnailViewException();
                    default:
                        // Active Window validation behaves accordingly
                        break;
                }

                // Get the pane instance associated to the active window
                using (var pw = aw.ActivePane)
                {
                    PPTViewType pwType = pw.ViewType;
                    // The pane type is finer than the window type, e.g. a normal window may have
                    // its thumbnails or slide pane active; master and notes panes are rejected the
                    // same way as above.
                    switch (pwType)
                    {
                        case PPTViewType.ppViewNormal:
                        case PPTViewType.ppViewSlide:
                        case PPTViewType.ppViewSlideSorter:
                        case PPTViewType.ppViewThumbnails:
                            // Valid view to run Excel code
                            break;
                        case PPTViewType.ppViewNotesPage:
                            throw new PPTWithNotesPageViewException();
                        case PPTViewType.ppViewSlideMaster:
                            throw new PPTWithSlideMastePageViewException();
                        case PPTViewType.ppViewHandoutMaster:
                            throw new PPTWithHandoutMasterPageViewException();
                        case PPTViewType.ppViewNotesMaster:
                            throw new PPTWithNotesMasterPageViewException();
                        case PPTViewType.ppViewMasterThumbnails:
                            throw new PPTWithSlideMasterThumbnailViewException();
                        default:
                            // Active Pane validation behaves accordingly
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Separate from CheckPresentationState: actions that cannot work on the slide sorter call
        /// this to reject that pane.
        /// </summary>
        public static void CheckSlideSorterView(ApplicationWrapper app)
        {
            using (var aw = app.ActiveWindow)
            using (var pw = aw.ActivePane)
            {
                // Get the view associated to the pane instance
                var pwType = pw.ViewType;
                switch (pwType)
                {
                    case PPTViewType.ppViewSlideSorter:
                        throw new PPTWithInvalidViewException();
                    default:
                        // Slide Sorter Active Pane is valid
                        break;
                }
            }
        }

        /// <summary>
        /// Executes a set of condition test to determine if the next
        /// automation scenario can be perfomed without any interruption
        /// </summary>
        public void CheckPresentationState()
        { 
            // Uses the flag set by the derived action, so subclasses decide whether a missing
            // presentation is allowed.
            CheckPresentationState(_applicationWrapper, CanRunWithoutPresentation);
        }

        /// <summary>
        /// This method provides the capacity to handle exceptions that had not been handle by 
        /// inherited classes
        /// </summary>
        /// <param name="e">The exception instance that have occurred</param>
        protected override void HandleExceptions(Exception e)
        {
            // Bad state and open non-modal forms are deliberately not shown to the user.
            if (e is BadPresentationStateException || e is NonModalFormActiveException)
            {
                // Avoid to Notify the Customer by using the TBox
            }
            else if (e is PresentationPasswordProtectedException)
            {
                // Protection errors show as error toasts while invalid views show as warnings; all
                // other exceptions fall through to the base handler.
                ToastNotificationManager.Instance.Show(e.Message, ToastNotificationType.Error);
            }
            else if(e is PPTWithInvalidViewException)
            {
                ToastNotificationManager.Instance.Show(e.Message, ToastNotificationType.Warning);
            }
            else
            {
                base.HandleExceptions(e);
            }
        }
    }
}
