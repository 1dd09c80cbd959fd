/*
 * Updates a group of links that share one workbook and one selected scenario. Before the base
 * update runs, it opens a clone of the workbook and applies that scenario; afterwards it can undo
 * the scenario and bring back the user's selection. PreExecuteTasks fills the workbook,
 * application and selection fields, and PostExecuteTasks reads them and then disposes them, so the
 * two must run in that order on one instance. Applying and reverting the scenario each run with
 * event handling switched on only for as long as they take.
 */
using System;
using FENDALIO.Linking;
using FENDALIO.Linking.Interfaces;
using FENDALIO.Linking.NamedRange;
using FENDALIO.Logging;
using FENDALIO.Settings;
using FENDALIO.SystemConfiguration;
using FENDALIO.ExcelUndo;
using FENDALIO.ExcelWrappers;
using FENDALIO.Notification.ToastNotification;
using MITEZA.Automators;
using MITEZA.Localization;
using MITEZA.Scenarios;
using MITEZA.ScenariosApi;
using Range = FENDALIO.ExcelWrappers.Range;
using FENDALIO.Interfaces;

namespace FENDALIO.ExcelLinking
{
    public class SameScenarioUpdateInvoker: UpdateInvoker
    {
        #region Data

        private readonly bool _storeActiveScenario;
        private readonly bool _restoreActiveScenario;
        /// <summary>
        /// Set only when SelectLastUsedRange changed the selection, so the original selection is
        /// selected again only in that case.
        /// </summary>
        private bool _restoreUserSelection;
        private readonly string _fullFileName;
        private readonly string _selectedScenario;
        private Workbook _workbook;
        private Application _application;
        private Selection _origSelection;
        private UndoStepAggregate _undoStep;

        #endregion Data

        #region Constructors

        public SameScenarioUpdateInvoker(ISameScenarioLinkCollection linksToUpdate, bool storeActiveScenario, bool restoreActiveScenario) : 
            base(linksToUpdate)
        {
            // The effective file name is the one passed to GetOrOpenFile in both PreExecuteTasks
            // and PostExecuteTasks.
            _fullFileName = PresentationUtils.GetEffectiveFullFilename(linksToUpdate.FullFileName);
            _selectedScenario = linksToUpdate.SelectedScenario;
            _storeActiveScenario = storeActiveScenario;
            _restoreActiveScenario = restoreActiveScenario;
        }
        #endregion Constructors

        #region Methods

        protected override void PreExecuteTasks()
        {
            base.PreExecuteTasks();
            
            //start with a clone of the workbook returned by Excel
            Workbook wb = BackGroundExcelComAutomator.GetFromContext().GetOrOpenFile(_fullFileName, false).Clone();

            Initialize(wb);

            // The named range cache is built from the workbook before the scenario is applied to
            // it.
            NamedRangeCache.Instance.BuildCache(wb);

            SelectLastUsedRange();

            try
            {
                // Event handling is turned back off in the finally block even if ApplyScenario
                // throws.
                GlobalSettings.Instance.EnableEventHandling();

                ApplyScenario();
            }
            finally
            {
                GlobalSettings.Instance.DisableEventHandling();
            }

        }

        protected override void PostExecuteTasks()
        {
            try
            {
                base.PostExecuteTasks();
                try
                {
                    // Time stamps are refreshed after the base update and before the scenario is
                    // reverted.
                    NamedRangeTimeStampCache.Instance.UpdateTimeStamps(BackGroundExcelComAutomator.GetFromContext().GetOrOpenFile(_fullFileName, false));
                    GlobalSettings.Instance.EnableEventHandling();
                    RestoreWorkbookOriginalState();
                }
                finally
                {
                    GlobalSettings.Instance.DisableEventHandling();
                }
            }
            finally
            {
                // Cleanup runs even if the base step or the restore throws, so the wrappers are
                // released in every case.
                Cleanup();
            }
        }

        private void Initialize(Workbook wb)
        {
            _application = wb.Application;
            _origSelection = _application.Selection;
            _workbook = wb;
        }

        private void ApplyScenario()
        {
            // Managers are pooled by workbook full name. A new one is given its own clone rather
            // than _workbook, which Cleanup disposes.
            ScenarioManager sm = ScenarioManagerPool.Instance.GetScenarioManager(_workbook.FullName);
            if (sm == null)
            {
                sm = new ScenarioManager(_application, _workbook.Clone());
                ScenarioManagerPool.Instance.AddScenarioManagerToPool(sm);
            }
            sm.InitializeScenarioManagerForLinking(_workbook);
            // For a missing scenario only a toast is shown. _undoStep then stays null, and
            // RevertAppliedScenario returns without doing anything.
            if (sm.DoesScenarioExist(_selectedScenario))
            {
                var sd = sm.scenarioList.ScenarioDataList[_selectedScenario];
                _undoStep = sd.Apply(_application, _workbook);
            }
            else
            {
                ToastNotificationManager.Instance.Show(ResourceStrings.ScenarioDoesNotExistInfo);
            }
        }

        private void RevertAppliedScenario(Workbook workbook)
        {
            if (_undoStep == null)
            {
                return;
            }
            workbook.Activate();
            _undoStep.Execute(_application);
        }

        private void SelectLastUsedRange()
        {
            // If the user already had a range selected, nothing changes. Otherwise the active cell
            // is selected, or the active sheet's last used cell when there is no active cell, and
            // the flag is set so the original selection is restored later.
            if (_origSelection != null && _origSelection.IsXlRange())
            {
                return;
            }
            using (Range firstRange = _application.HasActiveCell() 
                                          ? _application.GetActiveCell() 
                                          : _workbook.ActiveSheet.LastUsedCell)
            {
                firstRange.Select();
            }
            _restoreUserSelection = true;
        }

        private void RestoreWorkbookOriginalState()
        {
            // UpdateSorter passes true here, so the scenario it applied is undone after the
            // update.
            if (_restoreActiveScenario)
            {
                RevertAppliedScenario(_workbook);
            }
            if (_restoreUserSelection && _origSelection != null)
            {
                _origSelection.Select();
            }
        }

        private void Cleanup()
        {
            // Each wrapper is disposed and then set to null, so calling Cleanup again does
            // nothing.
            if (_origSelection != null)
            {
                _origSelection.Dispose();
                _origSelection = null;
            }
            if (_workbook != null)
            {
                _workbook.Dispose();
                _workbook = null;
            }
            if (_application != null)
            {
                _application.Dispose();
                _application = null;

            }
        }
        #endregion Methods
    }
}
