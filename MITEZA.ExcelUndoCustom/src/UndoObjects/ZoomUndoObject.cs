/*
 * Records a window zoom change and sets the active window's zoom back to the old or new value. It
 * touches no cells, so it stores no range and reports zero cells.
 */
using FENDALIO.ExcelWrappers;
using System;
using System.Collections.Generic;

namespace MITEZA.ExcelUndoCustom.UndoObjects
{
    public class ZoomUndoObject : BaseUndoObject
    {
        private Dictionary<string, string> _activityIdTofriendlyNameMapping = new Dictionary<string, string>()
        {
            {"DecreaseZoom", "Decrease Zoom"},
            {"IncreaseZoom", "Increase Zoom"}
        };

        protected override int _numberOfCellsUpdated => 0;
        private String _activityId;

        public ZoomUndoObject(double prevZoom, double newZoom, string activityId)
        {
            // Set before SetUndoProperties, which looks it up to pick the display name.
            _activityId = activityId;
            this.SetUndoProperties(prevZoom, newZoom, null);
        }

        public override void ExecuteRedo(Application application)
        {
            // The constructor stored these values as boxed doubles, so the unboxing cast holds.
            this.ExecuteZoom(application, (double) NewValue);
        }

        public override void ExecuteUndo(Application application)
        {
            this.ExecuteZoom(application, (double) OldValue);
        }

        private void ExecuteZoom(Application application, double zoomValue)
        {
            using (Window window = application.GetActiveWindow())
            {
                window.Zoom = zoomValue;
            }
        }

        public override void SetUndoProperties(object previousZoom, object newZoom, Range range)
        {
            OldValue = previousZoom;
            NewValue = newZoom;
            IsOfficeToolsFunctionality = true;
            // An activity id outside the two mapped ones leaves FriendlyUndoName null.
            _activityIdTofriendlyNameMapping.TryGetValue(_activityId, out string friendlyName);
            FriendlyUndoName = friendlyName;
        }

        public override void SelectRangeAfterUndo(Application application, Range range)
        {
        }
    }
}
