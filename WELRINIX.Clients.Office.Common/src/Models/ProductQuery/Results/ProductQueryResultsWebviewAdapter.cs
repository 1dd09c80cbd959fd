/*
 * Serves query results to a web view as JSON: summary statistics, headers and pages of rows. It
 * applies sorts received as JSON and skips any sort whose JSON matches the last one applied for
 * the same sortRows value.
 */
using System;
using WELRINIX.Clients.Office.Common.Remote;

namespace WELRINIX.Clients.Office.Common.Models.ProductQuery.Results {
	using Newtonsoft.Json;

	using WELRINIX.Services.Common.Client.Json;

	public class ProductQueryResultsWebviewAdapter : ProductQueryResultsAdapter, IProductQueryResultsWebviewAdapter {
		public ProductQueryResultsWebviewAdapter(IProductQueryResults results, ProductQueryProvider queryProvider, IRemoteHost remoteHost = null)
			: base(results, queryProvider, remoteHost) {
		}
		public string GetSummaryStatistics() {
			return JsonUtilities.ToJson(this.results.SummaryStatistics, true);
		}
		public string GetHeaders() {
			return JsonUtilities.ToJson(this.results.Headers, true);
		}
		/// <summary>
		/// The lock keeps this read from running alongside other members that lock syncObject. A
		/// null results field means the adapter has been disposed, and the exception carries the
		/// same suppress flags as KeyGroupCollection uses.
		/// </summary>
		public string GetRows(int start, int count) {
			lock (this.syncObject) {
				if (this.results == null) {
					var dispose = new ObjectDisposedException("results");
					dispose.Data.Add("SuppressAssertion", true);
					dispose.Data.Add("SuppressReport", true);
					throw dispose;
				}
				var rows = this.results.GetRows(start, count);

				return JsonUtilities.ToJson(rows, true);
			}
		}
		/// <summary>
		/// The last JSON is stored separately for sortRows true and false. Sending the same text
		/// twice for one value sorts only once; text that differs only in whitespace counts as a
		/// change.
		/// </summary>
		public void Sort(string sortComponentsJson, bool sortRows) {
			if (this.lastSortComponentsJson[sortRows] != sortComponentsJson) {
				var sortComponents = Newtonsoft.Json.JsonConvert.DeserializeObject<SortComponent[]>(sortComponentsJson);
				this.results.Sort(sortComponents, sortRows);
				this.lastSortComponentsJson[sortRows] = sortComponentsJson;
			}
		}
	}
}
