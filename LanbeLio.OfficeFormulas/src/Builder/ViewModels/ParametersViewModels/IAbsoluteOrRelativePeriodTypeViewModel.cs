/*
 * Extends the relative period type view model with choices for an absolute period. The period is
 * given as a prefix and a year, and each has its own option list and selected item.
 */
using System.Collections.Generic;
using LanbeLio.OfficeFormulas.Builder.Models.Controls;
using LanbeLio.OfficeFormulas.Parameters;

namespace LanbeLio.OfficeFormulas.Builder.ViewModels.ParametersViewModels
{
    public interface IAbsoluteOrRelativePeriodTypeViewModel : IRelativePeriodTypeViewModel
    {
        List<ListBoxItem> AbsolutePeriodPrefixes { get; }
        ListBoxItem SelectedAbsolutePeriodPrefix { get; set; }

        List<ListBoxItem> AbsolutePeriodYears { get; }
        ListBoxItem SelectedAbsolutePeriodYear { get; set; }
    }
}
