/*
 * A free text parameter and section with its typed text and a worksheet cell reference.
 */
using FENDALIO.OfficeWrappers;

namespace LanbeLio.OfficeFormulas.Builder.ViewModels.ParametersViewModels
{
    public interface ITextViewModel : IParametersViewModel, IParameterViewModel
    {
        string InputText { get; set; }
        ICellReference CellReference { get; set; }
    }
}
