/*
 * Static helpers for the change-source flow. BuildInitializeModel reports which link ids have a
 * source file that was found. CloneAndSetNewPathForLinkDestinations makes copies pointed at a new
 * path. After validation, AddValidLinksToDestinationCache splits those copies into cached
 * successes and leftover failures. BuildChangeSourceResultIfError turns the first failure into an
 * error result.
 */
using FENDALIO.ExcelLinking.Api;
using FENDALIO.Linking.Api;
using FENDALIO.Linking.Interfaces;
using FENDALIO.Linking.Validators;
using System.Collections.Generic;

namespace MITEZA.ExcelLinking.Api
{
    public static class ChangeSourceUiHelper 
    {
        /// <summary>
        /// Each id gets one IdExistsInFile entry, so an id that appears twice makes Add throw.
        /// UniqueFiles keeps an entry only when the HashSet does not find it equal to one already
        /// stored, which depends on how SourceFileInformation defines equality.
        /// </summary>
        public static ApiChangeSourceInitializeModel BuildInitializeModel(List<string> ids, Dictionary<string, ILinkDestination> LinkDestinations)
        {
            // Store information about how many links belong to each source file and whether
            // the source file was found.
            ApiChangeSourceInitializeModel changeSourceInitializeModel = new ApiChangeSourceInitializeModel();

            changeSourceInitializeModel.IdExistsInFile = new Dictionary<string, bool>();
            changeSourceInitializeModel.UniqueFiles = new HashSet<SourceFileInformation>();

            foreach (string id in ids)
            {
                // Get the corresponding destination. It is possible that we are using a clone
                // of the original, so don't assume it is the original link.
                SourceFileInformation info = LinksManagerHelper.GetSourceFileInformation(id, LinkDestinations);

                bool fileFound = info.FileFound;

                changeSourceInitializeModel.IdExistsInFile.Add(id, fileFound);
                changeSourceInitializeModel.UniqueFiles.Add(info);
            }

            return changeSourceInitializeModel;
        }

        /// <summary>
        /// Builds a new dictionary keyed by the same ids, each value a clone with FullFileName
        /// replaced by path. An id absent from LinkDestinations throws KeyNotFoundException at the
        /// indexer.
        /// </summary>
        public static Dictionary<string, ILinkDestination> CloneAndSetNewPathForLinkDestinations(List<string> ids, Dictionary<string, ILinkDestination> LinkDestinations, string path)
        {
            Dictionary<string, ILinkDestination> newLinkDestinations = new Dictionary<string, ILinkDestination>();

            foreach (string id in ids)
            {
                // The path is set on the clone's LinkInfo, not on the entry stored in
                // LinkDestinations.
                ILinkDestination currentLinkDestination = LinkDestinations[id].Clone();
                currentLinkDestination.LinkInfo.FullFileName = path;

                newLinkDestinations.Add(id, currentLinkDestination);
            }

            return newLinkDestinations;
        }

        /// <summary>
        /// Links whose validation succeeded, applied or not, are added to destinationCache.
        /// newLinkDestinations is then left holding only links that did not succeed. Adding a key
        /// that is already cached throws.
        /// </summary>
        public static void AddValidLinksToDestinationCache(Dictionary<string, ILinkDestination> newLinkDestinations, Dictionary<string, ILinkDestination> destinationCache)
        {
            foreach (KeyValuePair<string, ILinkDestination> link in newLinkDestinations)
            {
                if (link.Value.ValidationResult == ValidationResult.LinkValidationSuccessful || link.Value.ValidationResult == ValidationResult.LinkValidationSuccessfulNotApplied)
                {
                    destinationCache.Add(link.Key, link.Value);
                }
            }

            //Remove the valid destinations from new Link Destinations
            foreach (KeyValuePair<string, ILinkDestination> link in destinationCache)
            {
                // This loop walks the whole cache, so keys cached before this call are also
                // removed from newLinkDestinations. Removing an absent key does nothing.
                newLinkDestinations.Remove(link.Key);
            }
        }

        /// <summary>
        /// Returns an error result for the first link whose validation did not succeed. It returns
        /// null when every link succeeded, including when the dictionary is empty, so callers can
        /// treat null as no error.
        /// </summary>
        public static ApiChangeSourceResult BuildChangeSourceResultIfError(Dictionary<string, ILinkDestination> links)
        {
            //Only 1 link lets assume
            foreach (KeyValuePair<string, ILinkDestination> link in links)
            {
                if (link.Value.ValidationResult != ValidationResult.LinkValidationSuccessful && link.Value.ValidationResult != ValidationResult.LinkValidationSuccessfulNotApplied)
                {
                    string message = link.Value.ValidationErrorMessage;
                    // The validation detail is built from all links, not only the failing one.
                    // Passing true merges sheet errors into the link rows.
                    ApiLimValidationResult validateResult = LinksValidationUiHelper.BuildApiLimValidationResult(links, null, true);
                    
                    return new ApiChangeSourceResult()
                    {
                        ErrorSeverity = ErrorSeverity.Error,
                        Message = message,
                        ValidationResult = validateResult
                    };
                }
            }

            return null;
        }
    }
}
