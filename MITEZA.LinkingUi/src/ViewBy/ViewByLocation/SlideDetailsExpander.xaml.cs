using MITEZA.OfficeUi.CustomControls;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace MITEZA.LinkingUi.ViewBy.ViewByLocation
{
    public partial class SlideDetailsExpander : UserControl
    {
        private ParentLinkViewModel _viewModel;
        AdornerLayer _adornerLayer;
        FlashingBorder _adorner;

        /// <summary>
        /// Listens for DataContextChanged because the data context is assigned by the item template
        /// after construction.
        /// </summary>
        public SlideDetailsExpander()
        {
            InitializeComponent();

            this.DataContextChanged += SlideDetailsExpander_DataContextChanged;
        }

        private void SlideDetailsExpander_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            _viewModel = this.DataContext as ParentLinkViewModel;
            if (_viewModel != null)
            {
                // Subscribes on every data context change, and subscriptions are never removed
                // here.
                _viewModel.PubSub.Subscribe("LIM:SlideSelected", SlideSelected);
            }
        }

        private void SlideSelected(object sender, PubSub.Message e)
        {
            // The message is shared by all expanders; only the one whose view model sent it
            // reacts.
            if (sender == this._viewModel)
            {
                if (_adornerLayer == null)
                {
                    _adornerLayer = AdornerLayer.GetAdornerLayer(SlideDetail);
                }

                // the Adorner Layer will not update after we change it the second time. 
                // kind of a hack so the flashing border will still work if a user 
                // quickly click on the listbox item again.
                if (_adorner != null)
                {
                    _adornerLayer.Remove(_adorner);
                }
                // Border flashes in OrangeRed, with the values 3 and 300 passed straight to
                // FlashingBorder.
                _adorner = new FlashingBorder(this.SlideDetail, System.Windows.Media.Colors.OrangeRed, 3, 300);
                _adornerLayer.Add(_adorner);
            }
        }
    }
}
