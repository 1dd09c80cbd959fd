/*
 * Runs link validation for the links manager, passing the links and the usage-tracking token to
 * ValidateTask.
 */
using FENDALIO.Linking.Interfaces;
using System.Collections.Generic;

namespace MITEZA.Linking
{
    /// <summary>
    /// Manages validation of links from the Links Manager.
    /// </summary>
    public class LimValidateAutomationAction : LimAutomationAction
    {
        public LimValidateAutomationAction(List<ILinkDestination> LinkDestinations) : base(LinkDestinations, "LimValidate")
        {
        }

        protected override void AutomationTask()
        {
            // The token is passed along so that ValidateTask can record metrics on it.
            ValidateTask.ValidateLinks(linkDestinations, _usageTrackingToken);
        }
    }
}
