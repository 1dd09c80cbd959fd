/*
 * Code-behind whose constructor loads the XAML markup and adds no other behaviour.
 */
using System.Windows;
using System.Windows.Controls;

namespace LanbeLio.OfficeFormulas.Builder.Views.ParametersViews
{
    public partial class AbsoluteDateRangeView
    {
        public AbsoluteDateRangeView()
        {
            InitializeComponent();
        }
    }
}
