/*
 * A parameter section for a range of absolute period types, split into a start view model and an
 * end view model.
 */
using LanbeLio.OfficeFormulas.Parameters;

namespace LanbeLio.OfficeFormulas.Builder.ViewModels.ParametersViewModels
{
    public interface IAbsolutePeriodTypeRangeViewModel : IParametersViewModel
    {
        IAbsolutePeriodTypeStartViewModel AbsolutePeriodTypeStartViewModel { get; }

        IAbsolutePeriodTypeViewModel AbsolutePeriodTypeEndViewModel { get; }
    }
}
