/*
 * Builds the link view grouped by source. The constructor loads the links by source and the
 * scenario list from the adapter as JSON, parses them, and hands them to the base class. It then
 * creates a command that opens a parent's source. The parameterless constructor uses separate mock
 * adapter instances instead. Unlike the slide-grouped view, GoToLocation here takes a single child
 * link, and LocationHeader picks the location label from the host application.
 */
using FENDALIO.Interfaces;
using FENDALIO.Utilities;
using MITEZA.LinkingUi.Shared;
using MITEZA.Localization;
using MITEZA.OfficeUi.Commands;
using MITEZA.PubSub;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace MITEZA.LinkingUi.ViewBy.ViewBySource
{
    public class ViewBySourceViewModel : ViewByBaseViewModel
    {
        #region Constructors

        public ViewBySourceViewModel() : base()
        {
            List<ApiLinkSourceModel> linkInfo = JsonUtilities.ParseJson<List<ApiLinkSourceModel>>(new MockLinkingAdapter().GetAllLinksBySource(false));
            AllLinks = InitalizeParentLinks(linkInfo);

            PresentationScenarioModel pScenarios = JsonUtilities.ParseJson<PresentationScenarioModel>(new MockLinkingAdapter().GetAllScenarios());
            InitializePresentationScenarioData(pScenarios);
        }

        public ViewBySourceViewModel(ILinkingAdapter adapter, OfficeApplicationType appType, PubSubManager pubsub) : base(adapter, appType, pubsub)
        {
            List<ApiLinkSourceModel> linkInfo = JsonUtilities.ParseJson<List<ApiLinkSourceModel>>(Adapter.GetAllLinksBySource(false));
            AllLinks = InitalizeParentLinks(linkInfo);

            PresentationScenarioModel pScenarios = JsonUtilities.ParseJson<PresentationScenarioModel>(Adapter.GetAllScenarios());
            InitializePresentationScenarioData(pScenarios);

            GoToParentSourceCommand = new RelayCommand<object>(GoToParentSource);
        }

        /// <summary>
        /// Same cloning as the slide-grouped view: a new collection holding each parent's own
        /// clone.
        /// </summary>
        public override ObservableCollection<ParentLinkViewModel> CloneAllLinks()
        {
            ObservableCollection<ParentLinkViewModel> links = new ObservableCollection<ParentLinkViewModel>();
            foreach (ParentLinkViewModel pModel in AllLinks)
            {
                ParentLinkViewModel parentLink = pModel.Clone() as ParentLinkViewModel;
                links.Add(parentLink);
            }

            return links;
        }

        public override void RefreshView(ObservableCollection<ParentLinkViewModel> _previousLinkState)
        {
            RefreshParentLinks(_previousLinkState);
        }

        #endregion

        #region Properties
        /// <summary>
        /// Word gets the page label; every other application type, PowerPoint included, gets the
        /// slide label.
        /// </summary>
        public string LocationHeader
        {
            get
            {
                if (AppType == OfficeApplicationType.Word)
                {
                    return ResourceStrings.Linking_Page;
                }

                return ResourceStrings.Linking_SlideCaps;
            }
        }
        #endregion

        #region Command

        public ICommand GoToParentSourceCommand { get; set; }

        /// <summary>
        /// The parameter must be a parent link with at least one child; the adapter opens the
        /// source from the first child's id.
        /// </summary>
        protected void GoToParentSource(object link)
        {
            ParentLinkViewModel plink = link as ParentLinkViewModel;
            string linkId = plink.ParentLinkInfo[0].ChildLinkInfo.Id; // they are all from the same source

            Adapter.GoToSourceById(linkId);
        }
        #endregion

        /// <summary>
        /// Here the command parameter is a child link, not a parent, and the adapter navigates by
        /// that child's id.
        /// </summary>
        protected override void GoToLocation(object link)
        {
            ChildLinkViewModel clink = link as ChildLinkViewModel;
            Adapter.GoToSlideById(clink.ChildLinkInfo.Id);
        }

        #region Destructors
        /// <summary>
        /// Adds nothing beyond the base disposal.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
        }
        #endregion
    }
}
