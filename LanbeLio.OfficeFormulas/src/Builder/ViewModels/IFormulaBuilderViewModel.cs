using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Input;

namespace LanbeLio.OfficeFormulas.Builder.ViewModels
{
	/// <summary>
	/// Defines the class to implement INotifyPropertyChanged
	/// </summary>
	public interface IFormulaBuilderViewModel : INotifyPropertyChanged
	{
		/// <summary>
		/// Underlying task from LoadModelsCommand
		/// </summary>
		Task InitializationTask { get; }

		/// <summary>
		/// Wait for Initialization.
		/// </summary>
		bool IsNotInitialized { get; }

		/// <summary>
		/// A IIdentifierViewModel object
		/// </summary>
		IIdentifierViewModel IdentifierViewModel { get; }

		/// <summary>
		/// A Search(Express) ViewModel
		/// </summary>
		IMetricSearchViewModel MetricSearchViewModel { get; }

		/// <summary>
		/// A collection of TabPageViewModels
		/// </summary>
		System.Collections.ObjectModel.ReadOnlyCollection<ITabPageViewModel> TabPages { get; }

		/// <summary>
		/// The currently selected TabPageViewModel
		/// </summary>
		ITabPageViewModel SelectedTabPage { get; set; }

		/// <summary>
		/// A FormulaListViewModel object
		/// </summary>
		IFormulaListViewModel FormulaListViewModel { get; }

		/// <summary>
		/// A OutputOptionsViewModel object
		/// </summary>
		IOutputOptionsViewModel OutputOptionsViewModel { get; }

		/// <summary>
		/// A Command object that is bound to a button to add the current formula to the grid
		/// </summary>
		ICommand OkCommand { get; }

		/// <summary>
		/// A Command object that is bound to a button to deliver the formula back to the caller
		/// </summary>
		ICommand ApplyCommand { get; }

		/// <summary>
		/// A Command object that is bound to a button to launch the edit formula ui
		/// </summary>
		ICommand EditFormulaCommand { get; }

		/// <summary>
		/// A Command object that is bound to a button to launch help ui
		/// </summary>
		ICommand HelpCommand { get; }
	}
}
