/*
 * Code-behind that only initializes the tab page's XAML content.
 */
using System.Windows.Controls;

namespace LanbeLio.OfficeFormulas.Builder.Views
{
    public partial class TabPageView
    {
        public TabPageView()
        {
            InitializeComponent();
        }
    }

}
