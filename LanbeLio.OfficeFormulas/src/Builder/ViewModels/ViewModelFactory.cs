/*
 * Creates the formula builder's view models. Each method passes its arguments straight to the
 * matching concrete constructor and returns the result through its interface. Every call builds a
 * new instance, and the factory keeps no state, so each caller owns the object it receives.
 */
using FENDALIO.Notification;

using LanbeLio.OfficeFormula.UI.Windows.Sticky;

using LanbeLio.OfficeFormulas.Builder.Models;
using LanbeLio.OfficeFormulas.Builder.Models.Controls;
using LanbeLio.OfficeFormulas.Builder.Models.MetricTree;
using LanbeLio.OfficeFormulas.Metrics;

namespace LanbeLio.OfficeFormulas.Builder.ViewModels
{
    public class ViewModelFactory : IViewModelFactory
    {
        #region IViewModelFactory Interface

        public IFormulaBuilderViewModel GetFormulaBuilderViewModel(FormulaBuilderMode mode, FormPropertyCollection formProperties)
        {
            return new FormulaBuilderViewModel(mode, formProperties);
        }

        public IIdentifierViewModel GetIdentifierViewModel(FormPropertyCollection formProperties)
        {
            return new IdentifierViewModel(formProperties);
        }

        /// <summary>
        /// The identifier and output options view models are passed through as given, so one
        /// instance can be shared by several tab pages.
        /// </summary>
        public ITabPageViewModel GetTabPageViewModel(Tab tab, IIdentifierViewModel identifierViewModel, IOutputOptionsViewModel outputOptions, FormPropertyCollection formProperties)
        {
            return new TabPageViewModel(tab, identifierViewModel, outputOptions, formProperties);
        }

        public IMetricTreeViewModel GetMetricTreeViewModel(int treeId, MetricTreeProvider treeProvider)
        {
            return new MetricTreeViewModel(treeId, treeProvider);
        }

        public IMetricTreeItemViewModel GetMetricTreeItemViewModel(MetricTreeItem treeItem, MetricTreeProvider treeProvider, MetricProvider metricProvider)
        {
            return new MetricTreeItemViewModel(treeItem, treeProvider, metricProvider);
        }

        public IFormulaListViewModel GetFormulaListViewModel(IOutputOptionsViewModel outputOptions)
        {
            return new FormulaListViewModel(outputOptions);
        }

        #endregion
    }
}
