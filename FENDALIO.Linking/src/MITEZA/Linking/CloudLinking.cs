/*
 * Decides whether a linked file path lies in a locally synced cloud folder and, if so, maps the
 * path onto the matching folder configured on this machine. Provider detection is a plain
 * substring test: the path must contain \Users\ plus a provider segment such as \Box\ or \OneDrive
 * - . Configured directories come from CoreSettings into a shared static list. Each entry carries
 * an IsEnabled string, parsed with Boolean.Parse, and a StringToLookForInPath value, compared with
 * the detected provider name. IsLinkPathCloudEnabled, GetLinkPathCloudEnabled and
 * CloudLinkingFeatureDiscoveryCheck first require IsCloudLinkingSupported.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

using FENDALIO.IO;
using FENDALIO.Linking.Interfaces;
using FENDALIO.Logging;
using FENDALIO.Settings;
using MITEZA.Settings;

namespace MITEZA.Linking
{
	public static class CloudLinking
	{
		/// <summary>
		/// IsAtLeastOneCloudLinkingProviderEnabled reloads this shared list on every call, while
		/// GetEnabledCloudLinkingDirectories loads it only when it is still null.
		/// </summary>
		public static List<CloudLinkingDirectorySetting> CloudLinkingDirectories;

		private static readonly string BoxPath = @"\Box\";
		private static readonly string DropBoxPath = @"\DropBox\";
		private static readonly string OneDrivePath = @"\OneDrive\";
		private static readonly string GoogleDrivePath = @"\Google Drive\";
		private static readonly string SharePointPath = @"\OneDrive - ";

		/// <summary>
		/// Returns true at the first entry whose IsEnabled parses as true, and false for an empty
		/// list; Boolean.Parse throws on any text other than true or false in any letter case.
		/// </summary>
		public static bool IsAtLeastOneCloudLinkingProviderEnabled()
		{
			CloudLinkingDirectories = CoreSettings.Instance.BuildCloudDirectoriesFromIsolatedStorage();
			foreach (var directory in CloudLinkingDirectories)
			{
				if (Boolean.Parse(directory.IsEnabled))
				{
					return true;
				}
			}

			return false;
		}

		public static List<CloudLinkingDirectorySetting> GetEnabledCloudLinkingDirectories()
		{
			if (CloudLinkingDirectories == null)
			{
				CloudLinkingDirectories = CoreSettings.Instance.BuildCloudDirectoriesFromIsolatedStorage();
			}

			var enabledCloudProvider = new List<CloudLinkingDirectorySetting>();
			if (CloudLinkingDirectories.Count > 0)
			{
				foreach (var directory in CloudLinkingDirectories)
				{
					if (Boolean.Parse(directory.IsEnabled))
					{
						enabledCloudProvider.Add(directory);
					}
				}
			}

			return enabledCloudProvider;
		}

		/// <summary>
		/// True only when cloud linking is supported, the dialog has not been turned off, no
		/// provider is enabled yet, and at least one link reports a cloud-enabled path; an empty
		/// list gives false.
		/// </summary>
		public static bool CloudLinkingFeatureDiscoveryCheck(List<ILinkDestination> listOfLinkDestinations)
		{
			bool isCloudLinkingSupported = false;

			if (IsCloudLinkingSupported() && CoreSettings.Instance.CloudLinkingDoNotShowDialog == false && IsAtLeastOneCloudLinkingProviderEnabled() == false)
			{
				isCloudLinkingSupported = AreLinksFromCloudProvider(listOfLinkDestinations);
			}

			return isCloudLinkingSupported;
		}

		private static bool AreLinksFromCloudProvider(List<ILinkDestination> listOfLinkDestinations)
		{
			bool areLinksFromCloudProvider = false;
			foreach (ILinkDestination ld in listOfLinkDestinations)
			{
				bool isLinkSupportedByCloudLinking = ld.IsLinkCloudEnabled();
				if (isLinkSupportedByCloudLinking == true)
				{
					return true; // one good link is all we need to check
				}
			}

			return areLinksFromCloudProvider;
		}

		/// <summary>
		/// Any error, including an IsEnabled value that Boolean.Parse rejects, is logged and the
		/// method returns false.
		/// </summary>
		public static bool IsLinkPathCloudEnabled(string path)
		{
			bool isLinkPathCloudEnabled = false;

			try
			{
				if (IsCloudLinkingSupported() && IsAtLeastOneCloudLinkingProviderEnabled())
				{
					var cloudProvider = GetCloudProviderFromLink(path);
					var cloudDirectory = GetEnabledCloudLinkingDirectories().Find(x => x.StringToLookForInPath == cloudProvider);

					if (cloudDirectory != null && Boolean.Parse(cloudDirectory.IsEnabled) && cloudProvider != "" && path.Contains(@"\" + cloudProvider))
					{
						isLinkPathCloudEnabled = true;
					}
				}
			}
			catch (Exception e)
			{
				Logger.Default.Error(e);
			}

			return isLinkPathCloudEnabled;
		}

		/// <summary>
		/// Returns the local copy of path\filename under the configured directory of the detected
		/// provider. It returns an empty string when support is off, no provider is found, path is
		/// an existing file, the provider check on path fails, no enabled directory matches, the
		/// built file does not exist, or an error is logged.
		/// </summary>
		public static string GetLinkPathCloudEnabled(string path, string filename)
		{
			var linkPath = "";

			try
			{
				if (IsCloudLinkingSupported())
				{
					var cloudProvider = GetCloudProviderFromLink(path + @"\" + filename);

					if (cloudProvider != "" && !System.IO.File.Exists(path) && CheckForTheCloudProvidersNameToBeTheThirdSpotInThePath(cloudProvider, path))
					{
						var cloudDirectory = GetEnabledCloudLinkingDirectories().Find(x => x.StringToLookForInPath == cloudProvider);
						if (cloudDirectory != null && Boolean.Parse(cloudDirectory.IsEnabled))
						{
							linkPath = BuildLocalPathForCloudSyncedDirectory(cloudDirectory.StringToLookForInPath, filename, cloudDirectory.Path, path);

							if (System.IO.File.Exists(linkPath))
							{
								return linkPath;
							}
							linkPath = "";
						}

					}
				}
			}
			catch (Exception e)
			{
				Logger.Default.Error(e);
			}

			return linkPath;
		}

		private static string BuildLocalPathForCloudSyncedDirectory(string stringToDivideOn, string filename, string localCloudPath, string sourcePath)
		{
			// Escaping puts a backslash before the extension dot and any other regex characters,
			// so the pattern ends on the literal file name.
			var filenameWithBackSlashBeforeExtension = Regex.Escape(filename);
			// The provider name and file name go into the pattern escaped, so they match literally.
			var filenameWithBackSlashBeforeExtensionPathPattern = @".*\\" + Regex.Escape(stringToDivideOn) + @"[^\\]*(.*)" + filenameWithBackSlashBeforeExtension;

			Match match = Regex.Match(sourcePath + "\\" + filename, filenameWithBackSlashBeforeExtensionPathPattern, RegexOptions.IgnoreCase);
			// Group 1 is the text between the provider segment and the file name; when the pattern
			// does not match it is empty, and the result is localCloudPath followed directly by
			// filename.
			return localCloudPath + match.Groups[1].Value + filename;
		}

		/// <summary>
		/// Returns true only when the first capture group of this pattern, matched without regard
		/// to case, equals a backslash followed by the provider name; the provider name goes into
		/// the pattern unescaped.
		/// </summary>
		private static bool CheckForTheCloudProvidersNameToBeTheThirdSpotInThePath(string cloudProvider, string path)
		{
			var cloudProviderThreeSpot = @".*\\[^\\]*(." + cloudProvider + "*)";

			Match match = Regex.Match(path, cloudProviderThreeSpot, RegexOptions.IgnoreCase);

			if (match.Groups[1].Value.Equals(@"\" + cloudProvider))
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Case-insensitive substring test that needs \Users\ and any one provider segment; a
		/// Google Drive segment counts in the same flag as OneDrive here.
		/// </summary>
		public static bool LinkIsFromCloudProvider(string path)
		{
			var usersInPath = @"\Users\";
			var pathIsUserPath = path.IndexOf(usersInPath, StringComparison.InvariantCultureIgnoreCase) >= 0;

			var pathIsBoxPath = path.IndexOf(BoxPath, StringComparison.InvariantCultureIgnoreCase) >= 0;
			var pathIsDropboxPath = path.IndexOf(DropBoxPath, StringComparison.InvariantCultureIgnoreCase) >= 0;
			var pathIsOneDrivePath = path.IndexOf(OneDrivePath, StringComparison.InvariantCultureIgnoreCase) >= 0 ||
									 path.IndexOf(GoogleDrivePath, StringComparison.InvariantCultureIgnoreCase) >= 0;
			var pathIsSharePointPath = path.IndexOf(SharePointPath, StringComparison.InvariantCultureIgnoreCase) >= 0;
			var pathIsCloudPath = pathIsBoxPath || pathIsDropboxPath || pathIsOneDrivePath || pathIsSharePointPath;

			return pathIsUserPath && pathIsCloudPath;
		}

		/// <summary>
		/// Once \Users\ is present the checks run in a fixed order, so a path holding several
		/// segments reports the first match among Box, Dropbox, OneDrive, the OneDrive - form and
		/// Google Drive; a path without \Users\ or without any segment gives an empty string.
		/// </summary>
		public static string GetCloudProviderFromLink(string path)
		{
			var usersInPath = @"\Users\";
			var pathIsUserPath = path.IndexOf(usersInPath, StringComparison.InvariantCultureIgnoreCase) >= 0;

			var pathIsBoxPath = path.IndexOf(BoxPath, StringComparison.InvariantCultureIgnoreCase) >= 0;
			var pathIsDropboxPath = path.IndexOf(DropBoxPath, StringComparison.InvariantCultureIgnoreCase) >= 0;
			var pathIsOneDrivePath = path.IndexOf(OneDrivePath, StringComparison.InvariantCultureIgnoreCase) >= 0;
			var pathIsSharePointPath = path.IndexOf(SharePointPath, StringComparison.InvariantCultureIgnoreCase) >= 0;
			var pathIsGoogleDrivePath = path.IndexOf(GoogleDrivePath, StringComparison.InvariantCultureIgnoreCase) >= 0;

			if (pathIsUserPath)
			{
				if (pathIsBoxPath)
				{
					return "Box";
				}

				if (pathIsDropboxPath)
				{
					return "Dropbox";
				}

				if (pathIsOneDrivePath)
				{
					return "OneDrive";
				}

				// \OneDrive\ needs its closing backslash, so a path like ...\OneDrive - Org\...
				// skips the branch above and lands here, and BuildLocalPathForCloudSyncedDirectory
				// later extends the match over the " Org" suffix.
				if (pathIsSharePointPath)
				{
					return "OneDrive -";
				}

				if (pathIsGoogleDrivePath)
				{
					return "Google Drive";
				}

				return "";
			}

			return "";
		}

		public static bool LinkIsFromExternalMachine(string path)
		{
			return FileFinder.IsFilePathFromAnExternalMachine(path);
		}

        /// <summary>
        /// Cloud linking is off only when the installed ObleViaClientVersion compares lower than
        /// the fixed minimum; an equal or higher version keeps it on.
        /// </summary>
        public static bool IsCloudLinkingSupported() 
		{
			var cloudLinkingSupportsThisVersionOfObleViaClient = new Version("1.0.19150.0");
			var installedObleViaClientVersion = CoreSettings.Instance.ObleViaClientVersion;
			
			var isCloudLinkingSupported = true;
			if (installedObleViaClientVersion < cloudLinkingSupportsThisVersionOfObleViaClient)
			{
				isCloudLinkingSupported = false;
			}

			return isCloudLinkingSupported;
		}

	}
}
