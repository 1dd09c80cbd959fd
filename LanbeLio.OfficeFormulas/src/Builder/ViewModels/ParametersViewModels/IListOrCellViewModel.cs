/*
 * A list parameter that also carries a worksheet cell reference.
 */
using LanbeLio.OfficeFormulas.Parameters;
using FENDALIO.OfficeWrappers;

namespace LanbeLio.OfficeFormulas.Builder.ViewModels.ParametersViewModels
{
    public interface IListOrCellViewModel : IListViewModel
    {
        ICellReference CellReference { get; set; }
    }
}
