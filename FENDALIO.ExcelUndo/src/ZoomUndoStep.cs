/*
 * Saves the active window's zoom when created and sets the window active at undo time back to it.
 * Creation also records the active workbook name, selection and copy source, so the base class
 * restores them around the undo.
 */
using FENDALIO.ExcelWrappers;
using FENDALIO.Logging;
using FENDALIO.OfficeWrappers.OfficeWrapperEnums;
using FENDALIO.WindowsHelper;
using System;

namespace FENDALIO.ExcelUndo
{
    public class ZoomUndoStep : UndoStep
    {
        protected override void OnExecuteUndo(Application application, Workbook persistedWorkbook, Worksheet persistedWorksheet)
        {
            using (Window window = application.GetActiveWindow())
            {
                // Whichever window is active when undo runs receives the value, not necessarily
                // the window it was read from.
                window.Zoom = _zoom;
            }
        }

        internal override ExcelUndo.UndoStep CloneToDifferentWorksheet(Worksheet newWorksheet)
        {
            using (Application application = newWorksheet.Application)
            {
                // The clone reads the zoom current at cloning time; the worksheet only supplies
                // the application.
                return ZoomUndoStep.Create(application);
            }
        }

        public static UndoStep Create(Application application)
        {
            try
            {
                return new ZoomUndoStep(application);
            }
            catch (Exception ex)
            {
                Logger.Default.Error(ex, "Error during creation of ZoomUndoStep.");
                return new FaultedUndoStep(ex);
            }
        }

        private ZoomUndoStep(Application application)
        {
            LearnCurrentState(application);
        }

        private void LearnCurrentState(Application application)
        {
            using (Workbook workbook = application.GetActiveWorkbook(false))
            {
                PersistByName(workbook, persistCurrentSelection: true);

                using (Window window = application.GetActiveWindow())
                {
                    _zoom = window.Zoom;
                }
            }
        }

        private double _zoom;
    }
}
