/*
 * WPF user control whose code-behind only loads its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;
using FENDALIO.Interfaces;
using MITEZA.OfficeUi.Validation;
using MITEZA.OfficeToolsManagerBaseUi.SharedViewModels;
using MITEZA.OfficeUi;
using FENDALIO.Utilities;

namespace MITEZA.StylesAndCyclesUi.Styles
{   
    public partial class FontStyleTab : UserControl
    {                
        public FontStyleTab()
        {
            // Any later code that touches named XAML elements must follow this call.
            InitializeComponent();
        }
    }
}
