/*
 * Loads reference data from RefDataManager.Default on a background task, with one method per data
 * type, and returns each result as a Task. Each overload without a refresh mode passes
 * DataRefreshMode.None. The tabs, metric and metric tree loads also have virtual overloads that
 * take the mode, so a subclass can override them. The function signature and display context loads
 * call GetRefData without a mode argument.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

using LanbeLio.Client;
using static LanbeLio.Client.RefDataManager;
using LanbeLio.OfficeFormulas.Builder.Models;
using LanbeLio.OfficeFormulas.Builder.Models.Controls;
using LanbeLio.OfficeFormulas.Builder.Models.MetricTree;
using LanbeLio.OfficeFormulas.Builder.Services;
using LanbeLio.OfficeFormulas.Metrics;

namespace LanbeLio.OfficeFormulas.FormulaBuilder.Services
{
    public class ModelsService : IModelsService
    {
        public Task<IEnumerable<Tab>> DoGetTabs()
        {
            return DoGetTabs(DataRefreshMode.None);
        }

        public virtual Task<IEnumerable<Tab>> DoGetTabs(DataRefreshMode refreshMode)
        {
            // Task.Factory.StartNew runs the fetch on the default scheduler so the caller's thread
            // is not blocked. An exception from GetRefData surfaces when the task is awaited or
            // its Result is read.
            return Task.Factory.StartNew(() => RefDataManager.Default.GetRefData<IEnumerable<Tab>>(RefDataType.TabsBlob, refreshMode));
        }

        public Task<FunctionSignatureProvider> DoGetFunctionSignatureProvider()
        {
            // No refresh mode is passed here, so GetRefData applies whatever default it defines.
            return Task.Factory.StartNew(() => RefDataManager.Default.GetRefData<FunctionSignatureProvider>(RefDataType.FunctionSigProvider));
        }

        public Task<MetricProvider> DoGetMetricProvider()
        {
            return DoGetMetricProvider(DataRefreshMode.None);
        }

        public virtual Task<MetricProvider> DoGetMetricProvider(DataRefreshMode refreshMode)
        {
            return Task.Factory.StartNew(() => RefDataManager.Default.GetRefData<MetricProvider>(RefDataType.MetricProvider, refreshMode));
        }

        public Task<MetricTreeProvider> DoGetMetricTreeProvider()
        {
            return DoGetMetricTreeProvider(DataRefreshMode.None);
        }

        public virtual Task<MetricTreeProvider> DoGetMetricTreeProvider(DataRefreshMode refreshMode)
        {
            return Task.Factory.StartNew(() => RefDataManager.Default.GetRefData<MetricTreeProvider>(RefDataType.MetricTreeProvider, refreshMode));
        }

        public Task<DisplayContextProvider> DoGetDisplayContextProvider()
        {
            return Task.Factory.StartNew(() => RefDataManager.Default.GetRefData<DisplayContextProvider>(RefDataType.DisplayContextProvider));
        }

        public Task<ControlDisplayContextProvider> DoGetControlDisplayContextProvider()
        {
            return Task.Factory.StartNew(() => RefDataManager.Default.GetRefData<ControlDisplayContextProvider>(RefDataType.ControlDisplayContextProvider));
        }


    }
}
