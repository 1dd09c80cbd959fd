/*
 * Code-behind that initializes the XAML component and holds no further logic.
 */
using System.Windows.Controls;

namespace LanbeLio.OfficeFormulas.Builder.Views.ParametersViews
{
    public partial class AbsolutePeriodTypeStartView
    {
        public AbsolutePeriodTypeStartView()
        {
            InitializeComponent();
        }
    }
}
