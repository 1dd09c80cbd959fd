/*
 * WPF user control with no code-behind logic, whose constructor just loads the XAML-declared
 * layout.
 */
using System.Windows.Controls;
using MITEZA.OfficeToolsManagerBaseUi.SharedViewModels;
using MITEZA.OfficeUi.Validation;
using System.Windows;

namespace MITEZA.StylesAndCyclesUi.Styles
{   
	public partial class NumberStyleTab : UserControl
	{        
        /// <summary>
        /// Constructor of Number Tab COntrol.
        /// </summary>
		public NumberStyleTab()
		{
			// Creates the controls described in the paired XAML file.
			InitializeComponent();                        
		}                        
	}
}
