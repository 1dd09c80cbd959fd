/*
 * Turns validated link destinations into the result objects shown by the links manager. When every
 * link succeeded, BuildApiLimValidationResult returns a SUCCESS result whose message depends on
 * the entry point. Otherwise each link is grouped into a row per source file and a row per sheet,
 * and also listed as its own link row. Error totals are gathered in static counters that
 * BuildApiLimValidationErrorResult resets at its start. Those counters are shared by every caller,
 * so one error build must finish before another begins.
 */
using FENDALIO.Collections;
using FENDALIO.Linking.Api;
using FENDALIO.Linking.Interfaces;
using FENDALIO.Linking.Validators;
using System.Collections.Generic;
using System.Linq;


namespace MITEZA.ExcelLinking.Api
{
    public static class LinksValidationUiHelper
    {
        /// <summary>
        /// Numbers the next new source row and starts at 1, so the first row is "SOURCE 1".
        /// </summary>
        private static int _sourceRowCounter;
        /// <summary>
        /// These three count links, not rows. For example, two links to the same missing file give
        /// one source row but a SourceErrorCount of 2.
        /// </summary>
        private static int _linkErrorCounter;
        private static int _sourceErrorCounter;
        private static int _sheetErrorCounter;

        /// <summary>
        /// Success means LinkValidationSuccessful or LinkValidationSuccessfulNotApplied. An empty
        /// list returns true.
        /// </summary>
        public static bool AreAllLinksValid(List<ILinkDestination> links)
        {
            foreach (ILinkDestination link in links)
            {
                if (link.ValidationResult != ValidationResult.LinkValidationSuccessful && link.ValidationResult != ValidationResult.LinkValidationSuccessfulNotApplied)
                {
                    return false;
                }
            }
            return true;
        }


        /// <summary>
        /// Keys each link by its DestinationId as a string. Two links with the same id make Add
        /// throw.
        /// </summary>
        public static Dictionary<string, ILinkDestination> CreateDictionaryOfILinkDestinationsToConvert(List<ILinkDestination> links)

        {
            int i = 0;
            Dictionary<string, ILinkDestination> ldToConvert = new Dictionary<string, ILinkDestination>();
            foreach (ILinkDestination link in links)
            {
                ldToConvert.Add(link.LinkInfo.DestinationId.ToString(), link);
                i++;
            }
            return ldToConvert;
        }

        private static void InitializeCountersForValidationErrors()
        {
            _sourceRowCounter = 1;
            _linkErrorCounter = 0;
            _sourceErrorCounter = 0;
            _sheetErrorCounter = 0;
        }

        /// <summary>
        /// An empty dictionary counts as all valid and yields SUCCESS. The entry point only chooses
        /// the success message, and "update" is the one value checked here.
        /// </summary>
        public static ApiLimValidationResult BuildApiLimValidationResult(Dictionary<string, ILinkDestination> links, string entryPoint = null, bool combineSheetAndLinkErrors = false)
        {

            // First iterate through all the links to see if any of them are errors and build the appropriate
            // ApiLimLinkResult
            if (AreAllLinksValid(links.Values.ToList()))
            {
                if (entryPoint == "update")
                {
                    return new ApiLimValidationResult
                    {
                        Result = "SUCCESS",
                        Message = Localization.ResourceStrings.LIMAllLinksSuccesUpdateResult
                    };
                }
                else
                {
                    return new ApiLimValidationResult
                    {
                        Result = "SUCCESS",
                        Message = Localization.ResourceStrings.LIMAllLinksSuccesValidateResult
                    };
                }
            }
            else
            {
                return BuildApiLimValidationErrorResult(links, combineSheetAndLinkErrors);
            }
        }
        /// <summary>
        /// Can also be called directly. With all links valid it still returns an "ERROR" result,
        /// with zero counts, a source row for each file and a link row for each link.
        /// </summary>
        public static ApiLimValidationResult BuildApiLimValidationErrorResult(Dictionary<string, ILinkDestination> links, bool combineSheetAndLinkErrors = false)
        {
            // Create list of Source Rows
            Dictionary<string, ApiLimValidateSourceRow> validationSourceRows = new Dictionary<string, ApiLimValidateSourceRow>();
            Dictionary<string, ApiLimValidateSourceRow> validationSheetRows = new SerializableDictionary<string, ApiLimValidateSourceRow>();
            List<ApiLimValidateLinkRow> validationLinkRows = new List<ApiLimValidateLinkRow>();

            // Must run before the loop, because the row builders below add to these static
            // counters.
            InitializeCountersForValidationErrors();

            foreach (KeyValuePair<string, ILinkDestination> destinationPair in links)
            {
                ValidationResult validationResult = destinationPair.Value.ValidationResult;

                // This will be the case when there is no workbook present and the links are from PPT 
                if (ApiValidationHelper.CheckForGlobalErrors(validationResult))
                {
                    return new ApiLimValidationResult
                    {
                        Result = "GLOBALERROR",
                        Message = destinationPair.Value.ValidationErrorMessage
                    };
                }

                BuildAndAddValidateSourceRows(validationSourceRows, destinationPair, validationResult);

                // When sheet and link errors are combined, no sheet rows are built, and sheet
                // errors show up as link rows instead.
                if (!combineSheetAndLinkErrors)
                {
                    BuildAndAddSheetLinkRows(validationSheetRows, destinationPair, validationResult);
                }

                BuildAndAddValidateLinkRows(validationLinkRows, destinationPair, validationResult, combineSheetAndLinkErrors);

            }
            // The source and sheet rows come out in the order the dictionary enumerates them. Link
            // rows keep the order of the loop.
            return new ApiLimValidationResult
            {
                Result = "ERROR",
                SourceErrorCount = _sourceErrorCounter,
                LinkErrorCount = _linkErrorCounter,
                SheetErrorCount = _sheetErrorCounter,
                SourceErrors = new List<ApiLimValidateSourceRow>(validationSourceRows.Values),
                SheetErrors = new List<ApiLimValidateSourceRow>(validationSheetRows.Values),
                LinkErrors = validationLinkRows
            };
        }

