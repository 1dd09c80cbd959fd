/*
 * Captures how rows or columns of a range are grouped in the outline, so the grouping can be
 * applied to a worksheet again later. FindGroups walks the items of each area in order, and
 * FetchGroup builds a tree of OutlineGroup nodes from their outline levels. FindGroupMarkers then
 * flattens that tree into OutlineGroupMarker records, each holding a group's span, its level and
 * whether the item after it shows detail. RestoreGroups works from those markers: it can ungroup
 * and regroup first, then expands all levels and sets each group's expanded state, deepest level
 * first. GroupMarkers is the shared state, so FindGroups must run before RestoreGroups,
 * CollapsedExist or ExpandedExist.
 */
using System.Collections.Generic;
using System.Linq;

namespace FENDALIO.ExcelWrappers.Utils
{
    public class OutlineGroupFinder
    {
        /// <summary>
        /// Turns each row or column call into the matching Excel call for the chosen mode, so the
        /// rest of the class is written once for both axes.
        /// </summary>
        private RowsColumnsModeHelper _helper;
        /// <summary>
        /// When true, RestoreGroups removes the sheet's existing groups and recreates every
        /// recorded group before setting its expanded state; otherwise it only sets the expanded
        /// state.
        /// </summary>
        private readonly bool _isUngroupAndRestoringNeeded;
        /// <summary>
        /// Null until FindGroups runs; each call to FindGroups replaces the list and does not
        /// append to it.
        /// </summary>
        public List<OutlineGroupMarker> GroupMarkers { get; private set; }

        /// <summary>
        /// Tree node for one outline group; From and To are inclusive row or column indexes, and
        /// InternalGroups holds the deeper groups nested inside it, or null if there are none.
        /// </summary>
        internal class OutlineGroup
        {
            public int OutlineLevel { get; set; }
            public int From { get; set; }
            public int To { get; set; }
            public List<OutlineGroup> InternalGroups { get; set; }
        }

        /// <summary>
        /// Flat record of one group; Index is To + 1, the row or column just after the group, whose
        /// ShowDetail holds the group's expanded or collapsed state.
        /// </summary>
        public class OutlineGroupMarker
        {
            public bool Expanded { get; set; }
            public int OutlineLevel { get; set; }
            public int Index { get; set; }
            public int From { get; set; }
            public int To { get; set; }
        }

        public OutlineGroupFinder(RowsColumnsMode mode, bool isUngroupAndRestoringNeeded = false)
        {
            _helper = new RowsColumnsModeHelper(mode);
            _isUngroupAndRestoringNeeded = isUngroupAndRestoringNeeded;
        }

