/*
 * Describes the validation result for one source worksheet. It adds a count label, a result text,
 * the number of links that draw on the source, and lists of the link ids involved. CountHeader and
 * LinksInSourceDisplayed are display strings derived from other properties and are excluded from
 * JSON. The two id lists are plain auto-properties with no change notification, and they start out
 * null.
 */
using Newtonsoft.Json;
using MITEZA.Localization;
using System.Collections.Generic;

namespace MITEZA.LinkingUi.Validation
{
    public class SourceWorksheetValidationViewModel : BaseValidationErrorViewModel
    {
        public SourceWorksheetValidationViewModel()
        {
        }

        /// <summary>
        /// Count is stored as text, not as a number. CountHeader only appends a colon and a space,
        /// so a null Count gives ": ".
        /// </summary>
        private string _count;
        public string Count
        {
            get { return _count; }
            set
            {
                if (_count != value)
                {
                    _count = value;
                    OnPropertyChanged("Count");
                }
            }
        }

        [JsonIgnore]
        public string CountHeader
        {
            get { return Count + ": "; }
        }

        private string _result;
        public string Result
        {
            get { return _result; }
            set
            {
                if (_result != value)
                {
                    _result = value;
                    OnPropertyChanged("Result");
                }
            }
        }

        private int _linksInSource;
        public int LinksInSource
        {
            get { return _linksInSource; }
            set
            {
                if (_linksInSource != value)
                {
                    _linksInSource = value;
                    OnPropertyChanged("LinksInSource");
                }
            }
        }

        [JsonIgnore]
        public string LinksInSourceDisplayed
        {
            get
            {
                string linksInSource = "";
                // The plural text is chosen only above one. For example, 0 and 1 both take the
                // singular label ("1 " plus the singular text), while 3 gives "3 " plus the plural
                // text.
                if (LinksInSource > 1)
                {
                    linksInSource = ResourceStrings.Linking_ItemsLinked;
                }
                else
                {
                    linksInSource = ResourceStrings.Linking_ItemLinked;
                }
                return LinksInSource + " " + linksInSource;
            }
        }

        public List<string> ErrorLinkIds { get; set; }

        public List<string> LinkIds { get; set; }
    }
}
