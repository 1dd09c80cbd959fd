namespace WELRINIX.Clients.Office.Common.AppCache
{
    public static class AppCacheUtilities
    {
        #region Public Methods

        /// <summary>
        /// Keys are compared ignoring culture, so URIs that differ only in case share an entry.
        /// </summary>
        public static string ToKey(this string uri)
        {
            return uri.ToLowerInvariant();
        }

        #endregion
    }
}
