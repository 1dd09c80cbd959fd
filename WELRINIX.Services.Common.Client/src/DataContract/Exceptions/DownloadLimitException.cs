/*
 * Exception with a fixed message, resource id and source tag and no resource arguments, so
 * MessageResourceArguments is an empty array; Severity stays at Error.
 */
namespace WELRINIX.Services.Common.Client.DataContract.Exceptions
{
    using System.Runtime.Serialization;

    public class DownloadLimitException : WELRINIXCustomException
    {
        public DownloadLimitException() : base("Your Northwind Data downloads have exceeded the maximum amount allowed. You will be unable to retrieve additional information from the Northwind Data database until access is reinstated. Please contact Support at support@northwind.example.", "SubscriptionLimitReachedErrorCaption", "#SUBSCRIPTION LIMIT EXCEEDED")
        {
        }
    }
}
