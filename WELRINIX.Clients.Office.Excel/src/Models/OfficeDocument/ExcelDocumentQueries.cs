/*
 * Keeps a workbook's query scan results sorted by name, lets callers page through them and mark
 * them selected, and then embeds every selected query into the workbook's query sheet. For each
 * selected result, EmbedQueries first looks for an online stored query with the same name,
 * ignoring case, unless the model forces local queries. If none is found, service-link data is
 * embedded as-is and any other format is converted through the query service first. Call
 * ChangeSelections before EmbedQueries, because only selected results are embedded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WELRINIX.Clients.Office.Common.Events;
using WELRINIX.Clients.Office.Common.Models;
using WELRINIX.Clients.Office.Common.OnlineStorage;
using WELRINIX.Clients.Office.Common.OnlineStorage.StorageService;
using WELRINIX.Clients.Office.Common.Proxies;
using WELRINIX.Clients.Office.Common.Remote;
using WELRINIX.Clients.Office.Common.Result;
using WELRINIX.Clients.Office.Common.ServiceProxies;
using WELRINIX.Clients.Office.Common.Utilities;

namespace WELRINIX.Clients.Office.Excel.Models.OfficeDocument
{
	/// <summary>
	/// Storage location (excel workbook)
	/// indexed by query name (worksheet name)
	/// </summary>
	public partial class ExcelDocumentQueries : RemoteObject, IOfficeDocumentQueries
	{
		public ExcelDocumentQueries(ReferenceCountingProvider<OfficeModel> officeModelProvider, ProductQueryServiceClientFactory serviceFactory, OnlineStorageClientService onlineStorageClientService, string workbookFullName, IEnumerable<object> scanResults) : base(true)
		{
			this.officeModelProvider = officeModelProvider;
			managedServiceProxy = new ProductQueryServiceClientManagedProxy(serviceFactory);
			this.onlineStorageClientService = onlineStorageClientService;
			this.workbookFullName = workbookFullName;
			queryScanResults = null;

			// With null scan results, Count is 0 and GetScanResults returns null.
			if (scanResults != null)
			{
				queryScanResults = scanResults.Select(r => new QueryScanResultAdapter(r)).OrderBy(r => r.Name).ToArray();

				// ToDictionary throws if two results share a name.
				resultsByName = queryScanResults.ToDictionary(r => r.Name);
			}
		}

		public int Count { get { return queryScanResults == null ? 0 : queryScanResults.Length; } }
		public QueryScanResult[] GetScanResults(int start, int count)
		{
			return queryScanResults?.Skip(start).Take(count).Select(r => r.QueryScanResult).ToArray();
		}

		public void ChangeSelections(string[] names, bool selected)
		{
			foreach (string name in names)
			{
				// A name that is not among the scan results throws KeyNotFoundException.
				resultsByName[name].Selected = selected;
			}
		}

		/// <summary>
		/// Only projects and screens carry request JSON; any other stored type yields null.
		/// </summary>
		private static string GetQueryContents(IStoredObject storedObject)
		{
			ScreenerProject project = storedObject as ScreenerProject;
			ScreenerScreen screen = storedObject as ScreenerScreen;

			if (project != null)
				return project.RequestJson;
			else if (screen != null)
				return screen.RequestJson;
			else
				return null;
		}

		public bool EmbedQueries()
		{
			IEnumerable<QueryScanResultAdapter> results = queryScanResults.Where(r => r.Selected);
			QuerySheet querySheet = new QuerySheet(officeModelProvider, workbookFullName);
			bool retval = false;
			List<IStoredObject> onlineQueries = null;
			// Cache keyed by lower-case name, so a later result with the same name skips the
			// online lookup.
			Dictionary<string, IStoredObject> onlinePersistedQueries = new Dictionary<string, IStoredObject>();
			bool forceLocalQueries = officeModelProvider.Peek().ForceLocalQueries;

			foreach (QueryScanResultAdapter result in results)
			{
				IStoredObject onlineQuery = null;
				if (!forceLocalQueries)
				{
					if (!onlinePersistedQueries.TryGetValue(result.Name.ToLowerInvariant(), out onlineQuery))
					{
						if (onlineQueries == null)
						{
							// The online list is fetched lazily, once, on the first cache miss.
							onlineQueries = new List<IStoredObject>(onlineStorageClientService.GetOnlineQueries());
						}

						// The loop does not stop at a match, so when several stored names match,
						// the last fetch sets onlineQuery while the cache keeps the first non-null
						// one.
						foreach (IStoredObject storedObject in onlineQueries)
						{
							if (string.Equals(storedObject.Name, result.Name, System.StringComparison.OrdinalIgnoreCase))
							{
								onlineQuery = onlineStorageClientService.GetStoredObjectByKey(storedObject.Key);
								string onlineQueryName = storedObject.Name.ToLowerInvariant();

								if (onlineQuery != null && !onlinePersistedQueries.ContainsKey(onlineQueryName))
								{
									onlinePersistedQueries.Add(onlineQueryName, onlineQuery);
								}
							}
						}
					}
				}

				if (onlineQuery != null)
				{
					querySheet.EmbedQuery(result.Name, GetQueryContents(onlineQuery));
					retval = true;
				}
				else if (result.Format == PersistedQueryFormat.ServiceLink)
				{
					querySheet.EmbedQuery(result.Name, result.GetQueryData());
					retval = true;
				}
				else
				{
					// The converted query is stored on the adapter before GetQueryData reads it
					// for embedding.
					result.SetConvertedQuery(managedServiceProxy.ExecuteConvertQuery(result.ConvertQueryData));
					querySheet.EmbedQuery(result.Name, result.GetQueryData());
					retval = true;
				}
			}

			// True when at least one selected result was embedded, false when nothing was
			// selected.
			return retval;
		}
	}
}
