/*
 * Records a number format, font color or font name change on a range and writes back the old or
 * new value on undo or redo, choosing the setter by the Property string. Property is set before
 * SetUndoProperties, so it is in place when replay runs. Redo activates the range after writing;
 * undo writes without moving the selection.
 */
using FENDALIO.ExcelWrappers;
using FENDALIO.Logging;
using System;
using System.Drawing;

namespace MITEZA.ExcelUndoCustom.UndoObjects
{
    public class CycleUndoObject : BaseUndoObject
    {
        int _numberOfUpdatedCells;

        protected override int _numberOfCellsUpdated => _numberOfUpdatedCells;

        public CycleUndoObject(object oldValue, object newValue, Range newRange, string property)
        {
            this.Property = property;
            this.SetUndoProperties(oldValue, newValue, newRange);
        }

        public override void ExecuteUndo(Application app)
        {
            using (Range range = app.GetRange(FullAddress.RangePart))
            {
                if (range != null)
                {
                    // Only "NumberFormat", "FontColor" and "FontName" change anything; any other
                    // Property makes undo a no-op. FontColor needs a Color value, or the cast
                    // throws.
                    switch (Property)
                    {
                        case "NumberFormat":
                            // The as cast turns a non-string old value into null instead of
                            // throwing, while FontName uses a direct cast that throws on a
                            // non-string.
                            this.SetNumberFormat(range, OldValue as string);
                            break;
                        case "FontColor":
                            this.SetFontColor(range, (Color)OldValue);
                            break;
                        case "FontName":
                            this.SetFontName(range, (string)OldValue);
                            break;
                    }
                }
            }
        }

        public override void ExecuteRedo(Application app)
        {
            using (Range range = app.GetRange(FullAddress.RangePart))
            {
                if (range != null)
                {
                    // These are the same three cases as undo, applied to NewValue.
                    switch (Property)
                    {
                        case "NumberFormat":
                            this.SetNumberFormat(range, NewValue as string);
                            break;
                        case "FontColor":
                            this.SetFontColor(range, (Color)NewValue);
                            break;
                        case "FontName":
                            this.SetFontName(range, (string)NewValue);
                            break;
                    }
                    this.SelectRangeAfterUndo(app, range);
                }
            }
        }
        private void SetNumberFormat(Range range, String value)
        {
            range.NumberFormat = value;
        }

        private void SetFontColor(Range range, Color color)
        {
            using (var font = range.Font)
            {
                // A null font object leaves the color unchanged rather than throwing.
                if (font != null)
                {
                    font.Color = color;
                }
            }
        }

        private void SetFontName(Range range, String fontName)
        {
            using (var font = range.Font)
            {
                if (font != null)
                {
                    font.Name = fontName;
                }
            }
        }

        public override void SetUndoProperties(object previousValue2, object newValue2, Range range)
        {
            this.FullAddress = range.Address;
            this.OldValue = previousValue2;
            this.NewValue = newValue2;
            this.WorksheetName = range.WorksheetName;
            // If CellCount fails, the error is logged and the count keeps its default of 0, so
            // construction still succeeds.
            try
            {
                 _numberOfUpdatedCells = range.CellCount;
            }catch(Exception ex)
            {
                Logger.Default.Error(ex, "Failed to get CellCount for range, _numberOfUpdatedCells will remain uninitialized in CycleUndoObject.SetUndoProperties");
            }
        }

        public override void SelectRangeAfterUndo(Application application, Range range)
        {
            range.Activate();
        }
    }
}
