using FENDALIO.Logging;
using FENDALIO.Linking.Helper;
using FENDALIO.Linking.Interfaces;
using FENDALIO.Linking.Validators;
using FENDALIO.Settings;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MITEZA.Linking;
using MITEZA.Utilities;

namespace FENDALIO.Linking.Api
{
    /// <summary>
    /// Where candidate newer versions are looked for. Each value is searched separately.
    /// </summary>
    public enum NewExcelVersionType
    {
        SourceFolder,       //new file must come from the source folder
        PresentationDocumentsFolder, //new file must come from the Presentation Documents Folder
        OpenFiles,          //new file can come from open Excel files (but not active)
        NewPresVersion = PresentationDocumentsFolder,
        NewSourceVersion = SourceFolder,
        OpenFile = OpenFiles
    }

    public static class ChangeSourceFileHelper
    {
        /// <summary>
        /// Tells if all links come from the same file
        /// </summary>
        public static bool AllLinksFromOneFile(List<string> linkIds, Dictionary<string, ILinkDestination> allLinks)
        {
            // True only when every id maps to one FullFileName. An empty list gives zero groups
            // and so returns false. An id missing from allLinks throws KeyNotFoundException.
            return linkIds.GroupBy(linkId => allLinks[linkId].LinkInfo.FullFileName)
                .Select(fileNames => fileNames)
                .Count() == 1;
        }

        /// <summary>
        /// Gets a list of new files from the link information.
        /// </summary>
        /// <param name="linkIDs">passing link id require because it is mulitple link selection criteria</param>
        public static FileInfo[] GetNewFilesFromLinkInformation(List<string> linkIDs, Dictionary<string, ILinkDestination> allLinks, NewExcelVersionType newExcelVersionType,
            string presdocFolder = null, List<string> OpenFilesNotInSourceOrDestinationFolder = null)
        {
            var excludedPaths = UserOfficeSettings.Default.PathDetectionExcludedPaths;

            FileInfo[] newerFiles = null;
            // Each link that is not in the cloud overwrites newerFiles, so only the last such
            // link's result is returned. Null is returned if every link is in the cloud or the
            // list is empty.
            foreach (var linkId in linkIDs)
            {
                var linkToCheck = allLinks[linkId];
                if (!CloudFileHelper.IsCloudPath(linkToCheck.LinkInfo.FullFileName))
                {
                    newerFiles = PopulateNewSourceFiles(linkToCheck, newExcelVersionType, presdocFolder, OpenFilesNotInSourceOrDestinationFolder);
                }
            }
            return newerFiles;
        }

        /// <summary>
        /// Do we have any new versions.
        /// </summary>
        public static bool AreThereNewVersions(List<ILinkDestination> linkDestinations, string currentlyOpenedFilePath, string currentlyOpenedFilename, List<string> openFilesNotInSourceOrDestinationFolder)
        {
            bool result = false;      //don't think this is technically correct -as quick fix - return result if there arent any links

            FileInfo[] newSourceFiles = null;
            FileInfo[] newPresdocFiles = null;
            FileInfo[] newOpenFiles = null;


            // get newer versions of files from already open excel files.
            Dictionary<string, ILinkDestination> linksByFileName = new Dictionary<string, ILinkDestination>();
            // Detection runs only when every destination shares one source file. The call also
            // fills linksByFileName with one destination per file.
            if (AreAllLinkDestinationsFromSameSource(linkDestinations, linksByFileName))
            {
                foreach (var fileLinkDestination in linksByFileName.Values)
                {
                    if (!CloudFileHelper.IsCloudPath(fileLinkDestination.LinkInfo.Path))
                    {
                        // currentlyOpenedFilePath is passed as the document folder for the
                        // PresentationDocumentsFolder and OpenFiles searches.
                        newSourceFiles = PopulateNewSourceFiles(fileLinkDestination, NewExcelVersionType.SourceFolder, currentlyOpenedFilePath, openFilesNotInSourceOrDestinationFolder);
                        newPresdocFiles = PopulateNewSourceFiles(fileLinkDestination, NewExcelVersionType.PresentationDocumentsFolder, currentlyOpenedFilePath, openFilesNotInSourceOrDestinationFolder);
                        // The OpenFiles search removes entries from
                        // openFilesNotInSourceOrDestinationFolder, so the caller's list is changed
                        // by this call.
                        newOpenFiles = PopulateNewSourceFiles(fileLinkDestination, NewExcelVersionType.OpenFiles, currentlyOpenedFilePath, openFilesNotInSourceOrDestinationFolder);
                    }
                }

                // Each search returns null when it finds nothing, so this test means at least one
                // search found a candidate.
                if (newSourceFiles != null || newPresdocFiles != null || newOpenFiles != null)
                {
                    // Add all file paths to List<String>
                    List<string> listOfFilePaths = new List<string>();
                    AddAllFilePathsToNewVersionCache(listOfFilePaths, newSourceFiles);
                    AddAllFilePathsToNewVersionCache(listOfFilePaths, newPresdocFiles);
                    AddAllFilePathsToNewVersionCache(listOfFilePaths, newOpenFiles);

                    string originalFilename = LinkingPathHelper.Combine(currentlyOpenedFilePath, currentlyOpenedFilename);
                    // The final answer comes from the session setting, which compares the
                    // candidates with the current document path.
                    result = NewVersionDetectionSessionSetting.Instance.CheckForNewerVersions(originalFilename, listOfFilePaths);
                }
            }

            return result;
        }

