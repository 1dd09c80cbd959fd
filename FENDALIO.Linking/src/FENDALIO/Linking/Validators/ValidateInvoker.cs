/*
 * Runs validation over a collection of link destinations and reports each one through a callback.
 * For every link it updates the progress dialogue, runs the validate action and, if a callback was
 * given, passes it a ValidateLinkActionResult wrapping the link. GeneratePreTaskErrorForEachLink
 * instead marks every link with InvokerPreExecuteTaskError and the exception's message, without
 * validating. ValidateLinkActionResult reads the link's result each time it is asked, so it
 * reflects later changes to the link.
 */
using System;
using System.Diagnostics;
using MITEZA.Localization;
using FENDALIO.Linking.Interfaces;
using FENDALIO.Notification.ProgressDialogue;
using FENDALIO.Logging;

namespace FENDALIO.Linking.Validators
{
    public class ValidateInvoker : LinkActionInvoker<ValidateLinkActionResult>, IValidateInvoker
    {
        /// <summary>
        /// Action run on each link; by default it traces the link and calls the link's own
        /// Validate.
        /// </summary>
        private readonly Action<ILinkDestination> _validateAction;

        public ValidateInvoker(ILinkCollection linksToValidate) :
            this(linksToValidate, null)
        {
        }

        public ValidateInvoker(ILinkCollection linksToValidate, Action<ILinkDestination> validateAction) :
            base(linksToValidate)
        {
            // A null action selects the default, which is how the one-argument constructor gets
            // it.
            if (validateAction == null)
            {
                _validateAction = link =>
                    {
                        if (TraceLogger.Instance.ShouldTrace(TraceEventType.Information))
                        {
                            TraceLogger.Instance.Get(TraceCategory.Office).TraceEvent(TraceEventType.Information, 127, "link.Validate() - " + link.ToString());
                        }

                        link.Validate();
                    };
            }
            else
            {
                _validateAction = validateAction;
            }
        }

        protected override void ExecuteForEachLink(Action<ValidateLinkActionResult> onLinkActionCallback)
        {
            foreach (var link in Links)
            {
                try
                {
                    // If reading the display name or location throws NullReferenceException, the
                    // status shows the validating message with the destination type appended
                    // instead.
                    ProgressDialogueManager.Instance.SetStatus(ResourceStrings.ProgressDialogue_ValidatingLinkMessage, link.DisplayName + " - " + link.DisplayLocation, "");
                }
                catch (NullReferenceException) { ProgressDialogueManager.Instance.SetStatus(ResourceStrings.ProgressDialogue_ValidatingLinkMessage + link.DestinationType.ToString(), "", ""); }
                // Exceptions from the validate action are not caught here, so one propagates and
                // ends the loop for the remaining links.
                _validateAction(link);
                // The callback gets each link's result right after that link is validated, before
                // the next link starts.
                if (onLinkActionCallback!=null){ onLinkActionCallback(new ValidateLinkActionResult(link));}
            }
        }

        protected override void GeneratePreTaskErrorForEachLink(Action<ValidateLinkActionResult> onLinkActionCompleteCallback, Exception e)
        {
            if (TraceLogger.Instance.ShouldTrace(TraceEventType.Information))
            {
                TraceLogger.Instance.Get(TraceCategory.Office).TraceEvent(TraceEventType.Information, 127,
                    "LanbeLio.Client.Presentation.Validators.ValidateInvoker::GeneratePreTaskErrorForEachLink() - Enter");
            }

            foreach (var link in Links)
            {
                // Every link gets the same result and the same exception message, and the
                // callback, if any, gets one result per link.
                link.ValidationResult = Validators.ValidationResult.InvokerPreExecuteTaskError;
                link.ValidationErrorMessage = e.Message;
                var invokerResult = new ValidateLinkActionResult(link);
                if (onLinkActionCompleteCallback != null)
                {
                    onLinkActionCompleteCallback(invokerResult);
                }
            }

            if (TraceLogger.Instance.ShouldTrace(TraceEventType.Information))
            {
                TraceLogger.Instance.Get(TraceCategory.Office).TraceEvent(TraceEventType.Information, 127,
                    "LanbeLio.Client.Presentation.Validators.ValidateInvoker::GeneratePreTaskErrorForEachLink() - Exit");
            }
        }
    }

    public class ValidateLinkActionResult
    {
        public ValidateLinkActionResult(ILinkDestination link)
        {
            this.Link = link;
        }

        public bool IsSuccess
        {
            get
            {
                // Both plain Success and Success_SheetMoved count as success.
                return Link.ValidationResult == ValidationResult.Success
                    || Link.ValidationResult == ValidationResult.Success_SheetMoved;
            }
        }

        public ILinkDestination Link { get; private set; }

        /// <summary>
        /// Read from the link on each access, not stored.
        /// </summary>
        public ValidationResult ValidationResult { get { return Link.ValidationResult; } }
    }

}
