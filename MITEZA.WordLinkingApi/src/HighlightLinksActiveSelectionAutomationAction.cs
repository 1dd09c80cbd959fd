using FENDALIO.WordLinking;
using MITEZA.Localization;
using MITEZA.WordAutomation;

namespace MITEZA.WordLinkingApi
{
    /*API for Word - Highlight Links (Active Selection)*/
    public class HighlightLinksActiveSelectionAutomationAction : HighlightLinksBaseAutomationAction
    {
        /// <summary>
        /// The command type string must stay unique and match the linking API call, since that is
        /// how the automation API routes to this action.
        /// </summary>
        public HighlightLinksActiveSelectionAutomationAction(WordAutomationContext context) : base(context, /*Automation API commandType - MUST BE UNIQUE AND MATCH LINKING API CALL*/ "HighlightLinksForSelection", /*Automation API category*/ "LINKING") { }

        protected override string InvalidSelectionMessage
        {
            get { return ResourceStrings.Word_Linking_HighlightSelectionNoLinkedItems; }
        }

        /// <summary>
        /// Scoped to the active selection so highlighting never spreads to links elsewhere in the
        /// document.
        /// </summary>
        protected override WordLinkManager GetLinkManager()
        {
            // Create a new link manager for the selection only. If we use GetForActiveDocument
            // then we will end up operating on the entire document instead of the selection only.
            return WordSelectionLinkManager.GetForActiveSelection(_context);
        }
    }
}
