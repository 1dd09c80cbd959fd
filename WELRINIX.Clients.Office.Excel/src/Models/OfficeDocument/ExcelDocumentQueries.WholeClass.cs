/*
 * Holds the scan results for one workbook, lets a caller page through them and toggle their
 * selection by name, and embeds the selected ones into the workbook's query sheet. For each
 * selected query, an online stored query with the same name (ignoring case) wins unless the model
 * forces local queries. Without such a match, Query and Combined data is embedded as scanned, and
 * any other format is first converted through the service proxy. The online list is fetched
 * lazily, at most once per EmbedQueries call, and matches are cached by lower-cased name.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using WELRINIX.Clients.Office.Common.Exceptions;
using WELRINIX.Clients.Office.Common.Models;
using WELRINIX.Clients.Office.Common.OnlineStorage;
using WELRINIX.Clients.Office.Common.OnlineStorage.StorageService;
using WELRINIX.Clients.Office.Common.Proxies;
using WELRINIX.Clients.Office.Common.Remote;
using WELRINIX.Clients.Office.Common.ServiceProxies;
using WELRINIX.Clients.Office.Common.Utilities;
using WELRINIX.Clients.Office.Excel.Models.OfficeDocument.Legacy;
#endregion

namespace WELRINIX.Clients.Office.Excel.Models.OfficeDocument
{
	public class ExcelDocumentQueries : RemoteObject, IOfficeDocumentQueries
	{
		#region methods

		public ExcelDocumentQueries(ReferenceCountingProvider<OfficeModel> officeModelProvider,
			ProductQueryServiceClientFactory serviceFactory,
			OnlineStorageClientService onlineStorageClientService,
			string workbookFullName,
			IEnumerable<object> scanResults)
			: base(true)
		{
			this.officeModelProvider = officeModelProvider;
			this.managedServiceProxy = new ProductQueryServiceClientManagedProxy(serviceFactory);
			this.onlineStorageClientService = onlineStorageClientService;
			this.workbookFullName = workbookFullName;

			// With no scan results both fields stay null, so Count reports 0 and GetScanResults
			// returns null.
			this.queryScanResults = null;
			if (scanResults != null)
			{
				// Sorting by Name fixes the paging order; ToDictionary throws ArgumentException if
				// two results share a name.
				this.queryScanResults = scanResults.Select(r => new QueryScanResultAdapter(r))
					.OrderBy(r => r.Name)
					.ToArray();

				this.resultsByName = this.queryScanResults.ToDictionary(r => r.Name);
			}
		}
		#endregion

		#region properties

		public int Count => this.queryScanResults != null ? this.queryScanResults.Length : 0;
		#endregion

		#region methods

		/// <summary>
		/// Skip and Take tolerate ranges past the end, so a start beyond Count gives an empty
		/// array.
		/// </summary>
		public QueryScanResult[] GetScanResults(int start, int count) => this.queryScanResults != null
			? this.queryScanResults.Skip(start).Take(count).Select(r => r.QueryScanResult).ToArray()
			: null;

		public void ChangeSelections(string[] names, bool selected)
		{
			foreach (var name in names)
			{
				// The lookup is exact and case-sensitive; an unknown name throws
				// KeyNotFoundException and stops the loop, leaving earlier names already changed.
				this.resultsByName[name].Selected = selected;
			}
		}
		#endregion methods

		#region helper methods

		/// <summary>
		/// Only the two screener types yield content; any other stored object gives null, which
		/// EmbedQuery then receives.
		/// </summary>
		private static string GetQueryContents(IStoredObject storedObject)
		{
			var screenerProject = storedObject as ScreenerProject;
			var screenerScreen = storedObject as ScreenerScreen;

			if (screenerProject != null)
			{
				return screenerProject.RequestJson;
			}
			if (screenerScreen != null)
			{
				return screenerScreen.RequestJson;
			}

			return null;
		}

		public bool EmbedQueries()
		{
			var selectedQueries = this.queryScanResults
				.Where(r => r.Selected);

			// Embed each query into the document
			var querySheet = new QuerySheet(this.officeModelProvider, this.workbookFullName);
			var queriesEmbedded = false;

			List<IStoredObject> currentOnlineQueries = null;
			var cache = new Dictionary<string, IStoredObject>();
			// Read once, so every query in this call is treated the same way.
			var forceLocal = this.officeModelProvider.Peek().ForceLocalQueries;

			foreach (var queryScanResult in selectedQueries)
			{
				// Get the online query, if one exists
				IStoredObject storedObject = null;
				// When local queries are forced, storedObject stays null and no online lookup
				// happens.
				if (!forceLocal && !cache.TryGetValue(queryScanResult.Name.ToLowerInvariant(), out storedObject))
				{
					if (currentOnlineQueries == null)
					{
						currentOnlineQueries = new List<IStoredObject>(this.onlineStorageClientService.GetOnlineQueries());
					}
					// The loop does not stop at the first match: with several case-insensitive
					// matches storedObject ends as the last one's result, while the cache keeps
					// the first non-null one.
					foreach (var current in currentOnlineQueries)
					{
						if (string.Equals(current.Name, queryScanResult.Name, StringComparison.OrdinalIgnoreCase))
						{
							storedObject = this.onlineStorageClientService.GetStoredObjectByKey(current.Key);
							var key = current.Name.ToLowerInvariant();
							if (storedObject != null && !cache.ContainsKey(key))
							{
								cache.Add(key, storedObject);
							}
						}
					}
				}

				// Either use a cached value or set the query from anything we may have gotten from online storage.
				// If we don't have anything, that means a new query, so embed the query that we have already.
				if (storedObject != null || queryScanResult.Format == PersistedQueryFormat.Query)
				{
					// Online content replaces the scanned data; a Query-format result with no
					// online match embeds its own data.
					querySheet.EmbedQuery(queryScanResult.Name, storedObject != null ? GetQueryContents(storedObject) : queryScanResult.GetQueryData());
					queriesEmbedded = true;
				}
				else if (queryScanResult.Format == PersistedQueryFormat.Combined)
				{
					// Combined data is embedded unchanged.
					querySheet.EmbedQuery(queryScanResult.Name, queryScanResult.GetQueryData());
					queriesEmbedded = true;
				}
				else
				{
					// Convert the v1 query to a current query
					queryScanResult.SetConvertedQuery(this.managedServiceProxy.ExecuteConvertQuery(queryScanResult.ConvertQueryData));
					// The converted query is stored before GetQueryData is read. A service failure
					// propagates and ends the call, leaving earlier queries embedded.
					querySheet.EmbedQuery(queryScanResult.Name, queryScanResult.GetQueryData());
					queriesEmbedded = true;
				}
			}

			// False when nothing was selected, true once any query was embedded.
			return queriesEmbedded;
		}

		#endregion methods

		#region privates

		/// <summary>
		/// Both lookup fields are null when the object was built without scan results.
		/// </summary>
		private readonly Dictionary<string, QueryScanResultAdapter> resultsByName;
		private readonly QueryScanResultAdapter[] queryScanResults;
		private readonly string workbookFullName;
		private readonly ReferenceCountingProvider<OfficeModel> officeModelProvider;
		private readonly ProductQueryServiceClientManagedProxy managedServiceProxy;
		private readonly OnlineStorageClientService onlineStorageClientService;
		#endregion
	}
}
