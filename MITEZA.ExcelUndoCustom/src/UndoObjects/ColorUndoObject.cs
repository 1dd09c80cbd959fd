/*
 * Records a font or fill color change on a range and reapplies the old or new color on undo or
 * redo, choosing the setter by Property. Font changes travel as System.Drawing.Color and fill
 * changes as ColorEntity, matching the two constructors. Each write also turns off color event
 * processing on UndoEventManager's shared instance, and the range is activated afterwards.
 */
using FENDALIO.ExcelWrappers;
using System;
using System.Drawing;

namespace MITEZA.ExcelUndoCustom.UndoObjects
{
    public class ColorUndoObject : BaseUndoObject
    {
        int _numberOfUpdatedCells;

        protected override int _numberOfCellsUpdated => _numberOfUpdatedCells;

        public ColorUndoObject(Color previousObject, Color newColor, Range range, string property, bool shouldLogPerformanceLocally = true)
        {
            this.ShouldLogPerformanceLocally = shouldLogPerformanceLocally;
            // Property must be set before SetUndoProperties, which builds the display name from
            // it.
            this.Property = property;
            SetUndoProperties(previousObject, newColor, range);
        }

        public ColorUndoObject(ColorEntity previousObject, ColorEntity newColor, Range range, string property, bool shouldLogPerformanceLocally = true)
        {
            this.ShouldLogPerformanceLocally = shouldLogPerformanceLocally;
            this.Property = property;
            SetUndoProperties(previousObject, newColor, range);
        }

        public override void ExecuteRedo(Application application)
        {
            using (Range range = application.GetRange(FullAddress.RangePart))
            {
                if (range != null)
                {
                    // "Font" needs a value from the Color constructor and "Fill" one from the
                    // ColorEntity constructor, since the stored value is cast to that type; any
                    // other Property writes nothing but still activates the range.
                    switch (this.Property)
                    {
                        case "Font":
                            this.SetFontColor(range, (Color)this.NewValue);
                            break;
                        case "Fill":
                            this.SetFillColor(range, (ColorEntity)this.NewValue);
                            break;
                    }
                    this.SelectRangeAfterUndo(application, range);
                }
            }

        }

        public override void ExecuteUndo(Application application)
        {
            using (Range range = application.GetRange(FullAddress.RangePart))
            {
                if (range != null)
                {
                    switch (this.Property)
                    {
                        case "Font":
                            this.SetFontColor(range, (Color)this.OldValue);
                            break;
                        case "Fill":
                            this.SetFillColor(range, (ColorEntity)this.OldValue);
                            break;
                    }
                    this.SelectRangeAfterUndo(application, range);
                }
            }
        }

        public override void SelectRangeAfterUndo(Application application, Range range)
        {
            range.Activate();
        }

        // This is Not using ColorEntity because Color is more straightforward when dealing with RGB settings e.g. we do not
        // need to worry about xlAutomatic values being set or compared in Excel etc.
        private void SetFontColor(Range range, Color color)
        {
            using (var font = range.Font)
            {
                if (font != null)
                {
                    font.Color = color;
                    // The flag is switched off on the shared UndoEventManager after the write, and
                    // nothing in this class turns it back on.
                    UndoEventManager.Instance.EnableColorEventProcessing = false;
                }
            }
        }

        private void SetFillColor(Range range, ColorEntity color)
        {
            using (Interior interior = range.Interior)
            {
                if (interior != null)
                {
                    interior.ColorEntity = color;
                    // This is the same flag as for font color, cleared after the interior color is
                    // written.
                    UndoEventManager.Instance.EnableColorEventProcessing = false;
                }
            }
        }

        public override void SetUndoProperties(object previousColor, object newColor, Range range)
        {
            FullAddress = range.Address;
            OldValue = previousColor;
            NewValue = newColor;
            // Marks the step as a plain Excel color change, unlike the zoom step, which sets this
            // to true.
            IsOfficeToolsFunctionality = false;
            WorksheetName = range.WorksheetName;
            // For Property "Fill" this gives "Fill Color: " followed by the range part of the
            // address.
            FriendlyUndoName = this.Property + " Color: " + this.FullAddress.RangePart.ToString();
            _numberOfUpdatedCells = range.CellCount;
        }
    }
}
