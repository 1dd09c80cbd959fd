/*
 * Holds the text settings of a shape (overflow behaviour, alignment and wrapping) as bindable
 * properties. Each setter stores the new value and raises a change notification under the
 * property's name only when the value differs, so repeated assignments of the same value stay
 * silent.
 */
using FENDALIO.Interfaces;
using MITEZA.OfficeUi;

namespace MITEZA.PowerPointLayoutUi.TextFormatting
{
    public class ShapeTextFormatViewModel : BaseViewModel
    {
        PptTextOverflowOptions _textOverflowOption;
        PptTextAlignmentOptions _alignmentOption;
        bool _wrapText;

        public PptTextOverflowOptions TextOverflowOption
        {
            get { return _textOverflowOption; }
            set
            {
                // Comparing first keeps bindings from receiving an event when the same option is
                // assigned again.
                if (_textOverflowOption != value)
                {
                    _textOverflowOption = value;
                    OnPropertyChanged("TextOverflowOption");
                }
            }
        }

        public PptTextAlignmentOptions AlignmentOption
        {
            get { return _alignmentOption; }
            set
            {
                if (_alignmentOption != value)
                {
                    _alignmentOption = value;
                    OnPropertyChanged("AlignmentOption");
                }
            }
        }

        public bool WrapText
        {
            get { return _wrapText; }
            set
            {
                // Starts false by default, so setting false on a fresh instance raises no
                // notification.
                if (_wrapText != value)
                {
                    _wrapText = value;
                    OnPropertyChanged("WrapText");
                }
            }
        }
    }
}
