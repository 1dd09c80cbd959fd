/*
 * Holds the display text for one undo or redo entry, and raises a change notification only when
 * that text actually changes.
 */
using MITEZA.OfficeUi;

namespace MITEZA.ExcelUndoCustomUI
{
    public class CustomUndoModel : NotifyPropertyChanged
    {
        private string _friendlyUndoName;

        public string FriendlyUndoName
        {
            get
            {
                return _friendlyUndoName;
            }
            set
            {
                // Assigning an equal string does nothing, so bound views are not told to refresh
                // for an unchanged name.
                if (_friendlyUndoName != value)
                {
                    _friendlyUndoName = value;
                    OnPropertyChanged("FriendlyUndoName");
                }
            }
        }
    }
}
