using System;
using System.Collections.Generic;

namespace FENDALIO.Linking
{
    /// <summary>
    /// One paste flag per file path. Keys use default, case-sensitive string comparison.
    /// </summary>
    public class PasteFlagCache
    {
        private Dictionary<String, Boolean> _cache;

        /// <summary>
        /// Constructor
        /// </summary>
        public PasteFlagCache()
        {
            _cache = new Dictionary<string, bool>();
        }

        /// <summary>
        /// Returns true if this cache contains a paste flag for the given file path.
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public Boolean ContainsKey(String filePath)
        {
            return _cache.ContainsKey(filePath);
        }

        /// <summary>
        /// Removes the paste flag for the given filePath.
        /// Returns true if successfully removed.
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public Boolean Remove(String filePath)
        {
            return _cache.Remove(filePath);
        }

        /// <summary>
        /// Adds a paste flag to the cache.
        /// Throws System.ArgumentException if the file path already exists in the cache.
        /// </summary>
        /// <param name="filePath">the path of the file (without the file name)</param>
        /// <param name="flag">the paste flag</param>
        public void Add(String filePath, Boolean flag)
        {
            // Adding a path that is already present throws ArgumentException. Use SetFlag to
            // change an existing entry.
            _cache.Add(filePath, flag);
        }

        /// <summary>
        /// Gets a paste flag for a file.
        /// If there is no paste flag for the file path, false is returned.
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public Boolean GetFlag(String filePath)
        {
            Boolean flag;
            Boolean foundFlag = _cache.TryGetValue(filePath, out flag);

            if (foundFlag)
            {
                return flag;
            }
            else
            {
                // A missing path reads as false, the same as an explicit false flag.
                return false;
            }
        }

        /// <summary>
        /// Sets the paste flag for a given file path, assuming it's already in the cache.
        /// Throws System.IndexOutOfRangeException if the file path isn't in the cache.
        /// Note: Changing a flag will still not overwrite a flag that has already been written
        /// into an uncommited powerpoint document.
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="flag"></param>
        public void SetFlag(String filePath, Boolean flag)
        {
            Boolean currentFlag;
            Boolean foundFlag = _cache.TryGetValue(filePath, out currentFlag);

            if (foundFlag)
            {
                if (currentFlag != flag)
                {
                    _cache[filePath] = flag;
                }
            }
            else
            {
                // An unknown path throws instead of adding, so Add must be called first.
                throw new IndexOutOfRangeException();
            }

        }
    }
}
