/*
 * Root view model for a dependents trace: it holds the root cell and a list of
 * DependentChildCellViewModel entries at indent 1. LoadMoreDependentsCommand calls LoadMore.
 * LoadMore fetches further dependents, records them on the model, appends view models, rebuilds
 * the colour and navigation chain, and refreshes the load-more bindings. The navigation chain
 * starts and ends at the root, so moving forward or back wraps around.
 */
using System;
using System.Linq;
using System.Windows.Input;
using MITEZA.Localization;
using MITEZA.OfficeUi.Commands;
using MITEZA.Trace;
using MITEZA.Trace.Models;

namespace MITEZA.TraceUi
{
    public class DependentRootCellViewModel : SheetElementViewModelBase<TraceDependentRootCell>, IDisposable
    {
        private DependentsListViewModel _children;

        /// <summary>
        /// The parameterless constructor gives an empty child list so HasChildren and the chain
        /// walk work without a model.
        /// </summary>
        public DependentRootCellViewModel()
        {
            Children = new DependentsListViewModel();
        }

        public DependentRootCellViewModel(TraceDependentRootCell model, TraceDependentsViewModel traceUiVm) : base(model, null, 0,traceUiVm)
        {
            Children = new DependentsListViewModel(model.Dependents.Select(m => new DependentChildCellViewModel(m, this, 1, traceUiVm)));

            LoadMoreDependentsCommand = new RelayCommand<object>(param =>
            {
                LoadMore();
            });          
        }
        private TraceDependentsHelper DependentsHelper
        {
            get { return Helper as TraceDependentsHelper; }
        }

        public DependentsListViewModel Children
        {
            get { return _children; }

            set
            {
                _children = value;
                OnPropertyChanged("Children");
            }
        }

        public bool HasChildren { get { return Children != null && Children.Count > 0; } }


        internal void LoadMore()
        {          
            // The model must be updated with the same results before the bindings are refreshed,
            // because HasMoreDependents and MoreDependentsToLoad read from the model.
            var results = DependentsHelper.LoadMoreDependents();

            Model.MoreLoaded(results);

            results.ForEach(i => Children.Add(new DependentChildCellViewModel(i, this, 1, this.TraceViewModel)));
            UpdateColorAndNavPointers();
            RefreshLoadmoreUiBindings();
        }

        public void UpdateColorAndNavPointers()
        {
            // A fresh ColorManager is used on each call, so colours are reassigned from the start
            // across all children, old and newly loaded.
            var manager = new ColorManager();

            ISheetElementViewModel lastVm = this;
            TreeElementViewModelBase lastElement = this;

            foreach (DependentChildCellViewModel child in Children)
            {
                child.UpdateColorAndNavPointers(manager, ref lastVm, ref lastElement);
            }

            // Closes the ring between the last element and the root. With no children, lastVm is
            // still this, so the root's previous and next both point to itself.
            PrevSheetObject = lastVm;
            lastVm.NextSheetObject = this;
        }

        public ICommand LoadMoreDependentsCommand { get; private set; }

        public bool HasMoreDependents
        {
            get { return Model.HasMoreDependents; }
        }

        public int MoreDependentsToLoad
        {
            get { return Model.AdditionalDependents; }
        }

        public string LoadMoreButtonText
        {
            // The resource string is formatted with the count of further dependents available.
            get { return string.Format(ResourceStrings.TraceDependents_LoadMore, MoreDependentsToLoad); }
        }

        private void RefreshLoadmoreUiBindings()
        {
            OnPropertyChanged("HasMoreDependents");
            OnPropertyChanged("MoreDependentsToLoad");
            OnPropertyChanged("LoadMoreButtonText");
        }

        /// <summary>
        /// Empty override: edit mode requests on the dependents root have no effect.
        /// </summary>
        public override void SetFormulaEditMode(bool value, bool refreshTraceUi = true)
        {
        }        
    }
}
