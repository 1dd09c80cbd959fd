using LanbeLio.OfficeFormulas.Builder.Models;
using LanbeLio.OfficeFormulas.Builder.Models.Controls;
using LanbeLio.OfficeFormulas.Builder.Models.MetricTree;
using LanbeLio.OfficeFormulas.Metrics;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace LanbeLio.OfficeFormulas.Builder.Services
{
	/// <summary>
	/// Defines the methods available to retrieve the formula builder models
	/// </summary>
	public interface IModelsService
	{
		/// <summary>
		/// Retrieve the collection of tabs (and fun cats) (as an asynchronous task).
		/// </summary>
		/// <returns>A collection of Tab objects</returns>
		Task<IEnumerable<Tab>> DoGetTabs();

		/// <summary>
		/// Retrieve the FunctionSignatureProvider (as an asynchronous task).
		/// </summary>
		/// <returns>A Task&lt;FunctionSignatureProvider&gt;</returns>
		Task<FunctionSignatureProvider> DoGetFunctionSignatureProvider();

		/// <summary>
		/// Retrieve the MetricsProvider (as an asynchronous task).
		/// </summary>
		/// <returns>A Task&lt;MetricProvider&gt;</returns>
		Task<MetricProvider> DoGetMetricProvider();

		/// <summary>
		/// Retrieve the MetricTreeProvider (as an asynchronous task).
		/// </summary>
		/// <returns>A Task&lt;MetricTreeProvider&gt;</returns>
		Task<MetricTreeProvider> DoGetMetricTreeProvider();

		/// <summary>
		/// Retrieve the DisplayContextProvider (as an asynchronous task).
		/// </summary>
		Task<DisplayContextProvider> DoGetDisplayContextProvider();

		/// <summary>
		/// Retrieve the ControlDisplayContextProvider (as an asynchronous task).
		/// </summary>
		Task<ControlDisplayContextProvider> DoGetControlDisplayContextProvider();
	}
}
