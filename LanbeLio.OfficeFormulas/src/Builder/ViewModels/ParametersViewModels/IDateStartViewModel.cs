/*
 * Extends the date view model with relative start date choices. These are an offset list and a
 * unit list, each with its selected item.
 */
using System.Collections.Generic;
using LanbeLio.OfficeFormulas.Builder.Models.Controls;
using LanbeLio.OfficeFormulas.Parameters;

namespace LanbeLio.OfficeFormulas.Builder.ViewModels.ParametersViewModels
{
    public interface IDateStartViewModel : IDateViewModel
    {
        List<ListBoxItem> RelativeDateOffsets { get; }
        ListBoxItem SelectedRelativeDateOffset { get; set; }

        List<ListBoxItem> RelativeDateUnits { get; }
        ListBoxItem SelectedRelativeDateUnit { get; set; }
    }
}
