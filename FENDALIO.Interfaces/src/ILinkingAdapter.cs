/*
 * Declares link operations between files and slides: listing links by slide or by source,
 * navigating, updating, unlinking, changing source and validating. Most results come back as
 * strings. Calls that act on several links take linkIds as one JSON array string.
 */
namespace FENDALIO.Interfaces
{
	public interface ILinkingAdapter
	{
		string GetInitializeLimInformation();

		string GetAllLinksBySlide(bool refreshLinks);

		string GetAllLinksBySource(bool refreshLinks);

		void GoToDestinationById(string id);

		void GoToSourceById(string id);

		void GoToSlideById(string id);

		string GetAllScenarios();

		string UpdateAllLinks();

		string UpdateLinks(string linkIds); // linkIds are json serialized strings in format "["linkId1","linkId2"]"  so you can just add new ones to the array.

		bool CheckForNewVersionsOnUpdate(string linkIds);

		void DisableNewVersionDetectionForFile();

		string UnlinkLinks(string linkIds);

		string ChangeSourceInitialize(string linkIds);

		string GetFileDetails(string fullFilename);

		string ChangeSourceValidatePathAndUpdate(string linkIds, string newPath);

		/// <summary>
		/// Takes the same linkIds and newPath pair as ChangeSourceValidatePathAndUpdate, plus a
		/// bool saying whether the source changed.
		/// </summary>
		string NewVersionValidateAndUpdate(string linkIds, string newPath, bool hasSourceChanged);

		string ChangeSourceUpdate();

		string GetPath();

		void UpdateLinkInfoDisplayName(string linkId, string displayName);

		void HighlightLinks(string linkIds);

		void UpdateScenarioInformation(string linkId, string scenarioId);

		string ValidateAllLinks(bool runValidate);

		string ValidateLinks(string linkIds, bool runValidate);

		void Cleanup();

		void CleanNewValidLinkCache();

		void SetCloudLinkingDoNotShow(bool doNotShow);

		bool CloudLinkingShowPrompt(string linkIds);
	}
}