        /// <summary>
        /// Rows are keyed by FullFileName. The first link for a file creates the row, and later
        /// links are appended to it.
        /// </summary>
        private static void BuildAndAddValidateSourceRows(Dictionary<string, ApiLimValidateSourceRow> validationSourceRows, KeyValuePair<string, ILinkDestination> destination, ValidationResult validationResult)
        {
            if (validationSourceRows.TryGetValue(destination.Value.LinkInfo.FullFileName, out ApiLimValidateSourceRow currentRow))
            {
                currentRow.LinkIds.Add(destination.Key);
                currentRow.LinksInSource += 1;
                if (ApiValidationHelper.CheckForSourceError(validationResult))
                {
                    _sourceErrorCounter += 1;
                    currentRow.ErrorLinkIds.Add(destination.Key);
                    currentRow.Result = "ERROR";
                    // Each later error link overwrites the row's message, so the row shows the
                    // last error seen for that file.
                    currentRow.ErrorMessage = ModifyErrorMessageIfRequired(destination.Value);
                    currentRow.hasError = true;
                }
            }
            else
            {
                List<string> sourceRowIds = new List<string>();
                List<string> sourceRowErrorIds = new List<string>();
                sourceRowIds.Add(destination.Key);
                // Both branches build the row the same way. They differ only in whether this
                // link's id is put in the error list, which is what BuildValidateSourceRow uses to
                // mark the row as failed.
                if (ApiValidationHelper.CheckForSourceError(validationResult))
                {
                    _sourceErrorCounter += 1;
                    sourceRowErrorIds.Add(destination.Key);
                    validationSourceRows.Add(
                        destination.Value.LinkInfo.FullFileName,
                        BuildValidateSourceRow(destination.Value, _sourceRowCounter, sourceRowIds, sourceRowErrorIds, false));
                }
                else
                {
                    validationSourceRows.Add(
                        destination.Value.LinkInfo.FullFileName,
                        BuildValidateSourceRow(destination.Value, _sourceRowCounter, sourceRowIds, sourceRowErrorIds, false));
                }

                // Advances only when a new file row is created, so ids and labels run 1, 2, 3 by
                // distinct file.
                _sourceRowCounter++;
            }
        }

        /// <summary>
        /// Rows are keyed by FullSheetName. A new row is created only when the first link found for
        /// a sheet has a sheet error. Later links for a sheet that already has a row are appended
        /// whether or not they fail.
        /// </summary>
        private static void BuildAndAddSheetLinkRows(Dictionary<string, ApiLimValidateSourceRow> validationSheetRows, KeyValuePair<string, ILinkDestination> destination, ValidationResult validationResult)
        {
            if (validationSheetRows.TryGetValue(destination.Value.LinkInfo.FullSheetName, out ApiLimValidateSourceRow currentSheetRow))
            {
                currentSheetRow.LinkIds.Add(destination.Key);
                currentSheetRow.LinksInSource += 1;
                if (ApiValidationHelper.CheckForSheetError(validationResult))
                {
                    _sheetErrorCounter += 1;
                    currentSheetRow.ErrorLinkIds.Add(destination.Key);
                    currentSheetRow.Result = "ERROR";
                    // Unlike source rows, an appended sheet error uses the raw validation message,
                    // with no file-not-found replacement.
                    currentSheetRow.ErrorMessage = destination.Value.ValidationErrorMessage;
                    currentSheetRow.hasError = true;
                }
            }
            else
            {
                List<string> sourceSheetIds = new List<string>();
                List<string> sourceSheetErrorIds = new List<string>();
                sourceSheetIds.Add(destination.Key);
                if (ApiValidationHelper.CheckForSheetError(validationResult))
                {
                    _sheetErrorCounter += 1;
                    sourceSheetErrorIds.Add(destination.Key);
                    // The number is taken from the current row count, so with two sheet rows
                    // already stored the new one becomes "SHEET 3".
                    validationSheetRows.Add(
                        destination.Value.LinkInfo.FullSheetName,
                        BuildValidateSourceRow(destination.Value, validationSheetRows.Count + 1, sourceSheetIds, sourceSheetErrorIds, true));
                }
            }
        }

