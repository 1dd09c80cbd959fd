/*
 * Declares the factory for the builder's view models: the whole builder, the identifier view, each
 * tab, metric trees and their items, and the formula list. A tab takes an identifier view model,
 * which GetIdentifierViewModel on this factory can supply. Tabs and the formula list also take an
 * output options view model.
 */
using System;
using LanbeLio.OfficeFormulas.Builder.Models;
using LanbeLio.OfficeFormulas.Builder.Models.Controls;
using LanbeLio.OfficeFormulas.Builder.Models.MetricTree;
using LanbeLio.OfficeFormulas.Functions;
using LanbeLio.OfficeFormulas.Metrics;
using LanbeLio.OfficeFormula.UI.Windows.Sticky;

namespace LanbeLio.OfficeFormulas.Builder.ViewModels
{
    public interface IViewModelFactory
    {
        IFormulaBuilderViewModel GetFormulaBuilderViewModel( FormulaBuilderMode mode, FormPropertyCollection formProperties );

        IIdentifierViewModel GetIdentifierViewModel( FormPropertyCollection formProperties );

        ITabPageViewModel GetTabPageViewModel(Tab tab, IIdentifierViewModel identifierViewModel, IOutputOptionsViewModel outputOptions, FormPropertyCollection formProperties);

        IMetricTreeViewModel GetMetricTreeViewModel(Int32 treeId, MetricTreeProvider treeProvider);

        IMetricTreeItemViewModel GetMetricTreeItemViewModel(MetricTreeItem treeItem, MetricTreeProvider treeProvider, MetricProvider metricProvider);

        IFormulaListViewModel GetFormulaListViewModel(IOutputOptionsViewModel outputOptions);
    }

}
