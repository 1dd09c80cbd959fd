/*
 * Turns a parsed validation response into three bindable groups for sources, links and worksheets.
 * Each group has a full result list, an error-only list filtered from it on assignment, and a
 * displayed list that points at one of the two. The constructor flag, and later the ShowOnlyErrors
 * pub/sub event, picks which list each group displays. Counts, error flags and header texts are
 * computed from these lists, and the setters announce the dependent names so the view refreshes
 * them. The main constructor subscribes to the event and Dispose unsubscribes, so the same
 * PubSubManager must stay usable until then. A command jumps to a link's destination through the
 * adapter.
 */
using MITEZA.Localization;
using FENDALIO.Interfaces;
using FENDALIO.Utilities;
using Newtonsoft.Json;
using MITEZA.Notification;
using MITEZA.OfficeUi;
using MITEZA.OfficeUi.Commands;
using MITEZA.OfficeUi.Core;
using MITEZA.PubSub;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;

namespace MITEZA.LinkingUi.Validation
{
    public class ValidationViewModel : NotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// The designer constructor fills it with a MockLinkingAdapter and queries it; otherwise
        /// only GoToDestination uses it.
        /// </summary>
        private ILinkingAdapter _adapter;
        private OfficeApplicationType _appType;
        /// <summary>
        /// Null after the parameterless constructor, which never subscribes.
        /// </summary>
        private PubSubManager _pubSub;
        private bool _showOnlyErrors;

        private bool _isExpanded;

        /// <summary>
        /// The displayed source list. SetValidationInfo points it at the same object as
        /// _sourceResults or _sourceErrors rather than copying either.
        /// </summary>
        private List<SourceWorksheetValidationViewModel> _sourceValidationInfo;
        private List<SourceWorksheetValidationViewModel> _sourceResults;
        /// <summary>
        /// Only the entries of _sourceResults whose hasError is true, in the same order and as the
        /// same objects.
        /// </summary>
        private List<SourceWorksheetValidationViewModel> _sourceErrors;

        private bool _sourceIsExpanded;

        private List<IndividualLinkValidationViewModel> _linkValidationInfo;
        private List<IndividualLinkValidationViewModel> _linkResults;
        private List<IndividualLinkValidationViewModel> _linkErrors;

        private bool _linkIsExpanded;

        private List<SourceWorksheetValidationViewModel> _sheetValidationInfo;
        private List<SourceWorksheetValidationViewModel> _sheetResults;
        private List<SourceWorksheetValidationViewModel> _sheetErrors;

        private bool _sheetIsExpanded;

        // Fake constructor for view
        public ValidationViewModel()
        {
            _adapter = new MockLinkingAdapter();
            _appType = OfficeApplicationType.EXCEL;

            // The designer path parses the mock adapter's JSON into the same response model the
            // main constructor receives. It sets up no command and no subscription.
            string linkingValidationResults = _adapter.ValidateAllLinks(true);

            ShowOnlyErrors = true;
            IsExpanded = true;

            ValidationResponseModel validationResponse = JsonUtilities.ParseJson<ValidationResponseModel>(linkingValidationResults);

            InitalizeValidationViewModel(validationResponse);
            // SetValidationInfo is not called here, so the designer shows the full lists even
            // though ShowOnlyErrors is true.
            SourceValidationInfo  = SourceResults;
            LinkValidationInfo = LinkResults;
            SheetValidationInfo = SheetResults;
        }

        public ValidationViewModel(ILinkingAdapter adapter, OfficeApplicationType appType, PubSubManager pubSub, ValidationResponseModel validationResponse, bool showOnlyErrors)
        {
            _adapter = adapter;
            _appType = appType;
            _pubSub = pubSub;
            // The setter notifies only on change and the field starts false, so passing false
            // raises no notification.
            ShowOnlyErrors = showOnlyErrors;
            IsExpanded = true;

            // Order matters: SetValidationInfo copies references from the result and error
            // properties, which are still null until this call loads them.
            InitalizeValidationViewModel(validationResponse);
            SetValidationInfo(showOnlyErrors);

            GoToDestinationCommand = new RelayCommand<object>(GoToDestination);
            // Throws if pubSub is null. Dispose removes this subscription again.
            _pubSub.Subscribe(PubSubEvents.LinkedItemManager.ShowOnlyErrors, new EventHandler<Message>(ShowOnlyErrorsResponseEventHandler));
        }


