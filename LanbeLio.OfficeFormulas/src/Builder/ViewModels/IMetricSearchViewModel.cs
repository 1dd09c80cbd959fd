/*
 * Contract for metric search: the typed text, the autocomplete suggestions and the chosen
 * suggestion, with commands to search, refresh the suggestions and select one.
 */
using LanbeLio.OfficeFormulas.MetricLookup;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Input;

namespace LanbeLio.OfficeFormulas.Builder.ViewModels
{
	public interface IMetricSearchViewModel : INotifyPropertyChanged
	{
		string SearchText { get; set; }
		List<MetricSearchItem> AutoCompleteSuggestions { get; }
		MetricSearchItem SelectedAutoCompleteItem { get; set; }
		ICommand DoSearchCommand { get; }
		ICommand UpdateAutoCompleteSuggestionsCommand { get; }
		ICommand DoSelectAutoCompleteItemCommand { get; }
	}
}
