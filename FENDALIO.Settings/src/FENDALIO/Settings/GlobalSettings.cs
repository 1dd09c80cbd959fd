/*
 * Holds process-wide plugin switches as named operating-system events, so any process that opens
 * the same names sees the same on/off state. A single lazily built instance creates four handles,
 * and a signaled event means the switch is on. The Enable and Disable methods set or reset the
 * events, and the two bool properties read them with a zero-timeout wait that never blocks.
 */
using System;
using System.Threading;

namespace FENDALIO.Settings
{
    public class GlobalSettings
    {
        public static GlobalSettings Instance => Lazy.Value;

        /// <summary>
        /// Lazy&lt;T&gt; in its default mode runs the private constructor at most once, even when
        /// several threads read Instance at the same moment.
        /// </summary>
        private static readonly Lazy<GlobalSettings> Lazy = new Lazy<GlobalSettings>(() => new GlobalSettings());

        private readonly EventWaitHandle _eventHandlingEnabled;
        private readonly EventWaitHandle _startupEnabled;
        private readonly EventWaitHandle _startupEnabledFor2013Automation;
        private readonly EventWaitHandle _inExcelStartupCode;

        private GlobalSettings()
        {
            // Opening a named event that already exists returns that event and ignores the initial
            // state, so the true here only takes effect for whichever process creates it first.
            _startupEnabled = new EventWaitHandle(true, EventResetMode.ManualReset, "LanbeLio.GlobalSetting.StartupEnabled");
            // Auto-reset: each successful wait clears the event again, so one Set lets a single
            // waiter through.
            _startupEnabledFor2013Automation = new EventWaitHandle(false, EventResetMode.AutoReset, "LanbeLio.ExcelPlugIn.EnabledForAutomationMode");
            _eventHandlingEnabled = new EventWaitHandle(true, EventResetMode.ManualReset, "LanbeLio.GlobalSetting.EventHandlingEnabled");
            _inExcelStartupCode = new EventWaitHandle(false, EventResetMode.ManualReset, "LanbeLio.GlobalSetting.EventInExcelStartupCode");
        }

        /// <summary>
        /// A zero-timeout WaitOne only reports whether the event is signaled, and on a manual-reset
        /// event that read leaves the state as it was.
        /// </summary>
        public bool EventHandlingEnabled => _eventHandlingEnabled.WaitOne(millisecondsTimeout: 0);

        public bool InExcelStartupCode => _inExcelStartupCode.WaitOne(millisecondsTimeout: 0);

        public void DisablePlugin()
        {
            DisablePluginStartup();
            DisableEventHandling();
        }

        public void EnablePlugin()
        {
            EnableEventHandling();
            EnablePluginStartup();
        }

        public void DisablePluginStartup()
        {
            _startupEnabled.Reset();
        }

        public void EnablePluginStartup()
        {
            _startupEnabled.Set();
        }

        public void EnablePluginStartupFor2013Automation()
        {
            _startupEnabledFor2013Automation.Set();
        }

        public void DisableEventHandling()
        {
            _eventHandlingEnabled.Reset();
        }

        public void EnableEventHandling()
        {
            _eventHandlingEnabled.Set();
        }

        public void EnableInExcelStartupCode()
        {
            _inExcelStartupCode.Set();
        }

        public void DisableInExcelStartupCode()
        {
            _inExcelStartupCode.Reset();
        }

        public void Dispose()
        {
            if (_startupEnabled != null)
            {
                _startupEnabled.Close();
                _startupEnabled.Dispose();
            }

            if (_eventHandlingEnabled != null)
            {
                _eventHandlingEnabled.Close();
                _eventHandlingEnabled.Dispose();
            }

            if (_inExcelStartupCode != null)
            {
                _inExcelStartupCode.Close();
                _inExcelStartupCode.Dispose();
            }
        }
    }
}
