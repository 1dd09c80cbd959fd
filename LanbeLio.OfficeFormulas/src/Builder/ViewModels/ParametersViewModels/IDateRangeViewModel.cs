/*
 * A date range section made of a start date view model and an end date view model.
 */
using LanbeLio.OfficeFormulas.Parameters;

namespace LanbeLio.OfficeFormulas.Builder.ViewModels.ParametersViewModels
{
    public interface IDateRangeViewModel : IParametersViewModel
    {
        IDateStartViewModel DateStartViewModel { get; }

        IDateViewModel DateEndViewModel { get; }
    }
}
