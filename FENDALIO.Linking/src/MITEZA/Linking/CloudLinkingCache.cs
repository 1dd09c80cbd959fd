/*
 * Memoizes CloudLinking.GetLinkPathCloudEnabled results per path\filename key, in a dictionary
 * owned by a singleton that is created lazily under a lock.
 */
using System;
using System.Collections.Generic;

using FENDALIO.Logging;


namespace MITEZA.Linking
{
	public class CloudLinkingCache
	{
		private CloudLinkingCache()
		{
			CachedCloudLinks = new Dictionary<string, string>();
		}

		private static readonly object _syncLock = new object();

		private static CloudLinkingCache _instance;
		public Dictionary<string, string> CachedCloudLinks;

		public static CloudLinkingCache Instance
		{
			get
			{
				if (_instance == null)
				{
					lock (_syncLock)
					{
						if (_instance == null)
						{
							_instance = new CloudLinkingCache();
						}
					}
				}

				return _instance;
			}
		}

		public void ClearCache()
		{
			CachedCloudLinks.Clear();
		}

		/// <summary>
		/// Misses are cached too, empty results included, so a file not found locally keeps giving
		/// an empty string until ClearCache runs. An exception is logged, returns an empty string
		/// and caches nothing.
		/// </summary>
		public string GetCloudLinkingPath(string path, string filename)
		{
			string cloudLinkingPath;

			try
			{
				if (CachedCloudLinks.ContainsKey(path + "\\" + filename))
				{
					cloudLinkingPath = CachedCloudLinks[path + "\\" + filename];
				}
				else
				{
					var newCloudLinkingPath = CloudLinking.GetLinkPathCloudEnabled(path, filename);
					CachedCloudLinks.Add(path + "\\" + filename, newCloudLinkingPath);
					cloudLinkingPath = newCloudLinkingPath;
				}
				
			}
			catch (Exception e)
			{
				Logger.Default.Error(e);
				cloudLinkingPath = "";
			}

			return cloudLinkingPath;
		}
	}
}
