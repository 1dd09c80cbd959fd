/*
 * A set of on/off flags that choose which parts of a stored format get applied: font, font size,
 * color, alignment, indentation and line spacing. Each setter notifies only on a real change.
 * StoredStylesViewModel listens to these notifications and saves the whole object as JSON after
 * every change.
 */
using MITEZA.WordDocumentToolsUi.Shared;

namespace MITEZA.WordDocumentToolsUi.TextTab.StoredStyles
{
    public class ApplySettingsViewModel : MITEZA.OfficeUi.BaseViewModel
    {
        /// <summary>
        /// A newly constructed instance has every flag false until the stored settings are parsed
        /// into it.
        /// </summary>
        private bool _font;
        public bool Font
        {
            get { return _font; }
            set
            {
                // The equality guard matters: each notification triggers a full JSON save in
                // StoredStylesViewModel, so a set that changes nothing causes no extra write.
                if (_font != value)
                {
                    _font = value;
                    OnPropertyChanged();
                }
            }
        }
        private bool _fontSize;
        public bool FontSize
        {
            get { return _fontSize; }
            set
            {
                if (_fontSize != value)
                {
                    _fontSize = value;
                    OnPropertyChanged();
                }
            }
        }

        private bool _color;

        public bool Color
        {
            get { return _color; }
            set
            {
                if( _color != value)
                {
                    _color = value;
                    OnPropertyChanged();
                }
            }
        }

        private bool _alignment;

        public bool Alignment
        {
            get { return _alignment; }
            set
            {
                if (_alignment != value)
                {
                    _alignment = value;
                    OnPropertyChanged();
                }
            }
        }

        private bool _indentation;

        public bool Indentation
        {
            get { return _indentation; }
            set
            {
                if (_indentation != value)
                {
                    _indentation = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Same pattern as the other flags; adding a new flag needs the same guarded notify so that
        /// it gets saved.
        /// </summary>
        private bool _lineSpacing;

        public bool LineSpacing
        {
            get { return _lineSpacing; }
            set
            {
                if (_lineSpacing != value)
                {
                    _lineSpacing = value;
                    OnPropertyChanged();
                }
            }
        }



    }
}
