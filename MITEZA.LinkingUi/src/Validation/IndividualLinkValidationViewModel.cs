/*
 * Extends the base validation result with the display details of a single link: its name,
 * location, and source and destination types. DestinationTypeIcon holds no state of its own. It is
 * worked out on every read from DestinationType through a fixed mapping to a one-character glyph
 * string. Several type names can share one glyph, and any unlisted or null type falls back to a
 * default glyph.
 */
namespace MITEZA.LinkingUi.Validation
{
    public class IndividualLinkValidationViewModel : BaseValidationErrorViewModel
    {
        public IndividualLinkValidationViewModel()
        {
        }

        private string _displayName;
        public string DisplayName
        {
            get { return _displayName; }
            set
            {
                if (_displayName != value)
                {
                    _displayName = value;
                    OnPropertyChanged("DisplayName");
                }
            }
        }

        private string _displayLocation;
        public string DisplayLocation
        {
            get { return _displayLocation; }
            set
            {
                if (_displayLocation != value)
                {
                    _displayLocation = value;
                    OnPropertyChanged("DisplayLocation");
                }
            }
        }

        private string _sourceType;
        public string SourceType
        {
            get { return _sourceType; }
            set
            {
                if (_sourceType != value)
                {
                    _sourceType = value;
                    OnPropertyChanged("SourceType");
                }
            }
        }

        private string _destinationType;
        public string DestinationType
        {
            get { return _destinationType; }
            set
            {
                if (_destinationType != value)
                {
                    _destinationType = value;
                    OnPropertyChanged("DestinationType");
                }
            }
        }

        /// <summary>
        /// Read-only; its value changes only through DestinationType.
        /// </summary>
        public string DestinationTypeIcon
        {
            get { return GetDestinationTypeIcon(); }
        }

        private string GetDestinationTypeIcon()
        {
            string icon = "";
            // Matching is exact and case-sensitive, so "picture" would get the default glyph
            // rather than the one listed for "Picture".
            switch (DestinationType)
            {
                case "Picture":
                    icon = "\uF03E";
                    break;
                case "Chart":
                    icon = "\uF080";
                    break;
                case "Text":
                    icon = "\uF031";
                    break;
                // Both table kinds map to one shared glyph.
                case "WordTable":
                case "PowerPointTable":
                    icon = "\uF0CE";
                    break;
                default:
                    icon = "\uF128";
                    break;
            }

            return icon;
        }
    }
}
