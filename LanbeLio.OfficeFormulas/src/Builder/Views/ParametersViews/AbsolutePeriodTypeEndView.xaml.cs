/*
 * Code-behind whose only work is loading the view's XAML-defined content.
 */
using System.Windows.Controls;

namespace LanbeLio.OfficeFormulas.Builder.Views.ParametersViews
{
    public partial class AbsolutePeriodTypeEndView
    {
        public AbsolutePeriodTypeEndView()
        {
            InitializeComponent();
        }
    }
}
