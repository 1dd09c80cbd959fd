/*
 * View model for an arithmetic expression node in the trace tree. Its constructor builds Children
 * through TraceTreeElementFactory, and the Children setter derives DisplayChildren.
 * InlineViewComponents aggregates Children for the inline view. Formula editing goes through the
 * owning TracePrecedentsViewModel: CanEditFormula gates entry, and auto refresh and auto trace are
 * switched off while editing, then restored on exit when their flags are set. The instance
 * subscribes to "TraceUI:SheetElementClicked" in its constructor and unsubscribes in Dispose.
 */
using System.Collections.Generic;
using MITEZA.Trace.Models;
using MITEZA.PubSub;
using FENDALIO.Notification.ToastNotification;
using System.Linq;
using System;
using FENDALIO.Interfaces;

namespace MITEZA.TraceUi
{
    public class ArithmeticExpressionViewModel : TreeElementViewModelBase<ArithmeticExpression>, IDisposable
    {  
        public delegate void ViewModeChangedAction(ViewModes mode);

        public ArithmeticExpressionViewModel()
        {
        }

        public ArithmeticExpressionViewModel(ArithmeticExpression model, TreeElementViewModelBase dp, int indent, ITraceViewModel traceUiVm) : base(model, dp, indent, traceUiVm)
        {
            // Every sheet element click re-raises IsParentActive, so bindings re-read the parent
            // cell's active state.
            PubSub.Subscribe("TraceUI:SheetElementClicked", HandleSheetElementClick);

            Children = TraceTreeElementFactory.GetTraceElements(model, this, indent, traceUiVm); 

            // For a root expression whose only display child is a FunctionViewModel, the function
            // name is hidden; with two or more display children, every name stays visible.
            if (IsRoot && DisplayChildren != null && DisplayChildren.Count == 1)
            {
                var func = DisplayChildren[0] as FunctionViewModel;

                if (func != null)
                {
                    func.ShowFunctionName = false;
                }
            }         
        }

        public void HandleSheetElementClick(object sender, Message message)
        {
            OnPropertyChanged("IsParentActive");
        }

        /// <summary>
        /// Defers to DirectParent, so the expression counts as root when its parent does.
        /// </summary>
        public override bool IsRoot
        {
            get { return DirectParent.IsRoot; }
        }

        /// <summary>
        /// Uses SheetObjectParent when it is a FormulaCellViewModel, otherwise falls back to the
        /// precedents view model's RootCellViewModel.
        /// </summary>
        private FormulaCellViewModel CurrentRoot
        {
            get 
            {
                var root = SheetObjectParent as FormulaCellViewModel;

                if (root == null)
                {
                    root = (TraceViewModel as TracePrecedentsViewModel).RootCellViewModel as FormulaCellViewModel;
                }

                return root; 
            }
        }

        public override void SetFormulaEditMode(bool value, bool refreshTraceUi = true)
        {            
            string notEditableReason;

            // The edit check runs only when entering edit mode from outside it. A refusal shows
            // the reason as an info toast and returns before any state changes.
            if (value && !_inFormulaEditMode && !((TraceViewModel as TracePrecedentsViewModel).PrecedentsHelper.CanEditFormula(CurrentRoot.AddressData, out notEditableReason)))
            {
                FENDALIO.Notification.ToastNotification.ToastNotificationManager.Instance.Show(notEditableReason, ToastNotificationType.Info);
                return;
            }

            (TraceViewModel as TracePrecedentsViewModel).InFormulaEditMode = value;
            _inFormulaEditMode = value;
            OnPropertyChanged("InFormulaEditMode");

            if (value) 
            {
                if (CurrentRoot != null) 
                {                   
                    // With no CurrentRoot, no edit box is created but edit mode and the auto
                    // refresh and auto trace disabling still apply.
                    FormulaEditBox = new FormulaEditBoxViewModel(CurrentRoot, this, (TraceViewModel as TracePrecedentsViewModel).PrecedentsHelper);
                }

                (TraceViewModel as TracePrecedentsViewModel).DisableAutoRefresh();
                (TraceViewModel as TracePrecedentsViewModel).DisableAutoTrace();
            }
            else 
            {
                // Leaving edit mode disposes the edit box and clears it, then reactivates the root
                // cell. The trace is refreshed only when refreshTraceUi is true, and auto refresh
                // and auto trace are restored only if their enabled flags are set.
                FormulaEditBox.Dispose();
                FormulaEditBox = null;

                (TraceViewModel as TracePrecedentsViewModel).RootCellViewModel.ActivateWithoutGoto();

                if (refreshTraceUi)
                {
                    (TraceViewModel as TracePrecedentsViewModel).RefreshTrace();
                }

                if ((TraceViewModel as TracePrecedentsViewModel).AutoRefreshEnabled)
                {
                    (TraceViewModel as TracePrecedentsViewModel).EnableAutoRefresh();
                }

                if ((TraceViewModel as TracePrecedentsViewModel).AutoTraceEnabled)
                {
                    (TraceViewModel as TracePrecedentsViewModel).EnableAutoTrace();
                }
            }

            (TraceViewModel as TracePrecedentsViewModel).UpdateKeyboardFocus(true);
        }

