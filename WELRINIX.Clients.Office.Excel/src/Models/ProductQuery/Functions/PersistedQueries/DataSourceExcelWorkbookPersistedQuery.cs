/*
 * Adapts a DataSourcePersistedQuery to IPersistedQuery under the DataSourceExcelWorkbook format,
 * forwarding the name and building both the function parameter and the JSON from the wrapped
 * query's XML.
 */
namespace WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions.PersistedQueries {
  using System.Collections.Generic;
  using WELRINIX.Clients.Office.Common.Models.ProductQuery.Functions.PersistedQueries;
  using WELRINIX.Clients.Office.Common.Proxies;
  using WELRINIX.Services.Common.Client.Json;

  public class DataSourceExcelWorkbookPersistedQuery : IPersistedQuery {
    
    private readonly DataSourcePersistedQuery query;

    public DataSourceExcelWorkbookPersistedQuery(DataSourcePersistedQuery query) {
      this.query = query;
    }

    public string Name { get { return query.Name; } }

    public PersistedQueryFormat Format { get { return PersistedQueryFormat.DataSourceExcelWorkbook; } }

    public object[] ToFunctionParameter() {
      // The XML is regenerated from the wrapped query on every call.
      return PersistedQueryUtilities.GetFunctionParameter(this.Format, this.query.ToXml(), this.Name, true);
    }

    public string ToJson() {
      object data = PersistedQueryUtilities.GetQueryData(Format, query.ToXml());
      return JsonUtilities.ToJson(data, true);
    }

    /// <summary>
    /// Always empty: this query type reports no payload keys.
    /// </summary>
    public string[] GetPayloadKeys() {
      List<string> keys = new List<string>();
      return keys.ToArray();
    }
  }
}
