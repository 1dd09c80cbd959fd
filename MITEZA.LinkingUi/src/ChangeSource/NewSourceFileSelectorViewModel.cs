/*
 * Wraps one group of candidate Excel files for the change-source dialog: a header, the group's
 * folder and one file view model per file, all sharing the given PubSubManager. Files is built
 * once in the constructor. Later changes to the model's NewExcelFiles therefore do not reach
 * Files, though HasFiles still reads the model.
 */
using System.Collections.Generic;
using System.Linq;
using FENDALIO.Interfaces;
using FENDALIO.Linking.Api;
using FENDALIO.Utilities;
using MITEZA.OfficeUi;
using MITEZA.PubSub;

namespace MITEZA.LinkingUi.ChangeSource
{
    class NewSourceFileSelectorViewModel : NotifyPropertyChanged
    {
        private ApiChangeSourceNewExcelVersions _model;
        private PubSubManager _pubSub;
        private bool _showFolder;
        private IList<SourceFileInformationViewModel> _files;
        private string _header;

        public NewSourceFileSelectorViewModel(ApiChangeSourceNewExcelVersions model, string header, PubSubManager pubsub, bool showFolder)
        {
            _model = model;
            _pubSub = pubsub;
            // The folder is shown when the caller asks for it or when every file shares one
            // folder. An empty list has zero distinct folders, so only the flag decides.
            _showFolder = showFolder || _model.NewExcelFiles.Select(i => i.FileFolder).Distinct().Count() == 1;
            Header = header;
            // Version detection is always off here, so these files are never SelectableAsSource.
            Files = _model.NewExcelFiles.Select(i => new SourceFileInformationViewModel(i, _pubSub, false)).ToList();
        }

        public string Folder
        {
            get { return _model.CurrentFolder; }
        }

        public bool ShowFolder
        {
            get
            {
                // Even with the flag set, a blank CurrentFolder hides the folder.
                return _showFolder && !string.IsNullOrWhiteSpace(Folder);
            }
        }

        public bool HasFiles
        {
            get
            {
                return _model.NewExcelFiles.Count > 0;
            }
        }

        public IList<SourceFileInformationViewModel> Files
        {
            get
            {
                return _files;
            }
            set
            {
                _files = value;
                OnPropertyChanged("Files");
            }
        }

        public string Header
        {
            get
            {
                return _header;
            }
            private set
            {
                _header = value;
                OnPropertyChanged("CategoryHeader");
            }
        }
    }
}
