/*
 * Contract for one node of a metric tree view: its label, description, optional metric, parent,
 * depth and children, plus its selection and expansion state.
 */
using LanbeLio.OfficeFormulas.Metrics;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace LanbeLio.OfficeFormulas.Builder.ViewModels
{
	public interface IMetricTreeItemViewModel : INotifyPropertyChanged
	{
		string DisplayName { get; }
		string Description { get; }
		bool HasMetric { get; }
		Metric Metric { get; }
		IMetricTreeItemViewModel Parent { get; }
		int Depth { get; }
		ReadOnlyCollection<IMetricTreeItemViewModel> Children { get; }
		bool IsSelected { get; set; }
		bool IsExpanded { get; set; }
	}
}