        /// <summary>
        /// Add all of the new files in the list to the new version cache to avoid duplicating them.
        /// </summary>
        private static void AddAllFilePathsToNewVersionCache(List<string> listOFilePaths, FileInfo[] fileInfos)
        {
            if (fileInfos != null)
            {
                foreach (var latestVersion in fileInfos)
                {
                    listOFilePaths.Add(latestVersion.FullName);
                }
            }
        }

        /// <summary>
        /// Tells if all link destinations are from the same file (and that all links refer to the same file)
        /// </summary>
        private static bool AreAllLinkDestinationsFromSameSource(List<ILinkDestination> linkDestinations, Dictionary<string, ILinkDestination> linkDestinationsWithUniqueFilepaths)
        {
            foreach (var linkDestination in linkDestinations)
            {
                // A destination is kept only for the first link seen with each FullFileName.
                if (!linkDestinationsWithUniqueFilepaths.ContainsKey(linkDestination.LinkInfo.FullFileName))
                {
                    linkDestinationsWithUniqueFilepaths.Add(linkDestination.LinkInfo.FullFileName, linkDestination);
                }
            }

            // No destinations leaves the dictionary empty, which still counts as the same source
            // and returns true.
            if (linkDestinationsWithUniqueFilepaths.Count > 1)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Get list of new versions based on new version on type.
        /// </summary>
        private static FileInfo[] PopulateNewSourceFiles(ILinkDestination linkToCheck, NewExcelVersionType newExcelVersionType, 
            string presdocFolder = null, List<string> OpenFilesNotInSourceOrDestinationFolder = null)
        {            
            FileInfo[] newerFiles = null;

            // make sure we aren't overwriting unknown link destinations
            if (!(linkToCheck is UnknownLinkDestination))
            {
                var effectiveFullFileName = string.Empty;
                if (newExcelVersionType == NewExcelVersionType.OpenFiles)
                {
                    // The shared list is pruned before searching, so open files in the source
                    // folder or the document folder are not offered twice.
                    RemoveOpenFilesFromList(presdocFolder, OpenFilesNotInSourceOrDestinationFolder, linkToCheck);
                    effectiveFullFileName = linkToCheck.LinkInfo.FullFileName;
                }
                else if (newExcelVersionType == NewExcelVersionType.SourceFolder)
                {
                    effectiveFullFileName = linkToCheck.LinkInfo.FullFileName;
                }
                else if (newExcelVersionType == NewExcelVersionType.PresentationDocumentsFolder
                         && (!string.IsNullOrEmpty(presdocFolder)))
                {
                    var sourceDirectory = Path.GetDirectoryName(linkToCheck.LinkInfo.FullFileName);
                    // presdocFolder is compared ignoring case, so a folder that differs only in
                    // casing still counts as the source folder.
                    sourceDirectory = sourceDirectory.TrimEnd(Path.DirectorySeparatorChar);

                    if (!(presdocFolder.Equals(sourceDirectory, StringComparison.InvariantCultureIgnoreCase)))
                    {
                        // The same file name is looked for in the document folder. When that
                        // folder is the source folder, the search is skipped because SourceFolder
                        // already covers it.
                        effectiveFullFileName = LinkingPathHelper.Combine(presdocFolder, linkToCheck.LinkInfo.FileName);
                    }
                }

                // The exclusion list is matched against the full path of the file itself, not
                // against its folder.
                if (!string.IsNullOrEmpty(effectiveFullFileName) && !UserOfficeSettings.Default.PathDetectionExcludedPaths.Contains(effectiveFullFileName))
                {
                    newerFiles = GetNewFilePaths(linkToCheck, effectiveFullFileName, newExcelVersionType, OpenFilesNotInSourceOrDestinationFolder);
                }
            }

            return newerFiles;
        }

        /// <summary>
        /// Remove every open file that is in the source or the destination folder
        /// </summary>
        private static void RemoveOpenFilesFromList(string presdocFolder, List<string> OpenFilesNotInSourceOrDestinationFolder, ILinkDestination linkToCheck)
        {
            string sourceFolder = null;
            if (!CloudFileHelper.IsCloudPath(linkToCheck.LinkInfo.FullFileName))
            {
                // Cloud sources get no source folder, and nothing is then removed from the list.
                sourceFolder = new FileInfo(linkToCheck.LinkInfo.FullFileName).DirectoryName;
            }

            // The loop works on a copy so that removing items does not change the list it is
            // looping over.
            string[] copy = new string[OpenFilesNotInSourceOrDestinationFolder.Count];
            OpenFilesNotInSourceOrDestinationFolder.CopyTo(copy);

            foreach (string openFilePath in copy)
            {
                if (!CloudFileHelper.IsCloudPath(openFilePath) && sourceFolder != null)
                {                    
                    var directoryOfOpenFile = new FileInfo(openFilePath).DirectoryName;
                    // Folder matches ignore case here, as does the check on the document folder in
                    // PopulateNewSourceFiles.
                    var isInSourceOrDestinationFolder =  (directoryOfOpenFile.Equals(sourceFolder, StringComparison.InvariantCultureIgnoreCase)
                                                         || directoryOfOpenFile.Equals(presdocFolder, StringComparison.InvariantCultureIgnoreCase));

                    if (isInSourceOrDestinationFolder)
                    {
                        OpenFilesNotInSourceOrDestinationFolder.Remove(openFilePath);
                    }
                }
            }
        }

        /// <summary>
        /// Get New File Paths and catch some basic file exceptions.
        /// Will do switch statement case for 'openfiles' and get a different list of new files
        /// </summary>
        private static FileInfo[] GetNewFilePaths(ILinkDestination linkToCheck, string effectiveFullFileName, NewExcelVersionType newExcelVersionType,
                                                    List<string> openFilesNotInSourceOrDestinationFolder = null)
        {
            FileInfo[] newerFiles = null;

            // File system failures are recorded on the link as a ValidationResult and null is
            // returned, so one bad path does not stop detection.
            try
            {
                if (!CloudFileHelper.IsCloudPath(effectiveFullFileName))
                {
                    // Logged at error level even though this is a normal path; this tracks every
                    // path that gets searched.
                    Logger.Default.Error("****** ChangeSourceFileHelper File Path: " + effectiveFullFileName);
                    var origFile = new FileInfo(effectiveFullFileName);
                    var newVersionCandidates = GetAllNewVersionCandidates(origFile, newExcelVersionType, openFilesNotInSourceOrDestinationFolder);
                    var topThreeFiles = FilterCandidatesForValidNewVersions(newVersionCandidates, origFile, newExcelVersionType);
                    newerFiles = GetTopThreeFiles(topThreeFiles);                    
                }
            }
            catch (UnauthorizedAccessException)
            {
                linkToCheck.ValidationResult = ValidationResult.UnauthorizedAccess;
            }
            catch (DirectoryNotFoundException)
            {
                linkToCheck.ValidationResult = ValidationResult.PathNotFound;
            }
            catch (FileNotFoundException)
            {
                linkToCheck.ValidationResult = ValidationResult.FileNotFound;
            }
            catch (NotSupportedException)
            {
                linkToCheck.ValidationResult = ValidationResult.InvalidFile;
            }
            catch (ArgumentException)
            {
                linkToCheck.ValidationResult = ValidationResult.PathNotFound;
            }
            catch (IOException ioEx)
            {
                // IOException subtypes are told apart by the English message prefix. Any other
                // message leaves ValidationResult unchanged and is not logged.
                if (!string.IsNullOrEmpty(ioEx.Message))
                {
                    if (ioEx.Message.StartsWith("The network location cannot be reached"))
                    {
                        linkToCheck.ValidationResult = ValidationResult.NetworkConnectionError;
                    }
                    else if (ioEx.Message.StartsWith("The device is not ready"))
                    {
                        linkToCheck.ValidationResult = ValidationResult.LocalDiskNotFoundError;
                    }
                }
                else
                {
                    Logger.Default.Error(ioEx);
                }
            }
            catch (Exception ex)
            {
                Logger.Default.Error(ex);
            }

            return newerFiles;
        }

        /// <summary>
        /// Gets all new version candidates based on origFile list.
        /// </summary>
        private static List<FileInfo> GetAllNewVersionCandidates(FileInfo origFile, NewExcelVersionType newExcelVersionType, List<string> openFilesNotInSourceOrDestinationFolder)
        {
            var newVersionCandidates = new List<FileInfo>();

            DirectoryInfo directoryOfFile = origFile.Directory;

            if (newExcelVersionType == NewExcelVersionType.OpenFiles)
            {
                foreach (var openFilePath in openFilesNotInSourceOrDestinationFolder)
                {
                    if (!CloudFileHelper.IsCloudPath(openFilePath))
                    {
                        newVersionCandidates.Add(new FileInfo(openFilePath));
                    }
                }
            }
            else
            {
                // Only writable, visible files with the same extension count as candidates.
                // Listing a missing folder throws DirectoryNotFoundException, which the caller
                // catches.
                newVersionCandidates = directoryOfFile.GetFiles("*"
                    + origFile.Extension).Where(fi => !fi.IsReadOnly && !fi.Attributes.HasFlag(FileAttributes.Hidden)).ToList();
            }

            return newVersionCandidates;
        }

        /// <summary>
        /// Takes a list of file candidates and filters based on bool if it is valid or not.
        /// </summary>
        private static List<FileVersionInfo> FilterCandidatesForValidNewVersions(List<FileInfo> newVersionCandidates, FileInfo origFile, NewExcelVersionType newExcelVersionType)
        {
            var newVersions = new List<FileVersionInfo>();

            foreach (var fileInDir in newVersionCandidates)
            {
                // The original file is excluded only in the SourceFolder search. In other folders
                // a file with the same name is a valid candidate.
                if (fileInDir.Name != origFile.Name || newExcelVersionType != NewExcelVersionType.SourceFolder)
                {
                    FilterFilesToAddIntoListOfNewVersions(newVersions, fileInDir, origFile);
                }
            }

            return newVersions;
        }

        /// <summary>
        /// Some basic string comparison logic to block false positive for new versions.
        /// </summary>
        private static void FilterFilesToAddIntoListOfNewVersions(List<FileVersionInfo> newVersions, FileInfo fileInDir, FileInfo originalFile)
        {
            if (fileInDir.Extension == originalFile.Extension)
            {
                var thisFile = new FileVersionInfo(fileInDir);
                var origFile = new FileVersionInfo(originalFile);
                // A name must roughly match first; then it is kept if its version is higher, or if
                // its base name equals the original's full base name.
                if (thisFile.Is60PercentNameMatch(origFile))
                {
                    if (thisFile.Version > origFile.Version)
                    {
                        newVersions.Add(thisFile);
                    }
                    else if (thisFile.NormalizedFilename == Path.GetFileNameWithoutExtension(originalFile.Name))
                    {
                        newVersions.Add(thisFile);
                    }
                }
            }
        }

        /// <summary>
        /// Get the top three files from the list of files
        /// </summary>
        private static FileInfo[] GetTopThreeFiles(List<FileVersionInfo> newVersions)
        {
            FileInfo[] newerFiles = null;
            if (newVersions.Count > 0)
            {
                // Returns at most three files, newest write time first. The version number plays
                // no part in this order.
                newerFiles = newVersions.OrderByDescending(versionInfo => versionInfo.File.LastWriteTime).Take(3).Select(tf => tf.File).ToArray();
            }
            return newerFiles;
        }     
    }
}
