/*
 * Holds one batch of document changes with Excel made quiet. On creation it records Excel's
 * interaction, calculation, iteration, screen, alert and event settings, along with the
 * FunctionModel's data-request flag. BeginUpdate turns all of these off on the main thread and
 * sets IsAlive. InnerEndUpdate writes the recorded values back and clears IsAlive. Disposal also
 * calls InnerEndUpdate, so a context whose EndUpdate was never called still restores the settings.
 */
using WELRINIX.Clients.Office.Common;
using WELRINIX.Clients.Office.Common.Remote;
using WELRINIX.Clients.Office.Excel.Models;
using System;
using static WELRINIX.Clients.Office.Excel.Models.OfficeDocument.ExcelDocumentService;

namespace WELRINIX.Clients.Office.Excel.Models.OfficeDocument
{
    public class ExcelDocumentUpdateContext : RemoteObject, IOfficeDocumentUpdateContext
    {
        private readonly ExcelDocumentService documentService;
        private ExcelModel excelModel;

        private ExcelDocumentUpdateContext(ExcelDocumentService documentService) : base(true)
        {
            this.documentService = documentService;
        }

        private bool IsAlive { get; set; }

        /// <summary>
        /// The snapshot is taken here, at creation and not at BeginUpdate, so any setting changed
        /// between the two is overwritten with the older value when the update ends.
        /// </summary>
        public static IOfficeDocumentUpdateContext CreateUpdateContext(ExcelDocumentService owner)
        {
            var context = new ExcelDocumentUpdateContext(owner);
            context.InitState();
            return context;
        }

        private ExcelModel ExcelModel
        {
            get
            {
                // The Excel model is read from the owning service the first time it is needed and
                // cached afterwards.
                return excelModel ?? (excelModel = documentService.ExcelModel);
            }
        }

        public bool Interactive { get; private set; }

        public bool AllowDataRequests { get; private set; }

        public int Calculation { get; private set; }

        public bool Iteration { get; private set; }

        public bool ScreenUpdating { get; private set; }

        public bool DisplayAlerts { get; private set; }

        public bool EnableEvents { get; private set; }

        public void EndUpdate()
        {
            InnerEndUpdate();
        }

        public void BeginUpdate()
        {
            ExcelModel.InvokeOnMainThread(() =>
            {
                ExcelModel.FunctionModel.AllowDataRequests = false;
                ExcelModel.Excel.Interactive = false;
                ExcelModel.Excel.Calculation = Microsoft.Office.Interop.Excel.XlCalculation.xlCalculationManual;
                ExcelModel.Excel.Iteration = false;
                ExcelModel.Excel.ScreenUpdating = false;
                ExcelModel.Excel.DisplayAlerts = false;
                ExcelModel.Excel.EnableEvents = false;
                // IsAlive is set only after every setting has been switched; if a setter throws
                // first, it stays false and InnerEndUpdate returns without restoring anything.
                IsAlive = true;
            });
        }

        private void InitState()
        {
            Interactive = ExcelModel.Excel.Interactive;
            AllowDataRequests = ExcelModel.FunctionModel.AllowDataRequests;
            // The calculation mode is kept as an int and cast back to XlCalculation when it is
            // restored.
            Calculation = (int)ExcelModel.Excel.Calculation;
            Iteration = ExcelModel.Excel.Iteration;
            ScreenUpdating = ExcelModel.Excel.ScreenUpdating;
            DisplayAlerts = ExcelModel.Excel.DisplayAlerts;
            EnableEvents = ExcelModel.Excel.EnableEvents;
        }

        public bool InnerEndUpdate(bool suppressAssert = false)
        {
            // When the context is not in update mode, the method returns false without dispatching
            // to the main thread.
            var isAlive = IsAlive;

            if (!isAlive)
            {
                return false;
            }

            ExcelModel.InvokeOnMainThread(() =>
            {
                // IsAlive is read again on the main thread, which is where BeginUpdate sets it.
                isAlive = IsAlive;
                System.Diagnostics.Debug.Assert(isAlive, "Not in update mode!");

                try
                {
                    // The settings are restored in the reverse order of BeginUpdate, so events
                    // come back first and Interactive comes back last.
                    ExcelModel.Excel.EnableEvents = EnableEvents;
                    ExcelModel.Excel.DisplayAlerts = DisplayAlerts;
                    ExcelModel.Excel.ScreenUpdating = ScreenUpdating;
                    ExcelModel.Excel.Iteration = Iteration;
                    ExcelModel.Excel.Calculation = (Microsoft.Office.Interop.Excel.XlCalculation)Calculation;
                    ExcelModel.FunctionModel.AllowDataRequests = AllowDataRequests;
                    ExcelModel.Excel.Interactive = Interactive;
                    // IsAlive is cleared only after every value has been restored; an exception is
                    // rethrown and leaves the context still marked alive.
                    IsAlive = false;
                }
                catch (Exception)
                {
                    throw;
                }
            });

#pragma warning disable 162
            // The result is true when the context was in update mode at the time of the call.
            return isAlive;
#pragma warning restore 162
        }

        public override void DisposeManaged()
        {
            // If EndUpdate has already run, IsAlive is false, so this call returns at once without
            // touching Excel.
            InnerEndUpdate(true);

            base.DisposeManaged();
        }
    }
}
