using MITEZA.OfficeUi.Core;
using System.Windows;

namespace MITEZA.ExcelCopyPasteUi
{
    /// <summary>
    /// Interaction logic for PasteExactFormulasOptionView.xaml
    /// </summary>
    public partial class PasteExactFormulasOptionView : BaseOfficeWPFHost
    {
        private double _formWidth = 431;
        private double _formHeight = 241;

        public PasteExactFormulasOptionView()
        {
            // The host form is borderless at a fixed 431 by 241.
            FormSize = new Size(_formWidth, _formHeight);
            FormStyle = System.Windows.Forms.FormBorderStyle.None;
            InitializeComponent();
            DataContext = new PasteExactFormulasOptionViewModel();
        }
    }
}
