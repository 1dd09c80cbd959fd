/*
 * Builds a sorted index of the query names embedded in a workbook, drawn from three kinds of query
 * sheet, and serves paged name lists and a query's JSON. The constructor scans the plain, XML and
 * data-source sheets in that order and records which sheet owns each name. A name is kept only the
 * first time it appears and only if its sheet returns a non-null query for it. LoadQuery then asks
 * the owning sheet for the query again.
 */
#region

using System;
using System.Collections.Generic;
using WELRINIX.Clients.Office.Common.Models;
using WELRINIX.Clients.Office.Common.Models.ProductQuery.Functions.PersistedQueries;
using WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions.PersistedQueries;
using WELRINIX.Clients.Office.Common.Remote;
using WELRINIX.Clients.Office.Common.Utilities;
using WELRINIX.Clients.Office.Excel.Models.OfficeDocument.Legacy;

#endregion

namespace WELRINIX.Clients.Office.Excel.Models.OfficeDocument
{
	internal class ExcelDocumentEmbeddedQueryProvider : RemoteObject, IOfficeDocumentEmbeddedQueryProvider
	{
		#region methods

		public ExcelDocumentEmbeddedQueryProvider(ReferenceCountingProvider<OfficeModel> officeModelProvider,
			string workbookFullName)
			: base(true)
		{
			this.querySheet = new QuerySheet(officeModelProvider, workbookFullName);
			this.xmlQuerySheet = new XmlQuerySheet(officeModelProvider, workbookFullName);
			this.dataSourceQuerySheet = new DataSourceQuerySheet(officeModelProvider, workbookFullName);

			this.queryNames = new List<string>();
			this.queryLookup = new Dictionary<string, QuerySheetBase>();

			// Scan order matters: a name already recorded from an earlier sheet is skipped in
			// later ones, so the plain query sheet wins.
			this.PopulateQueryLookup(this.querySheet);
			this.PopulateQueryLookup(this.xmlQuerySheet);
			this.PopulateQueryLookup(this.dataSourceQuerySheet);

			// Sorting runs once, after all three sheets are added, so paging sees one combined
			// order under the default string comparer.
			queryNames.Sort();
		}

		public int Count => this.queryNames.Count;

		/// <summary>
		/// The count is clamped to what remains, e.g. 5 names with start 3 and count 10 gives
		/// GetRange(3, 2); start equal to Count yields an empty array.
		/// </summary>
		public string[] GetQueryNames(int start, int count) => this.queryNames
			.GetRange(start, Math.Min(count, this.queryNames.Count - start)).ToArray();

		/// <summary>
		/// A name not in the index throws KeyNotFoundException.
		/// </summary>
		public string LoadQuery(string queryName) => this.queryLookup[queryName].GetQuery(queryName, true)
			.ToJson();
		
		#endregion

		#region helper methods

		private void PopulateQueryLookup(QuerySheetBase sheetBase)
		{
			foreach (var queryName in sheetBase.GetQueryNames())
			{
				var query = sheetBase.GetQuery(queryName, false);
				// The duplicate check uses the dictionary's default, case-sensitive comparer.
				if (query != null && !this.queryLookup.ContainsKey(queryName))
				{
					this.queryNames.Add(queryName);
					this.queryLookup.Add(queryName, sheetBase);
				}
			}
		}
		#endregion

		#region privates

		private readonly QuerySheet querySheet;
		private readonly XmlQuerySheet xmlQuerySheet;
		private readonly DataSourceQuerySheet dataSourceQuerySheet;

		private readonly List<string> queryNames;
		private readonly Dictionary<string, QuerySheetBase> queryLookup;

		#endregion
	}
}
