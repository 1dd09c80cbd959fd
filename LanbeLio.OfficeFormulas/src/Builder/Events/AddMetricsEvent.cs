using LanbeLio.OfficeFormulas.Metrics;
using Microsoft.Practices.Prism.Events;
using System.Collections.Generic;

namespace LanbeLio.OfficeFormulas.Builder.Events
{
	/// <summary>
	/// Event used to ask a FormulaModel to add the associated metrics
	/// </summary>
	public class AddMetricsEvent : CompositePresentationEvent<IEnumerable<Metric>>
	{
	}
}
