namespace FENDALIO.Linking.Api
{
    /// <summary>
    /// Data sent to the client for Kibana instrumentation
    /// </summary>
    public interface IKibanaDto
    {
        /// <summary>
        /// Every instrumentation payload carries its elapsed time in milliseconds.
        /// </summary>
        int DurationInMs { get; set; }
    }
}
