/*
 * A single parameter holding the start rank as a string rather than a number.
 */
using LanbeLio.OfficeFormulas.Parameters;

namespace LanbeLio.OfficeFormulas.Builder.ViewModels.ParametersViewModels
{
    public interface IRankStartViewModel : IParameterViewModel
    {
        string SelectedStartRank { get; set; }
    }
}
