/*
 * Code-behind that only loads its XAML-defined user interface.
 */
using System.Windows.Controls;

namespace LanbeLio.OfficeFormulas.Builder.Views.ParametersViews
{
    public partial class TextView
    {
        public TextView()
        {
            InitializeComponent();
        }
    }
}
