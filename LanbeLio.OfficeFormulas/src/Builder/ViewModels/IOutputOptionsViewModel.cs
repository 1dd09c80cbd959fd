using LanbeLio.OfficeFormula.UI.Windows.Sticky;
using FENDALIO.OfficeWrappers;
using System.ComponentModel;

namespace LanbeLio.OfficeFormulas.Builder.ViewModels
{
	/// <summary>
	/// Defines interface for viewmodel containing output options
	/// </summary>
	public interface IOutputOptionsViewModel : INotifyPropertyChanged
	{
		/// <summary>
		/// Represents the formula cell location
		/// </summary>
		ICellReference FormulaLocation { get; }

		/// <summary>
		/// Represents the array layout
		/// </summary>
		ArrayLayout Layout { get; set; }

		/// <summary>
		/// Represents a collection of FormProperty objects
		/// </summary>
		FormPropertyCollection StickyProperties { get; set; }
	}
}
