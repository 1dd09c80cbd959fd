/*
 * View model for a cell range node in the precedents tree, whose sub-ranges are loaded on demand
 * in pages. The first expansion fetches an initial page from the precedents helper and builds
 * child view models through TraceTreeElementFactory. LoadMore fetches further pages and splices
 * the new children into the existing color and navigation chain without recomputing the whole
 * tree. HasMoreSubRange, MoreSubRangeToLoad and LoadMoreButtonText compare loaded sub-ranges with
 * the model's total, and they are re-notified after every expand or load. Formula edit mode
 * follows the same flow as the cell view model, with the root formula cell passed to the edit box.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using MITEZA.Localization;
using MITEZA.OfficeUi.Commands;
using MITEZA.PubSub;
using MITEZA.Trace;
using MITEZA.Trace.Models;
using MITEZA.TraceUi.Utilities;

namespace MITEZA.TraceUi
{
	public class RangeViewModel : SheetElementViewModelBase<ListRange>, IExpandableElementViewModel
	{
		#region FIELDS
		private ObservableCollection<ISheetElementViewModel> _children;

		private bool _expanded;

		private bool _isNotEntireRoworCol;

		#endregion

		#region CONSTRUCTOR
		public RangeViewModel()
		{
		}

		public RangeViewModel(ListRange model, TreeElementViewModelBase dp, int indent, ITraceViewModel traceUiVm) : base(model, dp, indent, traceUiVm)
        {
            // The command ignores its parameter and always calls LoadMore.
            LoadMoreSubRangeCommand = new RelayCommand<object>((param) => LoadMore());
            _isNotEntireRoworCol = model.IsNotEntireRowOrCol;
        }

        #endregion

        #region PROPERTIES


        public ObservableCollection<ISheetElementViewModel> Children
		{
			get
			{
				return _children;
			}
			set
			{
				_children = value;
				OnPropertyChanged("Children");
			}
		}

		public bool Expanded
		{
			get
			{
				return _expanded;
			}
			set
			{
				_expanded = value;
				TraceViewModel.TraceUIPerformanceLoggingManager.RegisterAndStartTimer(TraceUIPerformanceLoggingManager.FeatureIdEnum.ExpandTraceRange);
				// Sub-ranges are requested only on the first expansion, starting at the model's
				// SubRangeOffSet with 20 as the page argument. Later expansions reuse the existing
				// Children.
				if (value && _children == null)
                {
                    Model.SubRanges = PrecedentsHelper.ExpandRange(Id.ToString(), Model.SubRangeOffSet, 20);
                    Children = new ObservableCollection<ISheetElementViewModel>(TraceTreeElementFactory.GetTraceElements<ISheetElementViewModel>(Model.SubRanges, this, IndentLevel + 1, TraceViewModel));
					PubSub.Notify("TraceUI:EnsureFocus", this, null);
				}
				PubSub.Notify("TraceUI:RecalculateColor", this, null);
				PubSub.Notify("TraceUI:UpdateBorderColor", this, null);
				OnPropertyChanged("Expanded");
                // HasMoreSubRange depends on Expanded, so the load-more bindings are re-notified
                // on every expand and collapse.
                RefreshLoadmoreUiBindings();


            }
        }

        private TracePrecedentsHelper PrecedentsHelper
        {
            get
            {
                return Helper as TracePrecedentsHelper;
            }
        }

        #endregion

        #region OVERRIDE METHODS
        public override void UpdateColorAndNavPointers(ColorManager manager, ref ISheetElementViewModel prevObject, ref TreeElementViewModelBase prevElement)
		{
			base.UpdateColorAndNavPointers(manager, ref prevObject, ref prevElement);
			// A collapsed range adds only itself to the navigation chain, so its hidden children
			// are skipped when moving between sheet objects.
			if (Children != null && _expanded)
			{
				TreeElementViewModelBase inputPrevElement = null;
				foreach (ISheetElementViewModel item in Children)
				{
					item.UpdateColorAndNavPointers(manager, ref prevObject, ref inputPrevElement);
				}
			}
		}

		public override bool _boldTopLine
		{
			get
			{
				return Expanded;
			}
		}

		public override bool BoldEndLine
		{
			get
			{
				return Expanded;
			}
		}
        #endregion

        public ICommand LoadMoreSubRangeCommand { get; private set; }

        public bool HasMoreSubRange
        {
            get
            {
                // For example, a TotalSubrangeSize of 120 with 20 loaded gives true while
                // expanded. Once all 120 are loaded, or while the node is collapsed, it gives
                // false.
                return Expanded && Model.SubRanges != null && Model.TotalSubrangeSize > Model.SubRanges.Count;
            }
        }

        public int MoreSubRangeToLoad
        {
            get
            {
                // With a total of 120 and 20 loaded, this gives 100. With SubRanges null, the
                // whole total of 120 remains.
                return Model.SubRanges != null ? Model.TotalSubrangeSize - Model.SubRanges.Count : Model.TotalSubrangeSize;
            }
        }

        public bool IsNotEntireRoworCol
        {
            get
            {
                return _isNotEntireRoworCol;
            }
            set
            {
                // Assigning this property raises no PropertyChanged notification.
                _isNotEntireRoworCol = value;
            }
        }

        public string LoadMoreButtonText
        {
            get
            {
                return String.Format(ResourceStrings.TracePrecedents_LoadMore, MoreSubRangeToLoad);
            }
        }

        private void RefreshLoadmoreUiBindings()
        {
            OnPropertyChanged("HasMoreSubRange");
            OnPropertyChanged("MoreSubRangeToLoad");
            OnPropertyChanged("LoadMoreButtonText");
        }

        internal void LoadMore()
        {
            // The next page starts at the number of children already shown, for example offset 20
            // after the first page, with 50 as the page argument. This requires the range to have
            // been expanded, so that Children exists.
            var children = PrecedentsHelper.ExpandRange(Id.ToString(), Children.Count, 50);
             Model.LoadMoreSubRange(children);
            var newlyAdded = TraceTreeElementFactory.GetTraceElements<ISheetElementViewModel>(children, this, IndentLevel + 1, TraceViewModel);
            SetColorAndNavPointersAndAttach(newlyAdded);
            RefreshLoadmoreUiBindings();
        }

        private void SetColorAndNavPointersAndAttach(List<ISheetElementViewModel> newlyAdded)
        {
            if (newlyAdded == null || newlyAdded.Count == 0)
            {
                return;
            }

            // New items are chained after the current last child, or after this range itself when
            // it has no children yet. prevElem stays null when that predecessor is not a
            // TreeElementViewModelBase.
            var prevObj = Children.LastOrDefault();
            var prevElem = prevObj as TreeElementViewModelBase;

            if (prevObj == null)
            {
                prevObj = this;
            }

            // The old successor is captured before the loop and reattached after the last new
            // item. Last -> Next becomes Last -> N1 -> ... -> Nk -> Next.
            var nextSheetObj = prevObj.NextSheetObject;

            foreach (var item in newlyAdded)
            {
                // Each item gets a fresh ColorManager, so colors of appended items are computed
                // independently of the rest of the tree.
                item.UpdateColorAndNavPointers(new ColorManager(), ref prevObj, ref prevElem);
                Children.Add(item);
            }

            if (nextSheetObj != null)
            {
                var lastItem = newlyAdded.Last();
                lastItem.NextSheetObject = nextSheetObj;
                nextSheetObj.PrevSheetObject = lastItem;
            }

        }

        /// <summary>
        /// Same lookup as in the basic cell: the parent sheet object if it is a
        /// FormulaCellViewModel, otherwise the trace's root cell view model.
        /// </summary>
        private FormulaCellViewModel CurrentRoot
        {
            get
            {
                var formulaCellViewModel = (SheetObjectParent as FormulaCellViewModel);
                if (formulaCellViewModel == null)
                {
                    formulaCellViewModel = (this.TraceViewModel as TracePrecedentsViewModel).RootCellViewModel as FormulaCellViewModel;

                }
                return formulaCellViewModel;
            }
        }

        public override void SetFormulaEditMode(bool value, bool refreshTraceUi = true)
        {
            string errorMessage;

			// The editability check applies only when entering edit mode from a non-edit state. A
			// refusal shows a warning toast and leaves all state unchanged.
			if (value && !_inFormulaEditMode && !(TraceViewModel as TracePrecedentsViewModel).PrecedentsHelper.CanEditFormula(CurrentRoot.AddressData, out errorMessage))
			{
				FENDALIO.Notification.ToastNotification.ToastNotificationManager.Instance.Show(errorMessage, FENDALIO.Interfaces.ToastNotificationType.Warning);
				return;
			}

			(TraceViewModel as TracePrecedentsViewModel).InFormulaEditMode = value;
			_inFormulaEditMode = value;
            OnPropertyChanged(nameof(InFormulaEditMode));
            
            if (value)
            {
                // Enable edit mode on the formula
                
                if(CurrentRoot != null)
                {
                    // The edit box receives the root formula cell first and this range second.
                    FormulaEditBox = new FormulaEditBoxViewModel(CurrentRoot, this, (TraceViewModel as TracePrecedentsViewModel).PrecedentsHelper);
                }

                //AutoRefresh and AutoTrace both are irrelevant while editing a formula
                (TraceViewModel as TracePrecedentsViewModel).DisableAutoRefresh();
                (TraceViewModel as TracePrecedentsViewModel).DisableAutoTrace();                            
            }
            else
            {
                //formula edit box is disposed off
                FormulaEditBox.Dispose();
                FormulaEditBox = null;

                //reseting currentCell to RootCell
                (TraceViewModel as TracePrecedentsViewModel).RootCellViewModel.ActivateWithoutGoto();

                //refresh trace ui
                if (refreshTraceUi)
                {
                    (TraceViewModel as TracePrecedentsViewModel).RefreshTrace();
                }

                //re-enable AutoRefresh and/or AutoTrace as applicable
                if ((TraceViewModel as TracePrecedentsViewModel).AutoRefreshEnabled)
                {
                    (TraceViewModel as TracePrecedentsViewModel).EnableAutoRefresh();
                }
                // Auto refresh and auto trace are re-enabled only if their enabled flags are still
                // set, and only after the optional trace refresh.
                if((TraceViewModel as TracePrecedentsViewModel).AutoTraceEnabled)
                {
                    (TraceViewModel as TracePrecedentsViewModel).EnableAutoTrace();
                }
            }

            //resetting @goto address and ensuring focus
            (TraceViewModel as TracePrecedentsViewModel).UpdateKeyboardFocus(true);
        }
    }
}
