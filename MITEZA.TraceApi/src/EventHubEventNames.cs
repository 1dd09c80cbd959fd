namespace MITEZA.TraceApi
{
    /// <summary>
    /// Names of the scoped broadcasts the trace pane subscribes to (TraceView).
    /// </summary>
    public static class EventHubEventNames
    {
        public const string TraceUiManualLaunchAndRefreshTrace = "TraceUI:ManualLaunchAndRefreshTrace";
        public const string TraceUiRefreshTrace = "TraceUI:RefreshTrace";
        public const string TraceUiEnsureFocus = "TraceUI:EnsureFocus";
    }
}
