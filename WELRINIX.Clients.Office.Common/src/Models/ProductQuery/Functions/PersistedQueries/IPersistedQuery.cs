namespace WELRINIX.Clients.Office.Common.Models.ProductQuery.Functions.PersistedQueries
{
    using WELRINIX.Clients.Office.Common.Proxies;

    /// <summary>
    /// Interface for a persisted query.
    /// </summary>
    public interface IPersistedQuery
    {
        /// <summary>
        /// Gets the name of the persisted query.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets the format of the persisted query.
        /// </summary>
        PersistedQueryFormat Format { get; }

        /// <summary>
        /// Converts the query to an array that can be passed as an argument to the function that uses this query.
        /// </summary>
        /// <returns>Array of Excel function arguments.</returns>
        object[] ToFunctionParameter();

        /// <summary>
        /// Converts the query to a JSON request.
        /// </summary>
        /// <returns>The JSON request.</returns>
        string ToJson();

        /// <summary>
        /// Identifies the keys/property names that are used in the json request payload.
        /// </summary>
        /// <returns>Array of payload keys.</returns>
        string[] GetPayloadKeys();
    }
}
