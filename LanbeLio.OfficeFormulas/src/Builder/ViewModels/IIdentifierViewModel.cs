using LanbeLio.OfficeFormulas.Builder.Models;
using LanbeLio.OfficeFormulas.Builder.ViewModels.ParametersViewModels;
using FENDALIO.OfficeWrappers;
using System.ComponentModel;
using System.Windows.Input;

namespace LanbeLio.OfficeFormulas.Builder.ViewModels
{
	/// <summary>
	/// Defines the class to implement INotifyPropertyChanged
	/// </summary>
	public interface IIdentifierViewModel : IParameterViewModel, INotifyPropertyChanged
	{
		/// <summary>
		/// A string reference to an IdentifierLookup
		/// </summary>
		string Identifier { get; set; }

		/// <summary>
		/// A ICellReference object
		/// </summary>
		ICellReference CellReference { get; set; }

		/// <summary>
		/// Represents the IdentifierLookupId
		/// </summary>
		IdentifierLookupId LookupFormId { get; set; }

		/// <summary>
		/// A Command object that is bound to a button to launch the IdentifierLookupForm
		/// </summary>
		ICommand IdentifierLookupCommand { get; }

		/// <summary>
		/// A Command object to set the value type (Value/Reference)
		/// </summary>
		ICommand SetValueType { get; }
	}
}
