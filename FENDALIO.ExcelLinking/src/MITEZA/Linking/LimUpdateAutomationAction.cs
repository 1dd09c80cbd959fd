using FENDALIO.Linking.Interfaces;
using System;
using System.Collections.Generic;

namespace MITEZA.Linking
{
    /// <summary>
    /// A specialized Automation Action for Update operations. Clients using this class
    /// need to append code to query the status of the update tasm, or whether the user 
    /// canceled.
    /// </summary>
    public class LimUpdateAutomationAction : LimAutomationAction
    {
        private bool validateLinks;
        public LimUpdateAutomationAction(List<ILinkDestination> LinkDestinations) : base(LinkDestinations, "LimUpdate")
        {
            validateLinks = true;
        }

        /// <summary>
        /// Used after a change of source; it reports under its own activity type and lets the
        /// caller skip validation.
        /// </summary>
        public LimUpdateAutomationAction(List<ILinkDestination> LinkDestinations, bool ValidateLinks) : base(LinkDestinations, "LimChangeSourceUpdate")
        {
            validateLinks = ValidateLinks;
        }

        protected override void AutomationTask()
        {
            FENDALIO.ExcelLinking.UpdateTask.Update(linkDestinations, validateLinks, null);
            
            // Read after Update so the source details describe the update that just ran.
            string sourceDetails = FENDALIO.ExcelLinking.UpdateTask.GetSourceDetails();

            // Reports the number of links requested, not how many were updated successfully.
            _usageTrackingToken.AdditionalMetrics.Add("NumberOfUpdatedLinks", linkDestinations.Count.ToString());
            _usageTrackingToken.AdditionalMetrics.Add("SourceDetails", sourceDetails);
        }
    }
}
