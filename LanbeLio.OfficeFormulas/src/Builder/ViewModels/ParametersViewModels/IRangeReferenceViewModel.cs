/*
 * A parameter and section whose value is a worksheet range reference.
 */
using FENDALIO.OfficeWrappers;

namespace LanbeLio.OfficeFormulas.Builder.ViewModels.ParametersViewModels
{
    public interface IRangeReferenceViewModel : IParametersViewModel, IParameterViewModel
    {
        ICellReference RangeReference { get; set; }
    }
}
