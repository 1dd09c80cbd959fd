/*
 * Updates a collection of link destinations one at a time and reports a success or failure result
 * for each link through a callback. Before the run, PreExecuteTasks saves the picture visibility
 * of each Excel destination. After the run, PostExecuteTasks walks the same links in the same
 * order and restores any visibility that changed. During the run, alerts in the background Excel
 * application are switched off and then restored in a finally block. A failure in one link is
 * logged and reported, but the remaining links still run.
 */
namespace FENDALIO.Linking
{
	using System;
	using System.Collections.Generic;

	using MITEZA.Automators;
	using FENDALIO.ExcelWrappers;
	using FENDALIO.Linking.Interfaces;
	using FENDALIO.Logging;
	using FENDALIO.Notification.ProgressDialogue;
	using FENDALIO.OfficeWrappers.OfficeWrapperEnums;

	using Excel = FENDALIO.ExcelWrappers;

    /// <summary>
    /// Helper class to handle update for a given list of link destination objects.
    /// </summary>       
    public class UpdateInvoker : LinkActionInvoker<UpdateLinkActionResult>, IUpdateInvoker
    {
        /// <summary>
        /// Holds one saved visibility per Excel destination, in the order those links appear in
        /// Links.
        /// </summary>
        protected readonly List<TriState> _states = new List<TriState>();

        #region "Constructor"

        /// <summary>
        /// Constructor that takes a collection of links to update.
        /// </summary>        
        public UpdateInvoker(ILinkCollection linksToUpdate) : base(linksToUpdate)
        {}

        #endregion

        protected override void PreExecuteTasks()
        {
            foreach (var dest in Links)
            {
                if (dest.DestinationType == FENDALIO.Interfaces.DestinationType.Excel)
                {
                    var state = dest.PictureVisibility;
                    _states.Add(state);
                }
            }
        }

        protected override void PostExecuteTasks()
        {
            var s = 0;
            // With nothing saved, there is nothing to restore.
            if (_states != null && _states.Count > 0)
            {

                foreach (var dest in Links)
                {
                    if (dest.DestinationType == FENDALIO.Interfaces.DestinationType.Excel)
                    {
                        // The counter pairs each Excel destination with its saved state, so Links
                        // must hold the same Excel destinations in the same order as when
                        // PreExecuteTasks ran.
                        var state = _states[s++];
                        if (state != dest.PictureVisibility)
                        {
                            dest.PictureVisibility = state;
                        }
                    }
                }
            }
        }

        protected override void ExecuteForEachLink(Action<UpdateLinkActionResult> onLinkActionCallback)
        {
            var displayAlerts = false;
            Excel.Application exApp = BackGroundExcelComAutomator.GetFromContext().GetOrOpenApplication();
            // The previous setting is kept so that the finally block can put it back even if a
            // link throws.
            displayAlerts = exApp.DisplayAlerts;
            exApp.DisplayAlerts = false;

            try
            {
            foreach (var dest in Links)
            {
                UpdateLinkActionResult result = null;
                try
                {
                    var message = "";
                    switch (dest.DocumentType)
                    {
                        case DocumentType.Powerpoint:
                            message = MITEZA.Localization.ResourceStrings.Linking_UpdateMsg_Presentation;
                            break;
                        case DocumentType.Word:
                            message = MITEZA.Localization.ResourceStrings.Linking_UpdateMsg_Document;
                            break;
                        default:
                            message = MITEZA.Localization.ResourceStrings.Linking_UpdateMsg_General;
                            break;
                    }
                    ProgressDialogueManager.Instance.SetStatus(message, dest.DisplayLocation + " - " + dest.DisplayName);
                    // UnknownLinkDestination.Update throws NotImplementedException, so such links
                    // are skipped and still reported as a success.
                    if (!(dest is UnknownLinkDestination))
                    {
                       dest.Update();
                    }
                    result = UpdateLinkActionResult.GetForSuccess(dest);
                }
                catch (Exception ex)
                {
                    result = UpdateLinkActionResult.GetForFailure(dest,
                                                                  dest.DisplayName + " on " + dest.DisplayLocation + " - " + ex.Message);
                    // A failure with this clipboard message also marks the link ApplicationBusy
                    // and stores the failure text as its validation error.
                    if (ex.Message.Contains("Enhance Metafile format not available on clipboard"))
                    {
                        dest.ValidationResult = Validators.ValidationResult.ApplicationBusy;
                        dest.ValidationErrorMessage = result.ErrorMessage;
                    }
                    Logger.Default.Error(ex);
                }
                finally
                {
                    // This runs in finally, so the callback is called for every link, whether
                    // Update succeeded or threw.
                    if (onLinkActionCallback != null)
                    {
                        onLinkActionCallback(result);
                    }
				}
            }
            }
            finally
            {
                exApp.DisplayAlerts = displayAlerts;
            }
        }

        /// <summary>
        /// Used when the run cannot start. Every link is reported as failed with the same exception
        /// message, prefixed by the link's name and location.
        /// </summary>
        protected override void GeneratePreTaskErrorForEachLink(Action<UpdateLinkActionResult> onLinkActionCompleteCallback, Exception e)
        {
            foreach (var dest in Links)
            {
                var result = UpdateLinkActionResult.GetForFailure(dest, dest.DisplayName + " on " + dest.DisplayLocation + " - " + e.Message);
                if (onLinkActionCompleteCallback != null)
                {
                    onLinkActionCompleteCallback(result);
                }
            }
        }
    }
}
