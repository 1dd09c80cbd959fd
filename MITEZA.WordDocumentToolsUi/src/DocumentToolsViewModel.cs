namespace MITEZA.WordDocumentToolsUi
{
    using System;

    using FENDALIO.Interfaces;
    using MITEZA.OfficeUi;
    using MITEZA.WordDocumentToolsUi.PictureTab;
    using MITEZA.WordDocumentToolsUi.TextTab;

    /// <summary>
    /// The view model for the DocumentToolsView
    /// </summary>
    public class DocumentToolsViewModel : NotifyPropertyChanged, IDisposable
    {
        #region Fields
        private IDocumentToolsAdapter _adapter;
        /// <summary>
        /// This field is static, so every instance of the panel shares one selected tab index and a
        /// new panel opens on the tab last chosen in any other.
        /// </summary>
        private static int _selectedTabIndex;
        private SpacingViewModel _spacingViewModel;
        #endregion

        #region Properties
        public AlignmentViewModel AlignmentVM { get; private set; }

        public StoredStylesViewModel StoredStylesVM { get; private set; }

        public CopyPasteViewModel CopyPasteVM { get; private set; }

        public ColorViewModel ColorsVM { get; private set; }

        public SizingViewModel SizingVM { get; private set; }

        public PositioningViewModel PositioningVM { get; private set; }
        #endregion

        /// <summary>
        /// Intializes a new instance of the <see cref="DocumentToolsViewModel"/> class.
        /// </summary>
        /// <param name="adapterFactory">The adapter for the tools</param>
        public DocumentToolsViewModel(IAdapterFactory<IDocumentToolsAdapter> adapterFactory)
        {
            // One adapter is created here and shared by every section view model, so each of them
            // talks to the same document wrapper.
            this._adapter = adapterFactory.CreateAdapter();

            this.AlignmentVM = new AlignmentViewModel(this._adapter);
            this.SpacingVM = new SpacingViewModel(this._adapter);
            this.StoredStylesVM = new StoredStylesViewModel(this._adapter);
            this.CopyPasteVM = new CopyPasteViewModel(this._adapter);
            this.ColorsVM = new ColorViewModel(this._adapter);

            this.SizingVM = new SizingViewModel(this._adapter);
            this.PositioningVM = new PositioningViewModel(this._adapter);
        }
        
        /// <summary>
        /// When the mouse is entered for the Document Tools Window, update the indent values since they might have be changed by other means than clicking here.
        /// </summary>
        internal void MouseEntered()
        {
            // Only the alignment section is refreshed on mouse entry; the other sections keep
            // their values until their own triggers fire.
            this.AlignmentVM.UpdateSpinBoxValues();
        }

        /// <summary>
        /// Gets or sets the index for the tab that is Selected in the UI
        /// </summary>
        public int SelectedTabIndex
        {
            get
            {
                return _selectedTabIndex;
            }

            set
            {
                _selectedTabIndex = value;
                OnPropertyChanged("SelectedTabIndex");
            }
        }

        /// <summary>
        /// Assigning a new spacing view model disposes the previous one first, so replacing it
        /// never leaves the old one subscribed.
        /// </summary>
        public SpacingViewModel SpacingVM
        {
            get
            {
                return this._spacingViewModel;
            }

            set
            {
                if (this._spacingViewModel != null)
                {
                    this._spacingViewModel.Dispose();
                }

                this._spacingViewModel = value;
            }
        }

        /// <summary>
        /// Dispose the resources
        /// </summary>
        public void Dispose()
        {
            // The section view models are disposed before the adapter, so they can still reach it
            // to unsubscribe their handlers.
            this.AlignmentVM.Dispose();
            this.SpacingVM.Dispose();

            // Only the alignment and spacing view models are disposed here; the others do not
            // implement IDisposable in the shown code.
            this.DisposeAdapter();

            // Setting the property to null runs its setter, which disposes the current spacing
            // view model a second time, so its Dispose must tolerate being called twice.
            this.SpacingVM = null;
        }

        /// <summary>
        /// Dispose and null the adapter 
        /// </summary>
        private void DisposeAdapter()
        {
            IDisposable disposableAdapter = this._adapter as IDisposable;
            if (disposableAdapter != null)
            {
                disposableAdapter.Dispose();
                // The field is cleared only when the adapter is disposable; otherwise the
                // reference is kept.
                this._adapter = null;
            }
        }
    }
}
