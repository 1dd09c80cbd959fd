/*
 * Builds a sorted, de-duplicated index of the query names stored in one workbook's three kinds of
 * query sheet, and loads a named query as JSON from the sheet that supplied it. The constructor
 * scans the plain, XML and data-source sheets in that order and then sorts the combined names.
 * Callers page through the names with Count and GetQueryNames, then pass a name to LoadQuery.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WELRINIX.Clients.Office.Common.Models;
using WELRINIX.Clients.Office.Common.Proxies;
using WELRINIX.Clients.Office.Common.Remote;
using WELRINIX.Clients.Office.Common.Utilities;
using WELRINIX.Clients.Office.Excel.Models.OfficeDocument.Legacy;

namespace WELRINIX.Clients.Office.Excel.Models.OfficeDocument
{
	internal partial class ExcelDocumentEmbeddedQueryProvider : RemoteObject, IOfficeDocumentEmbeddedQueryProvider
	{
		public ExcelDocumentEmbeddedQueryProvider(ReferenceCountingProvider<OfficeModel> officeModelProvider, string workbookFullName) : base(true)
		{
			querySheet = new QuerySheet(officeModelProvider, workbookFullName);
			xmlQuerySheet = new XmlQuerySheet(officeModelProvider, workbookFullName);
			dataSourceQuerySheet = new DataSourceQuerySheet(officeModelProvider, workbookFullName);

			queryNames = new List<string>();
			queryLookup = new Dictionary<string, QuerySheetBase>();

			// The scan order sets precedence: if two sheets hold the same name, the sheet scanned
			// first keeps it.
			PopulateQueryLookup(querySheet);
			PopulateQueryLookup(xmlQuerySheet);
			PopulateQueryLookup(dataSourceQuerySheet);
			// Sorting once, after all three sheets are scanned, keeps page boundaries stable
			// between GetQueryNames calls.
			queryNames.Sort();
		}

		public int Count { get { return queryNames.Count; } }

		public string[] GetQueryNames(int start, int count)
		{
			// The count is clipped to the names remaining, so with 10 names, start 8 and count 5
			// gives Min(5, 2) = 2 and returns names 8 and 9; start must lie between 0 and Count.
			return queryNames.GetRange(start, Math.Min(count, queryNames.Count - start)).ToArray();
		}

		public string LoadQuery(string queryName)
		{
			// A name that is not in the index makes the dictionary indexer throw
			// KeyNotFoundException.
			return queryLookup[queryName].GetQuery(queryName, true).ToJson();
		}

		private void PopulateQueryLookup(QuerySheetBase sheetBase)
		{
			foreach (string name in sheetBase.GetQueryNames())
			{
				// A name whose query is null on this sheet is left out, so Count only covers
				// loadable queries.
				if (sheetBase.GetQuery(name, false) != null && !queryLookup.ContainsKey(name))
				{
					queryNames.Add(name);
					queryLookup.Add(name, sheetBase);
				}
			}
		}
	}
}
