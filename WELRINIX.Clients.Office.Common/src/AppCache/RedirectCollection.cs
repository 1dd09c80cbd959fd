/*
 * Gathers original-to-target redirects in memory while a manifest downloads and publishes them to
 * storage only for a newer manifest version. Set is locked because resource continuations on
 * several threads add entries. Keys pass through ToKey, the same transform that
 * FakeAppCache.GetRedirect uses for lookups.
 */
using System;
using System.Collections.Generic;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using WELRINIX.Clients.Office.Common;
using WELRINIX.Clients.Office.Common.Storage.Folder;

namespace WELRINIX.Clients.Office.Common.AppCache
{
    public class RedirectCollection
    {
        private readonly StorageFolder folder;
        private readonly StorageFolder mapFolder;
        private readonly LogWriter logWriter;
        private readonly Dictionary<string, string> redirects;

        public RedirectCollection(StorageFolder folder, StorageFolder mapFolder, LogWriter logWriter)
        {
            this.folder = folder;
            this.mapFolder = mapFolder;
            this.logWriter = logWriter;

            redirects = new Dictionary<string, string>();
        }

        public void Set(string originalUri, string targetUri)
        {
            lock (redirects)
            {
                redirects[originalUri.ToKey()] = targetUri;
            }
        }

        /// <summary>
        /// Returns true only when the map was replaced. The check and the rewrite happen under the
        /// map folder's lock, so readers see either the old map or the new one.
        /// </summary>
        public bool Commit(Version manifestVersion)
        {
            using (mapFolder.Lock())
            {
                string versionString = (string) folder["version"];
                // A missing or empty stored version counts as no version, so the first commit
                // always writes. A malformed stored string makes Version.Parse throw.
                Version currentVersion = String.IsNullOrEmpty(versionString) ? null : Version.Parse(versionString);

                // For example, with 1.2 stored, committing 1.3 rewrites the map, while committing
                // 1.3 again, or 1.1, returns false and leaves the map unchanged.
                if (currentVersion == null || manifestVersion.CompareTo(currentVersion) > 0)
                {
                    // Clearing first ensures that redirects missing from the new manifest do not
                    // linger from an older version.
                    mapFolder.Clear();

                    folder["version"] = manifestVersion.ToString();

                    foreach (KeyValuePair<string, string> redirect in redirects)
                    {
                        mapFolder[redirect.Key] = redirect.Value;
                        logWriter.WriteVerboseMessage("Committing redirect from {0} to {1}", redirect.Key, redirect.Value);
                    }
                
                    return true;
                }
            }

            return false;
        }
    }
}
