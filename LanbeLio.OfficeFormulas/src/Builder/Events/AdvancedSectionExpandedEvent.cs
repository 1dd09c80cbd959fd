using Microsoft.Practices.Prism.Events;
using System;

namespace LanbeLio.OfficeFormulas.Builder.Events
{
	/// <summary>
	/// This event is raised when the advanced section is expanded or collapsed
	/// </summary>
	public class AdvancedSectionExpandedEvent : CompositePresentationEvent<bool>
	{
		/// <summary>
		/// Hides the base Subscribe with a virtual overload so test doubles can override
		/// subscription; the base call keeps the default Prism subscription behaviour.
		/// </summary>
		public new virtual SubscriptionToken Subscribe(Action<bool> eventAction)
		{
			return base.Subscribe(eventAction);
		}
	}
}
