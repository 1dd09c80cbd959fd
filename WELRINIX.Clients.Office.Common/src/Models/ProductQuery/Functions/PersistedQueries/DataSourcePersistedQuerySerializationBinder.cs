/*
 * Restricts what BinaryFormatter may create when reading saved query files. An assembly name must
 * start with one of two accepted prefixes, and a type name must end with one of four suffixes.
 * Matching names bind to DataSourcePersistedQuery, DataSourceStatement or its two nested enums.
 * Every other combination throws SerializationException.
 */
using System;
using System.Runtime.Serialization;

namespace WELRINIX.Clients.Office.Common.Models.ProductQuery.Functions.PersistedQueries
{
    class DataSourcePersistedQuerySerializationBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            // The assembly check runs first, so even a matching type name is rejected from an
            // assembly with another prefix.
            if (!assemblyName.StartsWith("SNLDSClientShared") && !assemblyName.StartsWith("DSRemShared"))
            {
                throw new SerializationException(String.Format("Unexpected type '{0}' in assembly '{1}'.", typeName, assemblyName));
            }

            // Matching is by suffix only, so a stored name such as X.QueryParamOperator binds to
            // StatementOperator; QueryParamConnector and QueryParamOperator do not end in
            // QueryParam, so the order of these tests does not mix them up.
            if (typeName.EndsWith("SavedQuery"))
            {
                return typeof(WELRINIX.Clients.Office.Common.Models.ProductQuery.Functions.PersistedQueries.DataSourcePersistedQuery);
            }
            else if (typeName.EndsWith("QueryParam"))
            {
                return typeof(WELRINIX.Clients.Office.Common.Models.ProductQuery.Functions.PersistedQueries.DataSourceStatement);
            }
            else if (typeName.EndsWith("QueryParamConnector"))
            {
                return typeof(WELRINIX.Clients.Office.Common.Models.ProductQuery.Functions.PersistedQueries.DataSourceStatement.StatementConnector);
            }
            else if (typeName.EndsWith("QueryParamOperator"))
            {
                return typeof(WELRINIX.Clients.Office.Common.Models.ProductQuery.Functions.PersistedQueries.DataSourceStatement.StatementOperator);
            }
            else
            {
                throw new SerializationException(String.Format("Unexpected type '{0}' in assembly '{1}'.", typeName, assemblyName));
            }
        }
    }
}
