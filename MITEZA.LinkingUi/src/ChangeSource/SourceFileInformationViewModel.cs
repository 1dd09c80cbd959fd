/*
 * Presents one SourceFileInformation to the change-source views and forwards most properties
 * straight to the model. Setting IsSelected to true publishes "LIM:ChangeSource:NewSourceSelected"
 * on the shared PubSubManager, with this object as sender. ChangeSourceViewModel turns that into
 * its chosen path; clearing the flag publishes nothing.
 */
using System.Windows.Media;
using FENDALIO.Linking.Api;
using MITEZA.OfficeUi;
using MITEZA.PubSub;

namespace MITEZA.LinkingUi.ChangeSource
{
    class SourceFileInformationViewModel : NotifyPropertyChanged
    {
        public SourceFileInformation _model;
        public PubSubManager _pubsub;
        private bool _isVersionDetection;
        private bool _isSelected;

        public SourceFileInformationViewModel(SourceFileInformation model, PubSubManager pubSub, bool isVersionDetection)
        {
            _model = model;
            _pubsub = pubSub;
            _isVersionDetection = isVersionDetection;
        }

        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                _isSelected = value;
                // Publishing happens before OnPropertyChanged, so subscribers hear of the
                // selection before bindings do. Setting true again republishes even if the file
                // was already selected.
                if (_isSelected)
                {
                    _pubsub.Notify("LIM:ChangeSource:NewSourceSelected", this, null);
                }
                OnPropertyChanged("IsSelected");

            }
        }

        public bool SelectableAsSource
        {
            get
            {
                // A file can be chosen as a source only in version detection and only when it was
                // found.
                return _isVersionDetection && _model.FileFound;
            }
        }

        public Brush DisplayColor
        {
            // A new brush is built on every read: black when the file was found, red when it is
            // missing.
            get { return _model.FileFound ? new SolidColorBrush(Colors.Black) : new SolidColorBrush(Colors.Red); }
        }

        public bool IsOpen
        {
            get { return _model.FileOpen; }
        }

        public string FileName
        {
            get { return _model.FileName; }
        }

        public string FileFolder
        {
            get { return _model.FileFolder; }
        }

        public string LastWriteDate
        {
            get { return _model.LastWriteDate; }
        }

        public long LastWriteDateTicks
        {
            get { return _model.LastWriteDateTicks; }
        }

        public string FullFileName
        {
            get { return _model.FullFileName; }
        }

        public bool IsCouldFile
        {
            get { return _model.IsCloudFile;  }
        }
    }
}
