/*
 * Checks that the Excel, Office Tools, PowerPoint, Word and Empower add-in flags are enabled where
 * they can be configured, and offers to re-enable them. Test refreshes a shared ConfigTabViewModel
 * and fails when any configurable add-in is unchecked. Fix works on that same view model without
 * refreshing it, so it relies on an earlier Test call. Fix asks the user through message boxes
 * before checking any add-in, then applies the changes. A nested logger records the checked flags
 * when Fix starts and, on disposal, writes to the diagnostics log how each add-in ended up.
 */
using System;
using System.Linq;
using MITEZA.PluginManager.ViewModel;
using MITEZA.Localization;
using MITEZA.Notification;
using System.Windows.Forms;
using MITEZA.PluginManager.Model;
using FENDALIO.SystemConfiguration;
using FENDALIO.Logging;

/*
 * The main purpose of this test is to determine whether the addins are no longer found in the addin list
 * and if so re-enable them. Unfortunately this is very difficult to determine so we also test to see if any of the
 * addins are disabled and reenable those as well.
 */ 
namespace MITEZA.PluginManager.Model
{
    class PluginEnablednessTest : HealthTest
    {
        /// <summary>
        /// Created once in the constructor and shared by Test and Fix. It is not refreshed at
        /// construction, so Fix reads whatever state the last RefreshConfigurationState call left.
        /// </summary>
        private ConfigTabViewModel _configVm;

        public PluginEnablednessTest()
        {
            this.Name = "S&P LanbeLio Pro Enabledness Test";
            this.Fixable = HealthTestFixable.FIXABLE;
            this.ErrorMessage = "Some S&P Cap IQ Pro addin components are disabled";
            _configVm = new ConfigTabViewModel();
        }

