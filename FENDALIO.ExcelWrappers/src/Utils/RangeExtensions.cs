/*
 * Set operations on worksheet ranges. IntersectWithUsedRange keeps only the parts of each area
 * that fall inside its sheet's used range. SubtractUsedRange removes a used part from a range by
 * modelling the areas as System.Drawing rectangles in a Region and turning the region's scans back
 * into a union of ranges. ForEachArea runs an action on each area and releases the area
 * afterwards. The methods return new ranges, and releasing them is the caller's job.
 */
using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;
using System;

namespace FENDALIO.ExcelWrappers.Utils
{
    public static class RangeExtensions
    {
        /// <summary>
        /// Returns null when no area overlaps its sheet's used range.
        /// </summary>
        public static Range IntersectWithUsedRange(this Range r)
        {
            Range result = null;
            using (Areas ar = r.Areas)
            {
                foreach (Range a in ar)
                {
                    using (a)
                    using (Worksheet sheet = a.Worksheet)
                    using (Range sheetUsedRange = sheet.UsedRange)
                    using (Range intersectection = Range.Intersect(a, sheetUsedRange))
                    {

                        if (intersectection != null)
                        {
                            if (result == null)
                            {
                                // Cloned because intersectection is released when its using block
                                // ends.
                                result = intersectection.Clone();
                            }
                            else if (intersectection != null)
                            {
                                // The earlier partial union is released once Union has built the
                                // new one from it.
                                using (var tmp = result)
                                {
                                    result = Range.Union(tmp, intersectection);
                                }
                            }
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Returns range minus insideUsedRange. When null is passed, range minus its own
        /// intersection with the used range is taken instead. The result is null when nothing
        /// remains.
        /// </summary>
        public static Range SubtractUsedRange(this Range range, Range insideUsedRange)
        {
            if (range == null)
            {
                return null;
            }

            // Only the intersection built here is released at the end; a caller-supplied
            // insideUsedRange is left for the caller to release.
            Range ownedUsedRange = null;
            if (insideUsedRange == null)
            {
                insideUsedRange = ownedUsedRange = IntersectWithUsedRange(range);
            }

            System.Drawing.Region toScan = null;
            using (Areas ar = range.Areas)
            {
                foreach (Range area in ar)
                    using (area)
                    {
                        // X is the column and Y the row, so Rectangle.Right and Bottom are one
                        // past the last column and row. Example: column 2, row 3, 4 columns, 5
                        // rows gives Right 6 and Bottom 8.
                        var new_area = new Rectangle(area.Column, area.Row, area.ColumnCount, area.RowCount);
                        if (toScan == null)
                        {
                            toScan = new Region(new_area);
                        }
                        else
                        {
                            toScan.Union(new_area);
                        }
                    }
            }

            if (insideUsedRange != null)
            {
                using (Areas ar = insideUsedRange.Areas)
                {
                    foreach (Range insideArea in ar)
                        using (insideArea)
                        {
                            var new_area = new Rectangle(insideArea.Column, insideArea.Row, insideArea.ColumnCount,
                                insideArea.RowCount);
                            toScan.Exclude(new_area);
                        }
                }
            }

            if (ownedUsedRange != null)
            {
                ((IDisposable)ownedUsedRange).Dispose();
            }

            // With an identity Matrix, the scans are the region's disjoint rectangles in the same
            // column and row units.
            var scans = toScan.GetRegionScans(new Matrix());

            Range reduced = null;
            using (Worksheet sheet = range.Worksheet)
            {
                foreach (RectangleF scan in scans)
                {
                    var area = Rectangle.Round(scan);
                    // Subtracting 1 turns the exclusive Bottom and Right back into inclusive
                    // indexes: the example rectangle maps to rows 3–7 and columns 2–5.
                    using (var reducedRange = sheet.GetRange(area.Top, area.Left, area.Bottom - 1, area.Right - 1))
                    {
                        if (reduced == null)
                        {
                            reduced = reducedRange.Clone();
                        }
                        else
                        {
                            // The old accumulated range is released and rebuilt as the union of
                            // its clone with the new scan; tmp is released once Union has
                            // returned.
                            using (var tmp = reduced.Clone())
                            {
                                ((FENDALIO.ComWrappers.ComWrapperBase)reduced).Dispose();
                                reduced = Range.Union(tmp, reducedRange);
                            }
                        }
                    }
                }
            }

            return reduced;
        }

        /// <summary>
        /// The area is released right after the action runs, so the action must not keep the area
        /// beyond that call.
        /// </summary>
        public static void ForEachArea(this Range range, Action<Range> action)
        {
            using (var areas = range.Areas)
            {
                foreach (Range area in areas)
                {
                    using (area)
                    {
                        action(area);
                    }
                }
            }
        }
    }
}
