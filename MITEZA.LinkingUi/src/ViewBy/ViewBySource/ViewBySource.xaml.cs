/*
 * Code-behind for the source-grouped link view; it only loads its markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace MITEZA.LinkingUi.ViewBy.ViewBySource
{
    public partial class ViewBySource : UserControl
    {
        public ViewBySource()
        {
            InitializeComponent();
        }
    }
}
