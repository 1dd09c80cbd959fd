/*
 * A single parameter holding the end rank as a string rather than a number.
 */
using LanbeLio.OfficeFormulas.Parameters;

namespace LanbeLio.OfficeFormulas.Builder.ViewModels.ParametersViewModels
{
    public interface IRankEndViewModel : IParameterViewModel
    {
        string SelectedEndRank { get; set; }
    }
}
