/*
 * One parameter's view model, holding its value, value type and id. Populate fills it from a
 * parameter, Reset clears it with an optional default selection, and MigrateSelection copies
 * another parameter's selection.
 */
using System;
using LanbeLio.OfficeFormulas.Parameters;
using System.ComponentModel;
namespace LanbeLio.OfficeFormulas.Builder.ViewModels.ParametersViewModels
{
    public interface IParameterViewModel : INotifyPropertyChanged
    {
        IParameter Value { get; }
        ParameterValueType ValueType { get; set; }
        int ParameterId { get; }

        void Populate( IParameter parameterSource );

        void Reset(Boolean selectDefault = false );
        void MigrateSelection(IParameterViewModel from);
    }
}