        /// <summary>
        /// Assigning through the property setters rather than the fields is what builds each error
        /// list. A null list in the response makes the filtering loop throw NullReferenceException.
        /// </summary>
        private void InitalizeValidationViewModel(ValidationResponseModel validationResponse)
        {
            SourceResults = validationResponse.SourceErrors;
            LinkResults = validationResponse.LinkErrors;
            SheetResults = validationResponse.SheetErrors;
        }

        /// <summary>
        /// Convert.ToBoolean accepts a bool or a string such as "True" or "false". Null content
        /// yields false, and an unparsable string throws FormatException. The displayed lists are
        /// switched before the flag, so the view already has the new data when ShowOnlyErrors
        /// changes.
        /// </summary>
        private void ShowOnlyErrorsResponseEventHandler(object sender, Message msg)
        {
            bool showOnlyErrors = Convert.ToBoolean(msg.Content);
            SetValidationInfo(showOnlyErrors);
            ShowOnlyErrors = showOnlyErrors;
        }

        /// <summary>
        /// Example: with 5 sources of which 2 have errors, true makes SourceValidationInfo the
        /// 2-item error list and false the 5-item full list. The link and sheet groups switch the
        /// same way in the same call.
        /// </summary>
        private void SetValidationInfo(bool showOnlyErrors)
        {
            if (showOnlyErrors)
            {
                SourceValidationInfo = SourceErrors;
                LinkValidationInfo = LinkErrors;
                SheetValidationInfo = SheetErrors;

            }
            else
            {
                SourceValidationInfo = SourceResults;
                LinkValidationInfo = LinkResults;
                SheetValidationInfo = SheetResults;
            }
        }

        public bool ShowOnlyErrors
        {
            get { return _showOnlyErrors; }
            set
            {
                // Checking for a change keeps repeated pub/sub messages with the same value from
                // raising a notification each time.
                if (value != _showOnlyErrors)
                {
                    _showOnlyErrors = value;
                    OnPropertyChanged("ShowOnlyErrors");
                }
            }
        }

        public bool IsExpanded
        {
            get { return _isExpanded; }
            // Forces all three group expanders to the same state; a group can then be toggled on
            // its own without changing IsExpanded. Each group setter already raises its own
            // notification, so the three group names are announced twice.
            set
            {
                _isExpanded = value;
                SourceIsExpanded = value;
                LinkIsExpanded = value;
                SheetIsExpanded = value;
                OnPropertyChanged("IsExpanded");
                OnPropertyChanged("SourceIsExpanded");
                OnPropertyChanged("LinkIsExpanded");
                OnPropertyChanged("SheetIsExpanded");
            }
        }

        public List<SourceWorksheetValidationViewModel> SourceValidationInfo
        {
            get { return _sourceValidationInfo; }
            set
            {
                // The notifications run even when the same list is assigned again, so re-selecting
                // a list still refreshes the view. SourceResults and SourceErrors are announced
                // too, although this setter does not change them.
                if (_sourceValidationInfo != value)
                {
                    _sourceValidationInfo = value;
                }
                OnPropertyChanged("SourceValidationInfo");
                OnPropertyChanged("SourceResults");
                OnPropertyChanged("SourceErrors");

            }
        }

        public List<SourceWorksheetValidationViewModel> SourceResults
        {
            get { return _sourceResults; }
            set
            {
                // Example: results whose hasError values are true, false, true give a two-item
                // SourceErrors holding the first and third objects. The error list is rebuilt only
                // when a different list object is assigned, so adding items to the current list in
                // place leaves SourceErrors as it was.
                if (_sourceResults != value)
                {
                    _sourceResults = value;
                    List<SourceWorksheetValidationViewModel> list = new List<SourceWorksheetValidationViewModel>();
                    foreach (SourceWorksheetValidationViewModel sourceWorksheet in _sourceResults)
                        if (sourceWorksheet.hasError) list.Add(sourceWorksheet);

                    SourceErrors = list;

                }
                OnPropertyChanged("SourceResults");
                OnPropertyChanged("SourceResultsCount");
                OnPropertyChanged("SourceErrors");
            }
        }

