/*
 * Hosts the delete-confirmation dialog as a borderless 350 by 200 form. The constructor builds a
 * DeleteConfirmationViewModel from the scenario name and sets it as DataContext, and Dispose hands
 * disposal on to that view model.
 */
using System.Windows;
using System.Windows.Forms;
using Forms = System.Windows.Forms;
using System.Windows.Controls;
using MITEZA.OfficeUi;
using MITEZA.OfficeUi.Core;
using MITEZA.PubSub;


namespace MITEZA.ScenariosUi.ManageScenario
{
    public partial class DeleteConfirmationView : BaseOfficeWPFHost
    {
        private DeleteConfirmationViewModel _viewModel;
        private double _formWidth = 350d;
        private double _formHeight = 200d;

        public DeleteConfirmationView(PubSubManager pubsub, string name)
        {
            InitializeComponent();
            this._viewModel = new DeleteConfirmationViewModel(name);
            this.FormSize = new Size(_formWidth, _formHeight);
            this.FormStyle = FormBorderStyle.None;
            this.DataContext = this._viewModel;
        }

        public override void Dispose()
        {
            if (this._viewModel != null)
                this._viewModel.Dispose();
        }
    }
}