        public override bool Test(bool disableErrorMessages = false)
        {
            try
            {
                // Reloads the add-in flags so each Test call reflects the current configuration
                // rather than flags an earlier Fix set.
                _configVm.RefreshConfigurationState();
                // Fails if Excel is configurable but unchecked, if Office Tools is configurable
                // and any of PowerPoint, Word or Office Tools is unchecked, or if Empower is
                // installed but unchecked. For example, Office Tools configurable with only Word
                // unchecked returns false.
                if ((_configVm.CanObleViaBeConfigured && !_configVm.ExcelAddinChecked) || (_configVm.CanOfficeToolsBeConfigured && ((!_configVm.PPTAddinChecked || !_configVm.WordAddinChecked || !_configVm.OfficeToolsAddinChecked)) || (_configVm.IsEmpowerInstalled && !_configVm.EmpowerAddinChecked)))
                {
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                Logger.Default.Error(ex.ToString());
                LoggingViewModel.Instance.UpdateLogFile("Test could not be completed, see error log for more details", LoggingViewModel.LogFileType.DIAGNOSTICS);
                TestNotCompleted = true;
                // An exception returns true (a pass) with TestNotCompleted set, unlike the false
                // result for unchecked add-ins.
                return true;
            }
        }


        /// <summary>
        /// Checks only the flags the user agrees to at each prompt, then pushes the view model to
        /// the add-ins and returns that result. Declining both prompts still calls
        /// ApplyConfigChangesToAddins with the flags unchanged.
        /// </summary>
        public override bool Fix()
        {

            /* Check to see if they want to log which addins are left checked to help debug*/
            using (new UncheckedFixesLogger(_configVm))
            {
                // Short-circuiting means the prompt appears only when Excel is configurable and
                // unchecked. Only Yes acts; No and Cancel both leave the flags alone.
                if (_configVm.CanObleViaBeConfigured && !_configVm.ExcelAddinChecked && MessageBox.Show(ResourceStrings.PluginManager_ReactivateObleViaConfirmation,
                                                                                                                            ResourceStrings.PluginManager_ReactivateObleViaConfirmationShort,
                                                                                                                            MessageBoxButtons.YesNoCancel,
                                                                                                                            MessageBoxIcon.Question, 
                                                                                                                            MessageBoxDefaultButton.Button1,
                                                                                                                            MessageBoxOptions.DefaultDesktopOnly) == DialogResult.Yes)
                {
                    // Must be read before the Excel setter runs, or the value put back would be
                    // the cleared one.
                    bool OTAlreadyChecked = _configVm.OfficeToolsAddinChecked;
                    _configVm.ExcelAddinChecked = true;
                    _configVm.OfficeToolsAddinChecked = OTAlreadyChecked; // need to reset this because it's set to false when we check ObleVia
                }

                /*
                * NOTE: In this setting we don't want to disable Office tools if ObleVia gets disabled
                * because it disables features that are not tied to ObleVia.
                */
                if (_configVm.CanOfficeToolsBeConfigured && (!_configVm.OfficeToolsAddinChecked || !_configVm.PPTAddinChecked || !_configVm.WordAddinChecked) || ((_configVm.IsOfficeToolsInstalledAndNotDisabled) && (_configVm.IsEmpowerInstalled && !_configVm.EmpowerAddinChecked)))
                {
                    if (MessageBox.Show(ResourceStrings.PluginManager_ReactivateOfficeToolsConfirmation,
                                                                            ResourceStrings.PluginManager_ReactivateOfficeToolsConfirmationShort, 
                                                                            MessageBoxButtons.YesNoCancel, 
                                                                            MessageBoxIcon.Question, 
                                                                            MessageBoxDefaultButton.Button1, 
                                                                            MessageBoxOptions.DefaultDesktopOnly) == DialogResult.Yes)
                    {
                        _configVm.OfficeToolsAddinChecked = true;
                        _configVm.PPTAddinChecked = true;
                        _configVm.WordAddinChecked = true;
                        // Yes checks all four flags together, including Empower even when only an
                        // Office Tools flag was off.
                        _configVm.EmpowerAddinChecked = true;
                    }
                }

                // The using block disposes the logger after this call returns, so the log
                // describes the flags as they stand after applying.
                return _configVm.ApplyConfigChangesToAddins();
            }

        }
        /* Simple convenience class to log any items unreenabled*/
        private class UncheckedFixesLogger : IDisposable
        {
            /// <summary>
            /// Starting value of each flag, compared with the live view model in Dispose.
            /// </summary>
            private bool _initialPPT;
            private bool _initialWord;
            private bool _initialOfficeTools;
            private bool _initialObleVia;
            private bool _initialEmpower;
            private ConfigTabViewModel _configVm; 

            /// <summary>
            /// Must be constructed before Fix changes any flag, since the starting values are
            /// captured here.
            /// </summary>
            public UncheckedFixesLogger(ConfigTabViewModel configTabViewModel)
            {
                _configVm = configTabViewModel;
                //Record initial disposition of the addins
                this._initialObleVia = _configVm.ExcelAddinChecked;
                this._initialWord = _configVm.WordAddinChecked;
                this._initialPPT = _configVm.PPTAddinChecked;
                this._initialOfficeTools = _configVm.OfficeToolsAddinChecked;
                this._initialEmpower = _configVm.EmpowerAddinChecked;
            }

            public void Dispose()
            {
                var logObleViaFile = "S&P Cap IQ Pro AddIn was left checked";
                var logWordFile = "Word AddIn was left checked";
                var logPPTFile = "PowerPoint AddIn was left checked";
                var logOfficeToolsFile = "Office Tools was left checked";
                var logEmpowerFile = "Content Library was left checked";

                // Each message defaults to "left checked" and is not re-read for add-ins that
                // started checked. Only add-ins that started unchecked are re-read, to report
                // whether Fix checked them.
                if (!_initialOfficeTools)
                {
                    logOfficeToolsFile = _configVm.OfficeToolsAddinChecked ? "Office Tools AddIn was changed from unchecked to checked" : "Office Tools was left unchecked";
                }
                if (!_initialPPT)
                {
                    logPPTFile = _configVm.PPTAddinChecked ? "PowerPoint AddIn was changed from unchecked to checked" : "PowerPoint AddIn was left unchecked";
                }
                if (!_initialWord)
                {
                    logWordFile = _configVm.WordAddinChecked ? "Word AddIn was changed from unchecked to checked" : "Word AddIn was left unchecked";
                }
                if (!_initialObleVia)
                {
                    logObleViaFile = _configVm.ExcelAddinChecked ? "S&P LanbeLio Pro AddIn was changed from unchecked to checked" : "S&P Cap IQ Pro AddIn was left unchecked";
                }
                if (!_initialEmpower)
                {
                    logEmpowerFile = _configVm.EmpowerAddinChecked ? "Content Library was changed from unchecked to checked" : "Content Library was left unchecked";
                }
                // Writes one diagnostics line per add-in in a fixed order: Word, Excel,
                // PowerPoint, Office Tools, Empower.
                LoggingViewModel.Instance.UpdateLogFile(logWordFile, LoggingViewModel.LogFileType.DIAGNOSTICS);
                LoggingViewModel.Instance.UpdateLogFile(logObleViaFile, LoggingViewModel.LogFileType.DIAGNOSTICS);
                LoggingViewModel.Instance.UpdateLogFile(logPPTFile, LoggingViewModel.LogFileType.DIAGNOSTICS);
                LoggingViewModel.Instance.UpdateLogFile(logOfficeToolsFile, LoggingViewModel.LogFileType.DIAGNOSTICS);
                LoggingViewModel.Instance.UpdateLogFile(logEmpowerFile, LoggingViewModel.LogFileType.DIAGNOSTICS);

            }
        }//class        

    }
}
