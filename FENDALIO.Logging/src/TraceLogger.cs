/*
 * Routes tracing through System.Diagnostics trace sources from one process-wide TraceLogger.
 * Callers first pass a folder and a numeric level to Inilialize on the singleton. The first
 * ShouldTrace or Get then runs a one-time setup under a lock. That setup builds one TraceSource
 * per TraceCategory, all writing to a shared XML listener on TraceLog.xml, plus a dummy with no
 * listeners whose switch answers ShouldTrace. TraceEvent ties these together: it checks the level,
 * picks the category's source and writes the TraceEventId as an integer. If setup throws, Get
 * returns the dummy and the error goes to the default logger.
 */
using System;
using System.Diagnostics;

namespace FENDALIO.Logging
{
    public class TraceLogger
    {
        /// <summary>
        /// Set by Inilialize and read only by the first successful EnsureInitialized; later changes
        /// have no effect once the static setup has completed.
        /// </summary>
        private string _logFilePath;
        private int _traceLogLevel;
        /// <summary>
        /// Gates ShouldTrace: until Inilialize runs, it returns false without attempting setup.
        /// </summary>
        private bool _isInitialized;

        /// <summary>
        /// s_initialized is set last, after the listener, the dummy and every category source
        /// exist, and it is never reset.
        /// </summary>
        private static bool s_initialized = false;
        /// <summary>
        /// Stays Off until setup maps the numeric level, and is forced back to Off when setup
        /// fails.
        /// </summary>
        private static SourceLevels s_level = SourceLevels.Off;
        private static object _lock = new object();
        /// <summary>
        /// Indexed by (int)TraceCategory and built once in EnsureInitialized.
        /// </summary>
        private static TraceSource[] s_sources;
        /// <summary>
        /// Created along with the type, so Instance always returns this object and its instance
        /// fields act as process-wide settings.
        /// </summary>
        private static readonly TraceLogger _instance = new TraceLogger();
        /// <summary>
        /// A source with no listeners whose switch carries s_level. ShouldTrace asks it, and Get
        /// returns it when tracing is off; nothing is ever written through it.
        /// </summary>
        private static TraceSource s_dummySource;
        /// <summary>
        /// A single listener shared by every category source, so all categories write into the same
        /// TraceLog.xml.
        /// </summary>
        private static XmlWriterTraceListener s_xmlListener;

        private TraceLogger()
        {
        }

        // Static members
        public static TraceLogger Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// Only records the settings; setup happens on the first ShouldTrace or Get. Call it before
        /// tracing, because values supplied after the first successful setup are ignored.
        /// </summary>
        public void Inilialize(string logFilePath, int traceLogLevel)
        {
            this._logFilePath = logFilePath;
            this._traceLogLevel = traceLogLevel;
            _isInitialized = true;
        }

