namespace FENDALIO.Caching
{
    /// <summary>
    /// Describes the various values to enable caching for a method
    /// </summary>
    public enum CacheScope
    {
        /// <summary>
        /// User cache.  This means that the result depends ONLY on the user's account AND 
        /// the parameters passed to the method.
        /// </summary>
        User,

        /// <summary>
        /// Session cache.  This means that the result depends on the user's account AND the Asset Class
        /// </summary>
        Session,
        SessionCacheScope = Session,

        /// <summary>
        /// Impersonated user cache.  This user is using another user's name/password (for several different
        /// reasons) to assume the other user's credentials for the session.
        /// </summary>
        ImpersonatedUser,

        /// <summary>
        /// Impersonated user/company cache.  As per the impersonated user cache, with the results
        /// also depending on the id for the company.
        /// </summary>
        ImpersonatedUserCompany,

        /// <summary>
        /// User/Company user.  Meaning the results depend on the user AND the id for the company.
        /// </summary>
        UserCompany,

        /// <summary>
        /// Global cache for the app.  This means that the result does NOT depend on the user's account 
        /// nor the session and ONLY on the parameters passed to the method.
        /// </summary>
        Global,

        /// <summary>
        /// This indicates that the cache is based off of purely off the function arguments themselves
        /// and has nothing to do with users, sessions, or any other values.  This is useful for caching
        /// of simple string manipulation type methods.
        /// </summary>
        PureFunction,
    }
}
