namespace MITEZA.WordDocumentToolsUi
{
    using System.Windows.Input;

    using global::FENDALIO.Interfaces;
    using MITEZA.Localization;

    using MITEZA.OfficeUi;
    using MITEZA.OfficeUi.Core;
    using MITEZA.WordDocumentToolsUi.PictureTab;
    using MITEZA.WordDocumentToolsUi.TextTab;

    /// <summary>
    /// Interaction logic for DocumentToolsView.xaml
    /// </summary>
    public partial class DocumentToolsView : BaseOfficeWPFHostTaskPane
    {
        /// <summary>
        /// Intializes a new instance of the <see cref="DocumentToolsView"/> class.
        /// </summary>
        /// <param name="adapterFactory">the adapter for the document tools</param>
        public DocumentToolsView(IAdapterFactory<IDocumentToolsAdapter> adapterFactory)
        {
            this.InitializeComponent();
            this.DataContext = new DocumentToolsViewModel(adapterFactory);
        }

        /// <summary>
        /// Dispose the resources
        /// </summary>
        public override void Dispose()
        {
            // The view model owns the adapter and unsubscribes from its selection events, so it is
            // disposed before the base host is torn down.
            if (this.DataContext != null)
            {
                (this.DataContext as DocumentToolsViewModel).Dispose();
            }

            base.Dispose();
        }

        /// <summary>
        /// When the mouse enters the area, update the spin boxs on the alignment section since they might have changed things.
        /// </summary>
        /// <param name="sender">Not Used</param>
        /// <param name="e">Not Used</param>
        private void BaseOfficeWPFHost_MouseEnter(object sender, MouseEventArgs e)
        {
            // The data context may be null or of another type, in which case mouse entry does
            // nothing.
            DocumentToolsViewModel dataContext = this.DataContext as DocumentToolsViewModel;
            if (dataContext != null)
            {
                // Indents can be changed in the document without this panel seeing a selection
                // change, so the values are reread each time the pointer comes back over the pane.
                dataContext.MouseEntered();
            }
        }
    }
}
