/*
 * Shared base for the link list views. It turns adapter link data into a collection of parent link
 * view models and merges their checked, expanded and scenario states into view-wide properties.
 * Each parent's PropertyChanged is hooked to ParentLink_PropertyChanged, which re-raises
 * notifications for AllChecked, IsExpanded and SelectedPresentationScenario; their getters
 * recompute from AllLinks on every read. Derived classes load links and scenarios in their
 * constructors and supply cloning and location navigation. They also pass an earlier link state to
 * RefreshParentLinks so user choices survive a reload. Dispose releases the parent links and
 * leaves AllLinks null.
 */
using MITEZA.LinkingUi.Shared;
using MITEZA.Localization;
using MITEZA.OfficeUi;
using MITEZA.OfficeUi.Commands;
using MITEZA.PubSub;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Input;

namespace MITEZA.LinkingUi.ViewBy
{
    public abstract class ViewByBaseViewModel : NotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// Set once in a constructor and handed to every parent link created in
        /// InitalizeParentLinks.
        /// </summary>
        protected PubSubManager PubSub { get; private set; }
        protected FENDALIO.Interfaces.ILinkingAdapter Adapter { get; private set; }
        protected FENDALIO.Interfaces.OfficeApplicationType AppType { get; private set; }

        private bool _isExpanded;
        private ObservableCollection<ParentLinkViewModel> _allLinks;
        /// <summary>
        /// Sentinel scenario ids. The parent-link default marks a link on its default scenario. The
        /// presentation default is the entry this class returns as the mixed selection; in Word it
        /// is renamed to the document scenario text.
        /// </summary>
        private readonly string defaultParentLinkScenarioId = "-1";
        private readonly string defaultPresentationScenarioId = "-2";
        private List<ScenarioDataModel> _presentationScenarios;
        private bool _presentationScenariosEnabled;
        private bool _presentationScenariosActive;

        /// <summary>
        /// prevLinks is the earlier state, matched against AllLinks by parent id. The derived view
        /// models pass it straight to RefreshParentLinks.
        /// </summary>
        public abstract void RefreshView(ObservableCollection<ParentLinkViewModel> prevLinks);
        public abstract ObservableCollection<ParentLinkViewModel> CloneAllLinks();
        protected abstract void GoToLocation(object link);

        /// <summary>
        /// Parameterless construction needs nothing from the caller: it uses a mock adapter,
        /// PowerPoint as the application type, and a new messaging manager.
        /// </summary>
        public ViewByBaseViewModel()
        {
            Adapter = new MockLinkingAdapter();
            AppType = FENDALIO.Interfaces.OfficeApplicationType.PowerPoint;
            _isExpanded = true;
            PubSub = new PubSubManager();
        }

        public ViewByBaseViewModel(FENDALIO.Interfaces.ILinkingAdapter adapter, FENDALIO.Interfaces.OfficeApplicationType appType, PubSubManager pubsub)
        {
            Adapter = adapter;
            AppType = appType;
            _isExpanded = true;
            PubSub = pubsub;

            // GoToLocation is abstract, so each derived class decides what kind of item its
            // location command expects as a parameter.
            GoToSourceCommand = new RelayCommand<object>(GoToSource);
            GoToLocationCommand = new RelayCommand<object>(GoToLocation);
            GoToDestinationCommand = new RelayCommand<object>(GoToDestination);
        }

        /// <summary>
        /// Each new parent link starts unchecked and expanded. Its PropertyChanged is hooked before
        /// it is added, so later checks, expansions and scenario changes reach the view-wide
        /// properties. An empty list gives an empty collection.
        /// </summary>
        protected ObservableCollection<ParentLinkViewModel> InitalizeParentLinks(List<ApiLinkSourceModel> linkInfo)
        {
            ObservableCollection<ParentLinkViewModel> links = new ObservableCollection<ParentLinkViewModel>();

            foreach (var link in linkInfo)
            {
                var parentLinkViewModel = new ParentLinkViewModel(link, Adapter, AppType, PubSub);
                parentLinkViewModel.ParentLinkIsChecked = false;
                parentLinkViewModel.ParentLinkIsExpanded = true;
                parentLinkViewModel.PropertyChanged += ParentLink_PropertyChanged;

                links.Add(parentLinkViewModel);
            }

            return links;
        }

