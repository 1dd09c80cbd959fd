using System.Runtime.InteropServices;

namespace WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions {
    /// <summary>
    /// Describes a service associated with a document that manages function administration
    /// </summary>
    [ComVisible(true)]
    [Guid("F1CEC572-AF2E-4024-B253-DECE3AB6BD23")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDocumentManager {
        /// <summary>
        /// Get or set the document strategy
        /// </summary>
        IFunctionStrategy Strategy { get; set; }

        /// <summary>
        /// Register the caches for the specified sites
        /// </summary>
        /// <param name="sites">Sites to register</param>
        /// <param name="siteCount">Count of sites</param>
        /// <param name="cache">Document's function data cache</param>
        void RegisterCacheSites([MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)] object[] sites, int siteCount, object cache);

        /// <summary>
        /// Associates a cache with an Office document instance
        /// </summary>
        /// <param name="document">Document to associate</param>
        void AssociateCache(object document);

        /// <summary>
        /// Gets the cache control for a site
        /// </summary>
        /// <param name="site">Native site for which to cache data</param>
        /// <returns></returns>
        object GetCacheControl(object site);

        /// <summary>
        /// Sets the request state for the site's cache
        /// </summary>
        /// <param name="varSite">Site to set</param>
        /// <param name="bEnableRequests">True to enable, false to disable</param>
        void SetRequestsEnabled(object varSite, bool bEnableRequests);

        /// <summary>
        /// Gets the request state for the site cache
        /// </summary>
        /// <param name="varSite">site</param>
        bool GetRequestsEnabled(object varSite);

        /// <summary>
        /// Gets the cache key for the specified site
        /// </summary>
        /// <param name="site">Site to lookup</param>
        string GetSiteKey(object site);

        /// <summary>
        /// Notifies the document manager that a document was closing
        /// </summary>
        /// <param name="fullName">Full path to document that is closed</param>
        void DocumentClosed(string fullName);

        /// <summary>
        /// Notifies the document manager that a workbook was renamed
        /// </summary>
        /// <param name="previousName">Previous name</param>
        /// <param name="newName">New name</param>
        void DocumentRenamed(string previousName, string newName);

        /// <summary>
        /// Manages the document
        /// </summary>
        /// <param name="varDocument">Document instance to manage</param>
        /// <param name="bNewDocument">True if this is a new document instance</param>
        void ManageDocument(object varDocument, bool bNewDocument);

        /// <summary>
        /// Does the current request equal the last request?
        /// </summary>
        /// <param name="requestContext">Current IFunctionRequestContext request</param>
        /// <returns></returns>
        bool MatchesLastRequest(IFunctionRequestContext requestContext);

        /// <summary>
        /// Sets the active request
        /// </summary>
        /// <param name="requestContext">Current IFunctionRequestContext request</param>
        void SetLastRequest(IFunctionRequestContext requestContext);
    }
}