        /// <summary>
        /// A link that failed gets an error row and raises the link error count. A link that
        /// succeeded gets a plain row. A link whose failure is not a link error, such as a source
        /// error, gets no row.
        /// </summary>
        private static void BuildAndAddValidateLinkRows(List<ApiLimValidateLinkRow> linkRows, KeyValuePair<string, ILinkDestination> destinationPairIdObject, ValidationResult validationResult, bool combineSheetAndLinkErrors = false)
        {
            bool isError = ApiValidationHelper.CheckForLinkError(validationResult);
            if (combineSheetAndLinkErrors)
            {
                // In combined mode a sheet failure also counts as a link error.
                isError = isError || ApiValidationHelper.CheckForSheetError(validationResult);
            }

            if (isError)
            {
                linkRows.Add(BuildValidateLinkRow(destinationPairIdObject.Value, destinationPairIdObject.Key, true));
                _linkErrorCounter++;
            }
            else if (validationResult == ValidationResult.LinkValidationSuccessful || validationResult == ValidationResult.LinkValidationSuccessfulNotApplied)
            {
                linkRows.Add(BuildValidateLinkRow(destinationPairIdObject.Value, destinationPairIdObject.Key, false));
            }

        }

        private static ApiLimValidateLinkRow BuildValidateLinkRow(ILinkDestination destination, string key, bool hasError)
        {
            // DisplayName joins location and name with " - ". For example, location "Slide 2" and
            // name "Chart 1" give "Slide 2 - Chart 1".
            return new ApiLimValidateLinkRow
            {
                Id = key,
                DestinationType = destination.DestinationType.ToString(),
                SourcePath = destination.LinkInfo.FullFileName,
                hasError = hasError,
                DisplayLocation = destination.DisplayLocation,
                DisplayName = destination.DisplayLocation + " - " + destination.DisplayName,
                SourceFile = destination.LinkInfo.FileName,
                SourceType = destination.LinkInfo.SourceType.ToString(),
                ErrorMessage = ModifyErrorMessageIfRequired(destination),
                ResolveOptions = null
            };
        }

        /// <summary>
        /// The row fails exactly when errorIdList is not empty. In that case the error message
        /// comes from the destination passed in, which is the link that created the row.
        /// </summary>
        private static ApiLimValidateSourceRow BuildValidateSourceRow(ILinkDestination destination, int sourceRowCounter, List<string> idList, List<string> errorIdList, bool isSheetRow)
        {
            string currentResult = Localization.ResourceStrings.LIMSuccessResult;
            string currentErrorMessage = string.Empty;
            bool hasError = false;
            if (errorIdList.Count > 0)
            {
                currentResult = "ERROR";
                hasError = true;
                currentErrorMessage = ModifyErrorMessageIfRequired(destination);
            }

            string currentSourcePath;
            string currentCount;
            // Sheet rows show the sheet name as their path and a "SHEET n" label. Source rows show
            // the full file name and "SOURCE n".
            if(isSheetRow)
            {
                currentSourcePath = destination.LinkInfo.Sheet;
                currentCount = "SHEET " + sourceRowCounter.ToString();
            }
            else
            {
                currentSourcePath = destination.LinkInfo.FullFileName;
                currentCount = "SOURCE " + sourceRowCounter.ToString();
            }

            return new ApiLimValidateSourceRow
            {
                Id = sourceRowCounter.ToString(),
                Count = currentCount,
                ErrorMessage = currentErrorMessage,
                SourcePath = currentSourcePath,
                SourceFile = destination.LinkInfo.FileName,
                Result = currentResult,
                LinkIds = idList,
                ErrorLinkIds = errorIdList,
                LinksInSource = idList.Count,
                ResolveOptions = null,
                hasError = hasError
            };
        }

        /// <summary>
        /// Replaces the validator's text with the shared file-not-found message when the result is
        /// LinkValidationSourceFileNotFound. Every other result keeps its own message.
        /// </summary>
        private static string ModifyErrorMessageIfRequired(ILinkDestination destination)
        {
            string errorMessage = destination.ValidationErrorMessage;
            if (destination.ValidationResult == ValidationResult.LinkValidationSourceFileNotFound)
            {
                errorMessage = Localization.ResourceStrings.General_Validation_FileNotFound;
            }

            return errorMessage;
        }
    }
} 
