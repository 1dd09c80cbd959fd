namespace MITEZA.Trace
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using ExcelWrappers;
    using FENDALIO.ExcelWrappers;
    using FENDALIO.Interfaces;
    using FENDALIO.Notification.ToastNotification;
    using FENDALIO.OfficeWrappers.OfficeWrapperEnums;
    using FENDALIO.Settings;
    using Localization;
    using Models;
    using PubSub;

    /// <summary>
    /// Walks Excel's dependent arrows from a cell and serves the results in pages. Paging consumes
    /// AllDependents, so one instance tracks one trace at a time.
    /// </summary>
    public class TraceDependentsHelper : TraceHelper
    {
        //This is used to all track all the dependents. They are retrieved in pages to the UI side. When more dependents are requested, they are retireved using MoreDependents()
        private List<BasicCell> AllDependents;



        /// <summary>
        /// Constructor for this Helper
        /// </summary>
        /// <param name="isAdvancedTrace"></param>
        public TraceDependentsHelper(bool isAdvancedTrace = true)
            : base(isAdvancedTrace)
        {
        }

        #region OVERRIDES
        /// <summary>
        /// Specifies which UiAction to run for each TraceMode
        /// </summary>
        protected override string UiActionName
        {
            //Run TraceDependentUiAction for each TraceMode
            get { return UiActionConstants.LaunchTraceDependentsUi; }
        }
        /// <summary>
        /// Collects all the dependents of the given cell and returns a root cell holding the first page of them.
        /// </summary>
        /// <returns>Return the TraceDependentRootCell, or null when tracing fails.</returns>
        protected override IExpression RunTraceAsRoot(Cell cell)
        {
            try
            {
                // Dependents cannot be read while a cell is being edited, so the user gets an
                // error toast and an empty root with a count of zero.
                if (_application.IsExcelEditMode)
                {
                    ToastNotificationManager.Instance.Show(ResourceStrings.CannotGetDependendentsInfoError, ToastNotificationType.Error);
                    return new TraceDependentRootCell(cell, null, 0);
                }

                // start tracing dependents once we know there are no edits being made to the excel;
                AllDependents = this.GetDependents(cell);

                //GET FIRST PAGESIZE # of nodes to send to the front end
                List<BasicCell> firstPageOfDependentInfo = MoreDependents(CoreSettings.Instance.TraceDependentFirstPageSize);

                //You will notify that all the dependents have been retrieved by Passing in #AllDependents to the TreeRoot.
                TraceDependentRootCell root = new TraceDependentRootCell(cell, firstPageOfDependentInfo, AllDependents?.Count ?? 0);

                // Registered under the root's id so later expand requests can find this root
                // again.
                _expandableSheetObjects[root.Id.ToString()] = root;

                return root;
            }
            catch (Exception)
            {
                // Any failure during tracing yields null instead of a partial root.
                return null;
            }
        }

        /// <summary>
        /// Returns the next page of dependents together with the number of dependents still remaining.
        /// </summary>
        /// <returns>Return a TraceDependentsContainer with the next page</returns>
        public TraceDependentsContainer LoadMoreDependents()
        {
            // The count passed along is what remains after this page was taken, so zero means
            // everything has been sent.
            IEnumerable<BasicCell> nextNDependents = MoreDependents(CoreSettings.Instance.TraceDependentPageSize);
            return new TraceDependentsContainer(nextNDependents, AllDependents?.Count ?? 0);
        }


        /// <summary>
        /// Should be called only after GetDependents is called, or it wont return anything
        /// Since this becomes stateful to dependents, there should only be at max 1 instance of this object running at any time.
        /// </summary>
        /// <returns>Returns the next N dependents collected from the last call to GetDeendents()</returns>
        protected List<BasicCell> MoreDependents(int pageSize)
        {
            // Null means GetDependents has not run or every page has already been handed out.
            // Either way the result is an empty page.
            if (AllDependents == null || AllDependents.Count <= 0)
            {
                return new List<BasicCell>();
            }

            // Math.Min keeps GetRange in bounds when fewer than pageSize items remain. For
            // example, with 7 left and a page size of 5, this takes items 0 to 4.
            List<BasicCell> returnValue = AllDependents.GetRange(0, Math.Min(pageSize, AllDependents.Count));
            if (AllDependents.Count > pageSize)
            {
                // Drops the page just returned. In the example above, the 2 items that follow stay
                // behind.
                AllDependents = AllDependents.GetRange(pageSize, AllDependents.Count - pageSize);
            }
            else
            {
                // Set to null rather than left empty, so the remaining count reported to the UI
                // becomes 0.
                AllDependents = null;
            }
            return returnValue;
        }

        #endregion


        #region GET DEPENDENTS




        /// <summary>
        /// Dependents on hidden sheets are left out of the arrow walk. Hidden sheets are therefore
        /// made visible first, and each one's prior visibility is recorded so it can be restored.
        /// </summary>
        private static List<IReHideInfo> PrepareForTraceDependents(Cell source)
        {
            List<IReHideInfo> toRehide = new List<IReHideInfo>();
            Workbook workbook;
            if (_application.TryGetActiveWorkbook(out workbook, false))
            {
                using (workbook)
                {
                    using (Worksheets wks = workbook.Worksheets)
                    {
                        // A protected workbook structure does not allow changing sheet visibility,
                        // so hidden sheets stay hidden and their dependents go untraced.
                        if (!workbook.IsStructureProtected)
                        {
                            foreach (Worksheet ws in wks)
                            {
                                using (ws)
                                {
                                    if (ws != null && ws.Visible != ExcelSheetVisibility.ExcelSheetVisible)
                                    {
                                        // A clone is kept because the loop disposes ws at the end
                                        // of each pass.
                                        toRehide.Add(new SheetReHideInfo(ws.Clone(), ws.Visible));
                                        ws.Visible = ExcelSheetVisibility.ExcelSheetVisible;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Arrows are drawn only after sheets are unhidden, so they can reach dependents on
            // those sheets.
            source.ShowDependents(false);
            return toRehide;
        }

        private void RestoreStateAfterTraceDependents(Cell source, List<IReHideInfo> toRehide)
        {
            using (Worksheet wksTracee = source.Worksheet)
            {
                // Clears the arrows drawn for the trace before any user-facing arrows are redrawn.
                wksTracee.ClearArrows();
            }

            if (CoreSettings.Instance.TraceToolMode == TraceToolMode.Advanced && CoreSettings.Instance.TraceOptionAutoTrace)
            {
                ShowArrows();
            }
            // rehide worksheets and rows
            toRehide?.ForEach(x => x.RehideRowsAndColumns());
        }




        private List<BasicCell> GetDependents(Cell source)
        {
            var dependents = new List<BasicCell>();
            List<IReHideInfo> toRehide = null;
            try
            {
                // Screen updating stays off while sheets are shown, cells selected and arrows
                // drawn. The finally block always turns it back on.
                _application.ScreenUpdating = false;

                toRehide = PrepareForTraceDependents(source);

                bool shouldContinue = true;
                int currentDepth = 1;


                // Each pass reads one arrow level, and a further level is tried only if this level
                // produced at least one cell.
                while (shouldContinue)
                {
                    shouldContinue = false;
                    // There is no end condition here. The loop ends when the arrow leads back to
                    // the home cell or when NavigateArrow throws past the last arrow.
                    for (int currentDirectPrecedentAddressIndex = 1;;currentDirectPrecedentAddressIndex++)
                    {
                        try
                        {
                            // The source is selected again on each call, because NavigateArrow
                            // moves the selection to the arrow's target.
                            source.Select();
                            using (Range directPrecedent = source.NavigateArrow(false, currentDepth, currentDirectPrecedentAddressIndex))
                            {
                                // Stop at this depth once the arrow leads back to the home cell
                                if (_homeAddressData.ToString() == directPrecedent.Address.ToStringAsClosedExternal())
                                {
                                    break;
                                }

                                // Multi-cell targets come back as null and are filtered out after
                                // deduplication.
                                BasicCell cell = GetTraceModelFromRange(directPrecedent);
                                dependents.Add(cell);
                                shouldContinue = true;
                            }
                        }
                        catch (Exception)
                        {
                            break;
                        }
                    }

                    currentDepth++;
                }
                //GET AND REMOVE DUPLICATES
                List<BasicCell> trueUniqueAddresses = dependents
                    .Distinct(BasicCell.AddressComparer)
                    .Where(x => x != null)
                    .OrderBy(x => x.AddressData?.WorksheetName)
                    .ThenBy(x => x.AddressData?.ColOfFirstCell?.Length)
                    .ThenBy(x => x.AddressData?.ColOfFirstCell)
                    .ThenBy(x => x.AddressData?.RowOfFirstCell)
                    .ToList();


                return trueUniqueAddresses;
            }
            finally
            {
                // Runs even when tracing throws, so hidden sheets are always rehidden. toRehide
                // may still be null if PrepareForTraceDependents failed.
                RestoreStateAfterTraceDependents(source, toRehide);

                _application.ScreenUpdating = true;
            }
        }




        // Builds the trace model for a single-cell range; returns null for any other range
        protected BasicCell GetTraceModelFromRange(Range xlRange)
        {
            if (xlRange.IsRangeASingleCell)
            {
                using (Cell directPrecedentAsCell = xlRange.SingleCell)
                {
                    //HERE WE WANT THE NAME OF THE WORKSHEET BUT WITH RESPECT TO THE WORKBOOK HOMEBASE
                    BasicCell cell = new BasicCell(directPrecedentAsCell, null, isWbOpen: true, rootAddressData: _homeAddressData, start: 0, originalStr: null);

                    return cell;
                }
            }
            else
            {
                return null;
            }
        }



        #endregion

        #region SHOW/REMOVE ARROWS (overrides)

        /// <summary>
        /// Shows dependent arrows for the given range
        /// </summary>
        /// <param name="range"></param>
        protected override void ShowArrows(Range range)
        {
            range.ShowDependents(false);
        }

        /// <summary>
        /// Remove the dependent arrows for the given range
        /// </summary>
        /// <param name="range"></param>
        protected override void RemoveArrows(Range range)
        {
            // ShowDependents(true) removes one level of dependent arrows instead of drawing one.
            range.ShowDependents(true);
        }


        /// <summary>
        /// Run a check for the given range, and returns True if there are any dependents.
        /// This informs whether arrows can be shown for the given range or not
        /// </summary>
        /// <param name="range"></param>
        /// <returns></returns>
        protected override bool canShowArrows(Range range)
        {
            return range.HasDependents;
        }

        #endregion
    }
}
