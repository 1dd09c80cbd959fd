/*
 * A titled parameter section, identified by a section id, that groups a list of parameter view
 * models.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace LanbeLio.OfficeFormulas.Builder.ViewModels.ParametersViewModels
{
    public interface IParametersViewModel : INotifyPropertyChanged
    {
        string Title { get; }
        ParametersSectionId Section { get; }
        List<IParameterViewModel> Parameters { get; }
    }
}
