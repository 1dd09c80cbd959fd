/*
 * A date parameter entered as text. It exposes read-only display start and end dates and a
 * worksheet cell reference.
 */
using System;
using LanbeLio.OfficeFormulas.Parameters;
using FENDALIO.OfficeWrappers;

namespace LanbeLio.OfficeFormulas.Builder.ViewModels.ParametersViewModels
{
    public interface IDateViewModel : IParametersViewModel, IParameterViewModel
    {
        String InputDate { get; set; }
        DateTime DisplayStartDate { get; }
        DateTime DisplayEndDate { get; }

        ICellReference CellReference { get; set; }
    }
}
