/*
 * Code-behind that only loads the XAML-defined text formatting control, holding no state or logic.
 */
using System.Windows.Controls;

namespace MITEZA.PowerPointLayoutUi.TextFormatting
{
    /// <summary>
    /// Interaction logic for TextFormattingView.xaml
    /// </summary>
    public partial class TextFormattingView : UserControl
    {
        public TextFormattingView()
        {
            InitializeComponent();

        }



    }
}
