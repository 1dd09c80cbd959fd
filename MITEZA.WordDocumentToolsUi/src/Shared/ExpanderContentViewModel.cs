/*
 * Base view model that keeps the document tools adapter given to its constructor for subclasses,
 * plus an IsExpanded flag whose setter notifies listeners only when the value actually changes.
 */
using FENDALIO.Interfaces;
using MITEZA.OfficeUi;

namespace MITEZA.WordDocumentToolsUi.Shared
{
    public abstract class ExpanderContentViewModel : NotifyPropertyChanged
    {
        protected bool _isExpanded;

        /// <summary>
        /// Protected and not readonly, so subclasses can read it or replace it after construction.
        /// </summary>
        protected IDocumentToolsAdapter Adapter;

        public ExpanderContentViewModel(IDocumentToolsAdapter adapter)
        {
            Adapter = adapter;
        }
        public virtual bool IsExpanded
        {
            get { return _isExpanded; }
            set
            {
                if(_isExpanded != value)
                {
                    _isExpanded = value;
                    OnPropertyChanged();
                }
            }
        }
    }
}
