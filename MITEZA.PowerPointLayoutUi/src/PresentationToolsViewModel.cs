/*
 * Builds the root view model for the presentation tools tabs from one adapter, which it takes from
 * the factory and passes to every child view model. Four children (Sizing, SizeAndPosition,
 * CopyPaste, TextFormatting) are held in backing fields whose setters dispose the old value, so
 * assigning null releases them. Dispose uses those setters and then releases the adapter, so
 * children are let go before the adapter they were built on. SelectedTabIndex is stored in a
 * static field, so its value is shared across instances.
 */
using System;
using System.Windows;
using MITEZA.OfficeUi;
using static MITEZA.Localization.UserMessageLocalization;
using Window = System.Windows.Window;
using Newtonsoft.Json;
using MITEZA.OfficeUi.Core;

namespace MITEZA.PowerPointLayoutUi
{
    public class PresentationToolsViewModel : NotifyPropertyChanged, IDisposable
    {
        #region Private Members

        private FENDALIO.Interfaces.IPresentationToolsAdapter _adapter;

        /// <summary>
        /// Static, so the selected tab carries over to every instance in the process, including one
        /// created after another is disposed.
        /// </summary>
        private static int _selectedTabIndex = 0;
        private Sizing.SizingViewModel _sizingViewModel;
        private SizeAndPosition.SizeAndPositionViewModel _sizeAndPositionViewModel;
        private CopyPaste.CopyPasteViewModel _copyPasteViewModel;
        private TextFormatting.TextFormattingViewModel _textFormattingViewModel;

        #endregion

        #region Public Members

        /// <summary>
        /// Falls back to the mock factory, so an instance made without arguments runs against
        /// MockPresentationToolsAdapter.
        /// </summary>
        public PresentationToolsViewModel()
            : this(new MockPresentationToolsAdapterFactory())
        {

        }

        public PresentationToolsViewModel(FENDALIO.Interfaces.IAdapterFactory<FENDALIO.Interfaces.IPresentationToolsAdapter> adapterFactory)
        {
            // Created before any child so each constructor below receives the same non-null
            // adapter.
            _adapter = adapterFactory.CreateAdapter();

            AlignmentViewModel = new Alignment.AlignmentViewModel(_adapter);
            DistributionViewModel = new Distribution.DistributionViewModel(_adapter);
            SizingViewModel = new Sizing.SizingViewModel(_adapter);
            SizeAndPositionViewModel = new SizeAndPosition.SizeAndPositionViewModel(_adapter);
            CopyPasteViewModel = new CopyPaste.CopyPasteViewModel(_adapter);
            ColorViewModel = new Colors.ColorViewModel(_adapter);
            TextFormattingViewModel = new TextFormatting.TextFormattingViewModel(_adapter);
        }

        public int SelectedTabIndex
        {
            get { return _selectedTabIndex; }
            set
            {
                _selectedTabIndex = value;
                // Raised on every set, even when the value is unchanged.
                OnPropertyChanged("SelectedTabIndex");
            }
        }

        public Alignment.AlignmentViewModel AlignmentViewModel { get; set; }

        public Distribution.DistributionViewModel DistributionViewModel { get; set; }

        public Sizing.SizingViewModel SizingViewModel 
        {
            get { return _sizingViewModel; }
            // Disposes the previous instance before replacing it; setting the same instance again
            // would dispose the object that is then kept.
            set
            {
                if (_sizingViewModel != null)
                {
                    _sizingViewModel.Dispose();
                }

                _sizingViewModel = value;
            }
        }

        public SizeAndPosition.SizeAndPositionViewModel SizeAndPositionViewModel
        {
            get { return _sizeAndPositionViewModel; }
            set
            {
                if (_sizeAndPositionViewModel != null)
                {
                    _sizeAndPositionViewModel.Dispose();
                }

                _sizeAndPositionViewModel = value;
            }
        }

        public CopyPaste.CopyPasteViewModel CopyPasteViewModel
        {
            get { return _copyPasteViewModel; }
            set
            {
                if (_copyPasteViewModel != null)
                {
                    _copyPasteViewModel.Dispose();
                }

                _copyPasteViewModel = value;
            }
        }

        public Colors.ColorViewModel ColorViewModel { get; set; }

        public TextFormatting.TextFormattingViewModel TextFormattingViewModel 
        {
            get { return _textFormattingViewModel; }
            set
            {
                if (_textFormattingViewModel != null)
                {
                    _textFormattingViewModel.Dispose();
                }

                _textFormattingViewModel = value;
            }
        }

        /// <summary>
        /// A second call finds the four fields null and does nothing for them; the adapter is only
        /// cleared if it was disposable.
        /// </summary>
        public void Dispose()
        {
            SizingViewModel = null;
            SizeAndPositionViewModel = null;
            CopyPasteViewModel = null;
            TextFormattingViewModel = null;
            DisposeAdapter();
        }

        #endregion

        #region Private Methods

        private void DisposeAdapter()
        {
            // An adapter that does not implement IDisposable is left referenced and is not
            // cleared.
            IDisposable disposableAdapter = _adapter as IDisposable;

            if (disposableAdapter != null)
            {
                disposableAdapter.Dispose();
                _adapter = null;
            }
        }

        #endregion
    }
}
