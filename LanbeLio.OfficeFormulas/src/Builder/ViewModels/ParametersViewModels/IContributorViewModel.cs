/*
 * A parameter and section that exposes a contributor lookup command for the view to bind.
 */
using System.Windows.Input;
using LanbeLio.OfficeFormulas.Parameters;

namespace LanbeLio.OfficeFormulas.Builder.ViewModels.ParametersViewModels
{
    public interface IContributorViewModel : IParametersViewModel, IParameterViewModel
    {
        ICommand ContributorLookupCommand { get; }
    }
}