        /// <summary>
        /// Returns false until Inilialize has run; otherwise triggers setup and asks the dummy's
        /// switch, which holds s_level. Example: with Warning, an Error event gives true and an
        /// Information event gives false.
        /// </summary>
        public bool ShouldTrace(TraceEventType et)
        {
            if (_isInitialized)
            {
                EnsureInitialized();
                return s_dummySource != null && s_dummySource.Switch.ShouldTrace(et);
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Does not check _isInitialized, so a call before Inilialize runs setup with a null
        /// folder. Path.Combine then throws, the exception is caught and the dummy is returned, and
        /// setup is retried on a later call. Once set up, Off still yields the dummy; any other
        /// level yields the source at the category's enum value.
        /// </summary>
        public TraceSource Get(TraceCategory category)
        {
            EnsureInitialized();
            if (s_level == SourceLevels.Off)
            {
                return s_dummySource;
            }
            else
            {
                return s_sources[(int)category];
            }
        }

        /// <summary>
        /// Double-checked setup locked on the type: reads the instance settings, maps the level,
        /// opens the XML listener and builds the sources, writing s_initialized last.
        /// </summary>
        private void EnsureInitialized()
        {
          // If we haven't initialized yet...
          if (!s_initialized)
          {
            try // exceptions might occur here if the service can't be found, etc... shouldn't kill PPT
            {
                // Make sure another thread isn't initializing at the same time
                lock (typeof(TraceLogger))
                {
                    // Check to make sure we are still unitialized
                    if (!s_initialized)
                    {

                        // Set the TraceSwitch level
                        var level_val = _traceLogLevel;
                        // Values above 5 are clamped, so 7 traces as Verbose, whereas
                        // GetLevelFromInt in Log4netLogger turns 6 or more into Off.
                        if (level_val > 5) // Ensure that we send addin tracing if trace logging is on, plug in logging is only for errors.
                        {
                            level_val = 5;
                        }
                        // Maps -1 to All and 1..5 to Critical through Verbose; 0 and other
                        // negatives give Off. Example: 3 gives Warning, which passes Critical,
                        // Error and Warning events.
                        switch (level_val)
                        {
                            case -1:
                                s_level = SourceLevels.All;
                                break;
                            case 1:
                                s_level = SourceLevels.Critical;
                                break;
                            case 2:
                                s_level = SourceLevels.Error;
                                break;
                            case 3:
                                s_level = SourceLevels.Warning;
                                break;
                            case 4:
                                s_level = SourceLevels.Information;
                                break;
                            case 5:
                                s_level = SourceLevels.Verbose;
                                break;
                            default:
                                s_level = SourceLevels.Off;
                                break;
                        }

                        // Specify the log file
                        string log_file_name = System.IO.Path.Combine(_logFilePath, @"TraceLog.xml");
                        // An existing file over 2e8 bytes (200,000,000) is deleted before the
                        // listener opens it, so size is checked only at setup. If the delete
                        // fails, the error is logged and setup continues with the existing file.
                        if ((System.IO.File.Exists(log_file_name)) && (new System.IO.FileInfo(log_file_name).Length > 2e8))
                        {
                            try
                            {
                                System.IO.File.Delete(log_file_name);
                            }
                            catch (Exception e)
                            {
                                //in use by different process.
                                Logger.Default.Error(e);
                            }
                        }
                        // Must exist before CreateTraceSource runs, since each source adds this
                        // listener.
                        s_xmlListener = new XmlWriterTraceListener(log_file_name);

                        // Create a dummy that won't output anything
                        s_dummySource = this.CreateTraceSource("DUMMY");
                        // The dummy still gets s_level on its switch from CreateTraceSource, and
                        // that switch is what ShouldTrace reads.
                        s_dummySource.Listeners.Clear();

                        // Turn on auto flushing
                        Trace.AutoFlush = true;

                        // Create all the TraceSource instances
                        string[] categories = Enum.GetNames(typeof(TraceCategory));
                        // Enum.GetNames returns names ordered by value, and TraceCategory uses
                        // implicit values 0, 1, 2 and so on, so s_sources[i] belongs to the
                        // category whose value is i. Explicit or gapped values would break Get's
                        // indexing.
                        s_sources = new TraceSource[categories.Length];
                        for (int i = 0; i < categories.Length; ++i)
                        {
                            s_sources[i] = this.CreateTraceSource(categories[i]);
                        }

                        // Now we're done initializing
                        s_initialized = true;
                    }
                }
            }
            catch (Exception e)
            {
                // Reached when setup threw, with s_initialized still false so a later call
                // retries. Forcing Off makes Get return the dummy instead of indexing a null or
                // partly filled s_sources.
                lock (typeof(TraceLogger))
                {
                    if (!s_initialized)
                    {
                        // Until a later setup succeeds, Get hands back a dummy that drops events.
                        s_level = SourceLevels.Off;
                        // Built directly rather than through CreateTraceSource, which would add
                        // s_xmlListener, possibly null at this point.
                        if (s_dummySource == null)
                        {
                            s_dummySource = new TraceSource("DUMMY");
                            s_dummySource.Switch = new SourceSwitch("DUMMY");
                            s_dummySource.Switch.Level = SourceLevels.Off;
                            s_dummySource.Listeners.Clear();
                        }
                    }
                }
                // Logged after the lock is released; Logger.Default creates the log4net logger on
                // first use.
                Logger.Default.Error(e);
            }
          }
        }
        /// <summary>
        /// Gives each source a switch at the current s_level and only the shared XML listener,
        /// replacing the default listener a new TraceSource starts with.
        /// </summary>
        private TraceSource CreateTraceSource(string name)
        {
            TraceSource source = new TraceSource(name);
            source.Switch = new SourceSwitch(name);
            source.Switch.Level = s_level;
            source.Listeners.Clear();
            source.Listeners.Add(s_xmlListener);
            return source;
        }

        // Handy functions to avoid as much typing as possible
        public void TraceEvent(TraceEventType type, TraceCategory category, TraceEventId eventId)
        {
            // Traces the event with an empty message.
            this.TraceEvent(type, category, eventId, string.Empty);
        }
        public void TraceEvent(TraceEventType type, TraceCategory category, TraceEventId eventId, String message)
        {
            // Goes through the singleton, the same object as this. The level check comes first, so
            // Get is not reached when the event would be filtered; the event id is written as the
            // enum's integer value.
            if (TraceLogger.Instance.ShouldTrace(type))
            {
                TraceLogger.Instance.Get(category).TraceEvent(type, (int)eventId, message);
            }
        }
    }

    /// <summary>
    /// Values are implicit, so each id written to the trace is the member's position: RecalcBegin
    /// is 0, RecalcEnd 1, EnsureLoginBegin 2. Inserting or reordering members renumbers every later
    /// id. The group comments do not tie ids to a TraceCategory, since callers pass the category
    /// separately.
    /// </summary>
    public enum TraceEventId
    {
        // CalcCycle
        RecalcBegin,
        RecalcEnd,

        // ServerCall
        EnsureLoginBegin,
        EnsureLoginEnd,
        SendingSessionBegin,
        SendingSessionEnd,
        RefreshBegin,
        RefreshEnd,
        EnqueueSend,
        DequeueSend,
        CompressBegin,
        CompressEnd,
        GetRequestBegin,
        GetRequestEnd,
        GetResponseBegin,
        GetResponseEnd,
        WriteRequestBegin,
        WriteRequestEnd,
        HttpRequestCOMBeginSend,
        HttpRequestCOMEndSend,

        // ClipboardAccess
        PowerPointCopyClipboardAccess,
        PowerPointPasteGetClipboardAccess,
        PowerPointPasteSetClipboardAccess,
        PowerPointApplicablePasteClipboardAccess,
        PowerPointAddPictureClipboardAccess,
        PowerPointShapeLinkClipboardAccess,
        PowerPointChartLinkDestinationClipboardAccess,
        ExcelCopyClipboardAccess,
        ExcelChartLinkSourceCopyClipboardAccess,
        ExcelChartLinkSourceSaveMetafileClipboardAccess,
        ExcelRangeLinkSourceCopyClipboardAccess,
        ExcelRangeLinkSourceSaveMetafileClipboardAccess,
        ExcelRangeLinkSourceCopyFormattingClipboardAccess,
        ExcelFavoritesManagerClipboardAccess,
        WordPasteGetClipboardAccess,
        WordPasteSetClipboardAccess,
        WordBaseShapeLinkSourceSaveClipboardAccess,
        WordInlineShapeLinkSourceCopyClipboardAccess,
        WordTableLinkSourceCopyClipboardAccess,
        WordApplicablePasteClipboardAccess,
        WordRibbonPasteClipboardAccess,
        WordFavoritesManagerClipboardAccess,
        TextInfoStringClipboardAccess,
        TextInfoTextClipboardAccess,
        TextInfoCopyClipboardAccess,
        UpdateManagerGetClipboardAccess,
        UpdateManagerSetClipboardAccess,
        UpdateManagerClearClipboardAccess,
        NumberFormatGetMetafileClipboardAccess,
        NumberFormatCopyClipboardAccess,
        ExpandoContextClipboardAccess,
        OldIdLookupSearchKeyPresClipboardAccess,
        OldIdLookupTextBoxWndPrcClipboardAccess,
        GetCustomObjectFailClipboardAccess,
        SetCustomObjectFailClipboardAccess,
        ClearFailClipboardAccess,
        ContainsFormatFailClipboardAccess,
        PresCenterDataNotPresent,
        ClipboardHelperSaveMetaFileOpenClipboardFailed,
        ClipboardHelperGetMetaFileOpenClipboardFailed,
        ClipboardHelperSaveMetaFileFormatNoAvailable,
        ClipboardHelperGetMetaFileFormatNoAvailable,

        // Clipboard Viewer
        AddedClipboardListener,
        SetClipboardViewer,
        ReceivedClipboardMessage,
        ForwardedClipboardMessage,
        ChangedClipboardChain,
        RemovedSelfFromClipboardChain,
        RemovedClipboardListener,
        NotifiedClipboardChanged,
        AttemptedViewerDestruction,
        DisabledClipboardViewer,
        EnabledClipboardViewer,
        StoppedInfiniteRecursion,

        // Plugin Initialization Trace Events
        WindowActivated,
        WindowDeactivated,
        RefreshedMenus,
        UpdatedActiveClipboardHandles,
        AttemptedWriteClipboardHandlesToFile,
        AttemptedReadClipboardHandlesFromFile,
        AddActiveClipboardHandle,
        UpdateActiveClipboardHandle,
        RemoveActiveClipboardHandle,
        RepairedChain,
        ExcelLoad,
        ExcelOnConnection,
        ExcelOnStartupComplete,
        ExcelOnDisconnection,
        ExcelOnLoginSuccessful,
        ExcelLogin,
        ExcelLogout,
        ExcelInitializing,
        ExcelWritePeriodConstants,
        ExcelSetupToolbar,
        ExcelLoadMELMEFENWin32,
        ExcelIQNamesUpgrade,
        ExcelRegisterKeyBindings,
        PowerPointLoad,
        PowerPointOnConnection,
        PowerPointOnStartupComplete,
        PowerPointOnDisconnection,
        PowerPointLogin,
        PowerPointLogout,
        PowerPointLoadMELMEFENWin32,
        WordLoad,
        WordOnConnection,
        WordOnStartupComplete,
        WordOnDisconnection,
        WordLogin,
        WordLogout,
        WordLoadMELMEFENWin32,
        LoginSuccessful,
        Error,
        ExcelLinkSourceFormatClipboardAccess,

        // DynamicPasteMenu
        IsApplicableError,
        MenuItemIsApplicable,
        MenuItemNotApplicable,
        WindowSelectionChangedError,
        SourceTypesChangedError,

        // PresCenterLinking
        WebServiceInvokeBegin,
        WebServiceInvokeEnd,
        WebServiceAuthenticateBegin,
        WebServiceAuthenticateEnd,
        GetCurrentWebProxyBegin,
        GetCurrentWebProxyEnd,
        PresLinkBeginUpdate,
        PresLinkEndUpdate,
        PresLinkBeginValidate,
        PresLinkEndValidate,

        // ExcelAutomation
        ExcelAutomationBeginOpenWorkbook,
        ExcelAutomationEndOpenWorkbook,
        ExcelAutomationSetCalculationManual,
        ExcelAutomationWaitOnExcelPluginStartup,
        // PowerPointAutomation
        PowerPointAutomationBeginOpenPresentation,
        PowerPointAutomationEndOpenPresentation,

        // COM
        ComReleaseCount,
        ComReleaseException,
        ComWrapperCreate,
        ComWrapperRelease,
        WordOnSelectTextBox,

        OLE_Prompt, // Artificial Event to prompt the OLE router (Auto link) dialog box

        WordDocumentBeforeSave,

        ChartingSetWorksheetHiddenOnInitialize,

        RefDataNull,
        CheckActiveForm,
        PowerPointCopyPasteShapeProperties,

        // Used by the callers
        AutomatorInvoke,
        AutomatorReturn,
        ClipboardChainRepairAddHandle,
        ClipboardChainRepairNotNecessary,
        ClipboardChainRepairReadListFromFileSuccessful,
        ClipboardChainRepairRemoveHandle,
        ClipboardChainRepairUpdatedInMemoryDictionary,
        ClipboardChainRepairWriteListToFileSuccessful,
        ClipboardInfoLogging,
        ClipboardNotifierAddedClipboardListener,
        ClipboardNotifierClipboardChanged,
        ClipboardNotifierClipboardDisabled,
        ClipboardNotifierClipboardEnabled,
        ClipboardNotifierFormatListenerRemovedClipboardListener,
        ClipboardNotifierFormatListenerWmClipboardupdate,
        ClipboardNotifierInitializeSetClipboardViewer,
        ClipboardNotifierSetClipboardViewerHandledWmChangecbchain,
        ClipboardNotifierSetClipboardViewerRemovedFromClipboardChain,
        ClipboardNotifierSetClipboardViewerSendMessageWmDrawclipboard,
        ClipboardNotifierStopInfiniteRecursionWmDrawclipboard,
        ClipboardNotifierWmDestroy,
        EXCEPTION,
        ISAPPLICABLE,
        ISNOTAPPLICABLE,
        PasteCheck,
        SaveMetafileError,
        SaveMetafileOpenClipboardError,
        WordPasteOptionBaseCanPaste,
        WordPasteOptionBaseCannotPaste,
        WordPasteOptionBaseIsApplicable,
    }

    /// <summary>
    /// Each member's name becomes its TraceSource name and its value indexes s_sources, so the
    /// values must stay 0..n-1 without gaps.
    /// </summary>
    public enum TraceCategory
    {
        /// <summary>
        /// CalcCycle is 0, so Get(CalcCycle) returns s_sources[0].
        /// </summary>
        CalcCycle,
        ServerCall,
        ClipboardAccess,
        ClipboardViewer,
        PlugInitialization,
        General,
        DynamicPasteMenu,
        PresCenterLinking,
        ExcelAutomation,
        PowerPointAutomation,
        COM,
        Charting,

        // Used by the callers
        Automation,
        /// <summary>
        /// Numbering continues past Charting (11): Automation is 12 and BridgeManager 13.
        /// </summary>
        BridgeManager,
        ClipboardInfo,
        ClipboardOperations,
        ComAddIn,
        ComAutomator,
        CommonUI,
        Default,
        Excel,
        ExcelLinking,
        ExcelTrace,
        FileCache,
        KeyMaskingAndMacroEvents,
        Linking,
        MITEZA,
        MiscServices,
        OLAutomation,
        Office,
        OfficeCore,
        OfficeLinkingActivity,
        OfficeObjects,
        Other,
        Paste,
        PowerPointLinking,
        Presentation,
        RunTime,
        SPG,
        Service,
        SettingsUi,
        UI,
    }
}
