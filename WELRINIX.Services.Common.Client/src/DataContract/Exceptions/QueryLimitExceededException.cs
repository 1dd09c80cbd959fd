/*
 * Passes the row limit and the cell limit as resource arguments, in that order, with a fixed
 * resource id and source tag.
 */
namespace WELRINIX.Services.Common.Client.DataContract.Exceptions
{
    using System.Runtime.Serialization;

    public class QueryLimitExceededException : WELRINIXCustomException
    {
        public QueryLimitExceededException(string message, int maximumRowLimit, int maximumCellLimit) : base(message, "DownloadLimitReachedErrorCaption", "#QUERY LIMIT EXCEEDED", maximumRowLimit, maximumCellLimit)
        {
        }
    }
}
