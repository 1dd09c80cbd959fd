namespace WELRINIX.Clients.Office.Common.Models.ProductQuery.Functions.PersistedQueries
{
    /// <summary>
    /// Interface for a provider that loads persisted queries for the <see cref="IFunctionService"/> to use.
    /// </summary>
    public interface IPersistedQueryProvider 
    {
        /// <summary>
        /// Loads the query object with the given name.
        /// </summary>
        /// <param name="site">The Excel site, for getting useful information about what query to retrieve.</param>
        /// <param name="queryName">The name of the query to retrieve.</param>
        /// <returns>The populated Persisted Query object, unless it is not found or improperly formatted.</returns>
        IPersistedQuery LoadQuery(object site, string queryName);
    }
}
