namespace MITEZA.TraceApi
{
    /// <summary>
    /// Tags of the trace task pane and the activity ids of the trace commands. The precedents tag
    /// is the key the trace pane is shown under (TraceView), so both launchers find it by it.
    /// </summary>
    public static class TraceGuidHelper
    {
        public const string LaunchTracePrecedentsTaskPaneTag = "LaunchTracePrecedents";
        public const string LaunchTraceDependentsTaskPaneTag = "LaunchTraceDependents";
        public const string RefreshTraceTaskPaneTag = "RefreshTrace";
    }
}
