/*
 * Defines one tab of the formula builder. A tab shows metric trees and the chosen tree, function
 * signatures and the chosen signature, the current formula, commands to add formulas or metrics,
 * and standard and advanced parameter sections. It extends INotifyPropertyChanged so a bound view
 * can follow property changes. It raises events when the selected tree item changes and when
 * formulas should be added.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using LanbeLio.OfficeFormulas.Builder.Models;
using LanbeLio.OfficeFormulas.Builder.ViewModels.ParametersViewModels;
using LanbeLio.OfficeFormulas.Functions;
using LanbeLio.OfficeFormulas.MetricLookup;
using LanbeLio.OfficeFormulas.Parameters;

namespace LanbeLio.OfficeFormulas.Builder.ViewModels
{
    public interface ITabPageViewModel : INotifyPropertyChanged
    {
        Task InitializationTask { get; }
        string Title { get; }
        string TitleWithHotKey { get; }

        bool IsActive { get; set; }
        bool IsAdvancedSectionExpanded { get; set; }

        ReadOnlyCollection<IMetricTreeViewModel> MetricTrees { get; set; }
        Visibility MetricsTreesDropdownVisible { get; }
        IMetricTreeViewModel SelectedMetricTree { get; set; }
        /// <summary>
        /// The sending tab is passed with the newly selected item, so one handler can tell which
        /// tab raised the event.
        /// </summary>
        event Action<ITabPageViewModel, IMetricTreeItemViewModel> SelectedTreeItemChanged;

        ObservableCollection<IFunctionSignature> FunctionSignatures { get; set; }
        IFunctionSignature SelectedFunctionSignature { get; set; }
        IFunctionSignature SetSelectedFunctionSignature(LanbeLioFunction function);

        IdentifierLookupId IdLookupFormId { get; }

        IFormula Formula { get; set; }
        ICommand AddFormulasCommand { get; }
        ICommand AddMetricsCommand { get; }

        /// <summary>
        /// Raised with the formulas the tab wants added.
        /// </summary>
        event Action<IEnumerable<IFormula>> AddFormulasRequest;

        ReadOnlyCollection<IParametersViewModel> StandardSections { get; }
        ReadOnlyCollection<AdvancedSectionListItem<IParametersViewModel>> AdvancedSections { get; }

        void Select(MetricSearchItem msi);
        void PopulateParameterViewModel(int parameterId, IParameter parameterSource);
    }
}
