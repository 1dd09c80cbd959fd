namespace WELRINIX.Clients.Office.Common
{
    using Microsoft.Practices.EnterpriseLibrary.Logging;
    using System.ServiceModel;
    using System.Threading.Tasks;


    public static class WcfUtilities
    {
        /// <summary>
        /// Fire-and-forget close: returns at once, and if the close faults or is cancelled the
        /// channel is aborted instead so it is not left half-open.
        /// </summary>
        public static void SafeClose(this ICommunicationObject communicationObject)
        {
            // Do this assynchronously since this API blocks until all 
            //  channel objects have been returned to the pool (which can be awhile)
            Task.Factory.FromAsync(
                communicationObject.BeginClose,
                communicationObject.EndClose,
                null).HandleExceptions()
                    .ContinueWith(t => communicationObject.Abort(), TaskContinuationOptions.NotOnRanToCompletion);
        }
    }
}
