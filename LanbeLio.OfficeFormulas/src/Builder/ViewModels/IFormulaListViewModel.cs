/*
 * Contract for the list of formulas being built: an observable collection with a selection,
 * commands to add, delete, edit and drag items, and a method that accepts formulas to add. The add
 * commands are Prism CompositeCommands, so several child commands can be registered under each.
 */
using LanbeLio.OfficeFormulas.Metrics;
using Microsoft.Practices.Prism.Commands;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;

namespace LanbeLio.OfficeFormulas.Builder.ViewModels
{
	public interface IFormulaListViewModel : INotifyPropertyChanged
	{
		ObservableCollection<IFormula> Items { get; }
		IFormula SelectedItem { get; set; }
		CompositeCommand AddFormulasCommand { get; }
		CompositeCommand AddMetricsCommand { get; }
		ICommand DeleteItemCommand { get; }
		ICommand EditFormulaCommand { get; }
		ICommand DoDragDropCommand { get; }
		void HandleAddFormulasRequest(IEnumerable<IFormula> formulasToAdd);
	}
}