        protected void InitializePresentationScenarioData(PresentationScenarioModel presentationScenario)
        {
            List<ScenarioDataModel> scenarios = new List<ScenarioDataModel>();
            foreach (ScenarioDataModel scenario in presentationScenario.ScenarioList)
            {
                // Only in Word is the presentation-default scenario renamed to the localized
                // document text. The scenario object itself is changed before it is stored in the
                // list.
                if (scenario.Id == this.defaultPresentationScenarioId && AppType == FENDALIO.Interfaces.OfficeApplicationType.Word)
                {
                    scenario.ScenarioName = ResourceStrings.Linking_SetDocumentScenario;
                }

                scenarios.Add(scenario);
            }

            // These setters notify unconditionally, so bindings refresh even when the new values
            // equal the old ones.
            this.PresentationScenarios = scenarios;
            this.PresentationScenariosEnabled = presentationScenario.isEnabled;
            this.PresentationScenariosActive = presentationScenario.isactive;
        }

        protected void RefreshParentLinks(ObservableCollection<ParentLinkViewModel> prevLinks)
        {
            ObservableCollection<ParentLinkViewModel> links = new ObservableCollection<ParentLinkViewModel>();

            // Parents are matched by id, not by position. A current parent with no match in
            // prevLinks keeps the state it was created with. A matched one gets its child state
            // from the old parent via RefreshChildLinks, then takes the old expansion state.
            foreach (var link in this.AllLinks)
            {
                ParentLinkViewModel old = FindParentLink(prevLinks, link.ParentLinkModelInfo.id);
                if (old != null)
                {
                    link.RefreshChildLinks(old);
                    link.ParentLinkIsExpanded = old.ParentLinkIsExpanded;
                }
            }
        }

        /// <summary>
        /// Linear search. With duplicate ids the first match wins, and null is returned when
        /// nothing matches.
        /// </summary>
        private ParentLinkViewModel FindParentLink(ObservableCollection<ParentLinkViewModel> links, int id)
        {
            foreach (var link in links)
            {
                if (link.ParentLinkModelInfo.id == id)
                {
                    return link;
                }
            }
            return null;
        }

        /// <summary>
        /// Keeps handler subscriptions in step with collection membership: added parents get
        /// ParentLink_PropertyChanged hooked, and removed ones get it unhooked. A replace action
        /// carries both lists, so both branches run.
        /// </summary>
        protected void ParentLink_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            IList newChangedParentLINKS = e.NewItems;
            IList oldChangedParentLINKS = e.OldItems;

