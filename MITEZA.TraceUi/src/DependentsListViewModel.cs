/*
 * DependentChildCellViewModel is a tree element for one dependent cell. It passes all its
 * arguments to the shared base and leaves formula edit mode empty, so pressing F2 on it does
 * nothing. DependentsListViewModel is an observable list of these elements, so bound views update
 * when items are added or removed.
 */
using System.Collections.ObjectModel;
using System.Collections.Generic;
using MITEZA.Trace.Models;

namespace MITEZA.TraceUi
{
    public class DependentChildCellViewModel : SheetElementViewModelBase<BasicCell>
    {
        public DependentChildCellViewModel(BasicCell model, TreeElementViewModelBase dp, int indent, ITraceViewModel traceUiVm)
            : base(model, dp, indent, traceUiVm)
        { }

        public override void SetFormulaEditMode(bool value, bool refreshTraceUi = true)
        {
        }
    }

    public class DependentsListViewModel : ObservableCollection<DependentChildCellViewModel>
    {
        public DependentsListViewModel()
        {
        }

        public DependentsListViewModel(IEnumerable<DependentChildCellViewModel> collection)
            : base(collection)
        {
        }
    }
}
