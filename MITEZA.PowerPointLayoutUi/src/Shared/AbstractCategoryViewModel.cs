using FENDALIO.Interfaces;
using MITEZA.OfficeUi;
using MITEZA.PowerPointLayoutUi;

namespace MITEZA.PowerPointLayoutUi.Shared
{
    /// <summary>
    /// Base for panel view models: holds the adapter shared by the category and the displayed flag.
    /// </summary>
    public abstract class AbstractCategoryViewModel : NotifyPropertyChanged
    {
        protected bool _isDisplayed;

        /// <summary>
        /// Constructor for AbstractCategoryViewModel
        /// </summary>
        /// <param name="adapter"></param>
        public AbstractCategoryViewModel(IPresentationToolsAdapter adapter)
        {
            // Set once here; subclasses can read Adapter but cannot replace it.
            this.Adapter = adapter;
        }

        /// <summary>
        /// The presentation tools adapter
        /// </summary>
        protected IPresentationToolsAdapter Adapter { get; private set; }

        /// <summary>
        /// A view model for whether or not the conrols are shown or hidden
        /// depending on if the window is in focus
        /// </summary>
        public virtual bool IsDisplayed
        {
            get { return _isDisplayed; }
            set
            {
                if (_isDisplayed != value)
                {
                    _isDisplayed = value;
                    OnPropertyChanged("IsDisplayed");
                }
            }
        }
    }
}
