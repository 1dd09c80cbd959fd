/*
 * Records a cell value change as Value2 snapshots and writes the old or new snapshot back into the
 * same address on undo or redo, then moves the selection. The constructor captures address, values
 * and cell count first, so a default display name can be built from NewValue and FullAddress.
 */
using FENDALIO.ExcelWrappers;
using System;

namespace MITEZA.ExcelUndoCustom
{
    public class RangeUndoObject : BaseUndoObject
    {
        private int _numberOfUpdatedCells;

        protected override int _numberOfCellsUpdated => _numberOfUpdatedCells;

        public RangeUndoObject(object oldValue, object newValue, Range newRange, string friendlyUndoName = null, String rangeToActivate = null, bool shouldLogPerformanceLocally = true)
        {
            this.ShouldLogPerformanceLocally = shouldLogPerformanceLocally;
            this.SetUndoProperties(oldValue, newValue, newRange);
            if (friendlyUndoName != null)
            {
                this.FriendlyUndoName = friendlyUndoName;
            }
            else
            {
                // For example, NewValue 5 gives "Typing '5' in " followed by the address text; a
                // null NewValue leaves the quotes empty.
                this.FriendlyUndoName = "Typing '" + this.NewValue?.ToString() + "' in " + this.FullAddress.ToString();
            }
            this.RangeAdressToActivateAfterUndo = rangeToActivate;
        }

        public override void ExecuteUndo(Application app)
        {
            // If the address no longer resolves to a range, nothing is written.
            using (Range range = app.GetRange(FullAddress.RangePart))
            {
                if (range != null)
                {
                    this.SetTextValue(range, this.OldValue, app);
                }
            }
        }

        public override void ExecuteRedo(Application app)
        {
            using (Range range = app.GetRange(FullAddress.RangePart))
            {
                if(range != null)
                {
                    this.SetTextValue(range, this.NewValue, app);
                }
            }
        }

        private void SetTextValue(Range range, object value, Application app)
        {
            // A single cell takes the stored value as is; several cells need a two-dimensional
            // array, and any other type becomes null through the as cast.
            if (range.Count == 1)
            {
                range.Value2 = value;
            }
            else
            {
                range.Value2 = value as object[,];
            }
            SelectRangeAfterUndo(app, range);
        }
         
        public override void SelectRangeAfterUndo(Application application, Range range)
        {
           // Steps named exactly "Auto Fill" select the stored RangeAdressToActivateAfterUndo
           // instead of the written range; every other name activates the written range.
           if(  this.FriendlyUndoName == "Auto Fill")
            {
                using (Range rangeToSelect = application.GetRange(this.RangeAdressToActivateAfterUndo))
                {
                    if (rangeToSelect != null)
                    {
                        rangeToSelect.Select(); 
                    }
                }
            }else
            {
                range.Activate();
            } 
        }

        public override void SetUndoProperties(object previousValue2, object newValue2, Range range)
        {
            this.FullAddress = range.Address;
            this.OldValue = previousValue2;
            this.NewValue = newValue2;
            this.WorksheetName = range.WorksheetName;
            this.Property = "Value2";
            _numberOfUpdatedCells = range.CellCount;
        }


    }
}
