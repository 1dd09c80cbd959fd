/*
 * Opens the Scenario Manager window for the active workbook. PreAutomationTasks repeats the
 * workbook state checks used when a scenario is applied: an active workbook, copyable, not final,
 * no protected structure, and an unprotected active sheet. Unlike that action, it runs no scenario
 * validation. AutomationTask reads the workbook's full path and shows a not-supported message for
 * cloud paths. Otherwise it builds the manager view from the adapter factory singleton.
 */
using FENDALIO.Exceptions;
using FENDALIO.Notification;
using FENDALIO.OfficeAutomation;
using FENDALIO.ExcelWrappers;
using MITEZA.Localization;
using MITEZA.ScenariosUi;
using MITEZA.OfficeUi;
using MITEZA.Scenarios;
using MITEZA.Utilities;

namespace MITEZA.ScenariosApi
{
    /// <summary>
    /// The class for Launching MITEZA Scenario Manager
    /// </summary>
    public class OpenScenarioManagerAutomationAction : OfficeAutomationAction
    {
        #region Private Var

        /// <summary>
        /// Supplied by the caller; it is used to reach the active workbook in both the checks and
        /// the launch step.
        /// </summary>
        Application _application;

        #endregion Private Var

        #region Constructors

        /// <summary>
        /// Helps to Launch Scenario Manager
        /// </summary>
        /// <param name="app">Represents FENDALIO Excel Application.</param>
        public OpenScenarioManagerAutomationAction(Application app)
            : base("LaunchScenarioManager",
             "PRODUCTIVITY")
        {
            _application = app;
        }

        #endregion Constructors

        #region Helper Methods

        protected override void PreAutomationTasks()
        {
            base.PreAutomationTasks();

            if (!_application.HasActiveWorkbook())
            {
                throw new ActiveWorkbookDoesNotExistException();
            }

            using (Workbook activeWorkbook = _application.GetActiveWorkbook(false))
            {
            // Not copyable is treated as a cancel, not as an error.
            if (!DatasheetHelper.IsWorkbookCopyable(activeWorkbook, true))
            {
                throw new AutomationActionCanceledException();
            }

            if (activeWorkbook.Final)
            {
                throw new ExcelMarkedAsFinalStateException();
            }

            if (activeWorkbook.IsStructureProtected)
            {
                throw new ProtectedWorkbookException();
            }

            // When no active worksheet exists the sheet protection check is skipped.
            Worksheet activeWorksheet;
            // May work with workbooks that don't have an active worksheet, but that is a non-supported scenario
            if (activeWorkbook.TryGetActiveWorksheet(out activeWorksheet))
            {
                using(activeWorksheet)
                {
                    if (activeWorksheet.IsProtected)
                    {
                        throw new ProtectedWorksheetException();
                    }
                }
            }
       }
            
        }

        protected override void AutomationTask()
        {
            string wbPath = null;
            // The resource string is read up front, but it is used only on the cloud path branch.
            string notSupported = ResourceStrings.ScenarioManager_NotSupported;

            using (Workbook activeWorkBook = _application.GetActiveWorkbook(false))
            {
                // The path is copied out so the workbook wrapper is released before the check and
                // before the form is shown.
                wbPath = activeWorkBook.FullName;
            }
            // Cloud-hosted workbooks get a message box instead of the manager, and the action then
            // completes normally.
            if (CloudFileHelper.IsCloudPath(wbPath))
            { 
                OfficeMessageBox.Instance.Show(notSupported);
            }
            else
            {
                LaunchScenarioManager(); 
            }
        }

        private void LaunchScenarioManager()
        {
                // The view receives the factory singleton, which needs Initialize to have been
                // called for CreateAdapter to succeed.
                var scenarioManagerView = new ScenarioManagerView(ScenarioAdapterFactory.Instance);
                scenarioManagerView.ShowOfficeForm(null, false);
        }
        #endregion Helper Methods

        /// <summary>
        /// Clean up resources
        /// </summary>
        public override void CleanUp()
        {
            base.CleanUp();
        }
    }
}
