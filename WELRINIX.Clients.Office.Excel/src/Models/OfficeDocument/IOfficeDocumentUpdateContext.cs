using System;

namespace WELRINIX.Clients.Office.Excel.Models.OfficeDocument {
    /// <summary>
    /// Allows setting the context for a save update. You'll need to implement this on a 
    /// per-client basis: for Excel you can use the IOfficeDocumentUpdateContext as a
    /// mechanism for intercepting the actions that need to happen after a write script is executed.
    /// </summary>
    public interface IOfficeDocumentUpdateContext : IDisposable {

        /// <summary>
        /// Gets and sets whether data requests can be submitted
        /// </summary>
        bool AllowDataRequests { get; }

        /// <summary>
        /// Gets and sets the calculation state of the update context (e.g., xlManualCalculation)
        /// </summary>
        int Calculation { get; }

        /// <summary>
        /// Gets and sets the iteration state: true for iteration is on, false for iteration is off
        /// </summary>
        bool Iteration { get; }

        /// <summary>
        /// Gets and sets whether the Excel application can be manipulated interactively
        /// </summary>
        bool Interactive { get; }

        /// <summary>
        /// Gets and sets whether the app's screen is updated during an update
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
        /// Begins an update. The most basic implementation of this service should do nothing, the most
        /// complex implementation might do things like obtain a lock on Excel to perform the operation.
        /// </summary>
        void BeginUpdate();

        /// <summary>
        /// Ends an update. The most basic implementation of this service should do nothing, the most
        /// complex implementation might do things like release a lock on Excel and restore the 
        /// Excel application to the 'pre-update' state.
        /// </summary>
        void EndUpdate();
    }
}
