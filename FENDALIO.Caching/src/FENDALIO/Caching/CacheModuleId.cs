namespace FENDALIO.Caching
{
    /// <summary>
    /// Unique id for the module that is using this cache.  Modules will include things like
    /// Charting, Analytics, etc.  This is used to make sure there are no cache key collisions
    /// </summary>
    public enum CacheModuleId
    {
        /// <summary>
        /// Values must stay unique across modules, since the id is used to keep cache keys from
        /// different modules apart.
        /// </summary>
        Charting_GetExcelTemplates = 3467,
        FendalioOfficeSettings = 3468,
    }
}
