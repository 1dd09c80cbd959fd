/*
 * Dialog window sized 500 by 200 for unassigning quick keys; the adapter constructor creates an
 * UnassignQuickKeysViewModel and makes it the data context.
 */
using FENDALIO.Interfaces;
using MITEZA.OfficeUi.Commands;
using MITEZA.OfficeUi.Core;
using System.Windows;
using System.Windows.Controls;

namespace MITEZA.OfficeToolsManagerUi.UnassignQuickKeys
{
    /// <summary>
    /// Interaction logic for UassignQuickKeysView.xaml
    /// </summary>
    public partial class UassignQuickKeysView : BaseOfficeWPFHost
    {
        private UnassignQuickKeysViewModel _viewModel;
        /// <summary>
        /// The parameterless constructor only loads the XAML and sets the size, leaving no view
        /// model.
        /// </summary>
        public UassignQuickKeysView()
        {
            InitializeComponent();
            this.FormSize = new Size(500, 200);
        }
        public UassignQuickKeysView(IOfficeToolsManagerAdapter adapter)
            : this()
        {
            _viewModel = new UnassignQuickKeysViewModel(adapter);
            this.DataContext = _viewModel;
        }
    }
}
