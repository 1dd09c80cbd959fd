namespace FENDALIO.Utilities.Enums
{
    /// <summary>
    /// Enum represent Proxy Status detailed code received from web response
    /// </summary>
    public enum ProxyStatusCode
    {
        /// <summary>
        /// These numbers match the proxy status codes received from web responses, so they must not
        /// be renumbered.
        /// </summary>
        UseIESettings = 0,
        Enabled = 1,
        Disabled = 2,
        UseHttp = 3,
        ForceUseIESettings = 4,
        UseHttpCredentials = UseHttp
    }
}
