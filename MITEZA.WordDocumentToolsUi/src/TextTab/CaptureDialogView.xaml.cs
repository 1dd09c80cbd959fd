/*
 * Hosts the capture dialog. The constructor wraps the given adapter in a CaptureDialogViewModel as
 * the data context and fixes the form at 325 by 450 with no border. Dispose passes disposal on to
 * the data context when it implements IDisposable.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using FENDALIO.Interfaces;
using MITEZA.OfficeUi.Core;

namespace MITEZA.WordDocumentToolsUi.TextTab
{
    /// <summary>
    /// Interaction logic for CaptureDialogView.xaml
    /// </summary>
    public partial class CaptureDialogView : BaseOfficeWPFHost, IDisposable
    {
        private double _formWidth = 325;
        private double _formHeight = 450;

        public CaptureDialogView(IDocumentToolsAdapter adapter)
        {
            InitializeComponent();
            DataContext = new CaptureDialogViewModel(adapter);
            FormSize = new Size(_formWidth, _formHeight);
            FormStyle = FormBorderStyle.None;
        }

        public override void Dispose()
        {
            // Only the data context is released. A context without IDisposable is left alone.
            if (DataContext != null)
            {
                IDisposable context = DataContext as IDisposable;
                if (context != null)
                    context.Dispose();
            }
        }
    }
}