            if (newChangedParentLINKS != null)
            {
                RegisterEventHandlerForNewItemsAndUpdateModel(newChangedParentLINKS);
            }
            if (oldChangedParentLINKS != null)
            {
                DeregisterEventHandlersForRemovedItemsAndUpdateModel(oldChangedParentLINKS);
            }
        }

        private void RegisterEventHandlerForNewItemsAndUpdateModel(IList changedParentLinks)
        {
            foreach (var p in changedParentLinks)
            {
                ParentLinkViewModel pvm = p as ParentLinkViewModel;
                // Items that are not parent link view models are skipped without error.
                if (pvm != null)
                {
                    pvm.PropertyChanged += ParentLink_PropertyChanged;
                }
            }
        }

        private void DeregisterEventHandlersForRemovedItemsAndUpdateModel(IList oldParentLinks)
        {
            foreach (var p in oldParentLinks)
            {
                ParentLinkViewModel pvm = p as ParentLinkViewModel;
                if (pvm != null)
                {
                    pvm.PropertyChanged -= ParentLink_PropertyChanged;
                }
            }
        }

        /// <summary>
        /// Maps a parent property to the view-wide property it feeds. For example, one parent being
        /// checked makes bindings re-read AllChecked. Other property names are ignored.
        /// </summary>
        protected void ParentLink_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "ParentLinkIsChecked")
            {
                OnPropertyChanged("AllChecked");
            }
            else if (e.PropertyName == "ParentLinkIsExpanded")
            {
                OnPropertyChanged("IsExpanded");
            }
            else if (e.PropertyName == "SelectedParentLinkScenario")
            {
                OnPropertyChanged("SelectedPresentationScenario");
            }
        }

        public bool IsPowerPoint => AppType == FENDALIO.Interfaces.OfficeApplicationType.PowerPoint;

        /// <summary>
        /// The getter recomputes from the parents on each read. The setter pushes the value to
        /// every parent, and each parent's own change notification comes back through
        /// ParentLink_PropertyChanged as another IsExpanded notification.
        /// </summary>
        public bool IsExpanded
        {
            get
            {
                CheckParentLinkExpandedState();
                return _isExpanded;
            }
            set
            {
                _isExpanded = value;

                foreach (var parentLinkViewModel in AllLinks)
                {
                    parentLinkViewModel.ParentLinkIsExpanded = value;
                }
                OnPropertyChanged("IsExpanded");
            }
        }

        /// <summary>
        /// Results: no links gives true; all collapsed gives false; all expanded gives true; a mix
        /// such as [false, true] gives true, because the first differing link forces true.
        /// </summary>
        private void CheckParentLinkExpandedState()
        {
            _isExpanded = true;
            if (AllLinks.Count > 0)
            {
                _isExpanded = AllLinks[0].ParentLinkIsExpanded;

                foreach (var parentLinkViewModel in AllLinks)
                {
                    // if the curr parent link isn't the same state, default to true.
                    if (_isExpanded != parentLinkViewModel.ParentLinkIsExpanded)
                    {
                        _isExpanded = true;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// All-or-nothing: true only when no parent is unchecked, so an empty list reads as true,
        /// while [true, false] reads as false. Setting it writes the value to every parent, each of
        /// which raises ParentLinkIsChecked back into ParentLink_PropertyChanged.
        /// </summary>
        public bool AllChecked
        {
            get
            {
                bool check = true;
                foreach (var parentLinkViewModel in AllLinks)
                {
                    if (parentLinkViewModel.ParentLinkIsChecked == false)
                    {
                        check = false;
                        break;
                    }
                }
                return check;
            }
            set
            {
                foreach (var parentLinkViewModel in AllLinks)
                {
                    parentLinkViewModel.ParentLinkIsChecked = value;
                }
                OnPropertyChanged("AllChecked");
            }
        }

        public ObservableCollection<ParentLinkViewModel> AllLinks
        {
            get { return _allLinks; }
            set
            {
                if (_allLinks != value)
                {
                    _allLinks = value;
                    OnPropertyChanged("AllLinks");
                }
            }
        }

        public ScenarioDataModel SelectedPresentationScenario
        {
            // With no parent links this getter returns null, which shows an empty selection.
            get
            {
                // Get the selected scenario from the first ParentLink, and iterate through all
                // other ParentLink scenarios to see if they are all the same. If so - the 
                // selected presentation scenario matches the ParentLink - else set it to scenario mixed.
                if (AllLinks.Count == 0)
                {
                    return null;
                }
                // Every parent must have a non-null SelectedParentLinkScenario. Example: parents
                // on scenarios A, A, B give the mixed entry. Parents on A, A, A give A's model
                // from PresentationScenarios, or null if A is not listed there.
                string scenarioId = AllLinks[0].SelectedParentLinkScenario.Id;
                ScenarioDataModel scenarioMixed = GetScenarioModel(this.defaultPresentationScenarioId);

                if (scenarioId == this.defaultParentLinkScenarioId)
                {
                    return scenarioMixed;
                }
                else
                {
                    foreach (ParentLinkViewModel parentLink in AllLinks)
                    {
                        if (scenarioId != parentLink.SelectedParentLinkScenario.Id)
                        {
                            return scenarioMixed;
                        }
                    }
                }
                return GetScenarioModel(scenarioId);
            }
            set
            {
                // Null and the two sentinel ids are not pushed to the parents, but the
                // notification is still raised. Bindings then re-read the getter and show the
                // value computed from the parents rather than the one picked.
                if (value != null 
                    && value.Id != this.defaultPresentationScenarioId
                    && value.Id != this.defaultParentLinkScenarioId)
                {
                    // change all the ParentLink scenarios to what the Presentation scenario is
                    foreach (ParentLinkViewModel ParentLink in AllLinks)
                    {
                        // Each parent looks the id up in its own scenario list rather than sharing
                        // this model object.
                        ParentLink.SelectedParentLinkScenario = ParentLink.GetScenarioModel(value.Id);
                    }
                }
                OnPropertyChanged("SelectedPresentationScenario");
            }
        }

        public List<ScenarioDataModel> PresentationScenarios
        {
            get { return _presentationScenarios; }
            set
            {
                _presentationScenarios = value;
                OnPropertyChanged("PresentationScenarios");
            }
        }

        public bool PresentationScenariosEnabled
        {
            get { return _presentationScenariosEnabled; }
            set
            {
                _presentationScenariosEnabled = value;
                OnPropertyChanged("PresentationScenariosEnabled");
            }
        }

        public bool PresentationScenariosActive
        {
            get { return _presentationScenariosActive; }
            set
            {
                _presentationScenariosActive = value;
                OnPropertyChanged("PresentationScenariosActive");
            }
        }

        /// <summary>
        /// Linear lookup by id that returns null when nothing matches. PresentationScenarios must
        /// already be set; the derived constructors do this through
        /// InitializePresentationScenarioData.
        /// </summary>
        public ScenarioDataModel GetScenarioModel(string id)
        {
            foreach (ScenarioDataModel scenario in PresentationScenarios)
            {
                if (scenario.Id == id)
                {
                    return scenario;
                }
            }

            return null;
        }

        /// <summary>
        /// Collects the ids of checked child links only, in parent-then-child order. A parent whose
        /// children are all unchecked adds nothing.
        /// </summary>
        public List<string> GetAllSelectedLinks()
        {
            List<string> linkIds = new List<string>();
            foreach (ParentLinkViewModel parentLink in AllLinks)
            {
                foreach (ChildLinkViewModel childLink in parentLink.ParentLinkInfo)
                {
                    if (childLink.ChildLinkIsChecked)
                    {
                        linkIds.Add(childLink.ChildLinkInfo.Id);
                    }
                }
            }

            return linkIds;
        }

        /// <summary>
        /// Compares the full source file of each checked child with that of the first checked
        /// child, stopping both loops at the first mismatch. The comparison is case-sensitive. With
        /// zero or one checked child the result is true; checked children from a.xlsx, a.xlsx,
        /// b.xlsx give false.
        /// </summary>
        public bool AreAllLinksFromSameSource()
        {
            List<string> sourceFiles = new List<string>();
            string firstSourceFile = "";
            bool allMatch = true;
            foreach (ParentLinkViewModel parentLink in AllLinks)
            {
                foreach (ChildLinkViewModel childLink in parentLink.ParentLinkInfo)
                {
                    if (childLink.ChildLinkIsChecked)
                    {
                        if (firstSourceFile == "")
                        {
                            firstSourceFile = childLink.FullSourceFile;
                        }
                        else if (!firstSourceFile.Equals(childLink.FullSourceFile))
                        {
                            allMatch = false;
                            break;
                        }
                    }
                }
                if (allMatch == false)
                {
                    break;
                }
            }

            return allMatch;
        }

        /// <summary>
        /// Returns true as soon as any child link is checked. A null or empty AllLinks, or one with
        /// nothing checked, gives false.
        /// </summary>
        public bool CanUpdateSelectedLinks()
        {
            if (AllLinks != null && AllLinks.Count > 0)
            {
                foreach (ParentLinkViewModel parentLink in AllLinks)
                {
                    foreach (ChildLinkViewModel childLink in parentLink.ParentLinkInfo)
                    {
                        if (childLink.ChildLinkIsChecked)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        public ICommand GoToSourceCommand { get; set; }

        /// <summary>
        /// The command parameter must be a child link; the adapter navigates by that child's id.
        /// </summary>
        protected void GoToSource(object link)
        {
            ChildLinkViewModel clink = link as ChildLinkViewModel;
            Adapter.GoToSourceById(clink.ChildLinkInfo.Id);
        }

        public ICommand GoToLocationCommand { get; set; }

        public ICommand GoToDestinationCommand { get; set; }

        /// <summary>
        /// Same pattern as GoToSource: the parameter must be a child link, whose id is handed to
        /// the adapter.
        /// </summary>
        protected void GoToDestination(object childLink)
        {
            ChildLinkViewModel child = childLink as ChildLinkViewModel;
            Adapter.GoToDestinationById(child.ChildLinkInfo.Id);
        }

        /// <summary>
        /// Disposes every parent, clears the collection, detaches the collection handler and drops
        /// the reference. A second call does nothing because AllLinks is then null. Members that
        /// iterate AllLinks must not be used after this.
        /// </summary>
        public virtual void Dispose()
        {
            if (AllLinks != null)
            {
                DisposeAllLinks();
                AllLinks.CollectionChanged -= ParentLink_CollectionChanged;
                AllLinks = null;
            }
        }

        /// <summary>
        /// Disposes each link in the given collection, then empties it; the collection itself stays
        /// usable.
        /// </summary>
        public void DisposeOldLinks(ObservableCollection<ParentLinkViewModel> oldLinks)
        {
            foreach (ParentLinkViewModel link in oldLinks)
            {
                link.Dispose();
            }
            oldLinks.Clear();
        }

        /// <summary>
        /// AllLinks must be non-null here; Dispose checks this before calling.
        /// </summary>
        public void DisposeAllLinks()
        {
            foreach (ParentLinkViewModel link in AllLinks)
            {
                link.Dispose();
            }
            AllLinks.Clear();
        }
    }
}
