/*
 * Automation action that takes the user to the source of one link destination. It holds the
 * destination passed at construction and calls its GoToSource when the task runs. All five base
 * flags are set to true.
 */
using FENDALIO.Linking.Interfaces;
using FENDALIO.OfficeAutomation;
using FENDALIO.UsageTracking;

namespace MITEZA.ExcelLinking.AutomationAction
{
    public class GoToSourceFromLimAutomationAction : OfficeAutomationAction
    {
        #region Constructor & private members
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="linkDestination"></param>
        /// <param name="activityType"></param>
        /// <param name="category"></param>
        public GoToSourceFromLimAutomationAction(ILinkDestination linkDestination, string activityType, string category)
            : base(activityType, category, true, true, true, true, true)
        {
            linkToGoTo = linkDestination;
        }
        #endregion

        protected ILinkDestination linkToGoTo;

        #region Main processing engine, collection AND non-collection

        /// <summary>
        /// Navigates to the source of the link.
        /// </summary>
        protected override void AutomationTask()
        {
            // Navigation is left wholly to the destination's own GoToSource.
            linkToGoTo.GoToSource();
        }

        #endregion
    }
}