        private List<object> _children;
        public List<object> Children
        {
            get { return _children; }
            private set 
            {
                _children = value;
                // DisplayChildren is always recomputed from the full Children list, keeping the
                // two in step and raising its own change notification before Children's.
                DisplayChildren = TraceTreeElementFactory.GetTreeElements(_children);              
                OnPropertyChanged("Children");
            }
        }
       
        private List<TreeElementViewModelBase> _displayChildren;
        public List<TreeElementViewModelBase> DisplayChildren
        {
            get { return _displayChildren; }
            set
            {
                _displayChildren = value;
                OnPropertyChanged("DisplayChildren");
            }
        }

        public override bool ContainsDisplayElement
        {
            get { return DisplayChildren.Count > 0; }
        }

        private List<object> _inlineViewComponents;
        public override IList<object> InlineViewComponents
        {
            get
            {
                if (_inlineViewComponents == null)
                {
                    // Aggregated once on first read and cached; later reads return the same list
                    // even if Children changes.
                    _inlineViewComponents = AggregateInlineView(Children);
                }

                return _inlineViewComponents; 
            }
        }

        public override bool _boldTopLine
        {
            // Taken from the first display child; false when DisplayChildren is null or empty.
            get { return DisplayChildren != null && DisplayChildren.Count > 0 && DisplayChildren.First()._boldTopLine; }
        }

        public override bool BoldEndLine
        {
            // Taken from the last display child; false when DisplayChildren is null or empty.
            get { return DisplayChildren != null && DisplayChildren.Count > 0 && DisplayChildren.Last().BoldEndLine; }
        }

        public override void UpdateColorAndNavPointers(ColorManager manager, ref ISheetElementViewModel prevObject, ref TreeElementViewModelBase prevElement)
        {
            // Passes the running previous-object and previous-element references through each
            // display child in order, so the children form one continuous colour and navigation
            // chain with the elements around this expression.
            foreach (TreeElementViewModelBase child in this.DisplayChildren)
            {
                child.UpdateColorAndNavPointers(manager, ref prevObject, ref prevElement);
            } 
        }

        public void UpdateEditFormulaCapability()
        {
            // CanEdit and the tooltip are computed on each read, so raising these notifications is
            // what makes bindings query CanEditFormula again.
            OnPropertyChanged("CanEdit");
            OnPropertyChanged("EditFormulaIconTooltip");
        }

        public bool CanEdit
        {
            get
            {
                string notEditableReason;
                return (TraceViewModel as TracePrecedentsViewModel).PrecedentsHelper.CanEditFormula(CurrentRoot.AddressData, out notEditableReason);
            }
        }

        public string EditFormulaIconTooltip
        {
            get
            {
                // The boolean result is discarded; only the reason text from the out parameter is
                // returned as the tooltip.
                string notEditableReason;
                (TraceViewModel as TracePrecedentsViewModel).PrecedentsHelper.CanEditFormula(CurrentRoot.AddressData, out notEditableReason);
                return notEditableReason;
            }
        }

        public bool IsParentActive
        {
            get
            {
                var parent = DirectParent as FormulaCellViewModel;

                // False when the direct parent is not a FormulaCellViewModel.
                return parent != null ? parent.IsActive : false;
            }
        }

        public override void Dispose()
        {
            PubSub.Unsubscribe("TraceUI:SheetElementClicked", HandleSheetElementClick);
            base.Dispose();
        }
    }
}
