/*
 * Builds the link view grouped by slide. The constructor asks the adapter for the links by slide
 * and for the scenario list as JSON, parses both, and hands them to the base class helpers. Those
 * helpers create hooked parent links and set the scenario data. The parameterless constructor does
 * the same with separate mock adapter instances. Location navigation goes through a parent link,
 * using its first child's id to reach the slide.
 */
using FENDALIO.Interfaces;
using FENDALIO.Utilities;
using MITEZA.LinkingUi.Shared;
using MITEZA.PubSub;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace MITEZA.LinkingUi.ViewBy.ViewByLocation
{
    public class ViewByLocationViewModel : ViewByBaseViewModel
    {
        #region Constructors

        public ViewByLocationViewModel() : base()
        {
            List<ApiLinkSourceModel> linkInfo = JsonUtilities.ParseJson<List<ApiLinkSourceModel>>(new MockLinkingAdapter().GetAllLinksBySlide(false));
            AllLinks = InitalizeParentLinks(linkInfo);

            PresentationScenarioModel pScenarios = JsonUtilities.ParseJson<PresentationScenarioModel>(new MockLinkingAdapter().GetAllScenarios());
            InitializePresentationScenarioData(pScenarios);
        }

        public ViewByLocationViewModel(ILinkingAdapter adapter, OfficeApplicationType appType, PubSubManager pubsub) : base(adapter, appType, pubsub)
        {
            List<ApiLinkSourceModel> linkInfo = JsonUtilities.ParseJson<List<ApiLinkSourceModel>>(Adapter.GetAllLinksBySlide(false));
            AllLinks = InitalizeParentLinks(linkInfo);

            PresentationScenarioModel pScenarios = JsonUtilities.ParseJson<PresentationScenarioModel>(Adapter.GetAllScenarios());
            InitializePresentationScenarioData(pScenarios);
        }

        /// <summary>
        /// The snapshot is a new collection of per-parent clones, so later additions to or removals
        /// from AllLinks do not change it.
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

        /// <summary>
        /// The parameter must be a parent link with at least one child; the adapter finds the slide
        /// from the first child's id.
        /// </summary>
        protected override void GoToLocation(object link)
        {
            string linkId = (link as ParentLinkViewModel).ParentLinkInfo[0].ChildLinkInfo.Id;
            Adapter.GoToSlideById(linkId);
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
