using System;
using System.Threading;

namespace FENDALIO.SystemConfiguration
{
    /// <summary>
    /// This class reads the global settings from memory (not from config files)
    /// </summary>
    public class GlobalSettings
    {
        #region Static Properties

        public static GlobalSettings Instance
        {
            get
            {
                return Lazy.Value;
            }
        }

        #endregion

        /// <summary>
        /// Lazy gives one instance per process, created on first use in a thread-safe way.
        /// </summary>
        private static readonly Lazy<GlobalSettings> Lazy = new Lazy<GlobalSettings>(() => new GlobalSettings());

        private readonly EventWaitHandle _eventHandlingEnabled;

        /// <summary>
        /// Indicates if the plugin has startup time enabled (e.g, the plugin that loads when Excel loads
        /// for the very first time).
        /// </summary>
        private readonly EventWaitHandle _startupEnabled;

        /// <summary>
        /// Indicates if the plugin startup is enabled for the new Excel automation mode supported since 2013. This requires the
        /// excel plugin to load at startup (similar to the _startupEnabled above).
        /// </summary>
        private readonly EventWaitHandle _startupEnabledFor2013Automation;

        /// <summary>
        /// This indicates that the current execution context (e.g. thread) is inside excel.exe's startup code; such as
        /// the Internal_Thread::Init or Internal_Thread::ClrTaskInit method. These methods manage the very initial setup of
        /// the thread in Excel.
        /// </summary>
        private readonly EventWaitHandle _inExcelStartupCode;

        #region Lifecycle

        private GlobalSettings()
        {
            // Named events are shared by every process on the session, so a flag set by one Excel
            // process is seen by all; the initial state applies only if this call creates the
            // event.
            this._startupEnabled = new EventWaitHandle(true, EventResetMode.ManualReset, "LanbeLio.GlobalSetting.StartupEnabled");
            // AutoReset means a single successful wait consumes the signal, unlike the other
            // flags.
            this._startupEnabledFor2013Automation = new EventWaitHandle(false, EventResetMode.AutoReset, "LanbeLio.ExcelPlugIn.EnabledForAutomationMode");
            this._eventHandlingEnabled = new EventWaitHandle(true, EventResetMode.ManualReset, "LanbeLio.GlobalSetting.EventHandlingEnabled");
            this._inExcelStartupCode = new EventWaitHandle(false, EventResetMode.ManualReset, "LanbeLio.GlobalSetting.EventInExcelStartupCode");
        }

        #endregion

        #region Public

        public bool EventHandlingEnabled
        {
            get
            {
                // A zero timeout makes the wait a non-blocking check of whether the event is
                // signaled.
                return this._eventHandlingEnabled.WaitOne(0);
            }
        }

        public bool InExcelStartupCode
        {
            get
            {
                return this._inExcelStartupCode.WaitOne(0);
            }
        }

        /// <summary>
        /// Startup is turned off before event handling, and EnablePlugin turns them on in the
        /// reverse order.
        /// </summary>
        public void DisablePlugin()
        {
            this.DisablePluginStartup();

            this.DisableEventHandling();
        }

        public void EnablePlugin()
        {
            this.EnableEventHandling();

            this.EnablePluginStartup();
        }

        public void DisablePluginStartup()
        {
            this._startupEnabled.Reset();
        }

        public void EnablePluginStartup()
        {
            this._startupEnabled.Set();
        }

        public void EnablePluginStartupFor2013Automation()
        {
            this._startupEnabledFor2013Automation.Set();
        }

        public void DisableEventHandling()
        {
            this._eventHandlingEnabled.Reset();
        }

        public void EnableEventHandling()
        {
            this._eventHandlingEnabled.Set();
        }

        public void EnableInExcelStartupCode()
        {
            this._inExcelStartupCode.Set();
        }

        public void DisableInExcelStartupCode()
        {
            this._inExcelStartupCode.Reset();
        }

        #endregion

        #region Implement IDisposable

        /// <summary>
        /// _startupEnabledFor2013Automation is not released here.
        /// </summary>
        public void Dispose()
        {
            if (this._startupEnabled != null)
            {
                this._startupEnabled.Close();
                this._startupEnabled.Dispose();
            }

            if (this._eventHandlingEnabled != null)
            {
                this._eventHandlingEnabled.Close();
                this._eventHandlingEnabled.Dispose();
            }

            if (this._inExcelStartupCode != null)
            {
                this._inExcelStartupCode.Close();
                this._inExcelStartupCode.Dispose();
            }
        }

        #endregion
    }
}
