/*
 * Hosts the presentation tools view, whose data context is a PresentationToolsViewModel built from
 * the given adapter factory. Dispose hands cleanup to that data context, which in turn releases
 * its child view models and the adapter.
 */
using MITEZA.OfficeUi.Core;
using System;
using System.Windows.Interop;

namespace MITEZA.PowerPointLayoutUi
{
    /// <summary>
    /// Interaction logic for PresentationToolsView.xaml
    /// </summary>
    public partial class PresentationToolsView : BaseOfficeWPFHost, IDisposable
    {
        public PresentationToolsView(FENDALIO.Interfaces.IAdapterFactory<FENDALIO.Interfaces.IPresentationToolsAdapter> adapterFactory)
            : base()
        {
           InitializeComponent();

            // The view model calls CreateAdapter once here, so each view gets its own adapter for
            // its lifetime.
            DataContext = new PresentationToolsViewModel(adapterFactory);
        }


        public override void Dispose()
        {
            // The data context is disposed only if it implements IDisposable, so a context
            // replaced from outside would be skipped.
            IDisposable disposableContext = DataContext as IDisposable;

            if (disposableContext != null)
            {
                disposableContext.Dispose();
                disposableContext = null;
            }

        }
    }
}
