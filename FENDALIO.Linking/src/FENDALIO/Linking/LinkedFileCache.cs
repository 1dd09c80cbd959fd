/*
 * Holds one process-wide dictionary of linked-file entries. Every method first turns the given
 * path into a key with UncPathHelper.GetFileNameForCacheKey, so paths that give the same key share
 * one entry. Each entry holds the path in effect and whether the file existed when the entry was
 * added.
 */
using System.Collections.Generic;
using FENDALIO.Utilities;

namespace FENDALIO.Linking
{
	public sealed class LinkedFileCache
    {
        public readonly static LinkedFileCache Default = new LinkedFileCache();
        /// <summary>
        /// Key will be modified file name
        /// </summary>
        Dictionary<string, LinkedFileInfo> Items { get; set; }

        public bool TryGetLinkInfo(string fullFileName, out LinkedFileInfo linkedFileInfo)
        {
            string fileName = UncPathHelper.GetFileNameForCacheKey(fullFileName);
            // Returns false and a null info when no entry exists for the key.
            return Items.TryGetValue(fileName, out linkedFileInfo);
        }

        public bool ContainsEntry(string fileName)
        {
            string key = UncPathHelper.GetFileNameForCacheKey(fileName);
            return Items.ContainsKey(key);
        }

        public void AddCacheEntry(string fullFileName, LinkedFileInfo linkedFileInfo)
        {
            string fileName = UncPathHelper.GetFileNameForCacheKey(fullFileName);
            // An existing entry is never replaced, so the first info added for a key stays until
            // RemoveEntry is called.
            if (!ContainsEntry(fileName))
            {
                Items.Add(fileName, linkedFileInfo);
            }
        }

        public void RemoveEntry(string fileName)
        {
            string key = UncPathHelper.GetFileNameForCacheKey(fileName);
            // Removing a key that is not present does nothing.
            if (Items.ContainsKey(key))
            {
                Items.Remove(key);
            }
        }

        /// <summary>
        /// False both when there is no entry and when the entry records that the file did not
        /// exist.
        /// </summary>
        public bool ContainsEntryAndFileExists(string fileName)
        {
            bool exists = false;

            LinkedFileInfo linkInfo = null;

            if (this.TryGetLinkInfo(fileName, out linkInfo))
            {
                exists = linkInfo.FileExists;
            }

            return exists;
        }

        private LinkedFileCache()
        {
            Items = new Dictionary<string, LinkedFileInfo>();
        }
    }

    public class LinkedFileInfo
    {
        public string EffectiveFullFileName;
        public bool FileExists;

        public LinkedFileInfo(string effectiveFullFileName, bool exists)
        {
            this.EffectiveFullFileName = effectiveFullFileName;
            this.FileExists = exists;
        }
    }
}
