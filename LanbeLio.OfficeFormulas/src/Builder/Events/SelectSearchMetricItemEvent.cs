using LanbeLio.OfficeFormulas.MetricLookup;
using Microsoft.Practices.Prism.Events;
using System;

namespace LanbeLio.OfficeFormulas.Builder.Events
{
	/// <summary>
	/// This event is raised when the selected item changes in the search/browse results list
	/// </summary>
	public class SelectSearchMetricItemEvent : CompositePresentationEvent<MetricSearchItem>
	{
		/// <summary>
		/// Virtual so subscribers can be mocked in tests; it only forwards to the base Subscribe
		/// with the default thread and reference options.
		/// </summary>
		public new virtual SubscriptionToken Subscribe(Action<MetricSearchItem> action)
		{
			return base.Subscribe(action);
		}
	}
}
