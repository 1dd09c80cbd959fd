/*
 * A relative period parameter chosen from two lists, a period and an offset, each with a selected
 * item, plus a cell reference. No using imports the list item type's namespace, so it is written
 * as Models.Controls.ListBoxItem and resolved through the enclosing namespace.
 */
using System.Collections.Generic;
using LanbeLio.OfficeFormulas.Parameters;
using FENDALIO.OfficeWrappers;

namespace LanbeLio.OfficeFormulas.Builder.ViewModels.ParametersViewModels
{
    public interface IRelativePeriodTypeViewModel : IParametersViewModel, IParameterViewModel
    {
        List<Models.Controls.ListBoxItem> RelativePeriods { get; }
        Models.Controls.ListBoxItem SelectedRelativePeriod { get; set; }

        List<Models.Controls.ListBoxItem> RelativePeriodOffsets { get; }
        Models.Controls.ListBoxItem SelectedRelativePeriodOffset { get; set; }

        ICellReference CellReference { get; set; }
    }
}