        public int SourceResultsCount
        {
            // Throws NullReferenceException while SourceResults is null, as it is before
            // InitalizeValidationViewModel runs.
            get { return SourceResults.Count; }
        }

        public List<SourceWorksheetValidationViewModel> SourceErrors
        {
            get { return _sourceErrors; }
            set
            {
                if (_sourceErrors != value)
                {
                    _sourceErrors = value;
                }
                OnPropertyChanged("SourceErrors");
                // HasSourceErrors and SourceErrorsCount derive from this list and are announced
                // with it. SourceErrorHeader and SourceErrorHeaderText are not announced here.
                OnPropertyChanged("HasSourceErrors");
                OnPropertyChanged("SourceErrorsCount");
            }
        }

        public bool HasSourceErrors
        {
            get { return SourceErrors.Count > 0; }
        }

        public int SourceErrorsCount
        {
            get { return SourceErrors.Count; }
        }

        /// <summary>
        /// Headers chain in the order source, worksheet, link. Example: 2 source errors, 1 sheet
        /// error and 0 link errors give the plural source text followed by " | ", then the singular
        /// sheet text with no separator, because no link errors follow.
        /// </summary>
        public string SourceErrorHeader
        {
            get
            {
                string errorSeparator = " | ";
                string displayString = SourceErrorHeaderText;

                if (HasSheetErrors || HasLinkErrors) displayString += errorSeparator;

                return displayString;
            }
        }

        public string SourceErrorHeaderText
        {
            get
            {
                // A count above 1 picks the plural string; both 0 and 1 get the singular one.
                if (SourceErrors.Count > 1) return ResourceStrings.Linking_SourceErrors;
                return ResourceStrings.Linking_SourceError;
            }
        }

        public string SourceResultHeaderText
        {
            get
            {
                if (SourceResultsCount > 0) return ResourceStrings.Linking_SourceResults;
                return ResourceStrings.Linking_SourceResult;
            }
        }

        public bool SourceIsExpanded
        {
            get { return _sourceIsExpanded; }
            set
            {
                _sourceIsExpanded = value;
                OnPropertyChanged("SourceIsExpanded");
            }
        }

        public List<IndividualLinkValidationViewModel> LinkValidationInfo
        {
            get { return _linkValidationInfo; }
            set
            {
                if (_linkValidationInfo != value)
                {
                    _linkValidationInfo = value;
                }
                OnPropertyChanged("LinkValidationInfo");
                OnPropertyChanged("LinkResults");
                OnPropertyChanged("LinkErrors");
            }
        }

        public List<IndividualLinkValidationViewModel> LinkResults
        {
            get { return _linkResults; }
            set
            {
                // Same filtering as SourceResults: items with hasError set are kept as the same
                // objects, and the error list is rebuilt only when a new list object is assigned.
                if (_linkResults != value)
                {
                    _linkResults = value;
                    List<IndividualLinkValidationViewModel> list = new List<IndividualLinkValidationViewModel>();
                    foreach (IndividualLinkValidationViewModel link in _linkResults)
                        if (link.hasError) list.Add(link);

                    LinkErrors = list;
                }
                OnPropertyChanged("LinkResults");
                OnPropertyChanged("LinkResultsCount");
                OnPropertyChanged("LinkErrors");
            }
        }

        /// <summary>
        /// Like the other counts, this throws while its list is null.
        /// </summary>
        public int LinkResultsCount { get { return LinkResults.Count; } }

        public List<IndividualLinkValidationViewModel> LinkErrors
        {
            get { return _linkErrors; }
            set
            {
                if (_linkErrors != value)
                {
                    _linkErrors = value;
                }
                OnPropertyChanged("LinkErrors");
                OnPropertyChanged("HasLinkErrors");
                OnPropertyChanged("LinkErrorsCount");
            }
        }

        public bool HasLinkErrors
        {
            // True for one or more link errors. Both the source and sheet headers read it to
            // decide whether to append a separator.
            get { return LinkErrors.Count > 0; }
        }

        public int LinkErrorsCount { get { return LinkErrors.Count; } }

        public string LinkErrorHeaderText
        {
            get
            {

                if (LinkErrors.Count > 1) return ResourceStrings.Linking_IndividualLinkErrors;
                return ResourceStrings.Linking_IndividualLinkError;
            }
        }

