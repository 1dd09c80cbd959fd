namespace FENDALIO.ExcelLinking
{
    /// <summary>
    /// Trace event ids of the Excel link sources (chart copy, background automation state).
    /// </summary>
    public enum EventTypeId
    {
        LanbeLio_Client_Presentation_Excel_ExcelLinkManager_Copy2k7 = 7001,
        LanbeLio_Client_Presentation_Excel_BackgroundComAutomationState_ctor = 7002
    }

    /// <summary>
    /// Trace event ids of the range link source's clipboard work.
    /// </summary>
    public enum ExcelEventID
    {
        SetRangeLinkInfo = 7101,
        CopyRangeFormatting = 7102,
        CopyRangeWithRetry = 7103
    }

    /// <summary>
    /// Trace event ids of the update task, passed to TraceEvent as they are.
    /// </summary>
    public static class EventIdentifier
    {
        public const int UpdateTaskEnteredInUpdate = 7201;
        public const int UpdateTaskExitInUpdate = 7202;
        public const int UpdateTaskEnteredInAreAllLinksValid = 7203;
        public const int UpdateTaskExitInAreAllLinksValid = 7204;
        public const int CloseOfficeDocumentServiceTimingCheck = 7205;
    }
}
