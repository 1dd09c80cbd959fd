/*
 * A cache of parameter section view models keyed by display. Get looks one up, and Add takes a
 * display and a control context provider and returns a section view model.
 */
using LanbeLio.OfficeFormulas.Builder.Models;
using LanbeLio.OfficeFormulas.Builder.Models.Controls;

namespace LanbeLio.OfficeFormulas.Builder.ViewModels.ParametersViewModels
{
    public interface IParametersViewModelCache
    {
        IParametersViewModel Get( ParametersViewDisplay display );
        IParametersViewModel Add( ParametersViewDisplay display, ControlDisplayContextProvider controlContextProvider );
    }
}
