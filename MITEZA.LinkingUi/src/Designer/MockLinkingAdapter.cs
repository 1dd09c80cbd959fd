using FENDALIO.Interfaces;
using FENDALIO.Utilities;
using MITEZA.LinkingUi.Shared;
using MITEZA.LinkingUi.Validation;
using System;
using System.Collections.Generic;

namespace MITEZA.LinkingUi
{
    /// <summary>
    /// Designer adapter behind the parameterless view model constructors: the read calls give an
    /// empty link list, no scenarios and an empty validation, and the actions throw
    /// NotImplementedException, so only read calls are usable at design time.
    /// </summary>
    class MockLinkingAdapter : ILinkingAdapter
    {
        /// <summary>
        /// The model is default-constructed, so the view gets every field at its default without
        /// any open document.
        /// </summary>
        public string GetInitializeLimInformation()
        {
            return JsonUtilities.ToJson(new ApiLimInitializeViewModel(), true, false);
        }

        public string GetAllLinksBySlide(bool refreshLinks)
        {
            // An empty list rather than null gives the bound link views no rows. refreshLinks is
            // ignored.
            return JsonUtilities.ToJson(new List<ApiLinkSourceModel>(), true, false);
        }

        public string GetAllLinksBySource(bool refreshLinks)
        {
            return JsonUtilities.ToJson(new List<ApiLinkSourceModel>(), true, false);
        }

        public string GetAllScenarios()
        {
            // ScenarioList is set explicitly so the JSON carries an empty scenario list.
            return JsonUtilities.ToJson(new PresentationScenarioModel { ScenarioList = new List<ScenarioDataModel>() }, true, false);
        }

        public string ValidateAllLinks(bool runValidate)
        {
            // All three error lists are empty, so the design view shows a validation with no
            // errors. runValidate is ignored.
            ValidationResponseModel response = new ValidationResponseModel
            {
                SourceErrors = new List<SourceWorksheetValidationViewModel>(),
                LinkErrors = new List<IndividualLinkValidationViewModel>(),
                SheetErrors = new List<SourceWorksheetValidationViewModel>()
            };
            return JsonUtilities.ToJson(response, true, false);
        }

        /// <summary>
        /// No document stands behind these actions, so each throws rather than faking a result. A
        /// designer binding that invokes one fails at design time.
        /// </summary>
        public void GoToDestinationById(string id) { throw new NotImplementedException(); }
        public void GoToSourceById(string id) { throw new NotImplementedException(); }
        public void GoToSlideById(string id) { throw new NotImplementedException(); }
        public string UpdateAllLinks() { throw new NotImplementedException(); }
        public string UpdateLinks(string linkIds) { throw new NotImplementedException(); }
        public bool CheckForNewVersionsOnUpdate(string linkIds) { throw new NotImplementedException(); }
        public void DisableNewVersionDetectionForFile() { throw new NotImplementedException(); }
        public string UnlinkLinks(string linkIds) { throw new NotImplementedException(); }
        public string ChangeSourceInitialize(string linkIds) { throw new NotImplementedException(); }
        public string GetFileDetails(string fullFilename) { throw new NotImplementedException(); }
        public string ChangeSourceValidatePathAndUpdate(string linkIds, string newPath) { throw new NotImplementedException(); }
        public string NewVersionValidateAndUpdate(string linkIds, string newPath, bool hasSourceChanged) { throw new NotImplementedException(); }
        public string ChangeSourceUpdate() { throw new NotImplementedException(); }
        public string GetPath() { throw new NotImplementedException(); }
        public void UpdateLinkInfoDisplayName(string linkId, string displayName) { throw new NotImplementedException(); }
        public void HighlightLinks(string linkIds) { throw new NotImplementedException(); }
        public void UpdateScenarioInformation(string linkId, string scenarioId) { throw new NotImplementedException(); }
        public string ValidateLinks(string linkIds, bool runValidate) { throw new NotImplementedException(); }
        public void Cleanup() { throw new NotImplementedException(); }
        public void CleanNewValidLinkCache() { throw new NotImplementedException(); }
        public void SetCloudLinkingDoNotShow(bool doNotShow) { throw new NotImplementedException(); }
        public bool CloudLinkingShowPrompt(string linkIds) { throw new NotImplementedException(); }
    }
}
