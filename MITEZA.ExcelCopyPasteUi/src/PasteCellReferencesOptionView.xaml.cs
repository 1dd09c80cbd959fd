/*
 * Hosts the paste-cell-references options dialog in a borderless 431 by 401 form and gives its
 * view model the container form, which the view model moves while the user drags.
 */
using MITEZA.OfficeUi.Core;
using System.Windows;

namespace MITEZA.ExcelCopyPasteUi
{
    /// <summary>
    /// Interaction logic for PasteCellReferencesOptionView.xaml
    /// </summary>
    public partial class PasteCellReferencesOptionView : BaseOfficeWPFHost
    {
        private double _formWidth = 431;
        private double _formHeight = 401;

        public PasteCellReferencesOptionView()
        {
            FormSize = new Size(_formWidth, _formHeight);
            FormStyle = System.Windows.Forms.FormBorderStyle.None;
            InitializeComponent();
            DataContext = new PasteCellReferencesOptionViewModel(ContainerForm);
        }
    }
}
