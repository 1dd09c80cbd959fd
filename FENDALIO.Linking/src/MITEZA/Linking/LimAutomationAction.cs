/*
 * Base automation action that carries either a list of link destinations or a single one,
 * depending on which constructor ran; the other field stays null, and the category defaults to
 * LINKING.
 */
using System.Collections.Generic;
using FENDALIO.Automation;
using FENDALIO.Linking.Interfaces;

namespace MITEZA.Linking
{
	public class LimAutomationAction : AutomationAction
	{
		protected ILinkDestination linkDestination;
		protected List<ILinkDestination> linkDestinations;

	    public LimAutomationAction(List<ILinkDestination> LinkDestinations, string activityTypeId, string category = "LINKING"):base(activityTypeId, category)
		{
		    this.linkDestinations = LinkDestinations;
		}
		public LimAutomationAction(ILinkDestination LinkDestination, string activityTypeId, string category = "LINKING") : base(activityTypeId, category)
		{
			this.linkDestination = LinkDestination;
		}
	}
}
