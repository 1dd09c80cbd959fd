/*
 * Records the outline level and hidden flag of the rows or columns a selection covers on one
 * worksheet, and writes them back on undo. At capture, the sheet's items along the chosen axis are
 * split into three spans: before the used range, the used range itself, and after it. Each span is
 * clipped to the selection and stored as GroupAndVisibilityState entries. Undo replays those
 * entries in capture order against the persisted worksheet.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using FENDALIO.ExcelWrappers;
using FENDALIO.ExcelWrappers.Utils;
using FENDALIO.Logging;
using FENDALIO.ExcelUndo;

namespace FENDALIO.ExcelUndo
{
   /// <summary>
   /// Responsible for keeping track of grouping and visibility state of a certain range inside a worksheet.
   /// </summary>
   public class GroupsAndVisibilityUndoStep : UndoStep
   {
      private readonly List<GroupAndVisibilityState> _states = new List<GroupAndVisibilityState>();
      private String _originalRangeAddress;
      private RowsColumnsMode _originalRowsColumnsMode;

      private GroupsAndVisibilityUndoStep(Range range, RowsColumnsMode mode)
      {
         this.LearnCurrentState(range, mode);
      }

      private void LearnCurrentState(Range range, RowsColumnsMode mode)
      {
         using (var worksheet = range.Worksheet)
         {
            this.PersistByName(worksheet, true, true);
            // The address and mode are stored separately from the states so that
            // CloneToDifferentWorksheet and CompareTarget can work without reading the captured
            // states.
            this._originalRangeAddress = ExcelHelper.GetRangeAddress(range);
            this._originalRowsColumnsMode = mode;
            using (var usedRange = worksheet.UsedRange)
            {
               var originalModeHelper = new RowsColumnsModeHelper(mode);

               // A leading span exists only when the used range does not start at item 1; for
               // example, in row mode with a used range starting at row 3, rows 1 to 2 form this
               // span.
               if (originalModeHelper.ItemIndex(usedRange) != 1)
               {
                  using (var outsideRange = originalModeHelper.GetRectangularRange(worksheet, 1, 1, originalModeHelper.ItemIndex(usedRange) - 1, 1))
                     this.AddStateForRangeColumns(outsideRange, range, false);
               }

               this.AddStateForRangeColumns(usedRange, range, true);

               // The last used item is ItemIndex + ItemsCount - 1; for a used range of 5 rows
               // starting at row 3, that is row 7, so rows 8 up to the worksheet's last row form
               // the trailing span.
               if (originalModeHelper.ItemIndex(usedRange) + originalModeHelper.ItemsCount(usedRange) - 1 !=
                   originalModeHelper.ItemsCount(worksheet))
               {
                  using (var outsideRange = originalModeHelper.GetRectangularRange(worksheet,
                     originalModeHelper.ItemIndex(usedRange) + originalModeHelper.ItemsCount(usedRange),
                     1,
                     originalModeHelper.ItemsCount(worksheet),
                     1))
                     this.AddStateForRangeColumns(outsideRange, range, false);
               }
            }
         }
      }

      /// <summary>
      /// Appends to _states the part of selection that lies inside range; isUsedRange chooses
      /// between one state per row or column and one state for each block.
      /// </summary>
      private void AddStateForRangeColumns(Range range, Range selection, Boolean isUsedRange)
      {
         RowsColumnsModeHelper originalModeHelper = new RowsColumnsModeHelper(this._originalRowsColumnsMode);
         Region targetRegion = null;
         RectangleF[] regionScans;

         using (var selectionAreas = selection.Areas)
         {
            foreach (Range area in selectionAreas)
            {
               using (area)
               {
                  // Each area becomes a rectangle along the mode's axis only, with the other
                  // dimension fixed at 1, so the union of the areas is a set of item spans.
                  var rect = originalModeHelper.CreateRectangle(originalModeHelper.ItemIndex(area),
                     1,
                     originalModeHelper.ItemsCount(area),
                     1);
                  if (targetRegion == null)
                  {
                     targetRegion = new Region(rect);
                  }
                  else
                  {
                     targetRegion.Union(rect);
                  }
               }
            }
            var rectRange = originalModeHelper.CreateRectangle(originalModeHelper.ItemIndex(range),
               1,
               originalModeHelper.ItemsCount(range),
               1);
            // Clipping the selection to this span keeps only the selected items within it; for
            // example, selected rows 2 to 4 and 10 to 12 against a span of rows 1 to 7 leave rows
            // 2 to 4.
            targetRegion.Intersect(rectRange);
            // The clipped region is split into rectangles, which are rounded back to integer
            // rectangles below to build worksheet ranges.
            regionScans = targetRegion.GetRegionScans(new Matrix());
         }

         using (var worksheet = range.Worksheet)
         {
            foreach (RectangleF rect in regionScans)
            {
               using (var rectangularRange = originalModeHelper.GetRectangularRange(worksheet, Rectangle.Round(rect)))
               {
                  using (var items = originalModeHelper.Items(rectangularRange))
                  {
                     if (isUsedRange)
                     {
                        foreach (Cell cell in items)
                        {
                           using (cell)
                           {
                              this._states.Add(new GroupAndVisibilityState(cell, this._originalRowsColumnsMode));
                           }
                        }
                     }
                     else
                     {
                        // Outside the used range a whole block is stored as a single state, so its
                        // address covers every item in the block.
                        this._states.Add(new GroupAndVisibilityState(items, this._originalRowsColumnsMode));
                     }
                  }
               }
            }
         }
      }

      /// <summary>
      /// The implmentation of the undo step execution.
      /// </summary>
      /// <param name="application">The hosting app.</param>
      /// <param name="persistedWorkbook">The persisted workbook. It is guaranteed to be there when the function is called. Never null.</param>
      /// <param name="persistedWorksheet">The persisted worksheet. It is guaranteed to be there and to have the same name when the function is called. Never null.</param>
      protected override void OnExecuteUndo(Application application, Workbook persistedWorkbook, Worksheet persistedWorksheet)
      {
         foreach (GroupAndVisibilityState state in this._states)
         {
            state.RecoverState(persistedWorksheet);
         }
      }

      /// <summary>
      /// This re-reads the new worksheet's current state at the stored address; it does not copy
      /// _states.
      /// </summary>
      internal override UndoStep CloneToDifferentWorksheet(Worksheet newWorksheet)
      {
         return Create(newWorksheet.GetRange(this._originalRangeAddress), this._originalRowsColumnsMode);
      }

      internal override bool CompareTarget(UndoStep compareTo)
      {
         GroupsAndVisibilityUndoStep step = compareTo as GroupsAndVisibilityUndoStep;
         if (step == null)
         {
            return false;
         }
         // Two steps match on address and mode alone; their captured states are not compared.
         return (step._originalRangeAddress == this._originalRangeAddress) &&
             (step._originalRowsColumnsMode == this._originalRowsColumnsMode);
      }

      /// <summary>
      /// Creates an undo step with given range.
      /// </summary>
      /// <param name="range">The range of which the group and visibility state are to be captured. This parameter cannot be null.</param>
      /// <param name="mode">Whether capture at row or column level</param>
      /// <returns>Undo step to undo the destruction of this range.</returns>
      public static UndoStep Create(Range range, RowsColumnsMode mode)
      {
         if (range == null)
         {
            throw new ArgumentNullException("range", GlobalMessages.PARAMETER_CANNOT_BE_NULL);
         }

         try
         {
            return new GroupsAndVisibilityUndoStep(range, mode);
         }
         catch (Exception e)
         {
            // A null range throws to the caller, but any failure during capture is logged and
            // returned as a FaultedUndoStep.
            Logger.Default.Error(e, "Error during creation of GroupsAndVisibilityUndoStep.");
            return new FaultedUndoStep(e);
         }
      }
   }

   class GroupAndVisibilityState
   {
      private readonly RowsColumnsMode _mode;
      private readonly String _address;
      private readonly Boolean _hidden;
      private readonly Double _outlineLevel;

      internal GroupAndVisibilityState(Range range, RowsColumnsMode mode)
      {
         this._mode = mode;
         this._address = ExcelHelper.GetRangeAddress(range);
         this._hidden = range.Hidden;
         this._outlineLevel = range.OutlineLevel;
      }

      internal void RecoverState(Worksheet worksheet)
      {
         using (var range = worksheet.GetRange(this._address))
         {
            using (var rangeToConsider = this.GetEntireColOrRow(range))
            {
               // Each property is written only when it differs from the saved value, so rows or
               // columns that already match are left untouched.
               if (rangeToConsider.OutlineLevel != this._outlineLevel)
               {
                  rangeToConsider.OutlineLevel = this._outlineLevel;
               }

               if(rangeToConsider.Hidden != this._hidden)
               {
                  rangeToConsider.Hidden = this._hidden;
               }
            }
         }
      }

      /// <summary>
      /// Widens the saved address to entire rows or entire columns according to the mode, so
      /// RecoverState acts on whole items.
      /// </summary>
      private Range GetEntireColOrRow(Range originalRange)
      {
         Range resultRange = null;

         if (this._mode == RowsColumnsMode.Row)
         {
            resultRange = originalRange.EntireRow;
         }
         else if (this._mode == RowsColumnsMode.Column)
         {
            resultRange = originalRange.EntireColumn;
         }

         return resultRange;
      }
   }
}
