/*
 * Auto-color action tied to one range given at construction instead of the user's selection.
 * AutoColorOnEntryManager uses it for the cells of each sheet change.
 */
using FENDALIO.ExcelWrappers;
using FENDALIO.Interfaces;
using FENDALIO.Logging;
using FENDALIO.Settings;
using MITEZA.ExcelAutomation;
using MITEZA.ExcelWrappers;
using MITEZA.Notification;
using System;
using System.Collections.Generic;

namespace MITEZA.StylesAndCyclesApi
{
  public class AutoColorRangeAutomationAction : AutoColorAutomationAction
  {
    private Range TargetCells;

    public AutoColorRangeAutomationAction(ExcelAutomationContext context, Range range, string activityType, string category, FormatCycle cycle)
      : base(context, activityType, category, cycle, false)
    {
      this.TargetCells = range;
    }

    /// <summary>
    /// The selection argument is ignored. The result is always a one-element array holding the
    /// stored range.
    /// </summary>
    protected override IEnumerable<Range> GetListOfRangesForAutoColor(Range selection)
    {
      return new Range[] { TargetCells };
    }
  }
}
