/*
 * Runs a fixed sequence of health checks for Office and the plug-in environment, showing progress
 * in a ProgressWindowViewModel window and writing each result to the diagnostics log through
 * LoggingViewModel.Instance. RunDiagnostics will not start while Office applications are running
 * or when the product install check fails; otherwise it starts a new diagnostics log, builds the
 * test list and runs each test in order. For a failed test it offers a repair when the test's
 * Fixable value and the user's admin rights allow it, and reports the outcome both on screen and
 * in the log through UpdateProgressStatusandWriteTologFile. The window's buttons are enabled only
 * after all tests and the registry report have finished.
 */
using MITEZA.PluginManager.Model;
using MITEZA.Localization;
using System;
using System.Collections.Generic;
using System.Windows.Forms;


namespace MITEZA.PluginManager.ViewModel
{
    internal class DiagnosticsTabViewModel
    {
        #region Private Fields

        /// <summary>
        /// Counts the tests started in the current run; it and _totalTests are reset at the start
        /// of each run.
        /// </summary>
        private int _current;
        private int _totalTests;
        // list of tests to be performed
        private List<HealthTest> _diagnosticsTests = new List<HealthTest>();

        ProgressWindowViewModel progressWindowViewModel;
        /// <summary>
        /// Passed to every Test call; it becomes true at the test named "Disabled Items Test" and
        /// is never reset, so that test, every test after it, and every test in later runs on this
        /// instance receive true.
        /// </summary>
        bool updateLogInformation = false;
        //Reporting Data Instance
        ReportingDataViewModel reportingDataViewModel = new ReportingDataViewModel();
        #endregion
        #region Public Methods

