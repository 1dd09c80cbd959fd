/*
 * Exposes a JSON query file as an IPersistedQuery in the Json format. Each method opens the file
 * read-only on its own, so the file is reread on every call and no content is kept between calls.
 * ToFunctionParameter and ToJson pass the stream to PersistedQueryUtilities. GetPayloadKeys parses
 * the file itself to collect custom field keys.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;


using WELRINIX.Clients.Office.Common.Proxies;
using WELRINIX.Services.Common.Client.Json;

namespace WELRINIX.Clients.Office.Common.Models.ProductQuery.Functions.PersistedQueries
{
    public class JsonFilePersistedQuery : IPersistedQuery
    {
        private readonly string filePath;

        public JsonFilePersistedQuery(string name, string filePath)
        {
            this.filePath = filePath;
            this.Name = name;
        }

        public string Name { get; private set; }

        public PersistedQueryFormat Format
        {
            get { return PersistedQueryFormat.Json; }
        }

        public object[] ToFunctionParameter()
        {
            // The stream is disposed only after GetFunctionParameter returns, so that call must
            // finish reading within this block.
            using (var input = File.Open(filePath, FileMode.Open, FileAccess.Read))
            {
                return PersistedQueryUtilities.GetFunctionParameter(Format, input, Name);
            }
        }

        public string ToJson()
        {
            using (var input = File.Open(filePath, FileMode.Open, FileAccess.Read))
            {
                return WELRINIX.Services.Common.Client.Json.JsonUtilities.ToJson(PersistedQueryUtilities.GetQueryData(Format, input), true);
            }
        }

        /// <summary>
        /// Collects field keys beginning with CUS:, ignoring case, from the query line groups of
        /// the first function request only; null groups, lines and keys are skipped.
        /// </summary>
        public string[] GetPayloadKeys()
        {
            var keys = new List<string>();

            using (var input = File.Open(filePath, FileMode.Open, FileAccess.Read))
            using (var reader = new StreamReader(input))
            {
                var json = reader.ReadToEnd();
                var request = JsonUtilities.ParseJson<ProductQueryRequest>(json);
                // Only the first function request is inspected; any further requests in the file
                // add no keys.
                var operationRequest = request.functionRequests.FirstOrDefault();
                foreach (var group in operationRequest.query.queryLineGroups)
                {
                    if (group.queryLines != null)
                    {
                        foreach (var line in group.queryLines)
                        {
                            if (line != null)
                            {
                                var field = line.field;
                                if (field != null && field.fieldKey != null)
                                {
                                    // Keys are added in file order and duplicates are kept, so
                                    // cus:Rev, CUS:Cost and ABC give [cus:Rev, CUS:Cost].
                                    if (field.fieldKey.StartsWith("CUS:", System.StringComparison.OrdinalIgnoreCase))
                                    {
                                        keys.Add(field.fieldKey);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return keys.ToArray();
        }
    }
}
