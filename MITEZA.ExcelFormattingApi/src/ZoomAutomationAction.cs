using System;
using FENDALIO.ExcelUndo;
using FENDALIO.ExcelWrappers;
using FENDALIO.Exceptions;
using FENDALIO.OfficeAutomation;
using FENDALIO.Settings;
using FENDALIO.Utilities.Helper;
using MITEZA.ExcelAutomation;
using MITEZA.Localization;
using MITEZA.ExcelUndoCustom;
using MITEZA.ExcelUndoCustom.UndoObjects;

namespace MITEZA.ExcelFormattingApi
{
    /// <summary>
    /// Base for zoom in and zoom out: steps the active window's zoom by a configured amount and
    /// keeps it within 10 to 400.
    /// </summary>
    public class ZoomAutomationAction : ExcelAutomationAction
    {
        #region Protected Fields
        protected Application _excelApplication;
        protected bool _shouldIncreaseZoom;
        protected string _undoText;
        protected Window _window;
        protected UndoStep _undoStep;
        protected double _oldZoomPercentage;
        protected double _newZoomPercentage;

        #endregion Protected Fields

        #region Protected Constructors
        protected ZoomAutomationAction(ExcelAutomationContext excelContext, string activityType, string category, bool shouldIncreaseZoom, string undoText) : base(excelContext, activityType, category)
        {
            _excelApplication = excelContext.ExcelApplication;
            _shouldIncreaseZoom = shouldIncreaseZoom;
            _undoText = undoText;
        }

        #endregion Protected Constructors

        #region Protected Methods

        protected override void PreAutomationTasks()
        {
            base.PreAutomationTasks();

            // Keep undo code out of every action level method.
            if (!_excelApplication.HasActiveWorkbook())
            {
                throw new NoActiveWorkbookException();
            }

            // The no-undo warning is only shown when multiple undo is not supported.
            if (!_MultipleUndoSupported && !_automationContext.PromptManager.WarnAboutNoUndo())
            {
                throw new AutomationActionCanceledException();
            }

            if (!_excelApplication.TryGetActiveWindow(out _window))
            {
                throw new NoActiveWindowException();
            }

            if (_excelApplication.IsExcelEditMode)
            {
                // Raising an exception to ensure the correct, friendly exception message is thrown.
                string caption = _window.Caption;

                throw new ExcelInEditModeException();
            }

            // The zoom undo step is captured before AutomationTask changes the zoom, so it holds
            // the old value.
            if (SingleStepUndoEnabled())
            {
                _undoStep = ZoomUndoStep.Create(_excelApplication);
            }            
        }

        protected override void AutomationTask()
        {
            int zoomChangePercentage = GetZoomChangePercentage();
            _oldZoomPercentage = _window.Zoom;

            // If this value goes out side the min max range, Excel COM layer seems to reset the value to 100. So we need to guard ourselves
            double newZoomValue = _window.Zoom + zoomChangePercentage;

            // Out-of-range values are never written; for example, 395 plus a step of 10 gives 405,
            // so the zoom stays at 395.
            if (newZoomValue >= 10 && newZoomValue <= 400) 
            {
                _window.Zoom = newZoomValue;
                _newZoomPercentage = newZoomValue;
            }
            else
            {
                //If goes beyond the allowed numbers (to work around the Excel COM layer behavior defined above)
                _newZoomPercentage = _oldZoomPercentage;
            }

        }

        private int GetZoomChangePercentage()
        {
            // This default is always overwritten by one of the two settings below.
            int changePercentage = 10;

            if (_shouldIncreaseZoom)
            {
                changePercentage = CoreSettings.Instance.IncreaseZoomPercentage;
            }
            else
            {
                changePercentage = CoreSettings.Instance.DecreaseZoomPercentage;

                // The decrease setting may be stored as positive or negative; either way the
                // result is a negative step, for example 15 or -15 both give -15.
                if (changePercentage > 0)
                {
                    changePercentage = -1 * changePercentage;
                }
            }

            return changePercentage;
        }

        protected override void PostAutomationTasks()
        {
            base.PostAutomationTasks();

            // Keep undo code out of every action level method.
            if (SingleStepUndoEnabled())
            {
                // Registered after the change so the undo text appears only for a completed
                // action.
                UndoService.RegisterUndoStep(_excelApplication, _undoStep, _undoText, true);
            }

            // To support Quick Key (or F4) undo - we need to register the undo object
            if (RegistryOfficeSettings.Default.DisableQuickKeyUndoInExcel ==
                RegistryOfficeSettings.DisableQuickKeyUndoInExcelEnum.UnLocked)
            {
                // Old and new values are both kept so the quick-key (F4) stack can restore or
                // repeat the change.
                ZoomUndoObject zoomObj = new ZoomUndoObject(_oldZoomPercentage, _newZoomPercentage, _activityTypeId);
                UndoStackManager.Instance.AddUndoStep(zoomObj);
            }

        }

        /// <summary>
        /// Handle the passed in exception appropriately based on on the type.
        /// </summary>
        /// <param name="e">Exception that occurred that may need to be suppressed or handled by the base.</param>
        protected override void HandleExceptions(Exception e)
        {
            // NoActiveWorkbookException is swallowed here; its message is shown elsewhere, and
            // every other exception goes to the base handler.
            if (e is NoActiveWorkbookException)
            {
                // Custom exception message will be displayed inside other part of the code, not an issue, suppress it
            }
            else
            {
                base.HandleExceptions(e);
            }
        }

        public override void CleanUp()
        {
            base.CleanUp();

            if (_window != null)
            {
                _window.Dispose();
            }
        }
        #endregion Protected Methods
    }
}
