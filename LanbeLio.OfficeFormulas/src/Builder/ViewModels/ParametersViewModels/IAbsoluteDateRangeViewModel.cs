/*
 * A parameter section holding an absolute date range as a start view model and an end view model.
 */
using LanbeLio.OfficeFormulas.Parameters;

namespace LanbeLio.OfficeFormulas.Builder.ViewModels.ParametersViewModels
{
    public interface IAbsoluteDateRangeViewModel : IParametersViewModel
    {
        IAbsoluteDateStartViewModel AbsoluteDateStartViewModel { get; }

        IDateViewModel AbsoluteDateEndViewModel { get; }
    }
}