        /// <summary>
        /// Created only in the main constructor; on a designer instance it stays null.
        /// </summary>
        public ICommand GoToDestinationCommand { get; set; }

        /// <summary>
        /// The parameter must be an IndividualLinkValidationViewModel. With any other value,
        /// including null, the as cast gives null and reading Id throws NullReferenceException.
        /// </summary>
        protected void GoToDestination(object linkModel)
        {
            IndividualLinkValidationViewModel link = linkModel as IndividualLinkValidationViewModel;
            _adapter.GoToDestinationById(link.Id);
        }

        public string LinkResultHeaderText
        {
            get
            {
                if (LinkResultsCount > 0) return ResourceStrings.Linking_IndividualLinkResults;
                return ResourceStrings.Linking_IndividualLinkResult;
            }
        }

        public bool LinkIsExpanded
        {
            get { return _linkIsExpanded; }
            set
            {
                _linkIsExpanded = value;
                OnPropertyChanged("LinkIsExpanded");
            }
        }

        public List<SourceWorksheetValidationViewModel> SheetValidationInfo
        {
            get { return _sheetValidationInfo; }
            set
            {
                if (_sheetValidationInfo != value)
                {
                    _sheetValidationInfo = value;
                }
                OnPropertyChanged("SheetValidationInfo");
                OnPropertyChanged("SheetResults");
                OnPropertyChanged("SheetErrors");
            }
        }

        public List<SourceWorksheetValidationViewModel> SheetResults
        {
            get { return _sheetResults; }
            set
            {
                if (_sheetResults != value)
                {
                    _sheetResults = value;
                    List<SourceWorksheetValidationViewModel> list = new List<SourceWorksheetValidationViewModel>();
                    foreach (SourceWorksheetValidationViewModel sheet in _sheetResults)
                        if (sheet.hasError) list.Add(sheet);

                    SheetErrors = list;

                }
                OnPropertyChanged("SheetResults");
                OnPropertyChanged("SheetResultsCount");
                OnPropertyChanged("SheetErrors");
            }
        }

        public int SheetResultsCount
        {
            get { return SheetResults.Count; }
        }

        public List<SourceWorksheetValidationViewModel> SheetErrors
        {
            get { return _sheetErrors; }
            set
            {
                if (_sheetErrors != value)
                {
                    _sheetErrors = value;
                }
                OnPropertyChanged("SheetErrors");
                OnPropertyChanged("HasSheetErrors");
                OnPropertyChanged("SheetErrorsCount");
            }
        }

        /// <summary>
        /// True for one or more worksheet errors; SourceErrorHeader reads it to decide on its
        /// separator.
        /// </summary>
        public bool HasSheetErrors
        {
            get { return SheetErrors.Count > 0; }
        }

        public int SheetErrorsCount
        {
            get { return SheetErrors.Count; }
        }

        /// <summary>
        /// Worksheet headers sit between the source and link headers, so only link errors add the
        /// separator here.
        /// </summary>
        public string SheetErrorHeader
        {
            get
            {
                string errorSeparator = " | ";
                string displayString = SheetErrorHeaderText;

                if (HasLinkErrors) displayString += errorSeparator;

                return displayString;
            }
        }

        public string SheetErrorHeaderText
        {
            get
            {
                if (SheetErrors.Count > 1) return ResourceStrings.Linking_WorksheetErrors;
                return ResourceStrings.Linking_WorksheetError;
            }
        }

        public string SheetResultHeaderText
        {
            get
            {
                if (SheetResultsCount > 0) return ResourceStrings.Linking_WorksheetResults;
                return ResourceStrings.Linking_WorksheetResult;
            }
        }

        public bool SheetIsExpanded
        {
            get { return _sheetIsExpanded; }
            set
            {
                _sheetIsExpanded = value;
                OnPropertyChanged("SheetIsExpanded");
            }
        }

        /// <summary>
        /// Removes the pub/sub subscription made in the constructor.
        /// </summary>
        public void Dispose()
        {
            // Throws NullReferenceException on an instance built with the parameterless
            // constructor, because _pubSub is null there.
            _pubSub.Unsubscribe(PubSubEvents.LinkedItemManager.ShowOnlyErrors, new EventHandler<Message>(ShowOnlyErrorsResponseEventHandler));
        }
    }
}