        public void FindGroups(Range r)
        {
            GroupMarkers = new List<OutlineGroupFinder.OutlineGroupMarker>();
            // Every wrapper obtained here sits in a using block, so the sheet, the item ranges,
            // the areas and each area are released once the scan is done.
            using (var sheet = r.Worksheet)
            {
                using (var targetRange = _helper.Items(r))
                {
                    using (var areas = targetRange.Areas)
                    {
                        foreach (Range t in areas)
                        {
                            using (t)
                            {
                                using (var items = _helper.Items(t))
                                {
                                    using (var en = 
                                        new FENDALIO.Utilities.EnumeratorWithCurrentValidation<Range>(
                                            items.GetEnumerator()))
                                    {
                                        // Moves the enumerator onto the first item; FetchGroup
                                        // expects Current to already point at the item it starts
                                        // from.
                                        en.MoveNext();
                                        // The root call allows the first item to sit deeper than
                                        // level 1, so a range that starts inside a group still
                                        // gets a level-1 root.
                                        var rootGroup = FetchGroup(en, true);
                                        GroupMarkers.AddRange(
                                            FindGroupMarkers(rootGroup, sheet)
                                        );
                                    }
                                }
                            }
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Builds a separate finder over the sheet's used range, without the ungroup flag, and
        /// calls Ungroup on the row or column span of each group it finds.
        /// </summary>
        private void UngroupAll(Worksheet sheet)
        {
            var groupFinder = new OutlineGroupFinder(_helper.Mode);
            using (Range used = sheet.UsedRange)
            {
                groupFinder.FindGroups(used);
            }

            foreach (OutlineGroupMarker groupMarker in groupFinder.GroupMarkers)
            {
                // Only the mode axis matters here: the other axis is fixed at 1, and Items widens
                // the range back to whole rows or columns.
                using (var itemsRange = _helper.GetRectangularRange(sheet, groupMarker.From, 1, groupMarker.To, 1))
                {
                    using (var items = _helper.Items(itemsRange))
                    {                      
                        items.Ungroup();
                    }
                }
            }
        }
        
        public void RestoreGroups(Worksheet sheet)
        {
            if (_isUngroupAndRestoringNeeded)
            {
                UngroupAll(sheet);
            }
            
            // Outline.ShowLevels takes row levels, then column levels; 8 is Excel's deepest
            // outline level, so every group along the mode's axis is expanded before states are
            // restored.
            using (var outline = sheet.Outline)
            {
                if (_helper.Mode == RowsColumnsMode.Columns)
                {
                    outline.ShowLevels(0, 8);
                }
                else
                {
                    outline.ShowLevels(8, 0);
                }
            }
            
            // Markers are processed from the deepest level outward, so a nested group has its
            // state set before the group that encloses it is collapsed.
            foreach (var igroup in GroupMarkers.OrderByDescending(x => x.OutlineLevel))
            {
                if (_isUngroupAndRestoringNeeded)
                {
                    using (var itemsRange = _helper.GetRectangularRange(sheet, igroup.From, 1, igroup.To, 1))
                    {
                        using (var items = _helper.Items(itemsRange))
                        {                      
                            items.Group();
                        }
                    }
                    
                }
                
                // The marker is the row or column at Index, taken at the sheet's first column or
                // first row.
                using (Range markerRange = _helper.Mode == RowsColumnsMode.Columns
                ? sheet.GetCellRange(1, igroup.Index) 
                : sheet.GetCellRange(igroup.Index, 1))
                {
                    using (var items = _helper.Items(markerRange))
                    {
                        // An exception from reading or setting ShowDetail is swallowed, and the
                        // loop goes on to the next marker.
                        try
                        {                                                         
                            if (items.ShowDetail != igroup.Expanded)
                            {
                                items.ShowDetail = igroup.Expanded;
                            }
                        }
                        catch (System.Exception)
                        { }
                    }
                }
            }
        }

        /// <summary>
        /// Both checks need FindGroups to have run, since Any on a null GroupMarkers throws.
        /// </summary>
        public bool CollapsedExist()
        {
            return GroupMarkers.Any(x => !x.Expanded);
        }

        public bool ExpandedExist()
        {
            return GroupMarkers.Any(x => x.Expanded);
        }

        /// <summary>
        /// Reads consecutive items at one outline level into a group and recurses on any deeper
        /// run. It returns with the enumerator on the first item at a lower level, or past the end.
        /// Example: rows 1–4 with levels 1,2,2,1 give a level-1 group 1–4 that holds a level-2
        /// group 2–3.
        /// </summary>
        private OutlineGroup FetchGroup(FENDALIO.Utilities.EnumeratorWithCurrentValidation<Range> rangeEnumerator, bool topLevel)
        {
            if (rangeEnumerator == null || rangeEnumerator.Current == null)
            {
                return null;
            }

            var group = new OutlineGroup();
            Range lastItem = null;
            bool iterate;
            // Example: a range starting at row 5 with level 2 gives a level-1 root with From = 4.
            // Nothing is consumed yet, so the loop's deeper-level branch recurses on row 5.
            if (topLevel && rangeEnumerator.Current.OutlineLevel != 1)
            {
                group.From = _helper.ItemIndex(rangeEnumerator.Current) - 1;
                group.OutlineLevel = 1;
                iterate = true;
            }
            else
            {
                group.OutlineLevel = (int)rangeEnumerator.Current.OutlineLevel;
                group.From = _helper.ItemIndex(rangeEnumerator.Current);
                iterate = rangeEnumerator.MoveNext();
            }

            group.To = group.From;
            while (iterate)
            {
                // An item at the same level lengthens the group; lastItem tracks the furthest such
                // item so To can be set from it later.
                if (rangeEnumerator.Current.OutlineLevel == group.OutlineLevel)
                {
                    lastItem = rangeEnumerator.Current;
                    iterate = rangeEnumerator.MoveNext();
                }
                else
                {
                    // A shallower item ends this group, and it is left as Current so the caller's
                    // loop sees it.
                    if (rangeEnumerator.Current.OutlineLevel < group.OutlineLevel)
                    {
                        if (lastItem != null)
                        {
                            group.To = _helper.ItemIndex(lastItem);
                            lastItem = null;
                        }

                        break;
                    }

                    if (rangeEnumerator.Current.OutlineLevel > group.OutlineLevel)
                    {
                        var internalGroup = FetchGroup(rangeEnumerator, false);
                        group.InternalGroups = group.InternalGroups ?? new List<OutlineGroup>();
                        group.InternalGroups.Add(internalGroup);
                        // After the recursion, Current is the first item past the inner group. It
                        // counts as a candidate end only if it is not shallower than this group;
                        // if it is shallower, the next pass takes the break branch.
                        if (rangeEnumerator.IsCurrentValid)
                        {
                            lastItem = rangeEnumerator.Current.OutlineLevel < group.OutlineLevel
                                ? null
                                : rangeEnumerator.Current;
                            group.To = internalGroup.To;
                            iterate = true;
                        }
                        else
                        {
                            // The items ran out inside the nested group, so this group ends one
                            // item past the nested group's end.
                            lastItem = null;
                            iterate = false;
                            group.To = internalGroup.To + 1;
                        }
                    }
                }
            }

            if (lastItem != null)
            {
                group.To = _helper.ItemIndex(lastItem);
            }

            return group;
        }

        /// <summary>
        /// Collects markers depth-first, nested groups before their parent. The level-1 group is
        /// skipped, because it only stands for items outside any group.
        /// </summary>
        private List<OutlineGroupMarker> FindGroupMarkers(OutlineGroup group, Worksheet sheet)
        {
            var markerGroups = new List<OutlineGroupMarker>();

            if (group.InternalGroups != null)
            {
                foreach (var internalGroup in group.InternalGroups)
                {
                    markerGroups.AddRange(FindGroupMarkers(internalGroup, sheet));
                }
            }

            if (group.OutlineLevel != 1)
            {
                Range expandingMarker;
                if (_helper.Mode == RowsColumnsMode.Columns)
                {
                    // The Columns or Rows view of the next cell is taken so that ShowDetail
                    // reports the state of that whole column or row; markerCell is released at
                    // once, and expandingMarker is released after it is read.
                    using (var markerCell = sheet.GetCellRange(1, group.To + 1))
                    {
                        expandingMarker = markerCell.Columns;
                    }
                }
                else
                {
                    using (var markerCell = sheet.GetCellRange(group.To + 1, 1))
                    {
                        expandingMarker = markerCell.Rows;
                    }
                }

                using (expandingMarker)
                {
                    markerGroups.Add(
                        new OutlineGroupMarker()
                        {
                            Expanded = expandingMarker.ShowDetail,
                            Index = group.To + 1,
                            OutlineLevel = group.OutlineLevel,
                            From = group.From,
                            To = group.To
                        }
                    );
                }
            }

            return markerGroups;
        }
    }
}
