namespace FENDALIO.UsageTracking
{
    /// <summary>
    /// Mapping of SessionEvent status indicators
    /// </summary>
    public static class SessionEventStatus
    {
        /// <summary>
        /// Failure
        /// </summary>
        public static readonly string Failure = "Failure";


        /// <summary>
        /// Success
        /// </summary>
        public static readonly string Success = "Success";


        /// <summary>
        /// Canceled
        /// </summary>
        public static readonly string Canceled = "Canceled";
    }
}
