/*
 * WPF user control whose code-behind only loads its XAML-defined layout on construction.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using FENDALIO.Interfaces;
using MITEZA.OfficeUi;
using MITEZA.OfficeUi.Validation;
using MITEZA.OfficeToolsManagerBaseUi.SharedViewModels;
using FENDALIO.Utilities;


namespace MITEZA.StylesAndCyclesUi.Styles
{   
	public partial class CellSizeStyleTab : UserControl
	{
         
		/// <summary>
		/// Constructor of Cell Size tab control.
		/// </summary>
		public CellSizeStyleTab()
		{
			// Loads the paired XAML markup, and named elements are null until this runs.
			InitializeComponent();
		}        
	}
}
