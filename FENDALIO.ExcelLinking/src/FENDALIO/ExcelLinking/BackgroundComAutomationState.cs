/*
 * Opens a target workbook in a background Excel instance. The constructor gets or starts the
 * application. If the file is not already open and the application has no workbooks, it adds a new
 * one first. It then gets or opens the target file. Dispose runs the base cleanup first and pops
 * any held Excel state in a finally block, so the pop happens even when the base call throws.
 */
using System.Diagnostics;

using MITEZA.Automators;
using FENDALIO.Logging;

using FENDALIO.ExcelWrappers;

namespace FENDALIO.ExcelLinking
{
    public class BackgroundComAutomationState : LinkContext
    {
        ExcelState _state;

        public BackgroundComAutomationState(BackGroundExcelComAutomator automator, string fullFileName)
        {
            Application app = automator.GetOrOpenApplication(null);

            if (!automator.IsFileOpen(fullFileName))
            {
                if (TraceLogger.Instance.ShouldTrace(TraceEventType.Information))
                    TraceLogger.Instance.Get(TraceCategory.ComAutomator).TraceEvent(TraceEventType.Information, (int)EventTypeId.LanbeLio_Client_Presentation_Excel_BackgroundComAutomationState_ctor, "LanbeLio.Client.Presentation.Excel.BackgroundComAutomationState::ctor() - Setting Calculation to Manual.");

                using (Workbooks wbs = app.Workbooks)
                {
                    // A new workbook is added only when the target is not open and the application
                    // has no workbooks at all.
                    if (wbs.Count <= 0)
                    {
                        automator.AddNewFile();
                    }
                }
            }

            automator.GetOrOpenFile(fullFileName, false);


        }

        public override void Dispose()
        {
            try
            {
                base.Dispose();
            }
            finally
            {
                if (this._state != null)
                {
                    this._state.Pop();
                    this._state = null;
                }
            }
        }
    }
}
