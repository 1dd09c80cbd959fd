/*
 * A parameter and section whose value is picked from a list of available items, with the current
 * pick in SelectedValue.
 */
using System.Collections.Generic;
using LanbeLio.OfficeFormulas.Builder.Models.Controls;
using LanbeLio.OfficeFormulas.Parameters;

namespace LanbeLio.OfficeFormulas.Builder.ViewModels.ParametersViewModels
{
    public interface IListViewModel : IParametersViewModel, IParameterViewModel
    {
        List<ListBoxItem> AvailableValues { get; }
        ListBoxItem SelectedValue { get; set; }
    }
}
