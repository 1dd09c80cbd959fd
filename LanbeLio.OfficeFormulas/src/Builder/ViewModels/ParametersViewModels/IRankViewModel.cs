/*
 * A rank section made of a start rank parameter and an end rank parameter.
 */
using LanbeLio.OfficeFormulas.Parameters;

namespace LanbeLio.OfficeFormulas.Builder.ViewModels.ParametersViewModels
{
    public interface IRankViewModel : IParametersViewModel
    {
        IRankStartViewModel RankStartViewModel { get; }

        IRankEndViewModel RankEndViewModel { get; }
    }
}
