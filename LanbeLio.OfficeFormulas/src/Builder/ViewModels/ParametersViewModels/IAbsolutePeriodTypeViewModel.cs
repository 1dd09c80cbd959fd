/*
 * An absolute period parameter picked from two lists, a prefix and a year, each with its selected
 * item. It also carries a worksheet cell reference, and it serves as both a section and a single
 * parameter.
 */
using System.Collections.Generic;
using LanbeLio.OfficeFormulas.Builder.Models.Controls;
using LanbeLio.OfficeFormulas.Parameters;
using FENDALIO.OfficeWrappers;

namespace LanbeLio.OfficeFormulas.Builder.ViewModels.ParametersViewModels
{
    public interface IAbsolutePeriodTypeViewModel : IParametersViewModel, IParameterViewModel
    {
        List<ListBoxItem> AbsolutePeriodPrefixes { get; }
        ListBoxItem SelectedAbsolutePeriodPrefix { get; set; }

        List<ListBoxItem> AbsolutePeriodYears { get; }
        ListBoxItem SelectedAbsolutePeriodYear { get; set; }

        ICellReference CellReference { get; set; }
    }
}
