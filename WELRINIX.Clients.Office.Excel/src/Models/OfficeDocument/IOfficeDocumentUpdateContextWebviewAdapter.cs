using System;
using System.Runtime.InteropServices;

namespace WELRINIX.Clients.Office.Excel.Models.OfficeDocument {
    /// <summary>
    /// Allows setting the context for a save update. You'll need to implement this on a 
    /// per-client basis: for Excel you can use the IOfficeDocumentUpdateContext as a
    /// mechanism for intercepting the actions that need to happen after a write script is executed.
    /// </summary>
    [ComVisible(true)]
    [Guid("c697a309-09de-41ee-a612-98eee41e05cc")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IOfficeDocumentUpdateContextWebviewAdapter {
        /// <summary>
        /// Property indicating whether data requests can be submitted.
        /// </summary>
        bool AllowDataRequests { get; }

        /// <summary>
        /// Property gettings/setting the calculation state of the update context (e.g., xlManualCalculation)
        /// </summary>
        int Calculation { get; }

        /// <summary>
        /// Property getting/setting the iteration state
        /// </summary>
        bool Iteration { get; }

        /// <summary>
        /// Property getting/setting whether the update context screen is updated
        /// </summary>
        bool ScreenUpdating { get; }

        /// <summary>
        /// Allow display of confirmation/error alerts
        /// </summary>
        bool DisplayAlerts { get; }

        /// <summary>
        /// Allow sheet to process events
        /// </summary>
        bool EnableEvents { get; }

        /// <summary>
        /// Begins an update
        /// </summary>
        IOfficeDocumentUpdateContextWebviewAdapter BeginUpdate();

        /// <summary>
        /// Ends an update
        /// </summary>
        void EndUpdate();

        /// <summary>
        /// Disposes the update context
        /// </summary>
        void Dispose();
    }
}
