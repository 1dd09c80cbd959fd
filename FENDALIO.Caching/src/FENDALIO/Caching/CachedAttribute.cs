using System;

namespace FENDALIO.Caching
{

    /// <summary>
    /// Attribute that tells the intercepter that the result of the function can be cached.
    /// </summary>
    public class CachedAttribute : Attribute
    {

        /// <summary>
        /// <param name="scope">
        /// The scope of the cache (i.e. user specific, global for the app, etc.)
        /// </param>
        /// <param name="cacheModuleId">
        /// Unique id for the module that is using this cache.  Modules will include things like
        /// Charting, Analytics, etc.
        /// </param>
        /// <param name="requiresSession">
        /// If true this means that the request for a cached result requires that the caller has a valid
        /// session.  This means that the user is a valid, known entity that can be verified.
        /// </param>
        /// </summary>
        public CachedAttribute(CacheScope scope, CacheModuleId cacheModuleId, bool requiresSession)
        {
            // RequiresSession is stored exactly as passed, so this overload can set a value that
            // differs from the scope default, such as a PureFunction that still requires a
            // session.
            Scope = scope;
            CacheModuleId = cacheModuleId;
            RequiresSession = requiresSession;
        }
        
        /// <summary>
        /// Creates a CachedAttribute as per the other overload with RequiresSession set automatically
        /// based on the scope.
        /// </summary>
        public CachedAttribute(CacheScope scope, CacheModuleId cacheModuleId)
            : this(scope, cacheModuleId, IsSessionRequiredForCacheScope(scope))
        {
        }

        /// <summary>
        /// True if the request for a cached result requires that the caller has a valid session.
        /// </summary>
        public bool RequiresSession { get; private set; }

        /// <summary>
        /// The scope of the cache.
        /// </summary>
        public CacheScope Scope { get; private set; }

        /// <summary>
        /// Unique id for the module that is using this cache.  Modules will include things like
        /// Charting, Analytics, etc.  This is used to make sure there are no cache key collisions
        /// </summary>
        public CacheModuleId CacheModuleId { get; private set; }

        #region [**** PRIVATE ****]

        /// <summary>
        /// Based on the scope provided, return true if the session is required.  By default the 
        /// session is always required except in the case of a pure function scope
        /// </summary>
        private static bool IsSessionRequiredForCacheScope(CacheScope scope)
        {
            // Only PureFunction skips the session check; every other scope, including Global,
            // requires a session by default.
            return !(scope == CacheScope.PureFunction);
        }

        #endregion

    }
}
