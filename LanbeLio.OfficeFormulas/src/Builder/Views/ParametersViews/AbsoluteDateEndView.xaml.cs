/*
 * Code-behind that only loads the view's XAML markup, with no logic.
 */
using System.Windows.Controls;

namespace LanbeLio.OfficeFormulas.Builder.Views.ParametersViews
{
    public partial class AbsoluteDateEndView
    {
        public AbsoluteDateEndView()
        {
            InitializeComponent();
        }
    }
}