        /// <summary>
        /// Method to run diagnostics test to check Office, ObleVia and User system's health
        /// </summary>
        public void RunDiagnostics()
        {
            //If User has some Office Applications running
            if (RunningOfficeApplicationsViewModel.CheckForRunningProcess())
            {
                MessageBox.Show(ResourceStrings.PluginManager_CloseOfficeAppPrompt, "Northwind Analytics",
                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // Returns before any log is written or window is created, so an earlier
                // diagnostics log stays as it was.
                return;

            }

            //if ObleVia is uninstalled then no need to run further
            if (!PluginUtilities.CheckIfInstalled("S&P LanbeLio Pro Office"))
            {
                MessageBox.Show("Please install Northwind Analytics Office to run diagnostics.", "Northwind Analytics", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // The list is rebuilt on each run so tests from an earlier call are not run twice.
            _diagnosticsTests.Clear();
            
            // Must come before any test output: it sets the diagnostics path, which starts empty
            // so UpdateLogFile skips writing, and its first write overwrites the old log before
            // the system information block is appended.
            LoggingViewModel.Instance.InitializeLoggingViewModel();

            // Constructing this shows the progress window with its Close and View Log buttons
            // disabled.
            progressWindowViewModel = new ProgressWindowViewModel();

            bool hasAdminRights = InfoManager.Default.RunningUserHasAdminRights;

            _diagnosticsTests.Add(new SupportedWindowsVersionTest());
            _diagnosticsTests.Add(new SupportedDotNetVersionTest());
            _diagnosticsTests.Add(new SupportedOfficeVersionTest());
            _diagnosticsTests.Add(new SupportedBrowserTest());
            _diagnosticsTests.Add(new DisabledItemsTest());
            // Without admin rights the type-library test is left out and only a log line records
            // the skip, so seven tests run instead of eight.
            if (hasAdminRights)
            {
                _diagnosticsTests.Add(new OfficeTypeLibTest());
            }
            else
            {
                LoggingViewModel.Instance.UpdateLogFile("(Non admin user) No sufficient permissions to run Office TypeLib Test, skipping it \n", LoggingViewModel.LogFileType.DIAGNOSTICS, true);
            }
            _diagnosticsTests.Add(new ValvaLorNetworkTest());
            _diagnosticsTests.Add(new PluginEnablednessTest());
            LoggingViewModel.Instance.UpdateLogFile("Plug-in Manager Diagnostics Test Results: " + DateTime.Now.ToString(), LoggingViewModel.LogFileType.DIAGNOSTICS, true);
            LoggingViewModel.Instance.UpdateLogFile("========================================", LoggingViewModel.LogFileType.DIAGNOSTICS, true);
            _current = 0;
            _totalTests = _diagnosticsTests.Count;
            foreach (HealthTest test in _diagnosticsTests)
            {
                progressWindowViewModel.UpdateProgressTitleMessage("Test Name: " + test.Name);
                LoggingViewModel.Instance.UpdateLogFile(test.Name, LoggingViewModel.LogFileType.DIAGNOSTICS, true);
                LoggingViewModel.Instance.UpdateLogFile("========================================", LoggingViewModel.LogFileType.DIAGNOSTICS, true);
                if (test.Name == "Disabled Items Test")
                {
                    updateLogInformation = true;                    
                }
                _current++;
                bool testResult = test.Test(updateLogInformation); //Here we are updating the logfile for Disabled Addin Test
                // A test that reports it did not complete gets no status message and no repair
                // prompt, only its name and separator lines in the log.
                if (!test.TestNotCompleted)
                {
                    if (!testResult)
                    {
                        // Worked case: a FIXABLE_BY_ADMIN test failing for a non-admin user skips
                        // the prompt and falls to the next branch, which logs that admin rights
                        // are needed.
                        if (test.Fixable == HealthTestFixable.FIXABLE || (test.Fixable == HealthTestFixable.FIXABLE_BY_ADMIN && hasAdminRights))
                        {
                            // Only Yes calls Fix; No and Cancel are both logged as the user
                            // declining, and the loop goes on to the next test either way.
                            if (System.Windows.Forms.MessageBox.Show($"The {test.Name} failed. Would you like to fix the problem?", "Northwind Analytics",
                                MessageBoxButtons.YesNoCancel, MessageBoxIcon.Error) == System.Windows.Forms.DialogResult.Yes)
                            {
                                if (test.Fix())
                                {
                                    UpdateProgressStatusandWriteTologFile("Problem successfully fixed.\n");
                                }
                                else
                                {
                                    UpdateProgressStatusandWriteTologFile("Problem could not be fixed.\n");
                                }
                            }
                            else
                            {
                                UpdateProgressStatusandWriteTologFile("Problem found but user opted not to fix.\n");
                            }
                        }
                        else if (test.Fixable == HealthTestFixable.FIXABLE_BY_ADMIN && !hasAdminRights)
                        {
                            UpdateProgressStatusandWriteTologFile("Problem found but admin rights are required to fix.\n");
                        }
                        else if (test.Fixable == HealthTestFixable.NOT_FIXABLE)
                        {
                            UpdateProgressStatusandWriteTologFile("Problem found and Plug-in Manager cannot fix it.\n");

                            //this is for the DotNet Version test which has a common fixable 
                            if (!string.IsNullOrEmpty(test.ErrorMessage))
                            {
                                // Written after the generic line, so the on-screen status ends up
                                // showing this message.
                                UpdateProgressStatusandWriteTologFile(test.ErrorMessage);
                            }
                        }
                    }
                    else
                    {
                        UpdateProgressStatusandWriteTologFile("Test Completed Successfully\n");
                    }
                }
            }
            // Appends the formula-refresh registry details to the diagnostics log after all tests,
            // before the window buttons are enabled.
            reportingDataViewModel.GetFormulaRefreshRelatedRegistryKeysDetails(LoggingViewModel.LogFileType.DIAGNOSTICS);
            //IMPORTANT - updating the screen when process completed
            progressWindowViewModel.ProgressCompleted();
        }
       
        #endregion

        /// <summary>
        /// Updates the progressbar written messages and writes same information in logfile thereby keeping both progressbar and logfile in sync
        /// </summary>
        /// <param name="message">Information that has to be written into logfile</param>

        private void UpdateProgressStatusandWriteTologFile(string message)
        {
            // The window ignores blank or whitespace-only messages, while the log still writes
            // them as a line; the log call appends because UpdateLogFile's append flag defaults to
            // true.
            progressWindowViewModel.UpdateProgressStatusMessage(message);
            //Method to log the information into the logfile
            LoggingViewModel.Instance.UpdateLogFile(message, LoggingViewModel.LogFileType.DIAGNOSTICS);
        }

    }
}
