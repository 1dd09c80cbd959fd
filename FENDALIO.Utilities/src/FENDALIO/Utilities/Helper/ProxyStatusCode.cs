namespace FENDALIO.Utilities.Helper
{
    /// <summary>
    /// Status code of proxy for settings stored in Registry
    /// </summary>
    public enum ProxyStatusCode : int
    {
        /// <summary>
        /// Use internet explorer settings
        /// </summary>
        UseIESettings = 0,
        /// <summary>
        /// Enabled
        /// </summary>
        Enabled = 1,
        /// <summary>
        /// Disabled
        /// </summary>
        Disabled = 2,
        /// <summary>
        /// Use http
        /// </summary>
        UseHttp = 3,
        /// <summary>
        /// Force use internet explorer settings
        /// </summary>
        ForceUseIESettings = 4
    }
}
