/*
 * Keeps a per-session map from file name to NewVersionCache. Each entry records whether
 * new-version detection is on for that file and which newer-version paths were last reported.
 * Instance gives one lazily created shared object, but the public constructor can still build
 * others.
 */
using System;
using System.Collections.Generic;

namespace MITEZA.Linking
{
	public class NewVersionDetectionSessionSetting
	{
		static readonly Lazy<NewVersionDetectionSessionSetting> _instance =
			new Lazy<NewVersionDetectionSessionSetting>(() => new NewVersionDetectionSessionSetting());
		public static NewVersionDetectionSessionSetting Instance => _instance.Value;

		public Dictionary<string, NewVersionCache> FileToNewVersionDetectionEnabledMapping;

		public NewVersionDetectionSessionSetting()
		{
			FileToNewVersionDetectionEnabledMapping = new Dictionary<string, NewVersionCache>();
		}

		/// <summary>
		/// Adds a new entry, or on an existing entry overwrites only the flag and keeps its stored
		/// NewVersions.
		/// </summary>
		public void AddFileToCache(string filename, bool NewVersionDetectionEnabled)
		{
			if (FileToNewVersionDetectionEnabledMapping == null)
			{
				FileToNewVersionDetectionEnabledMapping = new Dictionary<string, NewVersionCache>();
			}

			if (!FileToNewVersionDetectionEnabledMapping.ContainsKey(filename))
			{
				var newCache = new NewVersionCache()
				{
					FileName = filename,
					IsNewVersionDetectionEnabledOnFile = NewVersionDetectionEnabled
				};

				FileToNewVersionDetectionEnabledMapping.Add(filename, newCache);
			}
			else
			{
				FileToNewVersionDetectionEnabledMapping[filename].IsNewVersionDetectionEnabledOnFile = NewVersionDetectionEnabled;
			}
		}

		public void RemoveFileFromCache(string filename)
		{
			FileToNewVersionDetectionEnabledMapping.Remove(filename);
		}

		/// <summary>
		/// An unknown file is added with the flag on and the given paths, and returns true. A known
		/// file with the flag on returns true unchanged. With the flag off, any given path missing
		/// from the stored list replaces that list with the caller's list and turns the flag on:
		/// stored [a] with given [a, b] returns true, while given [a] or an empty list returns
		/// false.
		/// </summary>
		public bool CheckForNewerVersions(string filename, List<string> newVersionFilePaths)
		{
			var state = false;

			if (FileToNewVersionDetectionEnabledMapping.ContainsKey(filename))
			{
				if (!FileToNewVersionDetectionEnabledMapping[filename].IsNewVersionDetectionEnabledOnFile && FileToNewVersionDetectionEnabledMapping != null && FileToNewVersionDetectionEnabledMapping.ContainsKey(filename))
				{
					foreach (var filepath in newVersionFilePaths)
					{
						// NewVersions can be null for files added through AddFileToCache alone,
						// which counts as no paths seen yet.
						if (FileToNewVersionDetectionEnabledMapping[filename].NewVersions == null || !FileToNewVersionDetectionEnabledMapping[filename].NewVersions.Contains(filepath))
						{
							// After this line the stored list is the given list itself, so later
							// iterations find their own paths and change nothing more.
							FileToNewVersionDetectionEnabledMapping[filename].NewVersions = newVersionFilePaths;
							FileToNewVersionDetectionEnabledMapping[filename].IsNewVersionDetectionEnabledOnFile = true;
							state = true;
						}
					}
				}
				else
				{
					state = FileToNewVersionDetectionEnabledMapping[filename].IsNewVersionDetectionEnabledOnFile;
				}
			}
			else
			{
				AddFileToCache(filename, true);
				FileToNewVersionDetectionEnabledMapping[filename].NewVersions = newVersionFilePaths;
				state = true;
			}

			return state;
		}
	}

	public class NewVersionCache
	{
		public string FileName { get; set; }

		public bool IsNewVersionDetectionEnabledOnFile { get; set; }

		public List<string> NewVersions { get; set; }

	}
}
