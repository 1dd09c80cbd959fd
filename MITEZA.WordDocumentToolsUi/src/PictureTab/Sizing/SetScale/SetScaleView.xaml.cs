/*
 * Hosts the Set Scale dialog as a fixed-size WPF form in BaseOfficeWPFHost, with a
 * SetScaleViewModel built from the given adapter factory as its data context. Disposing the view
 * disposes that view model, which saves the scale values and releases its adapter.
 */
using FENDALIO.Interfaces;
using MITEZA.Localization;
using MITEZA.OfficeUi;
using MITEZA.OfficeUi.Core;
using MITEZA.WordDocumentTools;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;

namespace MITEZA.WordDocumentToolsUi.PictureTab.Sizing.SetScale
{
    /// <summary>
    /// Interaction logic for SetScaleView.xaml
    /// </summary>
    public partial class SetScaleView : BaseOfficeWPFHost, IDisposable
    {
        private double _formWidth = 255;
        private double _formHeight = 225;

        public SetScaleView(IAdapterFactory<IDocumentToolsAdapter> adapterFactory)
        {
            InitializeComponent();
            // The form is fixed at 255 by 225.
            FormSize = new Size(_formWidth, _formHeight);
            DataContext = new SetScaleViewModel(adapterFactory);
        }

        private void LockAspectRatioCheckBox_Click(object sender, RoutedEventArgs e)
        {
            PreventUserFromTriggeringIndeterminateState(e.Source);
        }

        /// <summary>
        /// A click can cycle a three-state check box to indeterminate (null); this sets it back to
        /// false, so the user can only pick checked or unchecked.
        /// </summary>
        private void PreventUserFromTriggeringIndeterminateState(object source)
        {
            if (source is CheckBox chkBox)
            {
                if (chkBox.IsChecked == null)
                {
                    chkBox.IsChecked = false;
                }
            }
        }

        public override void Dispose()
        {
            IDisposable disposable = DataContext as IDisposable;
            if (disposable != null)
            {
                disposable.Dispose();
                disposable = null;
            }
        }
    }
}
