/*
 * Holds a persisted query as its raw stored text together with its name and format, and produces
 * the function parameter and the JSON from that text.
 */
namespace WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions.PersistedQueries {
  using System.Collections.Generic;
  using WELRINIX.Clients.Office.Common.Models.ProductQuery.Functions.PersistedQueries;
  using WELRINIX.Clients.Office.Common.Proxies;
  using WELRINIX.Services.Common.Client.Json;

  class TextExcelWorkbookPersistedQuery : IPersistedQuery {
    public TextExcelWorkbookPersistedQuery(PersistedQueryFormat format, string name, string stringData) {
      this.Name = name;
      this.Format = format;
      this.stringQuery = stringData;
    }

    public string Name { get; private set; }

    public PersistedQueryFormat Format { get; private set; }

    public object[] ToFunctionParameter() {
      return PersistedQueryUtilities.GetFunctionParameter(this.Format, this.stringQuery, this.Name, true);
    }

    public string ToJson() {
      // Text in any format but XmlExcelWorkbook is returned as stored; only XML is converted to
      // query data and then serialized.
      if (this.Format != PersistedQueryFormat.XmlExcelWorkbook) {
        return this.stringQuery;
      } else {
        object data = PersistedQueryUtilities.GetQueryData(Format, stringQuery);
        return JsonUtilities.ToJson(data, true);
      }
    }

    /// <summary>
    /// Always empty, so no payload keys are reported.
    /// </summary>
    public string[] GetPayloadKeys() {
      List<string> keys = new List<string>();
      return keys.ToArray();
    }

    private readonly string stringQuery;
  }
}
