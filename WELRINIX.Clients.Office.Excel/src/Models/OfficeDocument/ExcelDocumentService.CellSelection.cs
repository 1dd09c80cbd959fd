/*
 * Handles the cell-selection side of the Excel document service. Enabling subscribes to the Excel
 * application's SheetSelectionChange and WorkbookOpen events and creates a Windows Forms timer
 * whose Tick goes to OnSelectionChangedTick. Disabling removes those subscriptions and disposes
 * the timer. The cellSelectionEnabled flag keeps repeated enable or disable calls from subscribing
 * or unsubscribing twice. Tracked border values, a suspension counter and a suspension disposable
 * are declared alongside this state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;
using Microsoft.Practices.Prism.PubSubEvents;
using WELRINIX.Clients.Office.Common;
using WELRINIX.Clients.Office.Common.Models;
using WELRINIX.Clients.Office.Common.OnlineStorage;
using WELRINIX.Clients.Office.Common.Remote;
using WELRINIX.Clients.Office.Common.Security;
using WELRINIX.Clients.Office.Common.Utilities;
using WELRINIX.Services.Common.Client.Json;

namespace WELRINIX.Clients.Office.Excel.Models.OfficeDocument
{
    public partial class ExcelDocumentService : RemoteObject, IOfficeDocumentService, IOfficeDocumentExportService
    {
        #region Constants

        /// <summary>
        /// Milliseconds, since it is assigned to Timer.Interval when the timer is created.
        /// </summary>
        private const int CellSelectionLatency = 100;

        #endregion

        #region Fields

        private readonly ReferenceCountingProvider<OfficeModel> officeModelProvider;

        private readonly OnlineStorageClientService onlineStorageClientService;

        #region Excel

        /// <summary>
        /// Captured at enable time so that disabling detaches the handlers from the same
        /// Application object they were added to, even if ExcelModel.Excel later returns another
        /// one.
        /// </summary>
        private Microsoft.Office.Interop.Excel.Application application;

        #endregion

        #region Cell selection

        /// <summary>
        /// Guards subscription, so a second enable adds no duplicate handlers and a second disable
        /// does not touch an already disposed and nulled timer.
        /// </summary>
        private bool cellSelectionEnabled;

        /// <summary>
        ///     Timer used to prevent event spamming in selection events.
        /// </summary>
        private Timer cellSelectionTimer;

        /// <summary>
        /// Returned unchanged when enabling with selectActiveCell false, so the caller gets the
        /// last stored selection without Excel being re-read.
        /// </summary>
        private OfficeSelection selection;

        /// <summary>
        ///     Nested integer that represent how many consumers requested to suspend cell selections.
        /// <br />
        ///     Cell selections will be processed only when all consumer agrees to resume cell selections, i.e. suspendCellSelectionCount is 0.
        /// </summary>
        private int suspendCellSelectionCount;

        /// <summary>
        /// Set from trackCurrentCell on every enable call and cleared on disable, together with
        /// TrackedActiveCell.
        /// </summary>
        private bool trackActiveCell;

        #endregion

        #region TrackedBorders

        /// <summary>
        /// Three values (colour, line style, weight) are kept for each of the four edges, typed
        /// object like the Interop Border properties they mirror.
        /// </summary>
        private object trackedEdgeBottomBorderColor;

        private object trackedEdgeBottomBorderLineStyle;

        private object trackedEdgeBottomBorderWeight;

        private object trackedEdgeLeftBorderColor;

        private object trackedEdgeLeftBorderLineStyle;

        private object trackedEdgeLeftBorderWeight;

        private object trackedEdgeRightBorderColor;

        private object trackedEdgeRightBorderLineStyle;

        private object trackedEdgeRightBorderWeight;

        private object trackedEdgeTopBorderColor;

        private object trackedEdgeTopBorderLineStyle;

        private object trackedEdgeTopBorderWeight;

        #endregion
        #endregion

        #region Constructors


        #endregion

        #region Properties

        public Microsoft.Office.Interop.Excel.Range SelectedRange { get; private set; }

        /// <summary>
        /// Holds the active cell captured by an enable call with trackCurrentCell true; it is null
        /// otherwise and after disabling.
        /// </summary>
        public Microsoft.Office.Interop.Excel.Range TrackedActiveCell { get; private set; }

        #endregion

        #region Methods

        /// <summary>
        /// Turns reporting of the cell selection to the office state folder on or off. On, it
        /// follows the selection (and opened workbooks), optionally reports the active cell at
        /// once and remembers it as the tracked cell; off, it stops following and forgets both.
        /// </summary>
        public OfficeSelection EnableCellSelectionMode(bool enable, bool selectActiveCell, bool trackCurrentCell)
        {
            if (enable)
            {
                // Only the first enable does the setup, and later calls just refresh the tracking
                // options and the returned selection.
                if (!this.cellSelectionEnabled)
                {
                    this.application = this.ExcelModel.Excel;
                    // A Windows Forms timer does not run until it is started, so creating it here
                    // schedules no ticks yet.
                    this.cellSelectionTimer = new Timer { Interval = CellSelectionLatency };
                    this.cellSelectionTimer.Tick += this.OnSelectionChangedTick;
                    this.application.SheetSelectionChange += this.OnSheetSelectionChange;
                    this.application.WorkbookOpen += this.OnWorkbookOpen;
                    this.cellSelectionEnabled = true;
                }

                this.trackActiveCell = trackCurrentCell;
                this.TrackedActiveCell = trackCurrentCell ? this.application.ActiveCell : null;
                // With selectActiveCell, the current active cell is passed to SetSelectedSite and
                // its result is returned.
                return selectActiveCell ? this.SetSelectedSite(this.application.ActiveCell) : this.selection;
            }

            if (this.cellSelectionEnabled)
            {
                this.application.SheetSelectionChange -= this.OnSheetSelectionChange;
                this.application.WorkbookOpen -= this.OnWorkbookOpen;
                this.cellSelectionTimer.Tick -= this.OnSelectionChangedTick;
                // The timer is nulled so that the next enable builds a fresh one.
                this.cellSelectionTimer.Dispose();
                this.cellSelectionTimer = null;
                this.cellSelectionEnabled = false;
            }

            // Runs even when the mode was already off, so every disable call clears tracking and
            // returns null.
            this.trackActiveCell = false;
            this.TrackedActiveCell = null;
            return null;
        }

        #endregion

        #region Classes

        private partial class SuspendCellSelectionDisposable : IDisposable
        {
            #region Fields

            private bool disposed;

            private ExcelDocumentService service;

            #endregion

            #region Constructors


            #endregion

            #region Methods

            #endregion
        }

        #endregion
    }
}
