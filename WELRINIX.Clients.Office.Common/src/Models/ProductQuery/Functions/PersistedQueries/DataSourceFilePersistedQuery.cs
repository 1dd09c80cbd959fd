/*
 * Exposes a binary-serialized saved query file as an IPersistedQuery in the Qry format. Each call
 * to ToFunctionParameter or ToJson reopens the file read-only and deserializes it again, with a
 * restricting binder. The result is converted to XML and handed to PersistedQueryUtilities.
 * Nothing is cached between calls.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

using WELRINIX.Clients.Office.Common.Proxies;

using WELRINIX.Services.Common.Client.Json;

namespace WELRINIX.Clients.Office.Common.Models.ProductQuery.Functions.PersistedQueries
{
    class DataSourceFilePersistedQuery : IPersistedQuery
    {
        private readonly string filePath;

        public DataSourceFilePersistedQuery(string name, string filePath)
        {
            this.Name = name;
            this.filePath = filePath;
        }

        public string Name { get; private set; }

        public PersistedQueryFormat Format
        {
            get { return PersistedQueryFormat.Qry; }
        }

        public object[] ToFunctionParameter()
        {
            return GetFunctionParameter(GetDataSourcePersistedQuery());
        }

        public string ToJson()
        {
            return WELRINIX.Services.Common.Client.Json.JsonUtilities.ToJson(PersistedQueryUtilities.GetQueryData(Format, GetDataSourcePersistedQuery().ToXml()), true);
        }

        public string[] GetPayloadKeys()
        {
            // This format carries no payload keys, so the result is always an empty array.
            return (new string[0]);
        }

        private DataSourcePersistedQuery GetDataSourcePersistedQuery()
        {
            DataSourcePersistedQuery dataSourcePersistedQuery = null;

            using (var input = File.Open(filePath, FileMode.Open, FileAccess.Read))
            {
                BinaryFormatter formatter = new BinaryFormatter();
                // The binder maps the serialized type names onto the local
                // DataSourcePersistedQuery and DataSourceStatement types; any other type makes
                // Deserialize throw.
                formatter.Binder = new DataSourcePersistedQuerySerializationBinder();
                dataSourcePersistedQuery = (DataSourcePersistedQuery)formatter.Deserialize(input);
            }

            return dataSourcePersistedQuery;
        }

        private object[] GetFunctionParameter(DataSourcePersistedQuery dataSourcePersistedQuery)
        {
            // A null deserialization result is passed on as a null parameter array rather than
            // raising an error.
            if (dataSourcePersistedQuery == null)
            {
                return null;
            }

            return PersistedQueryUtilities.GetFunctionParameter(Format, dataSourcePersistedQuery.ToXml(), Name, false);
        }
    }
}
