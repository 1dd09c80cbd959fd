/*
 * Contract for a metric tree view: its id, name, top-level items and selected item, with an event
 * carrying a tree item view model, plus add and drag commands. Select takes a cache item to
 * select, and GetSelectedItemAsSearchable turns the selection into a cache item for a given tab
 * title.
 */
using LanbeLio.OfficeFormulas.ContentCache;
using Microsoft.Practices.Prism.Commands;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;

namespace LanbeLio.OfficeFormulas.Builder.ViewModels
{
	public interface IMetricTreeViewModel : INotifyPropertyChanged
	{
		int Id { get; }
		string DisplayName { get; }
		ReadOnlyCollection<IMetricTreeItemViewModel> Items { get; }
		IMetricTreeItemViewModel SelectedItem { get; }
		event Action<IMetricTreeItemViewModel> SelectedItemChanged;
		CompositeCommand AddFormulasCommand { get; }
		CompositeCommand AddMetricsCommand { get; }
		ICommand DoDragDropCommand { get; }
		void Select(CacheItemBase itemToSelect);
		CacheItemBase GetSelectedItemAsSearchable(string tabTitle);
	}
}
