/*
 * Hosts the edit dialog. The constructor wraps the given adapter and format in an
 * EditFormatViewModel as the data context and fixes the form at 325 by 450 with no border. Dispose
 * releases the data context when it implements IDisposable.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using FENDALIO.Interfaces;
using MITEZA.OfficeUi.Core;

namespace MITEZA.WordDocumentToolsUi.TextTab
{
    /// <summary>
    /// Interaction logic for EditFormatView.xaml
    /// </summary>
    public partial class EditFormatView : BaseOfficeWPFHost, IDisposable
    {
        private double _formWidth = 325;
        private double _formHeight = 450;

        public EditFormatView(IDocumentToolsAdapter adapter, TextFormat model)
        {
            InitializeComponent();
            // The view model edits a clone of the format, so the caller's object is not touched by
            // the dialog.
            DataContext = new EditFormatViewModel(adapter, model);
            FormSize = new Size(_formWidth, _formHeight);
            FormStyle = FormBorderStyle.None;
        }

        public override void Dispose()
        {
            if (DataContext != null)
            {
                IDisposable context = DataContext as IDisposable;
                if (context != null)
                    context.Dispose();
            }
        }
    }
}
